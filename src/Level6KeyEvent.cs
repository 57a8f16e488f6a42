/*
 * Gives the player the key through a trigger that checks position, facing and idle state on every
 * stay callback. On success it unfreezes the key's physics, makes it pickable, forces it into the
 * player's hands, plays a jingle, shows the particle effect and deactivates itself. hasDisappeared
 * keeps the handover from repeating.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Hands the key to the player when they stand between x 69.0 and 69.3, facing left, in the IDLE
/// (standing still) state.
/// </summary>
public class Level6KeyEvent : MonoBehaviour 
{
	public GameObject keyObj;
	public GameObject particleFX;
	public bool hasDisappeared;

	void OnTriggerStay2D(Collider2D colliderObj)
	{
		if (colliderObj.name.ToUpper().Contains("PLAYER"))
		{
			if (colliderObj.transform.position.x >= 69.0f)
			{
				if (colliderObj.transform.position.x <= 69.3f &&
					colliderObj.GetComponent<PlayerAnimator>().currentDirectionFacing == DirectionFacing.LEFT && 
				    ToolBox.playerController.raycastController.State == CharacterState.IDLE && hasDisappeared == false)
				{
					// The key must carry a Rigidbody2D and a PuzzleObject. It stays kinematic and
					// unpickable until this moment.
					keyObj.GetComponent<Rigidbody2D>().isKinematic = false;
					keyObj.GetComponent<PuzzleObject>().playerCanPickUp = true;
					ToolBox.playerInteractions.ForcePlayerHoldPuzzleObject(keyObj.GetComponent<PuzzleObject>());
					// Started before the deactivation below, so the jingle runs in its first step
					// before this object is switched off.
					StartCoroutine("PlayMagicJingle");
					// Deactivating this object stops further trigger callbacks from it.
					gameObject.SetActive(false);

					if (particleFX != null)
					{
						particleFX.SetActive(true);
					}
					hasDisappeared = true;
				}
			}
		}
	}

	public IEnumerator PlayMagicJingle()
	{
		AudioController.Play("magic_jingle", ToolBox.playerInteractions.gameObject.transform);
		// The sound is played before this single yield, so the wait has no effect on it.
		yield return new WaitForSeconds(0.0f);
	}
}
