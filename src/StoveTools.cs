/*
 * Lets the player take a shovel from the stove: activating or deactivating the toggle plays the
 * removal animation, shows the holdable shovel and forces the player to pick it up. A hint effect
 * is shown while hints are on, this object is rendered and the shovel has not yet been taken.
 */
using UnityEngine;

public class StoveTools : ToggleObject
{
		public Animator animator;
		public PuzzleObject holdableShovelPzlObj;
		private bool holdingShovel;
		private bool hasPickedUpShovel;
		public GameObject shinyHintPFX;
	
		void Start ()
		{
				toggleState = ToggleState.INACTIVE;
		}

		void Update ()
		{
				if (holdableShovelPzlObj != null) {
						if (ToolBox.playerInteractions.puzzleObjectHolding != null) {
								// This runs once: after the held object's name first matches,
								// holdingShovel stays true and the renderer is not touched again.
								if (holdingShovel == false) {
										if (ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper ().Contains ("HOLDABLE SHOVEL")) {
												holdingShovel = true;
												holdableShovelPzlObj.gameObject.GetComponent<Renderer> ().enabled = true;
										}
								}
						}
				}

				if (ToolBox.gameManager.displayHintShine && gameObject.GetComponent<Renderer> ().enabled && !hasPickedUpShovel) {
						if (shinyHintPFX != null) {
								if (!shinyHintPFX.activeInHierarchy) {
										shinyHintPFX.SetActive (true);
								}
						}
				} else {
						if (shinyHintPFX != null) {
								if (shinyHintPFX.activeInHierarchy) {
										shinyHintPFX.SetActive (false);
								}
						}
				}

		}

		public override void Deactivate ()
		{
				Activate ();
		}

		public override void Activate ()
		{

				Debug.Log ("$ACTIVATE HOLDABLE SHOVEL$");
				
				animator.SetBool ("removeShovel", true);
				holdableShovelPzlObj.gameObject.SetActive (true);
				holdableShovelPzlObj.gameObject.GetComponent<Renderer> ().enabled = true;
				ToolBox.playerInteractions.forcingPickUpPuzzleObject = true;
				hasPickedUpShovel = true;
		}
}
