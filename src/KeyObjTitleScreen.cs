/*
 * Activates keyObj on the first frame after showKey is set, then clears the flag so it acts only
 * once per setting.
 */
using UnityEngine;

public class KeyObjTitleScreen : MonoBehaviour 
{
	public bool showKey;
	public GameObject keyObj;
	
	// Use this for initialization
	void Start () 
	{
		showKey = false;
	}

	void Update () 
	{
		if (showKey == true && keyObj != null)
		{
			keyObj.SetActive(true);
			showKey = false;
		}
	}

}
