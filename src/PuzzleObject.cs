using UnityEngine;

/// <summary>
/// Base of every object the player can carry (keys, jewels, crates, torches, potions...). PlayerInteractions
/// picks it up, puts it down and uses it on other puzzle objects.
/// </summary>
public class PuzzleObject : MonoBehaviour
{
	public bool puzzleSolved;
	public bool objectCanPressButton = true;
	public bool playerCanStandOn;
	public bool playerCanPickUp = true;
	public bool isUnderWater;
	public float additionalRaycastDistance;
	public float gravityScale; // the gravity it falls with when free; 0 takes the body's own in Start
	public HoldState holdState;
	public DirectionFacing currentDirectionFacing;
	public GameObject buildingAnimObj; // build/smoke effect with a FadeOutAndDestroyObj, set in the scene

	private Rigidbody2D body;

	protected void Start()
	{
		body = GetComponent<Rigidbody2D>();
		if(body != null && gravityScale == 0)
			gravityScale = body.gravityScale;
	}

	protected void Update()
	{
		if(holdState == HoldState.PICKED_UP)
			currentDirectionFacing = ToolBox.playerAnimator.currentDirectionFacing;
	}

	public virtual void PickedUp()
	{
		holdState = HoldState.PICKED_UP;
		if(Body() != null)
			body.isKinematic = true;
	}

	public virtual void PutDown()
	{
		holdState = HoldState.NOT_HELD;
		if(Body() != null) {
			body.isKinematic = false;
			body.gravityScale = gravityScale;
		}
	}

	public virtual void SolvePuzzle(GameObject solutionObj)
	{
		Debug.Log(gameObject.name + " - $PUZZLE OBJECT SOLVE PUZZLE$ " + solutionObj.name);
	}

	// The same effect as PotionBurner.CreateBuildAnimation, on this object; the callers stun the player.
	public void DisplayBuildDestroyAnimation(float delay)
	{
		if(buildingAnimObj == null)
			return;
		FadeOutAndDestroyObj fade = buildingAnimObj.GetComponent<FadeOutAndDestroyObj>();
		fade.ResetFadeObj();
		buildingAnimObj.SetActive(true);
		buildingAnimObj.transform.position = transform.position;
		fade.StartFadeProcess(delay);
	}

	// The body, also for an object handed over before its Start ran (a new potion bottle).
	private Rigidbody2D Body()
	{
		if(body == null)
			Start();
		return body;
	}
}
