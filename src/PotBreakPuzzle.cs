/*
 * Update arms the pot once it has moved more than 1.5 units vertically from its start height while
 * the player isn't holding a puzzle object. It also flags needsToBreak while the pot is armed and
 * falling faster than breakVelocity. The trigger handler then breaks it on contact with a ZOOM- or
 * PLAYER-tagged collider.
 */
using UnityEngine;

/// <summary>
/// Pot break puzzle. This pots breaks once it hits any hard surface and falls at a speed that is to high.
/// If the player is holding it, it will not break if the pot is not thrown.
/// </summary>
public class PotBreakPuzzle : PuzzleObject {
	private bool isFalling;
	public AudioClip potBreakingSound;
	private bool needsToBreak;
	public bool hasbrokenPot;
	public GameObject brokenPotObj;
	public GameObject storyScrollObj;
	private float yPosition = 7.4f;
	public float breakVelocity = 6.0f;

	void Start() {
		base.Start();
		// The 7.4 default is overwritten here, so the 1.5-unit check is measured from the pot's
		// scene start height.
		yPosition = transform.position.y;
	}

	void Update() {
		base.Update();
		

		if(Mathf.Abs(yPosition - transform.position.y )> 1.5f && !isFalling && !ToolBox.playerInteractions.isHoldingPuzzleObject) {
			isFalling = true;
		}
		if (transform.GetComponent<Rigidbody2D>().velocity.y < -breakVelocity && !hasbrokenPot && isFalling) {
			needsToBreak = true;
		}
		else {
			needsToBreak = false;
		}
	}

	void OnTriggerEnter2D(Collider2D colliderObj) {
		Debug.Log("Green Pot Collided with: "+colliderObj.tag.ToUpper());
		if(colliderObj != null) {
			if(colliderObj.tag.ToUpper().Contains("ZOOM") || colliderObj.tag.ToUpper().Contains("PLAYER")) {
				// needsToBreak comes from the last Update, while this velocity must already be
				// above -1 at contact. A contact that doesn't break the pot disarms it by clearing
				// isFalling.
				if(needsToBreak && transform.GetComponent<Rigidbody2D>().velocity.y > -1 && !hasbrokenPot) {
					BreakPot();
				}
				else {
					isFalling = false;
				}
			}
		}
	}

	public void BreakPot() {
		// The broken pot is placed 0.4 units below the whole pot and detached from its parent
		// before this object is disabled.
		brokenPotObj.transform.position = new Vector3(transform.position.x,transform.position.y-0.4f,transform.position.z);
		brokenPotObj.SetActive(true);
		brokenPotObj.GetComponent<PuzzleObject>().playerCanStandOn = false;
		brokenPotObj.transform.parent = null;

		if(storyScrollObj != null && !ToolBox.gameManager.currentLevel.StoryScrollFound) {
			storyScrollObj.SetActive(true);
			storyScrollObj.transform.parent = null;
			storyScrollObj.layer = LayerMask.NameToLayer("Ignore Raycast");
		}

		this.gameObject.transform.rotation = Quaternion.Euler(0,0,0);
		this.gameObject.SetActive(false);
		AudioController.Play("pot_break", ToolBox.cameraController.transform.position);
		hasbrokenPot = true;
		ToolBox.playerInteractions.ClearPuzzleObjectFromCollisionLists(this.gameObject);
		this.gameObject.SetActive(false);
	}
}
