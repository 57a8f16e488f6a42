/*
 * Solves the bat puzzle once, when a collider whose name contains POISON enters. The bat switches
 * to its poisoned animation and slows, and after solveDelay seconds the level's skill is marked
 * accomplished with a star shown.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Poison bat puzzle.
/// </summary>
public class PoisonBatPuzzle : MonoBehaviour {
	public GameObject poisonSmokeColliderObj;
	public Animator batAnimator;
	public Animator batMovementAnimator;
	public float solveDelay;
	private bool puzzleSolved;
	
	void OnTriggerEnter2D(Collider2D colliderObj) {
		if(!puzzleSolved && colliderObj.name.ToUpper().Contains("POISON")) {
			StartCoroutine("PauseWhileSolvingPuzzle");
			puzzleSolved = true;
		}
	}
	
	public IEnumerator PauseWhileSolvingPuzzle() {
		batAnimator.SetBool("isPoisoned", true);
		// Dividing by 3 slows the movement animation to a third, so speed 1.5 becomes 0.5.
		batMovementAnimator.speed = batMovementAnimator.speed/3;
		yield return new WaitForSeconds(solveDelay);
		ToolBox.gameManager.currentLevel.SkillAccomplished = true;
		ToolBox.playerInteractions.DisplayStarAbovePlayerHead(false,true,GameAchievementTypes.SKILL);
	}


}
