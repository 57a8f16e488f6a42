/*
 * A holdable torch with three ways to go out. TorchOn, when both lights are set, plays the build
 * animation, freezes the player for solveDelay, then sets it on fire with its lights and a sound.
 * Putting it down starts a delayed extinguish. Touching water puts it out on the next yield.
 * RelightTorch restores the fire at once, with no stun or animation.
 */
using UnityEngine;
using System.Collections;

public class HoldableTorch : PuzzleObject
{
	public Animator animator;

	public GameObject radialLightFlame;
	public GameObject radialLightSurrounding;
	public GameObject torchPointLight;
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

	public void TorchOn()
	{
		Debug.Log("$TORCH ON$");
		torchState = ToggleState.ACTIVE;
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		if (radialLightFlame != null && radialLightSurrounding != null)
		{
			DisplayBuildDestroyAnimation(solveDelay);
			StartCoroutine("PasueAndLightTorch");
		}
	}

	/// <summary>
	/// Any trigger whose name contains WATER counts, and this also marks the torch as under water.
	/// </summary>
	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		if (colliderObj.name.ToUpper().Contains("WATER"))
		{
			isUnderWater = true;
			// The sprite moves to the Default sorting layer while under water.
			gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
			TorchOff();
		}

	}

	/// <summary>
	/// Started by name from TorchOn. The player blinks and is frozen for the same solveDelay as the
	/// build animation, then the fire starts.
	/// </summary>
	public IEnumerator PasueAndLightTorch()
	{
		ToolBox.playerAnimator.animator.SetBool("isBlinking", true);
		ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_AND_ALL_MOVEMENT;
		ToolBox.playerController.raycastController.Stun(solveDelay);
		yield return new WaitForSeconds(solveDelay);
		animator.SetBool("isOnFire", true);
		radialLightFlame.SetActive(true);
		if (torchPointLight != null)
		{
			torchPointLight.SetActive(true);
		}

		torchState = ToggleState.ACTIVE;

		AudioController.Play("move_fabric_lift_cushion", gameObject.transform);
	}

	/// <summary>
	/// Unlike TorchOn, this changes neither the layer nor the player's state. It requires
	/// radialLightFlame to be assigned.
	/// </summary>
	public void RelightTorch()
	{
		animator.SetBool("isOnFire", true);
		radialLightFlame.SetActive(true);

		if (torchPointLight != null)
		{
			torchPointLight.SetActive(true);
		}

		torchState = ToggleState.ACTIVE;
	}
	
	public override void PutDown()
	{
		base.PutDown();
		// Putting the torch down starts the delayed check in ExtinguishFlame, not an immediate
		// extinguish.
		StartCoroutine("ExtinguishFlame");
	}

	public void TorchOff()
	{
		Debug.Log("$TORCH OFF$");
		gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		StartCoroutine("ExtinguishFlameInstantly");
	}
	
	public IEnumerator ExtinguishFlame()
	{
		yield return new WaitForSeconds(flameExtinguishTime);

		// After flameExtinguishTime, the torch stays lit only if the player is holding something
		// whose name contains HOLDABLE TORCH, such as this torch picked back up. Holding another
		// object or nothing puts it out.
		if (torchState != ToggleState.INACTIVE && ToolBox.playerInteractions.puzzleObjectHolding != null)
		{
			if (ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper().Contains("HOLDABLE TORCH") == false)
			{
				torchState = ToggleState.INACTIVE;
				animator.SetBool("isOnFire", false);
				if (torchPointLight != null)
				{
					torchPointLight.SetActive(false);
				}
			}
		}
		else
		{
			torchState = ToggleState.INACTIVE;
			animator.SetBool("isOnFire", false);
			if (torchPointLight != null)
			{
				torchPointLight.SetActive(false);
			}
		}
	}

	public IEnumerator ExtinguishFlameInstantly()
	{
		// Both branches below do the same thing, so after this single yield the torch always goes
		// inactive.
		yield return new WaitForSeconds(0.0f);

		if (torchState != ToggleState.INACTIVE && ToolBox.playerInteractions.puzzleObjectHolding != null)
		{
			torchState = ToggleState.INACTIVE;
			animator.SetBool("isOnFire", false);
			if (torchPointLight != null)
			{
				torchPointLight.SetActive(false);
			}

		}
		else
		{
			torchState = ToggleState.INACTIVE;
			animator.SetBool("isOnFire", false);
			if (torchPointLight != null)
			{
				torchPointLight.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The surrounding and flame lights are only hidden together, when both are assigned. The point
	/// light is handled separately.
	/// </summary>
	public void TurnOffFlameLights()
	{
		if (radialLightFlame != null && radialLightSurrounding != null)
		{
			radialLightFlame.SetActive(false);
			radialLightSurrounding.SetActive(false);

		}
		if (torchPointLight != null)
		{
			torchPointLight.SetActive(false);
		}
	}
}
