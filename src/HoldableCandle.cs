/*
 * A holdable candle that is lit and put out through calls from other objects. CandleOn marks it
 * active, starts its animation, freezes the player for solveDelay and then shows the flame light,
 * as long as both light objects are set. CandleOff waits flameExtinguishTime before deciding
 * whether to clear the active state and animation. TurnOffFlameLights hides both lights.
 */
using UnityEngine;
using System.Collections;

public class HoldableCandle : PuzzleObject
{
	public Animator animator;

	public GameObject radialLightFlame;
	public GameObject radialLightSurrounding;
	public ToggleState torchState;

	public float flameExtinguishTime = 2.0f;

	public float solveDelay = 1.5f;

	
	
	public void Start()
	{
		base.Start();
	}

	public override void PickedUp()
	{
		base.PickedUp();
	}

	public void CandleOn()
	{
		Debug.Log("$CANDLE ON$");
		torchState = ToggleState.ACTIVE;
		animator.SetBool("isActivated", true);
		// Moving to the Ignore Raycast layer takes the candle out of raycast queries while lit.
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		if (radialLightFlame != null && radialLightSurrounding != null)
		{
			DisplayBuildDestroyAnimation(solveDelay);
			// Started by method name, so that string must match the coroutine's spelling.
			StartCoroutine("PasueAndLightCandle");
		}
	}

	public IEnumerator PasueAndLightCandle()
	{
		ToolBox.playerAnimator.animator.SetBool("isBlinking", true);
		ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_AND_ALL_MOVEMENT;
		ToolBox.playerController.raycastController.Stun(solveDelay);
		yield return new WaitForSeconds(solveDelay);
		radialLightFlame.SetActive(true);
	}

	public IEnumerator ExtinguishFlame()
	{
		yield return new WaitForSeconds(flameExtinguishTime);

		// After the wait, the candle goes out unless the player is holding something whose name
		// contains HOLDABLE CANDLE. For example, the candle stays lit if it is picked back up
		// within flameExtinguishTime. Holding nothing also puts it out.
		if (torchState != ToggleState.INACTIVE && ToolBox.playerInteractions.puzzleObjectHolding != null)
		{
			if (ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper().Contains("HOLDABLE CANDLE") == false)
			{
				torchState = ToggleState.INACTIVE;
				animator.SetBool("isActivated", false);
			}
		}
		else
		{
			torchState = ToggleState.INACTIVE;
			animator.SetBool("isActivated", false);
		}
	}
	
	/// <summary>
	/// Requires both lights to be assigned. If either is missing, neither is hidden.
	/// </summary>
	public void TurnOffFlameLights()
	{
		if (radialLightFlame != null && radialLightSurrounding != null)
		{
			radialLightFlame.SetActive(false);
			radialLightSurrounding.SetActive(false);
			
		}
	}


	public override void PutDown()
	{
		base.PutDown();
	}

	public void CandleOff()
	{
		Debug.Log("$CANDLE OFF$");
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		// wait 2 seconds
		StartCoroutine("ExtinguishFlame");
	}
}
