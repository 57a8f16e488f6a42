/*
 * Drives the player on top of a RaycastCharacterController2D and keeps the same object alive
 * across scene loads. Update records which way the player moved since the last frame and sets walk
 * speed for swimming and carrying. FixedUpdate turns on-screen joystick state and keys into jumps,
 * swim lift, springboard bounces and knockback. Trigger callbacks sort touched objects by
 * upper-cased tag text; they parent the player onto moving platforms, raise bounce or attack flags
 * that FixedUpdate consumes, and switch swimming on or off. Start must capture the base side
 * raycast lengths before either collider-swap method runs, because both rebuild lengths from that
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour {

	#region Auto
	public RaycastCharacterController2D	raycastController;
	public PlayerLifeState playerLifeState;
	/// <summary>
	/// Last platform component entered; while it is non-null, entering a falling platform,
	/// springboard or hazard first clears the transform parent.
	/// </summary>
	public Platform2D platformComponent;
	public bool isStandingOnLadderPlatform;
	public GameObject myGameObj;
	public RaycastHit2D feetCollisionHit;
	
	public float		horizontalSpeed = 0;
	public float		verticalSpeed = 0;
	
	/// <summary>
	/// The three trajectory states are recomputed in every unpaused Update by comparing the current
	/// position with previousPosition.
	/// </summary>
	public HorizontalTrajectoryState  horizontalTrajectoryState = HorizontalTrajectoryState.NO_HORIZONTAL_MOVEMENT;
	public VerticalTrajectoryState  verticalTrajectoryState = VerticalTrajectoryState.NO_VERTICAL_MOVEMENT;	
	public VerticalTrajectoryState  previousVerticalTrajectoryState = VerticalTrajectoryState.NO_VERTICAL_MOVEMENT;	
	/// <summary>
	/// Lets Update detect the first frame out of water, so walk speed is restored and the ambience
	/// is stopped only once.
	/// </summary>
	public bool swimmingLastFrame = false;

	private Vector3 handColliderPosition = Vector3.zero;
	
	/// <summary>
	/// Base distance for each entry of raycastController.sides, matched by index and stored as
	/// boxed floats, which is why readers cast back with (float).
	/// </summary>
	public ArrayList colliderSizeList;
	public PolygonCollider2D bodyIdleCollider;
	public PolygonCollider2D bodyWalkingCollider;
	private float playerWalkSpeed;
	/// <summary>
	/// Scales side rays while walking, e.g. a base length of 0.5 becomes 0.35.
	/// </summary>
	public float sideRaycastWalkinglengthPercent = 0.7f;
	
	public bool playerIsAttacked = false;
	public bool playerIsHurt = false;
	/// <summary>
	/// Number of HurtAndStunnnedDelay coroutines still waiting, so overlapping hits clear isHurt
	/// only when the last one finishes.
	/// </summary>
	private int hurtByEnemyCount = 0;	
	private float hurtStunTime = 0.5f;
	public bool enemyIsToTheRight = false;
	public float pushBackSpeed = 20;	
	
	public bool playerIsBouncing = false;
	/// <summary>
	/// Height that ApplyBounceVelocity measures the fall from; DeterminePlayerTrajectory updates it
	/// at the top of a jump and on frames after no vertical movement.
	/// </summary>
	public float upwardTradjectoryApex;
	public float bounceSpeed = 0;
	/// <summary>
	/// Fraction of maxBounceSpeed used for the next bounce, capped at 1 in ApplyBounceVelocity.
	/// </summary>
	public float bounceSpeedPercentage;
	public float bounceSpeedBoost = 0.4f;
	public float maxBounceSpeed = 12;
	
	public float rightSideTransformSizeX = 0;
	
	public Vector2 previousPosition = Vector2.zero;
	public Vector2 handPosition = Vector2.zero;
	#endregion
	
	
	#region Mono
	void Awake(){
		// The player persists across scenes, so every field here, previousPosition included,
		// carries over into the next level.
		DontDestroyOnLoad(gameObject);
	}
	
	void Start () {
		myGameObj = gameObject;		
		previousPosition = gameObject.transform.position;
	
		raycastController = GetComponent<RaycastCharacterController2D>();
		
		// The base lengths are read here, before any collider swap has scaled them; every later
		// resize starts from these values.
		colliderSizeList = new ArrayList();
		foreach(RaycastCollider2D r in raycastController.sides){
			colliderSizeList.Add(r.distance);
		}
		
		// Keeps the inspector walk speed so that the swimming and carrying changes can be undone.
		playerWalkSpeed = raycastController.movement.walkSpeed;
	}
	
	void Update () {
		if(ToolBox.gameManager.isPaused)
			return;

		// Runs before the speed changes below, and compares against the position saved on the
		// previous unpaused frame.
		DeterminePlayerTrajectory();

		// While grounded and carrying an object whose tag lacks "EXTRA LARGE", walk speed goes
		// back to the stored base value.
		if(raycastController.IsGrounded() && ToolBox.playerInteractions.puzzleObjectHolding != null && !ToolBox.playerInteractions.puzzleObjectHolding.tag.ToUpper().Contains("EXTRA LARGE")){
			raycastController.movement.walkSpeed = playerWalkSpeed;
		}

		if(raycastController.IsSwimming){
			// Set every frame while swimming, e.g. a base speed of 6 gives 4.
			raycastController.movement.walkSpeed = playerWalkSpeed / 1.5f;
			swimmingLastFrame = true;
		}else{
			// The first frame out of water restores speed and stops the ambience that
			// OnTriggerEnter2D started.
			if(swimmingLastFrame){
				raycastController.movement.walkSpeed = playerWalkSpeed;
				AudioController.Stop("underwater_ambience");
				swimmingLastFrame = false;
			}
		}
	}

	void FixedUpdate () {
		if(ToolBox.gameManager.isPaused)
			return;

		// On-screen buttons: held left/right walk, a jump press jumps once (JUMP_PROCESSED marks it used).
		raycastController.guiDirection = (ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.RIGHT_PRESSED) ? 1 : 0) - (ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.LEFT_PRESSED) ? 1 : 0);
		if(ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.JUMP_PRESSED) && !ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.JUMP_PROCESSED)){
			raycastController.guiJump = true;
			ToolBox.gameGUI.SetJoystickState(JoystickGUIState.JUMP_PROCESSED);
		}

		// While a jump key or the GUI jump is held in water, vertical velocity is set to 5 every
		// physics step, so the player keeps rising at a steady speed.
		if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow) || ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.JUMP_PRESSED)){
			if(ToolBox.playerController.raycastController.IsSwimming){
				raycastController.Velocity = new Vector3(raycastController.Velocity.x, 5);
			}
		}

		// playerIsBouncing is set by a springboard trigger and cleared by
		// DeterminePlayerTrajectory at the next apex or still frame, so the bounce is reapplied on
		// every step until then.
		if(playerIsBouncing){
			ApplyBounceVelocity();
		}
		
		// playerIsHurt is set before the knockback and never cleared. The
		// zero-apex bounce call runs first, then ApplyAttackedVelocity overwrites the whole
		// velocity with the push-back.
		if(playerIsAttacked){
			playerIsHurt = true;
			ApplyBounceVelocity(0, false);
			ApplyAttackedVelocity();
			// Knockback also resets movement speed and makes a held puzzle object be dropped.
			ToolBox.playerInteractions.ResetPlayerMovementSpeed();
			if(ToolBox.playerInteractions.isHoldingPuzzleObject){
				ToolBox.playerInteractions.forcingDropPuzzleObject = true;
			}
		}
	}
	#endregion


	#region Collider Functions
	public void EnableBodyIdleCollider(){
		bodyIdleCollider.gameObject.SetActive(true);
		bodyWalkingCollider.gameObject.SetActive(false);
		ResetIdleRaycastLengths();
	}
	
	/// <summary>
	/// Side 0 is restored as well, unlike in EnableBodyWalkCollider. While something is carried,
	/// sides 1 and 2 gain the object's extra distance when facing right and sides 3 and 4 when
	/// facing left, e.g. 0.5 + 0.3 = 0.8.
	/// </summary>
	public void ResetIdleRaycastLengths(){
		for(int i = 0; i < raycastController.sides.Length;i++){
			raycastController.sides[i].distance = (float) colliderSizeList[i];
			if(ToolBox.playerInteractions.isHoldingPuzzleObject){
				if(i == 2 || i == 1){
					if(ToolBox.playerAnimator.currentDirectionFacing == DirectionFacing.RIGHT){
						raycastController.sides[i].distance += ToolBox.playerInteractions.puzzleObjectHolding.additionalRaycastDistance;
					}
				}
				
				if(i == 3 || i == 4){
					if(ToolBox.playerAnimator.currentDirectionFacing == DirectionFacing.LEFT){
						raycastController.sides[i].distance += ToolBox.playerInteractions.puzzleObjectHolding.additionalRaycastDistance;
					}
				}
			}
		}
	}
	
	public void EnableBodyWalkCollider(){
		bodyIdleCollider.gameObject.SetActive(false);
		bodyWalkingCollider.gameObject.SetActive(true);
		
		for(int i = 1; i < raycastController.sides.Length;i++){ //prevents the ground sensor from resizing
			// Example: base 0.5 × 0.7 = 0.35, plus the carried object's extra distance on the
			// sides selected by facing direction.
			raycastController.sides[i].distance = (float) colliderSizeList[i] * sideRaycastWalkinglengthPercent;
			if(ToolBox.playerInteractions.isHoldingPuzzleObject){
				if(i == 2 || i == 1){
					if(ToolBox.playerAnimator.currentDirectionFacing == DirectionFacing.RIGHT){
						raycastController.sides[i].distance += ToolBox.playerInteractions.puzzleObjectHolding.additionalRaycastDistance;
					}
				}
				
				if(i == 3 || i == 4){
					if(ToolBox.playerAnimator.currentDirectionFacing == DirectionFacing.LEFT){
						raycastController.sides[i].distance += ToolBox.playerInteractions.puzzleObjectHolding.additionalRaycastDistance;
					}
				}
			}

			
		}
	}

	/// <summary>
	/// Compares the current position with the one saved on the previous call; equal coordinates
	/// mean no movement on that axis.
	/// </summary>
	private void DeterminePlayerTrajectory(){
		//Determine vertical trajectory
		if(previousPosition.y == gameObject.transform.position.y){
			verticalTrajectoryState = VerticalTrajectoryState.NO_VERTICAL_MOVEMENT;
		}else{
			if(previousPosition.y > gameObject.transform.position.y){
				verticalTrajectoryState = VerticalTrajectoryState.MOVING_DOWNWARDS;
			}else if(previousPosition.y < gameObject.transform.position.y){
				verticalTrajectoryState = VerticalTrajectoryState.MOVING_UPWARDS;
			}
		}

		//Find the top of the jump
		if( previousVerticalTrajectoryState == VerticalTrajectoryState.MOVING_UPWARDS && verticalTrajectoryState == VerticalTrajectoryState.MOVING_DOWNWARDS || 
		   previousVerticalTrajectoryState == VerticalTrajectoryState.NO_VERTICAL_MOVEMENT && verticalTrajectoryState == VerticalTrajectoryState.MOVING_DOWNWARDS ||
		   previousVerticalTrajectoryState == VerticalTrajectoryState.MOVING_UPWARDS && verticalTrajectoryState == VerticalTrajectoryState.MOVING_DOWNWARDS ||
		   previousVerticalTrajectoryState == VerticalTrajectoryState.NO_VERTICAL_MOVEMENT
		){
			upwardTradjectoryApex = gameObject.transform.position.y;
			// Reaching an apex ends a springboard bounce.
			playerIsBouncing = false;
		}
		
		//Determine horizontal trajectory
		if(previousPosition.x == gameObject.transform.position.x){
			horizontalTrajectoryState = HorizontalTrajectoryState.NO_HORIZONTAL_MOVEMENT;
		}else{
			if(previousPosition.x > gameObject.transform.position.x){
				horizontalTrajectoryState = HorizontalTrajectoryState.MOVING_LEFT;
			}else if(previousPosition.x < gameObject.transform.position.x){
				horizontalTrajectoryState = HorizontalTrajectoryState.MOVING_RIGHT;
			}
		}
	
		// The Vector3 position converts to Vector2, so z is dropped.
		previousPosition = gameObject.transform.position;
		previousVerticalTrajectoryState = verticalTrajectoryState;
	}
	#endregion
	

	#region Trigger Colliders
	/// <summary>
	/// Tags are matched by upper-cased substring and the first matching branch wins, so the order
	/// of these checks decides which behaviour a tag gets.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D colliderObj){
		if(colliderObj.tag.ToUpper().Contains("BACK AND FORTH PLATFORM")){
			platformComponent = colliderObj.gameObject.GetComponent<BackAndForthPlatform2D>();
			// ParentOnStand receives the raycast controller, and OnTriggerExit2D unparents the
			// player when it leaves the transform it was parented to.
			platformComponent.ParentOnStand(ToolBox.playerController.raycastController);
		}else if(colliderObj.tag.ToUpper().Contains("UP AND DOWN PLATFORM")){
			platformComponent = colliderObj.gameObject.GetComponent<UpAndDownPlatform2D>();
			platformComponent.ParentOnStand(ToolBox.playerController.raycastController);
		}else if(colliderObj.tag.ToUpper().Contains("FALLING PLATFORM")){	
			if(platformComponent != null){
				gameObject.transform.parent = null;
			}
			// A falling platform is only recorded; the player is not parented to it.
			platformComponent = colliderObj.gameObject.GetComponent<TimedFallingPlatform>();
		}else if(colliderObj.tag.ToUpper().Contains("SPRINGBOARD PLATFORM")){
			if(platformComponent != null){
				gameObject.transform.parent = null;
			}
			
			// Only raises the flag; FixedUpdate applies the bounce. The platform's name picks
			// between the small and normal animation.
			playerIsBouncing = true;
			if(colliderObj.name.ToUpper().Contains("SMALL")){
				colliderObj.GetComponent<Animator>().Play("Small Bounce Platform Action");
			}else{
				colliderObj.GetComponent<Animator>().Play("Bounce Platform Action");
			}
		}else if(colliderObj.tag.ToUpper().Contains("BOUNCEBACK OBJECT")){
			if(platformComponent != null){
				gameObject.transform.parent = null;
			}
			
			// Attack state is taken from the object: push-back speed, an input-only stun and the
			// stun length that HurtAndStunnnedDelay waits on.
			playerIsAttacked = true;
			pushBackSpeed = colliderObj.gameObject.GetComponent<BounceBackObject>().bounceVelocity;
			ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_ONLY;
			ToolBox.playerController.raycastController.Stun(colliderObj.gameObject.GetComponent<BounceBackObject>().stunTime);
			hurtStunTime = colliderObj.gameObject.GetComponent<BounceBackObject>().stunTime;
			// A spike hit fails level 4's skill goal, kept by the SkillAccomplishedCheck on the exit door.
			SkillAccomplishedCheck skillCheck = FindObjectOfType<SkillAccomplishedCheck>();
			if(skillCheck != null) skillCheck.lvl04_hasBeenInjuredBySpike = true;

			// When ObjectIsToTheLeft returns true, enemyIsToTheRight is set, and
			// ApplyAttackedVelocity then negates the horizontal push.
			if(Utility.ObjectIsToTheLeft(gameObject, colliderObj.gameObject)){
				enemyIsToTheRight = true;
			}else{
				enemyIsToTheRight = false;
			}
		}else if(colliderObj.tag.ToUpper().Contains("BOUNCEBACK ENEMY")){
			if(platformComponent != null){
				gameObject.transform.parent = null;
			}

			if(colliderObj.gameObject.GetComponent<EnemyPatrol2D>().canSquash){
				// The enemy is squashed only if the player's y is at least the enemy's y plus
				// ySquashVal; with the enemy at 2 and ySquashVal 0.5, the player must be at 2.5 or
				// higher.
				if(gameObject.transform.position.y >= colliderObj.gameObject.transform.position.y + colliderObj.gameObject.GetComponent<EnemyPatrol2D>().ySquashVal){
					// Passing an apex 0.05 above the player gives 0.05 / 1.5 + 0.4 ≈ 0.433, a
					// small hop of about 5.2 when maxBounceSpeed is 12, with no spring sound.
					ApplyBounceVelocity(ToolBox.playerController.transform.position.y + 0.05f, false);				

					colliderObj.gameObject.GetComponent<EnemyPatrol2D>().SquashEnemy();
				}else{
					playerIsAttacked = true;
					pushBackSpeed = colliderObj.gameObject.GetComponent<EnemyPatrol2D>().bounceVelocity;
					if(colliderObj.gameObject.GetComponent<EnemyPatrol2D>().getsAngry){
						colliderObj.gameObject.GetComponent<EnemyPatrol2D>().setAngry();
					}
					ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_ONLY;
					ToolBox.playerController.raycastController.Stun(colliderObj.gameObject.GetComponent<EnemyPatrol2D>().stunTime);
					hurtStunTime = colliderObj.gameObject.GetComponent<EnemyPatrol2D>().stunTime;

					if(Utility.ObjectIsToTheLeft(gameObject, colliderObj.gameObject)){
						enemyIsToTheRight = true;
					}else{
						enemyIsToTheRight = false;
					}
				}
			}else{
				playerIsAttacked = true;
				pushBackSpeed = colliderObj.gameObject.GetComponent<EnemyPatrol2D>().bounceVelocity;
				if(colliderObj.gameObject.GetComponent<EnemyPatrol2D>().getsAngry){
					colliderObj.gameObject.GetComponent<EnemyPatrol2D>().setAngry();
				}
				ToolBox.playerController.raycastController.stun = StunType.STOP_INPUT_ONLY;
				ToolBox.playerController.raycastController.Stun(colliderObj.gameObject.GetComponent<EnemyPatrol2D>().stunTime);
				hurtStunTime = colliderObj.gameObject.GetComponent<EnemyPatrol2D>().stunTime;

				if(Utility.ObjectIsToTheLeft(gameObject, colliderObj.gameObject)){
					enemyIsToTheRight = true;
				}else{
					enemyIsToTheRight = false;
				}
			}
		}else if(colliderObj.tag.ToUpper().Contains("LADDER PLATFORM")){
			isStandingOnLadderPlatform = true;
		}else if(colliderObj.tag.ToUpper().Contains("WATER")){
			ToolBox.playerController.raycastController.IsSwimming = true;
			ToolBox.playerController.raycastController.ForceSetCharacterState(CharacterState.SWIMMING);
			gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
		
			if(ToolBox.playerInteractions.isHoldingPuzzleObject){
				ToolBox.playerInteractions.puzzleObjectHolding.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Default";
			}

			AudioController.Play("underwater_ambience", gameObject.transform.position);
		}else{
			// Any other tag resets the push-back speed to 0.
			pushBackSpeed = 0;
		}
	}

	private void OnCollision2D(Collider2D colliderObj){
		Debug.Log("$$$$$$$$$$$$$$ OnCollision2D() $$$$$$$$$$$$$");
	}

	private void OnTriggerExit2D(Collider2D colliderObj){
		// The checks are an else-if chain, so leaving the trigger that is the current parent skips
		// the ladder and water checks. On leaving water, walk speed is restored by Update through
		// swimmingLastFrame.
		if(this.gameObject.transform.parent == colliderObj.transform){
			gameObject.transform.parent = null;
		}else if(colliderObj.tag.ToUpper().Contains("LADDER PLATFORM")){
			isStandingOnLadderPlatform = false;
		}else if(colliderObj.tag.ToUpper().Contains("WATER")){
			ToolBox.playerController.raycastController.IsSwimming = false;
			gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Player Layer";
			if(ToolBox.playerInteractions.isHoldingPuzzleObject){
				ToolBox.playerInteractions.puzzleObjectHolding.gameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Puzzle Object Layer";
			}
		}
	}
	#endregion
	

	#region Player Action Functions
	/// <summary>
	/// A value of 0 means use the recorded apex, so an explicit apex of exactly 0 also falls back
	/// to it. Example: falling 0.9 below the apex gives 0.6 + 0.4 = 1.0, the full maxBounceSpeed.
	/// </summary>
	private void ApplyBounceVelocity(float initialUpwardApex = 0, bool playSpringSound = true){
		if(initialUpwardApex == 0){
			bounceSpeedPercentage = ((upwardTradjectoryApex - transform.position.y) / 1.5f) + bounceSpeedBoost;	
		}else{
			bounceSpeedPercentage = ((initialUpwardApex - transform.position.y) /  1.5f) + bounceSpeedBoost;
		}

		if(bounceSpeedPercentage > 1){
			bounceSpeedPercentage = 1;
		}
		
		bounceSpeed = maxBounceSpeed * bounceSpeedPercentage;
		// Lerp moves the speed only slightly toward the maximum: with a step of 0.02, 6 becomes
		// 6.12.
		verticalSpeed = Mathf.Lerp(bounceSpeed, maxBounceSpeed, Time.deltaTime);
		
		if(playerIsBouncing){
			// During a springboard bounce horizontal velocity is halved; otherwise it is kept.
			raycastController.Velocity = new Vector3(raycastController.Velocity.x / 2,verticalSpeed);
		}else{
			raycastController.Velocity = new Vector3(raycastController.Velocity.x,verticalSpeed);
		}
		
		if(playSpringSound){
			AudioController.Play("springboard", gameObject.transform);
		}
	}
	
	private void ApplyAttackedVelocity(){
		verticalSpeed = pushBackSpeed;
		// Both axes use the same speed, so a push-back of 20 gives (20, 20), or (-20, 20) when the
		// enemy is to the right.
		horizontalSpeed = pushBackSpeed;
		
		if(enemyIsToTheRight){
			horizontalSpeed *= -1;
		}
		
		AudioController.Play("player_creature_damage", ToolBox.playerController.transform.position);
		raycastController.Velocity = new Vector3(horizontalSpeed, verticalSpeed);
		// Clearing the flag means the knockback is applied on one physics step only.
		playerIsAttacked = false;

		if(ToolBox.gameGUI.vibrationToggle.value){
			Handheld.Vibrate();
		}
		StartCoroutine("HurtAndStunnnedDelay");
	}

	public IEnumerator HurtAndStunnnedDelay(){
		// The first part of the coroutine runs inside StartCoroutine, so hurtStunTime is read as
		// it is at that moment. Example: two hits 0.2 s apart each wait stun + 0.5, and isHurt
		// stays true until the second wait ends.
		hurtByEnemyCount++;
		GetComponent<Animator>().SetBool("isHurt", true);
		yield return new WaitForSeconds(hurtStunTime + 0.5f);
		
		hurtByEnemyCount--;
		if(hurtByEnemyCount == 0){
			GetComponent<Animator>().SetBool("isHurt", false);
		}
	}

	/// <summary>
	/// Toggles the flash every half second while stunned.
	/// </summary>
	public IEnumerator CollideFlash(){
		// The state is checked only once per full second, so the flash can run up to a second past
		// the stun, and it always ends switched off.
		while(ToolBox.playerController.raycastController.State == CharacterState.STUNNED){
			ToolBox.playerInteractions.playerWhiteFlash.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			ToolBox.playerInteractions.playerWhiteFlash.SetActive(false);
			yield return new WaitForSeconds(0.5f);
		}
	}

	public bool PlayerIsDoingAction(){
		// GetKeyDown is true only in the frame the key goes down, so this must be called from
		// per-frame code to see a press.
		if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S) || ToolBox.playerInteractions.guiActionThisFrame){
			return true;
		}

		return false;
	}
	#endregion
	
	public void OnDestroy(){
		print (" >>>>>>>>>>>> PlayerController is being destroyed... ");
	}
}
