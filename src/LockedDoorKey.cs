using UnityEngine;

public class LockedDoorKey : MonoBehaviour 
{
	
	/// <summary>
	/// Runs on every enable, so a key re-enabled in a solved level hides again.
	/// </summary>
	void OnEnable()
	{
		    // We need to see if the level is already completed, and if so hide the key instance
		    if (ToolBox.gameManager.currentLevel.Solved == true)
        {
			gameObject.SetActive(false);

        }
	}
}
