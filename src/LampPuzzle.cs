/*
 * A holdable lamp that breaks after falling and starts a fire in the hay. Update marks it falling,
 * then arms the break in a height band. BreakLamp runs once the drop has been stopped, swapping
 * the lamp for the broken lamp and fire set and removing it from the player's collision lists.
 */
using UnityEngine;

public class LampPuzzle : PuzzleObject 
{
	bool isFalling;
	float xPos;
	float yPos;

	public AudioClip crateLampSound;
	
	bool needsToBreak;
	
	public bool hasBrokenLamp;
	
	public float breakVelocity = 6f;

	public GameObject lampFireObjSet;
	public GameObject hayObjSet;
	public GameObject brokenLamp;

	
	void Start()
	{
		base.Start();
		xPos = transform.position.x;
		yPos = transform.position.y;
		
	}
	
	void Update()
	{
		base.Update();
        // The lamp counts as falling once it drops more than 3 units below its start height, which
        // ignores upward moves. It also counts if it has a parent whose height differs from the
        // lamp's start height by more than 40.
        if ((yPos - transform.position.y > 3.0f && isFalling == false) || (transform.parent != null && Mathf.Abs(yPos - transform.parent.transform.position.y) > 40.0f && isFalling == false))
		{
			if (ToolBox.playerInteractions.isHoldingPuzzleObject == true && ToolBox.playerInteractions.puzzleObjectHolding == this)
			{
				ToolBox.playerInteractions.forcingDropPuzzleObject = true;
			}
			
			isFalling = true;
		}

        // The break is armed only once the lamp is within 35 units of world y = 0.
        if (Mathf.Abs(transform.position.y) < 35.0f && hasBrokenLamp == false && isFalling == true) 
		{
			needsToBreak = true;
		}
		
		if (needsToBreak == true)
		{
			// Breaks once velocity.y climbs back above -1.
			if (transform.GetComponent<Rigidbody2D>().velocity.y > -1.0f && hasBrokenLamp == false)
			{
				BreakLamp();
			}
		}
	}

	public void BreakLamp()
	{
		// The fire set is moved to a fixed world position, keeping only the lamp's z.
		lampFireObjSet.transform.position = new Vector3(44.72621f, 34.76701f, transform.position.z);
		lampFireObjSet.SetActive(true);
		hayObjSet.SetActive(false);
		brokenLamp.SetActive(true);
		gameObject.SetActive(false);
		
		gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
		ToolBox.playerInteractions.ClearPuzzleObjectFromCollisionLists(gameObject);
		gameObject.SetActive(false);
		
		// Both the break sound and the fire ambience play only when crateLampSound is assigned.
		if (crateLampSound != null)
		{
			AudioController.Play(crateLampSound.name, ToolBox.cameraController.transform.position, null);
			AudioController.Play("fire_ambience", lampFireObjSet.transform);
		}
		
		hasBrokenLamp = true;
	}
}
