using UnityEngine;

/// <summary>
/// Debug overlay that survives level loads, with the fatal error label.
/// </summary>
public class DebugGUI : MonoBehaviour
{
	public bool guiToggle = false;
	public bool betaBuild = false;	//build setting, set in the scene
	public UILabel fatalErrorLabel;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
