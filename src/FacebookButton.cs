/*
 * Subscribes to the sibling UIButton's clicks at Awake and opens a fixed web page on each click.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		UIButton button = GetComponent<UIButton>();
		EventDelegate.Add(button.onClick, new EventDelegate.Callback(ClickHandler));
	}
	
	void ClickHandler () {
		Application.OpenURL ("https://www.facebook.com/examplegamepage");
	}
}
