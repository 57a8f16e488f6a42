/*
 * Wall torch that either hands the player a holdable torch or is lit by one. A removeable torch
 * plays its animation, shows the holdable torch and forces a pickup. A fixed torch that is already
 * lit relights an unlit held torch. An unlit fixed torch is lit by a burning held torch, swapping
 * its unlit and lit objects and enabling an optional platform. Both toggle directions run the same
 * Activate, and the hint effect shows until the torch has been picked up.
 */
using UnityEngine;

public class UnlitTorch : ToggleObject
{
		public Animator animator;
		public GameObject platformObj;
		public GameObject litTorchObj;
		public GameObject unlitTorchObj;
		public PuzzleObject holdableTorch;
		public bool removeable;
		private bool holdingTorch;
		public bool hasPickedUpTorch;
		public GameObject shinyHintPFX;

		void Start ()
		{
				toggleState = ToggleState.INACTIVE;

		}

		void Update ()
		{

				if (holdableTorch != null) {
						if (ToolBox.playerInteractions.puzzleObjectHolding != null) {
								if (holdingTorch == false) {
										if (ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper ().Contains ("HOLDABLE TORCH")) {
												holdingTorch = true;
												holdableTorch.gameObject.GetComponent<Renderer> ().enabled = true;
										}
								}
						}
				}

				// The hint needs the holdable torch assigned and this sprite visible, so a fixed
				// torch with no holdable torch never shows it.
				if (holdableTorch != null && ToolBox.gameManager.displayHintShine && gameObject != null && gameObject.GetComponent<SpriteRenderer> ().enabled == true && !hasPickedUpTorch) {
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
				Debug.Log ("$ACTIVATE UNLIT TORCH$");
				if (removeable) {
						animator.SetBool ("hasTorch", false);
						holdableTorch.gameObject.SetActive (true);
						holdableTorch.gameObject.GetComponent<Renderer> ().enabled = true;
						ToolBox.playerInteractions.forcingPickUpPuzzleObject = true;
						hasPickedUpTorch = true;
				} else {
						// The held object is cast to HoldableTorch only after its name matches,
						// and its torchState sets the direction: an inactive held torch is relit
						// from this lit one.
						if (litTorchObj.activeInHierarchy && ToolBox.playerInteractions.puzzleObjectHolding != null && ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper ().Contains ("HOLDABLE TORCH") && ((HoldableTorch)ToolBox.playerInteractions.puzzleObjectHolding).torchState == ToggleState.INACTIVE) {
								((HoldableTorch)ToolBox.playerInteractions.puzzleObjectHolding).RelightTorch ();
				
						} else if (ToolBox.playerInteractions.puzzleObjectHolding != null && ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper ().Contains ("HOLDABLE TORCH") && ((HoldableTorch)ToolBox.playerInteractions.puzzleObjectHolding).torchState == ToggleState.ACTIVE) {

								if (litTorchObj != null && unlitTorchObj != null) {

										// The sound plays only on the change from unlit to lit,
										// not when an already lit torch is touched again.
										if (!litTorchObj.activeInHierarchy) {
												AudioController.Play ("move_fabric_lift_cushion", gameObject.transform);
										}

										unlitTorchObj.SetActive (false);
										litTorchObj.SetActive (true);
										litTorchObj.transform.localPosition = Vector3.zero;
								}
				
				
								if (platformObj != null) {
										platformObj.SetActive (true);
								}
				
						}
				}
		}

}
