/*
 * Swaps a floating door for its chained version once the ball puzzle is solved. FixedUpdate copies
 * the held state into the animator on every physics step. SolvePuzzle plays the solution object's
 * build animation and starts a coroutine. That coroutine freezes the player for solveDelay
 * seconds, then toggles the door objects and hides this object.
 */
using System.Collections;
using UnityEngine;

public class BallAndChain : PuzzleObject
{
    public GameObject colliderTriggerObj;
    public GameObject floatingDoor;
    public GameObject floatingDoorWithChainObj;
    public Animator animator;
    public AudioClip buildingSound;
    //UNITY Variable
    public float solveDelay = 2f;

    void FixedUpdate()
    {
        if(holdState == HoldState.PICKED_UP)
        {
            animator.SetBool("isBeingHeld", true);
        }else
        {
            animator.SetBool("isBeingHeld", false);
        }
    }

    public override void SolvePuzzle(GameObject solutionObj)
    {
        solutionObj.GetComponent<PuzzleObject>().DisplayBuildDestroyAnimation(solveDelay);
        StartCoroutine("PauseWhileSolvingPuzzle");
    }

    public IEnumerator PauseWhileSolvingPuzzle()
    {
        ToolBox.playerAnimator.animator.SetBool("isBlinking", true);
        ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_AND_ALL_MOVEMENT;
        ToolBox.playerController.raycastController.Stun(solveDelay);

        if(buildingSound != null)
        {
          AudioController.Play(buildingSound.name, ToolBox.cameraController.transform.position);
        }
        // The stun and the solution animation both use solveDelay, so the door swap happens as
        // they end.
        yield return new WaitForSeconds(solveDelay);
        colliderTriggerObj.SetActive(false);
        floatingDoorWithChainObj.SetActive(true);
        floatingDoor.SetActive(false);

        // Deactivating here does not cut off the lines below, because no yield follows, so the
        // forced drop still runs.
        gameObject.SetActive(false);

        if(ToolBox.playerInteractions.isHoldingPuzzleObject)
        {
            ToolBox.playerInteractions.forcingDropPuzzleObject = true;
        }
    }
}
