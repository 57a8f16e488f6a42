using UnityEngine;

/// <summary>
/// Debug overlay that survives level loads; its fatal error label shows while guiToggle is on.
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

	void Update()
	{
		if (fatalErrorLabel != null)
		{
			fatalErrorLabel.enabled = guiToggle;
		}
	}
}
