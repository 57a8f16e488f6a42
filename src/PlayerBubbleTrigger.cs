/*
 * Shows the player's breath-bubble effect while a collider named with "player" is inside this
 * trigger, and hides it on exit.
 */
using UnityEngine;

public class PlayerBubbleTrigger : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		if (colliderObj.name.ToUpper().Contains("PLAYER"))
		{
			ToolBox.playerInteractions.breathBubblesParticleEffect.SetActive(true);
		}
	}

	void OnTriggerExit2D(Collider2D colliderObj)
	{
		if (colliderObj.name.ToUpper().Contains("PLAYER"))
		{
			ToolBox.playerInteractions.breathBubblesParticleEffect.SetActive(false);
		}
	}
}
