/*
 * Sets showDropKeyGuy on the window's animator when a collider whose name contains PLAYER enters.
 */
using UnityEngine;

public class KeyDropTitleScreen : MonoBehaviour 
{
	public GameObject windowObj;
	
	void OnTriggerEnter2D(Collider2D colliderObj) 
	{
		if (colliderObj.name.ToUpper().Contains("PLAYER"))
		{
			windowObj.GetComponent<Animator>().SetBool("showDropKeyGuy", true);
		}
	}
}
