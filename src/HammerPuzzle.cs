/*
 * Rebuilds a broken crate when another puzzle object solves this one. SolvePuzzle accepts a
 * solution whose name lacks SPIDERWEB, but only while unsolved and with both crate objects
 * assigned. It plays that object's build animation and starts the rebuild coroutine. Any other
 * solution object is dropped from the player's collision and pickup collections. The coroutine
 * freezes the player for solveDelay, then swaps the broken crate for the built one.
 */
using UnityEngine;
using System.Collections;

public class HammerPuzzle : PuzzleObject 
{
	public GameObject brokenCrateObj;
	public GameObject builtCrateObj;
	public AudioClip buildingSound;

	public float solveDelay = 1.5f;

	public override void SolvePuzzle(GameObject solutionObj)
	{
        Debug.Log(gameObject.name + " - $PUZZLE OBJECT SOLVE PUZZLE$ Overidden Solution: " + solutionObj.name);
		if (puzzleSolved == false && brokenCrateObj != null && builtCrateObj != null && solutionObj.name.ToUpper().Contains("SPIDERWEB") == false)
		{
			// The solution object must carry a PuzzleObject component.
			solutionObj.GetComponent<PuzzleObject>().DisplayBuildDestroyAnimation(solveDelay);
			StartCoroutine("PauseWhileSolvingPuzzle");
			// Set before the coroutine runs, so a second solve attempt during the delay falls into
			// the removal branch.
			puzzleSolved = true;
		}
		else // remove broken objects from hash tables - you COULD have redundant copies of objs, one disabled and one active
		{
			ToolBox.playerInteractions.puzzleObjectCollisionHashTable.Remove(solutionObj.name);
			ToolBox.playerInteractions.puzzleObjectCollisionList.Remove(solutionObj.name);
            ToolBox.playerInteractions.puzzleObjectPickupList.Remove(solutionObj.name);
		}
	}

	public IEnumerator PauseWhileSolvingPuzzle()
	{
		ToolBox.playerAnimator.animator.SetBool("isBlinking", true);
		// The stun type is set before Stun is called, so the player can neither give input nor
		// move for solveDelay seconds.
		ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_AND_ALL_MOVEMENT;
        ToolBox.playerController.raycastController.Stun(solveDelay);
		// buildingSound must be assigned, because its name is read here.
		AudioController.Play(buildingSound.name, ToolBox.cameraController.transform.position, null);
		yield return new WaitForSeconds(solveDelay);
		builtCrateObj.SetActive(true);
		builtCrateObj.transform.position = brokenCrateObj.transform.position;
		// The built crate is placed 0.5 units above where the broken crate was.
		builtCrateObj.transform.position = new Vector3(builtCrateObj.transform.position.x, builtCrateObj.transform.position.y + 0.5f, builtCrateObj.transform.position.z);
		brokenCrateObj.SetActive(false);
		puzzleSolved = true;
	}




}
