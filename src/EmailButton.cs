/*
 * Subscribes to the sibling UIButton's clicks at Awake and opens a prefilled mail link on each
 * click.
 */
using UnityEngine;

public class EmailButton : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		UIButton button = GetComponent<UIButton>();
		EventDelegate.Add(button.onClick, new EventDelegate.Callback(ClickHandler));
	}
	
	void ClickHandler () {
		Application.OpenURL ("mailto:support@studio.example?Subject=The%20Gordian%20Knot%20Game");
	}
}
