/*
 * In Awake, adds a click handler to the attached UIButton that opens a fixed web address.
 */
using UnityEngine;

public class TwitterButton : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        UIButton button = GetComponent<UIButton>();
        EventDelegate.Add(button.onClick, ClickHandler);
	}

    void ClickHandler() {
        Application.OpenURL("https://twitter.com/examplestudio");
    }
	
}
