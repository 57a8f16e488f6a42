/*
 * Stove door toggle that opens only when closed and closes only when open, swapping its open and
 * closed objects and playing a door sound. While it is open, deactivating with an unlit held torch
 * lights that torch instead and leaves the door open.
 */
using UnityEngine;

public class WoodStove : ToggleObject
{
		public GameObject openStoveObj;
		public GameObject closedStoveObj;

		void Start ()
		{
				toggleState = ToggleState.INACTIVE;
		}

		public override void Activate ()
		{
				Debug.Log ("$ACTIVATE FIREPLACE$");
				// Calls in the wrong state only log, so a repeated activation does not replay the
				// sound.
				if (toggleState == ToggleState.INACTIVE) {
						closedStoveObj.SetActive (false);
						openStoveObj.SetActive (true);
						toggleState = ToggleState.ACTIVE;
						AudioController.Play ("small_door_open", gameObject.transform);
				}

		}

		public override void Deactivate ()
		{
				Debug.Log ("$DEACTIVATE FIREPLACE$");

				if (toggleState == ToggleState.ACTIVE) {

						if (ToolBox.playerInteractions.puzzleObjectHolding != null) {
								if (ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper ().Contains ("HOLDABLE TORCH") && ((HoldableTorch)ToolBox.playerInteractions.puzzleObjectHolding).torchState == ToggleState.INACTIVE) {
										((HoldableTorch)ToolBox.playerInteractions.puzzleObjectHolding).TorchOn ();
				
								} else {
										// Any other held object closes the door exactly as when
										// nothing is held.
										closedStoveObj.SetActive (true);
										openStoveObj.SetActive (false);
										toggleState = ToggleState.INACTIVE;
										AudioController.Play ("small_door_close", gameObject.transform);
								}
						} else {
								closedStoveObj.SetActive (true);
								openStoveObj.SetActive (false);
								toggleState = ToggleState.INACTIVE;
								AudioController.Play ("small_door_close", gameObject.transform);
						}
				}

		}

}
