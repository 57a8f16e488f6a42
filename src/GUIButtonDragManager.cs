/*
 * Turns drag-over and drag-out events on an on-screen control into joystick states on the shared
 * game GUI, picking the control by a case-insensitive substring of this object's name; drag-over
 * sets a pressed state and drag-out resets it.
 */
using UnityEngine;

public class GUIButtonDragManager : MonoBehaviour {

	/// <summary>
	/// This object's own name, not btnObj, decides which state is set.
	/// </summary>
	void OnDragOver (GameObject btnObj) {
		Debug.Log ("On Drag OVER: " + gameObject.name);
		// Upper-casing first means 'Left Button' matches too; the first matching branch wins and
		// an unmatched name changes nothing.
		if (gameObject.name.ToUpper().Contains ("LEFT BUTTON")) {
			
			ToolBox.gameGUI.SetJoystickState(JoystickGUIState.LEFT_PRESSED);

		} else if (gameObject.name.ToUpper().Contains ("RIGHT BUTTON")) {
			
			ToolBox.gameGUI.SetJoystickState(JoystickGUIState.RIGHT_PRESSED);

		} else if (gameObject.name.ToUpper().Contains ("ACTION BUTTON")) {
			
			ToolBox.gameGUI.SetJoystickState(JoystickGUIState.ACTION_PRESSED);

		} else if (gameObject.name.ToUpper().Contains ("JUMP BUTTON")) {
			
			ToolBox.gameGUI.SetJoystickState(JoystickGUIState.JUMP_PRESSED);

		}
	}

	/// <summary>
	/// Only resets the state for this button (with its processed flag, as a release does), so the other buttons keep whatever is pressed.
	/// </summary>
	void OnDragOut (GameObject btnObj) {
		Debug.Log ("On Drag OUT: " + gameObject.name);
		// Names are matched the same way as in OnDragOver, so both events resolve to the same
		// control.
		if (gameObject.name.ToUpper().Contains ("LEFT BUTTON")) {
			
			ToolBox.gameGUI.ResetJoystickState(JoystickGUIState.LEFT_PRESSED);
			
		} else if (gameObject.name.ToUpper().Contains ("RIGHT BUTTON")) {
			
			ToolBox.gameGUI.ResetJoystickState(JoystickGUIState.RIGHT_PRESSED);
			
		} else if (gameObject.name.ToUpper().Contains ("ACTION BUTTON")) {
			
			ToolBox.gameGUI.ResetJoystickState(JoystickGUIState.ACTION_PRESSED | JoystickGUIState.ACTION_PROCESSED);
			
		} else if (gameObject.name.ToUpper().Contains ("JUMP BUTTON")) {
						
			ToolBox.gameGUI.ResetJoystickState(JoystickGUIState.JUMP_PRESSED | JoystickGUIState.JUMP_PROCESSED);
			
		}
	}
}
