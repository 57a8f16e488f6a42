/*
 * Opens a fixed external web page when the button on this object is clicked.
 */
using UnityEngine;

public class SoundcloudButton : MonoBehaviour{

	void Awake(){
		UIButton button = GetComponent<UIButton>();
		EventDelegate.Add( button.onClick, ClickHandler );
	}
	
	void ClickHandler(){
		Application.OpenURL("https://soundcloud.com/example-artist");
	}
}
