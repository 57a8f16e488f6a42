/*
 * A holdable crate that breaks when it falls hard enough. Update watches its height against the
 * start height. It marks the crate falling, arms a break once the drop is fast, and calls
 * BreakCrate when the drop has been stopped. BreakCrate makes the player let go and swaps in the
 * broken-crate object. It also removes the crate from the player's pickup and collision
 * collections. Touching a moving platform starts a one-second check that awards the level's skill
 * star if the crate is still whole.
 */
using UnityEngine;
using System.Collections;


public class CratePuzzle : PuzzleObject 
{
	bool isFalling;
    float yPosition;

	public AudioClip crateBreakingSound;

	bool needsToBreak;

	public bool hasbrokenCrate;
	public bool hasTouchedSpiderWeb;

	public float breakVelocity = 6f;

	public GameObject brokenCrateObj;
	public GameObject hammerHandleObj;

	void Start()
	{
		base.Start();
        yPosition = transform.position.y;
	}

	void Update()
	{
		base.Update();
        // Displacement is measured from the start height in either direction, so lifting it more
        // than 3 units also counts. The flag is set only once, and a crate the player is holding
        // is forced out of their hands.
        if (Mathf.Abs(yPosition - transform.position.y) > 3.0f && isFalling == false)
		{
            if (ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding.name == name)
			{
				ToolBox.playerInteractions.forcingDropPuzzleObject = true;
			}
			
			isFalling = true;
		}

		// Example with breakVelocity 6: a downward velocity.y of -7 arms the break, while a drop
		// that never passes -6 leaves the crate intact.
		if (transform.GetComponent<Rigidbody2D>().velocity.y < -breakVelocity && hasbrokenCrate == false && isFalling == true)
		{
			needsToBreak = true;
		}
		
		if (needsToBreak == true)
		{
			// The break waits until the fall has been stopped, such as after hitting the ground,
			// when velocity.y climbs back above -1.
			if (transform.GetComponent<Rigidbody2D>().velocity.y > -1.0f && hasbrokenCrate == false)
			{
				BreakCrate();
			}
		}
	}

	public void BreakCrate()
	{
		if (ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding.name == name)
		{
			ToolBox.playerInteractions.forcingDropPuzzleObject = true;
		}

		// The broken crate appears 0.4 units below the crate's centre.
		brokenCrateObj.transform.position = new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z);
		brokenCrateObj.SetActive(true);
		gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
		ToolBox.playerInteractions.ClearPuzzleObjectFromCollisionLists(gameObject);
		gameObject.SetActive(false);
		
		// These collections are keyed by the object's name.
		ToolBox.playerInteractions.puzzleObjectPickupList.Remove(gameObject.name);
		ToolBox.playerInteractions.puzzleObjectCollisionList.Remove(gameObject.name);
		ToolBox.playerInteractions.puzzleObjectCollisionHashTable.Remove(gameObject.name);

		if (crateBreakingSound != null)
		{
			AudioController.Play(crateBreakingSound.name, gameObject.transform.position, null);
		}

		hasbrokenCrate = true;
	}

	void OnTriggerEnter2D(Collider2D colliderObj)
	{
		if (colliderObj != null && colliderObj.tag.ToUpper().Contains("MOVING PLATFORM") == true && ToolBox.gameManager.currentLevel.SkillAccomplished == false)
		{
			StartCoroutine("PauseWhileSolvingPuzzleDisplayStar");
		}
	}

	/// <summary>
	/// The one-second wait means the crate must stay unbroken on the platform. The second check
	/// keeps the star from being awarded twice if several trigger entries started this coroutine.
	/// </summary>
	public IEnumerator PauseWhileSolvingPuzzleDisplayStar()
	{
		yield return new WaitForSeconds(1.0f);

		if (hasbrokenCrate == false && ToolBox.gameManager.currentLevel.SkillAccomplished == false)
		{
			ToolBox.gameManager.currentLevel.SkillAccomplished = true;
			ToolBox.playerInteractions.DisplayStarAbovePlayerHead(false, true, GameAchievementTypes.SKILL);
		}
	}

}
