/*
 * Valve that cycles water between three level states held in objectToToggle3, objectToToggle and
 * objectToToggle2. Activate plays the valve sound and a water sound chosen by isUnderWater, then
 * steps from 3 to 1 or from 1 to 2. Deactivate stops that water sound and steps from 2 to 1 or
 * from 1 to 3. Each step enables the new object and its children, disables the old one, and
 * switches the emit particles and the optional suction particles.
 */
using UnityEngine;

public class WaterPipe : ToggleObject
{
		public GameObject objectToToggle;
		public GameObject objectToToggle2;
		public GameObject objectToToggle3;
	
		public GameObject particleSuction;
		public GameObject particleEmit;
		public GameObject playerBubbleZoneHalfFull;
		public GameObject playerBubbleZoneFull;

		public AudioClip valveSound;
		public bool managingSuctionParticle;
		private AudioSource audioSource;
		private GameObject myGameObject;
		public Animator animator;
		public bool isUnderWater;

		void Start ()
		{
				myGameObject = gameObject;
				toggleState = ToggleState.INACTIVE;
		}

		public override void Activate ()
		{
				Debug.Log ("$ACTIVATE WaterPipe$ - " + gameObject.name);

				AudioController.Play ("move_lead_pipe", ToolBox.cameraController.transform.position, null);
                
				if (isUnderWater) {
						AudioController.Play ("water_bubble_up 1", gameObject.transform.position, null);
				} else {
						AudioController.Play ("water_sewer_ambience 1", gameObject.transform.position, null);
				}

				toggleState = ToggleState.ACTIVE;
		
				// objectToToggle3 and particleEmit are read without a null check here, so they
				// must be assigned; when neither state matches, only the sounds, state and
				// animator change.
				if (objectToToggle != null && objectToToggle3.activeInHierarchy) {
						objectToToggle.SetActive (true);
						if (managingSuctionParticle) {
								particleSuction.SetActive (true);
						}
						particleEmit.SetActive (true);
						// Children are re-enabled one by one because the step from 1 to 3 turns
						// them off individually.
						foreach (Transform child in objectToToggle.transform) {
								child.gameObject.SetActive (true);
						}
						objectToToggle3.SetActive (false);

				} else if (objectToToggle2 != null && objectToToggle.activeInHierarchy) {


						objectToToggle2.SetActive (true);
						if (managingSuctionParticle) {
								particleSuction.SetActive (true);
						}
						particleEmit.SetActive (true);
						foreach (Transform child in objectToToggle2.transform) {
								child.gameObject.SetActive (true);
						}
						objectToToggle.SetActive (false);
						foreach (Transform child in objectToToggle.transform) {
								child.gameObject.SetActive (false);
						}

						objectToToggle3.SetActive (false);
				}

				animator.SetBool ("isActivated", true);

		}

		public override void Deactivate ()
		{
				Debug.Log ("$DEACTIVATE WaterPipe$");

				AudioController.Play ("move_lead_pipe", ToolBox.cameraController.transform.position, null);

				if (isUnderWater) {
						// The stopped name matches the one Activate played for the same
						// isUnderWater value.
						AudioController.Stop ("water_bubble_up 1");
				} else {
						AudioController.Stop ("water_sewer_ambience 1");
				}
		
				toggleState = ToggleState.INACTIVE;
		
		
				// Going back from 2 to 1 keeps the emit particles on and only stops suction; going
				// from 1 to 3 turns both off.
				if (objectToToggle != null && objectToToggle2 != null && objectToToggle2.activeInHierarchy) {
						
						objectToToggle.SetActive (true);
						if (managingSuctionParticle) {
								particleSuction.SetActive (false);
						}
						particleEmit.SetActive (true);
						foreach (Transform child in objectToToggle.transform) {
								child.gameObject.SetActive (true);
						}
						objectToToggle2.SetActive (false);
						objectToToggle3.SetActive (false);


				} else if (objectToToggle3 != null && objectToToggle.activeInHierarchy) {

						objectToToggle3.SetActive (true);
						objectToToggle.SetActive (false);
						if (managingSuctionParticle) {
								particleSuction.SetActive (false);
						}
						particleEmit.SetActive (false);
						foreach (Transform child in objectToToggle.transform) {
								child.gameObject.SetActive (false);
						}
						objectToToggle2.SetActive (false);
				}

				animator.SetBool ("isActivated", false);
		
		}
}
