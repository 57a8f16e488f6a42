/*
 * Reveals a secret room while the player is inside this trigger. Entering hides the covering tiles
 * and shows the jewel stand. Leaving restores the tiles and hides both again.
 */
using UnityEngine;

public class Level5SecretRoom : MonoBehaviour 
{
	public GameObject secretRoomTiles;
	public GameObject secretJewel;
	public GameObject jewelStand;

	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		Debug.Log("ENTERED SECRET: " + colliderObj.name);
		if (colliderObj.name.ToUpper().Contains("PLAYER"))
		{
			secretRoomTiles.SetActive(false);

			// The jewel only appears if this level's secret has not been found yet.
			if (ToolBox.gameManager.currentLevel.SecretFound == false)
			{
				secretJewel.SetActive(true);
			}

			jewelStand.SetActive(true);
		}
	}

	void OnTriggerExit2D(Collider2D colliderObj)
	{
		Debug.Log("EXIT SECRET: " + colliderObj.name);
		if (colliderObj.name.ToUpper().Contains("PLAYER"))
		{
			secretRoomTiles.SetActive(true);
			// The jewel is hidden on exit even if it was never shown.
			secretJewel.SetActive(false);
			jewelStand.SetActive(false);
		}
	}
}
