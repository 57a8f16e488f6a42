/*
 * Opens the rat cage the first time a collider whose name contains PLAYER enters. It sets the cage
 * animator's isCageOpen, shows the freed rat if one is assigned, and plays a click.
 */
using UnityEngine;

/// <summary>
/// rat cage open trigger for chapter 1 secret chest.
/// </summary>
public class RatCageOpenTrigger : MonoBehaviour {
	public bool isOpen;
	public GameObject ratCageObj;
	public GameObject ratOutOfCageObj;

	void OnTriggerEnter2D(Collider2D colliderObj) {
		if(colliderObj.name.ToUpper().Contains("PLAYER") && !isOpen) {
			isOpen = true;
			if(ratCageObj != null) {
				ratCageObj.GetComponent<Animator>().SetBool("isCageOpen",true);
			}
			if(ratOutOfCageObj != null) {
				ratOutOfCageObj.SetActive(true);
			}

			AudioController.Play("button_click", ToolBox.cameraController.transform.position);
		}
	}
}
