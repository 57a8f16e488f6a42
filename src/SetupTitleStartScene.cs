/*
 * Sets up the title scene on start from saved level progress. The chapter door and key trigger
 * show whether the current level is solved, the jail doors show whether chapter one level five is
 * solved, and a story scroll that was already found is hidden. It then places the camera at a
 * fixed point and hides the end-of-trial message.
 */
using UnityEngine;

public class SetupTitleStartScene : MonoBehaviour
{
		public GameObject chapter01LockedDoor;
		public GameObject chapter01UnlockedDoor;
		public GameObject chapter01KeyDropTriggerObj;
		public GameObject testingDoor;
		public GameObject storyScroll;
		private bool chapter01ShouldBeUnlocked;

		public GameObject lockedJailDoor;
		public GameObject unlockedJailDoor;

		void Start ()
		{
				chapter01ShouldBeUnlocked = false;

				if (ToolBox.gameManager.currentLevel.Solved) {
						chapter01UnlockedDoor.gameObject.SetActive (true);
						chapter01LockedDoor.gameObject.SetActive (false);
						chapter01KeyDropTriggerObj.gameObject.SetActive (false);
				} else {
						chapter01UnlockedDoor.gameObject.SetActive (false);
						chapter01LockedDoor.gameObject.SetActive (true);
						chapter01KeyDropTriggerObj.gameObject.SetActive (true);
				}


				// A Hashtable lookup returns null for a missing key, so this entry must exist or
				// reading Solved throws.
				Level checkChapterComplete = ((Level)ToolBox.gameManager.gameLevelHashTable [GameLevel.CHAPTER_01_LEVEL_05]);

				if (checkChapterComplete.Solved) {

						// The jail doors are optional and are skipped when unassigned, unlike the
						// chapter door objects above.
						if (lockedJailDoor != null) {
								lockedJailDoor.SetActive (false);
						}
						if (unlockedJailDoor != null) {
								unlockedJailDoor.SetActive (true);
						}
				} else {

						if (lockedJailDoor != null) {
								lockedJailDoor.SetActive (true);
						}
						if (unlockedJailDoor != null) {
								unlockedJailDoor.SetActive (false);
						}
				}

				// storybook
				Level titleLevel = ((Level)ToolBox.gameManager.gameLevelHashTable [GameLevel.CHAPTER_01_TITLE_START_LEVEL]);
				if (titleLevel.StoryScrollFound) {
						storyScroll.SetActive (false);
				}




				// Only x and y are overwritten; z is kept so the camera keeps its depth.
				ToolBox.cameraController.transform.position = new Vector3 (6.5f, 9.0f, ToolBox.cameraController.transform.position.z);

				ToolBox.gameGUI.endTrialMessageText.SetActive (false);


		}
	
}
