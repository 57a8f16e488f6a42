using UnityEngine;

/// <summary>
/// Reveal secret jewel level 01.
/// Skill, Secret- if player puts stick into rock with wall playing digging sound, reveal jewel inside wall
/// Access the secret place with ladder.
/// </summary>
public class RevealJewelLevel01 : MonoBehaviour {
	public GameObject holeForJewelObj;
	public GameObject jewelInWallObj;
	public GameObject spiderObj;
	private bool foundJewel;

	/// <summary>
	/// Fires when the player stays in the trigger doing an action while holding an object with
	/// "STICK" in its name.
	/// </summary>
	void OnTriggerStay2D(Collider2D colliderObj) {
		if(!foundJewel && colliderObj.name.ToUpper().Contains("PLAYER") && ToolBox.playerController.PlayerIsDoingAction() && ToolBox.playerInteractions.puzzleObjectHolding && ToolBox.playerInteractions.puzzleObjectHolding.name.ToUpper().Contains("STICK")) {
			// The jewel only shows while the secret is unfound, but the hole and spider changes
			// happen every time.
			if(!ToolBox.gameManager.currentLevel.SecretFound && jewelInWallObj != null) {
				jewelInWallObj.SetActive(true);
			}
			foundJewel = true;
			// The trigger object is deactivated here; spiderObj has no null check and must be
			// assigned.
			spiderObj.SetActive(false);
			this.gameObject.SetActive(false);
			if(holeForJewelObj != null) {
				holeForJewelObj.SetActive(true);
			}
		}
	}
} 
