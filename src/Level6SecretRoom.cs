/*
 * While a collider whose name contains PLAYER is inside the trigger, hides the secret room's cover
 * tiles and shows the jewel stand. The jewel itself appears only if the level's secret hasn't been
 * found yet, and leaving restores the tiles and hides both.
 */
using UnityEngine;

/// <summary>
/// Level 6 secret room.
/// </summary>
public class Level6SecretRoom : MonoBehaviour {
	public GameObject secretRoomTiles;
	public GameObject secretJewel;
	public GameObject jewelStand;
	public GameObject chapterOneExit;


	void OnTriggerEnter2D(Collider2D colliderObj) {
		Debug.Log("ENTERED SECRET: "+colliderObj.name);
		if(colliderObj.name.ToUpper().Contains("PLAYER")) {
			secretRoomTiles.SetActive(false);
			if(!ToolBox.gameManager.currentLevel.SecretFound) {
				secretJewel.SetActive(true);
			}
			jewelStand.SetActive(true);
		}
	}
	
	void OnTriggerExit2D(Collider2D colliderObj) {
		Debug.Log("EXIT SECRET: "+colliderObj.name);
		if(colliderObj.name.ToUpper().Contains("PLAYER")) {
			secretRoomTiles.SetActive(true);
			secretJewel.SetActive(false);
			jewelStand.SetActive(false);
		}
	}

}
