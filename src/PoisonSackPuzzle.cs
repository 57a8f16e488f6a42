/*
 * Lights the poison sack once, when a collider whose name contains FLAME enters. The player blinks
 * and is stunned for solveDelay seconds, then the green flame effect and the poison smoke collider
 * switch on. EndPoisonSmokeTimer switches both off after posionSmokeDuration seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Poison sack puzzle.
/// </summary>
public class PoisonSackPuzzle : PuzzleObject {
	public GameObject greenFlameParticleEffect;
	public GameObject poisonSmokeColliderObj;
	public float solveDelay = 1f;
	public float posionSmokeDuration = 5.0f;
	public float posionColliderDuration = 3.0f;

	void OnTriggerEnter2D(Collider2D colliderObj) {
		if(!puzzleSolved && colliderObj.name.ToUpper().Contains("FLAME")) {
			StartCoroutine("PauseWhileSolvingPuzzle");
			// puzzleSolved is inherited from PuzzleObject; setting it stops later flame contacts
			// from restarting the sequence.
			puzzleSolved = true;
		}
	}
	
	public IEnumerator PauseWhileSolvingPuzzle() {
		ToolBox.playerAnimator.animator.SetBool("isBlinking", true);
		ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_AND_ALL_MOVEMENT;
		ToolBox.playerController.raycastController.Stun(solveDelay);
		yield return new WaitForSeconds(solveDelay);
		greenFlameParticleEffect.SetActive(true);
		poisonSmokeColliderObj.SetActive(true);
		StartCoroutine("EndPoisonSmokeTimer");
	}

	public IEnumerator EndPoisonSmokeTimer() {
		yield return new WaitForSeconds(posionSmokeDuration);
		greenFlameParticleEffect.SetActive(false);
		poisonSmokeColliderObj.SetActive(false);
	}
}
