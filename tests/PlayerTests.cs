/*
 * Tests the player in the booted game by building each scene object next to the player, sending it
 * the trigger messages the physics engine would send, then pressing keys or on-screen buttons and
 * running the engine frame by frame or for a span of seconds. Every test calls Start first, so
 * each begins from a freshly booted title scene. The helpers build on one another: Make places a
 * collider object dx to the right of the player; Pickup, MakeDoor, ExitDoor and LeverFor fill in
 * the fields a scene would set; Touch and Reach deliver contacts in either direction. ExitLevel is
 * shared by two tests and walks four levels' exit doors in turn.
 */
using System;
using UnityEngine;
using Xunit;

// What the player does in the booted game: movement, on-screen controls, carrying, switches, the exit door's
// skill goals and the camera. Level content is built as a scene holds it, next to the player.
public class PlayerTests
{
	/// <summary>
	/// Each property reads ToolBox again on every access, so after TestScene.Load or a new boot it
	/// follows whatever objects ToolBox then holds rather than a value captured earlier.
	/// </summary>
	static PlayerInteractions Pi { get { return ToolBox.playerInteractions; } }
	static GameObject Player { get { return Pi.gameObject; } }
	static RaycastCharacterController2D Rc { get { return ToolBox.playerController.raycastController; } }
	static Animator Anim { get { return Player.GetComponent<Animator>(); } }
	static GameGUI Gui { get { return ToolBox.gameGUI; } }
	static Level Current { get { return ToolBox.gameManager.currentLevel; } }
	static float X { get { return Player.transform.position.x; } }
	static float Y { get { return Player.transform.position.y; } }

	// Boots into the title scene, where the player stands idle.
	static void Start()
	{
		Debug.quiet = true;
		TestScene.Boot();
	}

	// A scene object with a collider and the given components, dx to the right of the player.
	static GameObject Make(string name, string tag, float dx, params Type[] types)
	{
		GameObject go = new GameObject(name) { tag = tag };
		// Only x is offset, so the object sits at the player's height and depth, inside the
		// player's trigger reach for the default small dx.
		go.transform.position = Player.transform.position + new Vector3(dx, 0, 0);
		// The collider comes first so Touch and Reach always find a Collider2D through
		// GetComponent; the extra component types are added after it in the order given.
		go.AddComponent<BoxCollider2D>();
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// T is added after the listed types and returned instead of the GameObject; with the defaults
	/// the object is untagged and 0.3 to the right of the player.
	/// </summary>
	static T Make<T>(string name, string tag = "Untagged", float dx = 0.3f, params Type[] types) where T : Component
	{
		return Make(name, tag, dx, types).AddComponent<T>();
	}

	static PuzzleObject Pickup(string name, string tag = "Pickup Puzzle Object")
	{
		// The tag decides how the player treats the object; the Rigidbody2D lets tests watch
		// isKinematic switch on pickup and off on drop.
		return Make<PuzzleObject>(name, tag, 0.3f, typeof(SpriteRenderer), typeof(Rigidbody2D));
	}

	static Door MakeDoor(string name, float dx = 0.5f)
	{
		Door d = Make<Door>(name, "Untagged", dx, typeof(Animator));
		// Both sound clips are set, so opening and closing a door each have a clip to play.
		d.doorOpenSound = new AudioClip("door_open", 1f);
		d.doorCloseSound = new AudioClip("door_close", 1f);
		return d;
	}

	// A level's exit door, locked with key, with the skill check on it.
	static Door ExitDoor(PuzzleObject key)
	{
		Door d = MakeDoor("Exit Door");
		// The chained assignment sets both flags true.
		d.doorIsLocked = d.isExitDoor = true;
		d.doorType = DoorType.LOCKED_WOOD_DOOR;
		d.keyObj = key;
		// The Chamber scene named here is what the all-levels test waits for after the sixth exit
		// door.
		d.gameLevelWarpTo = "Chapter 01 Level Chamber";
		// The check is added with none of its watched objects set; ExitLevel fills them by
		// reflection before the level starts running.
		d.gameObject.AddComponent<SkillAccomplishedCheck>();
		return d;
	}

	// A lever switching target (and its child), in the player's reach.
	static Lever LeverFor(GameObject target)
	{
		Lever lever = Make<Lever>("Lever", "Untagged", 0.3f, typeof(Animator));
		lever.animator = lever.GetComponent<Animator>();
		lever.leverSound = new AudioClip("lever", 1f);
		lever.objectToToggle = target;
		// The lever test reads this object as the target's first child and expects it to switch on
		// and off together with the target.
		new GameObject(target.name + " Bars").transform.parent = target.transform;
		// Touching the lever here puts it in the player's contacts, so callers only need to press
		// the action key.
		Touch(lever);
		return lever;
	}

	// The player's trigger contact with go; Reach: go's own trigger hears of the player.
	static void Touch(Component c, bool enter = true) { Touch(c.gameObject, enter); }
	static void Touch(GameObject go, bool enter = true)
	{
		// The message goes to the player with go's collider, as when the player's trigger overlaps
		// go; enter false sends the exit message that ends the contact.
		Player.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", go.GetComponent<Collider2D>());
	}
	/// <summary>
	/// Reach works the other way round: c itself receives the message with the player's collider,
	/// for objects whose own trigger scripts react, such as buttons and the timer stop.
	/// </summary>
	static void Reach(Component c, string message) { c.SendMessage(message, Player.GetComponent<Collider2D>()); }

	static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		Engine.Run(seconds);
		Input.SetKey(key, false);
		// One more frame after the release, so the engine has handled the key coming up before the
		// caller asserts.
		Engine.Step();
	}

	[Fact]
	public void ArrowKeysWalkAndFlipTheSpriteAndSpaceJumps()
	{
		Start();
		float x = X, y = Y;
		Hold(KeyCode.RightArrow, 0.5f);
		// Half a second of walking moves 1.5 units, which is 3 units per second and matches the
		// land walkSpeed checked in the water test.
		Assert.Equal(x + 1.5f, X, 3);
		Assert.Equal(DirectionFacing.RIGHT, ToolBox.playerAnimator.currentDirectionFacing);
		// Facing right flips the sprite through a localScale.x of -1; facing left restores 1.
		Assert.Equal(-1f, Player.transform.localScale.x);

		Hold(KeyCode.LeftArrow, 0.5f);
		Assert.Equal(x, X, 3);
		Assert.Equal(DirectionFacing.LEFT, ToolBox.playerAnimator.currentDirectionFacing);
		Assert.Equal(1f, Player.transform.localScale.x);

		TestScene.Tap(KeyCode.Space);
		// One tapped frame is already enough to lift the player more than 0.2 above the start.
		Assert.True(Y > y + 0.2f);
		Assert.True(Anim.GetBool("isJumping"));
		Engine.Run(1f);
		// After a second the player has landed back at exactly the starting height, and the jump
		// flag has cleared.
		Assert.Equal(y, Y);
		Assert.False(Anim.GetBool("isJumping"));
	}

	[Fact]
	public void HoldingOnScreenRightWalksAndRunsReleasingStopsAndAnActionPressActsOnce()
	{
		Start();
		float x = X;
		Gui.rightButton.SendMessage("OnPress", true);
		Engine.Run(0.5f);
		// The on-screen button walks at the same 3 units per second as the arrow key.
		Assert.Equal(x + 1.5f, X, 3);
		Assert.True(Anim.GetBool("isRunning"));
		Gui.rightButton.SendMessage("OnPress", false);
		// One frame after the release lets the stop take effect before the new starting x is read.
		Engine.Step();
		x = X;
		Engine.Run(0.2f);
		Assert.Equal(x, X);
		Assert.False(Anim.GetBool("isRunning"));

		GameObject gate = new GameObject("Gate");
		Lever lever = LeverFor(gate);
		Gui.actionButton.SendMessage("OnPress", true);
		Engine.Step();
		Assert.Equal(ToggleState.ACTIVE, lever.toggleState);
		// A second frame with the button still held must not toggle the lever again; only a fresh
		// press does.
		Engine.Step(); // still held
		Assert.Equal(ToggleState.ACTIVE, lever.toggleState);
		Gui.actionButton.SendMessage("OnPress", false);
		// Release and press again within one frame: this new press switches the lever back.
		Gui.actionButton.SendMessage("OnPress", true);
		Engine.Step();
		Assert.Equal(ToggleState.INACTIVE, lever.toggleState);
	}

	[Fact]
	public void DraggingOverOnScreenButtonsWalksAndJumpsAndActsEachTime()
	{
		Start();
		GameObject gate = new GameObject("Gate");
		LeverFor(gate);
		float x = X, y = Y;
		Gui.leftButton.SendMessage("OnDragOver", Gui.leftButton);
		Engine.Run(0.5f);
		Assert.Equal(x - 1.5f, X, 3);
		Gui.leftButton.SendMessage("OnDragOut", Gui.leftButton);
		Engine.Step();
		x = X;
		Engine.Step();
		Assert.Equal(x, X);

		// A touch sliding over the jump or action button and off again, twice.
		for (int i = 0; i < 2; i++)
		{
			Gui.actionButton.SendMessage("OnDragOver", Gui.actionButton);
			Engine.Step();
			// The gate starts switched off by its lever, so the first pass turns it on and the
			// second turns it off again.
			Assert.True(gate.activeSelf == (i == 0), "action " + i);
			Gui.actionButton.SendMessage("OnDragOut", Gui.actionButton);
			Gui.jumpButton.SendMessage("OnDragOver", Gui.jumpButton);
			Engine.Step();
			Assert.True(Y > y, "jump " + i);
			Gui.jumpButton.SendMessage("OnDragOut", Gui.jumpButton);
			// A second of waiting lets the jump land, so the second pass jumps from the ground and
			// is compared against the same y.
			Engine.Run(1f);
		}
	}

	[Fact]
	public void InWaterThePlayerSwimsShowsTheSwimAnimationAndJumpSwimsUp()
	{
		Start();
		// A dx of 0 places the water exactly on the player.
		GameObject water = Make("Water", "Water", 0f);
		Touch(water);
		Engine.Step();
		Assert.True(Rc.IsSwimming);
		Assert.True(Anim.GetBool("isSwimming"));
		// Swimming drops walkSpeed from 3 to 2.
		Assert.Equal(2f, Rc.movement.walkSpeed, 3);
		Assert.True(AudioController.IsPlaying("underwater_ambience"));

		float y = Y;
		Hold(KeyCode.Space, 0.3f);
		// Holding jump for 0.3 s in water lifts the player more than a unit while the swim
		// animation stays on.
		Assert.True(Y > y + 1f);
		Assert.True(Anim.GetBool("isSwimming"));

		Touch(water, false);
		Engine.Step();
		Assert.False(Rc.IsSwimming);
		Assert.Equal(3f, Rc.movement.walkSpeed);
		Assert.False(AudioController.IsPlaying("underwater_ambience"));
	}

	[Fact]
	public void HitsPushThePlayerAwayAndStunItAndSquashableEnemiesAreSquashedOnlyFromAbove()
	{
		Start();
		PuzzleObject box = Pickup("Wooden Box");
		Touch(box);
		// The box is picked up first so the test can show that a hit makes the player drop what it
		// carries.
		TestScene.Tap();
		BounceBackObject spikes = Make<BounceBackObject>("Spikes", "BounceBack Object", 0.5f);
		spikes.bounceVelocity = 4f;
		spikes.stunTime = 0.5f;
		float x = X;
		Touch(spikes);
		// The right arrow stays held through the hit: while stunned the player is still pushed
		// left more than a unit, and once the 0.5 s stun is over (0.4 + 0.7 s later) the held key
		// walks it right again.
		Input.SetKey(KeyCode.RightArrow, true);
		Engine.Run(0.4f);
		Assert.True(X < x - 1f);
		Assert.Equal(CharacterState.STUNNED, Rc.State);
		Assert.True(Anim.GetBool("isHurt"));
		Assert.False(Pi.isHoldingPuzzleObject);
		Assert.Null(box.transform.parent);
		Engine.Run(0.7f);
		x = X;
		Engine.Run(0.2f);
		Assert.True(X > x);
		Assert.False(Anim.GetBool("isHurt"));
		Input.SetKey(KeyCode.RightArrow, false);

		// The rat sits to the player's left, so its push sends the player rightwards, giving a
		// positive x velocity.
		EnemyPatrol2D rat = Make<EnemyPatrol2D>("Rat", "BounceBack Enemy", -0.5f);
		rat.getsAngry = rat.canSquash = true;
		rat.ySquashVal = 0.3f;
		rat.bounceVelocity = 3f;
		rat.stunTime = 0.5f;
		Touch(rat);
		Engine.Step();
		Assert.True(rat.hasBeenAngered);
		Assert.True(rat.gameObject.activeSelf);
		Assert.Equal(CharacterState.STUNNED, Rc.State);
		Assert.True(Rc.Velocity.x > 0);
		Engine.Run(1f);

		// Moving the rat 0.2 right and 0.4 below the player puts the player on top of it; this
		// contact removes the rat and bounces the player up without a stun.
		rat.transform.position = Player.transform.position + new Vector3(0.2f, -0.4f, 0);
		float y = Y;
		Touch(rat);
		Engine.Step();
		Assert.False(rat.gameObject.activeSelf);
		Assert.NotEqual(CharacterState.STUNNED, Rc.State);
		Assert.True(Y > y);
	}

	[Fact]
	public void PlatformsCarryBounceAndHoldThePlayer()
	{
		Start();
		BackAndForthPlatform2D lift = Make<BackAndForthPlatform2D>("Lift", "Back And Forth Platform", 0f);
		Touch(lift);
		float x = X;
		Engine.Run(0.5f);
		// Touching the platform parents the player to it, so the player rides along: 0.5 units in
		// half a second.
		Assert.Same(lift.transform, Player.transform.parent);
		Assert.Equal(x + 0.5f, X, 3);
		// Stepping off the platform ends the ride, and so does stepping onto a falling platform.
		Touch(lift, false);
		Assert.Null(Player.transform.parent);
		Touch(lift);
		// Touching a falling platform while on the lift also unparents the player.
		Touch(Make("Ledge", "Falling Platform", 0f, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(TimedFallingPlatform)));
		Assert.Null(Player.transform.parent);

		GameObject spring = Make("Springboard", "Springboard Platform", 0f, typeof(Animator));
		float y = Y;
		Touch(spring);
		Engine.Run(0.1f);
		// The springboard plays its bounce state and throws the player more than 0.2 up within 0.1
		// s.
		Assert.Equal("Bounce Platform Action", spring.GetComponent<Animator>().currentState);
		Assert.True(Y > y + 0.2f);

		GameObject ladder = Make("Ladder", "Ladder Platform", 0f);
		Touch(ladder);
		Assert.True(ToolBox.playerController.isStandingOnLadderPlatform);
		Touch(ladder, false);
		Assert.False(ToolBox.playerController.isStandingOnLadderPlatform);
	}

	[Fact]
	public void PutDownInFrontAndPickUpAgainNothingCarriedIntoTheNextLevelAndAJewelIsFound()
	{
		Start();
		PuzzleObject box = Pickup("Wooden Box");
		Rigidbody2D body = box.GetComponent<Rigidbody2D>();
		Touch(box);
		TestScene.Tap();
		Assert.Same(box, Pi.puzzleObjectHolding);
		Assert.True(Pi.isHoldingPuzzleObject);
		// Picking up parents the box to the player and makes its body kinematic, so it moves with
		// the player and not by physics.
		Assert.Same(Player.transform, box.transform.parent);
		Assert.Equal(HoldState.PICKED_UP, box.holdState);
		Assert.True(body.isKinematic);

		Hold(KeyCode.RightArrow, 0.5f);
		TestScene.Tap();
		Assert.False(Pi.isHoldingPuzzleObject);
		Assert.Null(Pi.puzzleObjectHolding);
		Assert.Null(box.transform.parent);
		Assert.Equal(HoldState.NOT_HELD, box.holdState);
		Assert.False(body.isKinematic);
		// Dropped while facing right after walking, the box lands 0.3 in front of the player.
		Assert.Equal(X + 0.3f, box.transform.position.x, 3);
		TestScene.Tap();
		Assert.Same(box, Pi.puzzleObjectHolding);

		// Loading the next level empties both of the player's object lists and destroys the
		// carried box with the old scene; Unity's equality reports the destroyed box as null.
		TestScene.Load("Chapter 01 Level 02");
		Assert.False(Pi.isHoldingPuzzleObject);
		Assert.Empty(Pi.puzzleObjectCollisionList);
		Assert.Empty(Pi.puzzleObjectPickupList);
		Assert.True(box == null);

		// A one-second star display lets the star be seen hiding within the second that follows.
		Gui.starDisplayDuration = 1f;
		PuzzleObject jewel = Pickup("Ice Jewel");
		Touch(jewel);
		TestScene.Tap();
		Assert.True(Current.SecretFound);
		Assert.True(Pi.starAboveHeadObj.activeSelf);
		// A jewel alone shows one star above the head, not the double star.
		Assert.False(Pi.starx2ImageObj.activeSelf);
		Assert.Equal(100.0, Social.reportedProgress["lvl_2_Jewel_Achievement_ID"]);
		Engine.Run(1f);
		Assert.False(Pi.starAboveHeadObj.activeSelf);
	}

	[Fact]
	public void ACrateThatFallsFromTheHandsIsDroppedAndBreaksOnLanding()
	{
		Start();
		CratePuzzle crate = Make<CratePuzzle>("Crate", "Pickup Puzzle Object", 0.3f, typeof(Rigidbody2D));
		GameObject broken = crate.brokenCrateObj = new GameObject("Broken Crate");
		broken.SetActive(false);
		Touch(crate);
		TestScene.Tap();
		Assert.True(Pi.isHoldingPuzzleObject);

		Player.transform.position += new Vector3(0, -3.5f, 0); // off a ledge with it
		// Dropping the player 3.5 units in one move forces the crate out of its hands within a
		// couple of frames.
		Engine.Run(0.04f);
		Assert.False(Pi.isHoldingPuzzleObject);
		Assert.Null(crate.transform.parent);
		Rigidbody2D body = crate.GetComponent<Rigidbody2D>();
		Assert.False(body.isKinematic);

		body.velocity = new Vector2(0, -8f);
		// One frame falling at 8 units per second followed by one frame at rest counts as a hard
		// landing, which swaps the crate for its broken one.
		Engine.Step();
		body.velocity = Vector2.zero;
		Engine.Step();
		Assert.False(crate.gameObject.activeSelf);
		Assert.True(broken.activeSelf);
		Assert.Empty(Pi.puzzleObjectCollisionList);
	}

	[Fact]
	public void ExtraLargeLoadSlowsThePlayerHintShinesAfterTheDelayAndTheStoveHandsOverItsShovel()
	{
		Start();
		// With a one-second hint delay, the shine appears within the 1.1 s run after the player
		// puts the barrel down.
		ToolBox.gameManager.puzzleObjectHintDelay = 1f;
		StoveTools stove = Make<StoveTools>("Stove", "Untagged", 0.3f, typeof(SpriteRenderer), typeof(Animator));
		stove.animator = stove.GetComponent<Animator>();
		stove.shinyHintPFX = new GameObject("Shine");
		PuzzleObject shovel = stove.holdableShovelPzlObj = Pickup("Holdable Shovel");
		shovel.gameObject.SetActive(false);

		PuzzleObject barrel = Pickup("Barrel", "Pickup Puzzle Object EXTRA LARGE");
		Touch(barrel);
		TestScene.Tap();
		// An extra large load halves walkSpeed from 3 to 1.5, so half a second covers 0.75 units
		// instead of 1.5.
		Assert.Equal(1.5f, Rc.movement.walkSpeed);
		float x = X;
		Hold(KeyCode.RightArrow, 0.5f);
		Assert.Equal(x + 0.75f, X, 3);
		// No hint shines while the player carries something.
		Assert.False(stove.shinyHintPFX.activeSelf);

		TestScene.Tap();
		Assert.Equal(3f, Rc.movement.walkSpeed);
		Engine.Run(1.1f);
		Assert.True(ToolBox.gameManager.displayHintShine);
		Assert.True(stove.shinyHintPFX.activeSelf);

		Touch(barrel, false);
		Touch(stove);
		TestScene.Tap();
		// Acting at the stove switches the shovel on at the player; the contact sent here lets the
		// forced pickup finish on the next frame and clears the hint.
		Touch(shovel); // switched on at the player
		Engine.Step();
		Assert.Same(shovel, Pi.puzzleObjectHolding);
		Assert.False(Pi.forcingPickUpPuzzleObject);
		Assert.False(ToolBox.gameManager.displayHintShine);
		Assert.False(stove.shinyHintPFX.activeSelf);
	}

	[Fact]
	public void LeverTogglesItsObjectsOnOneActionAndBackOnTheNextAndATimedLeverUndoesItself()
	{
		Start();
		GameObject gate = new GameObject("Gate");
		Lever lever = LeverFor(gate);
		GameObject bars = gate.transform.GetChild(0).gameObject;
		// One frame lets the lever start and switch its target off.
		Engine.Step();
		Assert.False(gate.activeSelf);
		TestScene.Tap();
		Assert.True(gate.activeSelf && bars.activeSelf);
		Assert.Equal(ToggleState.ACTIVE, lever.toggleState);
		TestScene.Tap();
		Assert.False(gate.activeSelf || bars.activeSelf);
		Assert.Equal(ToggleState.INACTIVE, lever.toggleState);

		lever.isTimedLever = true;
		lever.leverTimer = 0.5f;
		// A timed lever turns the gate on and plays the clock ticking until its 0.5 s run out,
		// then switches the gate back off.
		TestScene.Tap();
		Assert.True(gate.activeSelf);
		Assert.True(AudioController.IsPlaying("old-clock-ticking"));
		Engine.Run(0.5f);
		Assert.False(gate.activeSelf);
		Assert.False(AudioController.IsPlaying("old-clock-ticking"));

		// Reaching the timer's stop keeps the lever pulled.
		TestScene.Tap();
		DisableLeverTimer stop = Make<DisableLeverTimer>("Timer Stop");
		stop.leverObj = lever;
		Reach(stop, "OnTriggerEnter2D");
		// With the stop reached, a full second passes without the gate switching back off, and the
		// ticking is silent.
		Engine.Run(1f);
		Assert.True(gate.activeSelf);
		Assert.False(AudioController.IsPlaying("old-clock-ticking"));
	}

	[Fact]
	public void DoorsRefuseAnotherKeyStayChainedTeleportAndOpenIntoTheirLevel()
	{
		Start();
		// Warping is not allowed until the game manager says so; waiting here lets the plain door
		// load its level at the end.
		TestScene.RunUntil(() => ToolBox.gameManager.levelWarpAllowed);
		PuzzleObject key = Pickup("Locked Door Key");
		Touch(key);
		TestScene.Tap();
		Door plain = MakeDoor("Wood Door");
		plain.warpToLevel = true;
		plain.gameLevelWarpTo = "Chapter 01 Level 02";
		Touch(plain);
		// Carrying the key to a door that wants none is refused: the key stays in the player's
		// hands and the negative sound plays.
		TestScene.Tap();
		Assert.Same(key, Pi.puzzleObjectHolding);
		Assert.Equal(ToggleState.INACTIVE, plain.toggleState);
		Assert.True(AudioController.IsPlaying("negative"));

		// A key of the same name is not the locked door's own key.
		Door locked = MakeDoor("Locked Door");
		locked.doorIsLocked = true;
		locked.keyObj = Pickup("Locked Door Key");
		Touch(plain, false);
		Touch(locked);
		TestScene.Tap();
		// The player's key is a different object from the one the door holds, so the door stays
		// shut.
		Assert.Same(key, Pi.puzzleObjectHolding);
		Assert.Equal(ToggleState.INACTIVE, locked.toggleState);

		Door chained = MakeDoor("Chained Door");
		chained.doorIsLocked = chained.doorIsChained = true;
		Touch(chained);
		TestScene.Tap();
		Assert.Equal(ToggleState.INACTIVE, chained.toggleState);
		Assert.True(AudioController.IsPlaying("door_chains"));

		// The far door is 8 units away; teleporting puts the player 0.25 past it, and it shows
		// open for under a second before closing.
		Door far = MakeDoor("Far Door", 8f);
		Door near = MakeDoor("Near Door");
		near.teleportDestDoor = far;
		Touch(near);
		TestScene.Tap();
		Assert.Equal(far.transform.position.x + 0.25f, X, 3);
		Assert.Equal(ToggleState.ACTIVE, far.toggleState);
		Engine.Run(1f);
		Assert.Equal(ToggleState.INACTIVE, far.toggleState);
		Assert.Equal(ToggleState.INACTIVE, near.toggleState);

		Touch(near, false);
		// No door is in contact any more, so this tap only puts the key down.
		TestScene.Tap(); // puts the key down
		Touch(plain);
		TestScene.Tap();
		// Empty-handed, the plain warp door opens and the game starts loading level 02.
		Assert.Equal(ToggleState.ACTIVE, plain.toggleState);
		Assert.True(ToolBox.gameManager.isLoadingNewLevel);
		Assert.Equal("Chapter 01 Level 02", Current.Name);
	}

	[Fact]
	public void WarpOrbValveAndPressureButtonAct()
	{
		Start();
		GameObject dest = new GameObject("Orb Exit");
		dest.transform.position = new Vector3(6f, 2f, 0);
		WarpOrb orb = Make<WarpOrb>("Warp Orb");
		orb.warpDestObj = dest;
		Touch(orb);
		TestScene.Tap();
		Engine.Run(0.5f);
		// The orb sets down the player 0.25 to the right of its destination, the same offset the
		// teleport door uses.
		Assert.Equal(new Vector3(6.25f, 2f, 0), Player.transform.position);

		WaterPipe valve = Make<WaterPipe>("Valve", "Untagged", 0.3f, typeof(Animator));
		valve.animator = valve.GetComponent<Animator>();
		// Only the dry pool starts active; the first turn of the valve shows the half pool and the
		// next returns to dry.
		GameObject empty = valve.objectToToggle3 = new GameObject("Dry Pool");
		GameObject half = valve.objectToToggle = new GameObject("Half Pool");
		valve.objectToToggle2 = new GameObject("Full Pool");
		valve.particleEmit = new GameObject("Pipe Spray");
		half.SetActive(false);
		valve.objectToToggle2.SetActive(false);
		Touch(orb, false);
		Touch(valve);
		TestScene.Tap();
		Assert.True(half.activeSelf);
		Assert.False(empty.activeSelf);
		Assert.True(AudioController.IsPlaying("water_sewer_ambience 1"));
		TestScene.Tap();
		Assert.True(empty.activeSelf);
		Assert.False(half.activeSelf);
		Assert.False(AudioController.IsPlaying("water_sewer_ambience 1"));

		// A pressure button runs its platform while the player, or a crate that is not carried, is on it.
		ButtonToggle button = Make<ButtonToggle>("Floor Button", "Untagged", 0.3f, typeof(Animator));
		button.animator = button.GetComponent<Animator>();
		GameObject lift = Make("Lift", "Back And Forth Platform", 3f, typeof(BackAndForthPlatform2D));
		ButtonMovingPlatformToggle link = new GameObject("Lift Switch").AddComponent<ButtonMovingPlatformToggle>();
		link.button = button;
		link.movingPlatform = lift;
		// One frame lets the link pick up its button and platform before the lift's position is
		// taken.
		Engine.Step();
		float x = lift.transform.position.x;
		Reach(button, "OnTriggerStay2D");
		Engine.Run(0.5f);
		Assert.True(button.isPressed);
		// Half a second on the button moves the lift between 0.45 and 0.5 units.
		Assert.InRange(lift.transform.position.x - x, 0.45f, 0.5f);
		Reach(button, "OnTriggerExit2D");
		Engine.Step();
		x = lift.transform.position.x;
		Engine.Run(0.2f);
		Assert.False(button.isPressed);
		Assert.Equal(x, lift.transform.position.x);

		PuzzleObject crate = Pickup("Crate");
		// A crate marked as carried does not press the button; the same crate marked as not held
		// does.
		crate.holdState = HoldState.PICKED_UP;
		button.SendMessage("OnTriggerStay2D", crate.GetComponent<Collider2D>());
		Assert.False(button.isPressed);
		crate.holdState = HoldState.NOT_HELD;
		button.SendMessage("OnTriggerStay2D", crate.GetComponent<Collider2D>());
		Assert.True(button.isPressed);
	}

	// Loads level 0N and builds its exit door, locked with its key and holding the skill check, and what the
	// check watches: four rats (level 3), five eggs (5), three boxes (6); level 4's spikes report to it. With
	// spoil, the door is first tried without the key, then a rat is angered, the spikes touched, an egg broken by a
	// fall or a box wet; then the key opens the door.
	static void ExitLevel(int level, bool spoil)
	{
		// The scene name takes the single digit as is, so this works for levels 3 to 6 as the
		// tests call it.
		TestScene.Load("Chapter 01 Level 0" + level);
		PuzzleObject key = Pickup("Locked Door Key");
		Door door = ExitDoor(key);
		// These names are SkillAccomplishedCheck fields filled per level; level 4 has none, so the
		// loop below does not run there.
		string[] fields = level == 3 ? new[] { "lvl03_ratOne", "lvl03_ratTwo", "lvl03_ratThree", "lvl03_ratFour" }
			: level == 5 ? new[] { "snakeEggOne", "snakeEggTwo", "snakeEggThree", "snakeEggFour", "snakeEggFive" }
			: level == 6 ? new[] { "stackableBox1", "stackableBox2", "stackableBox3" } : new string[0];
		// Level 4's spoiler is the spikes; on the other levels it becomes the first watched object
		// made in the loop.
		GameObject spoiler = level == 4 ? Make("Spikes", "BounceBack Object", 0.5f, typeof(BounceBackObject)) : null;
		for (int i = 0; i < fields.Length; i++)
		{
			// Each watched object is placed 2 or more units to the right, out of the player's
			// reach unless touched on purpose.
			GameObject part = level == 3 ? Make("Rat", "BounceBack Enemy", 2f + i, typeof(EnemyPatrol2D))
				: level == 5 ? Make("Snake Egg", "Pickup Puzzle Object", 2f + i, typeof(Rigidbody2D), typeof(Animator), typeof(SnakeEggBreak))
				: Make("Box", "Pickup Puzzle Object", 2f + i, typeof(StackableBoxInWater));
			// Reflection assigns the object to the named field; a name the class lacks makes
			// GetField return null and SetValue throw.
			typeof(SkillAccomplishedCheck).GetField(fields[i]).SetValue(door.GetComponent<SkillAccomplishedCheck>(), part);
			if (level == 3) part.GetComponent<EnemyPatrol2D>().getsAngry = true;
			spoiler = spoiler ?? part;
		}
		Engine.Step();
		// Wait for warping to be allowed, so the door can send the player to the next level once
		// opened.
		TestScene.RunUntil(() => ToolBox.gameManager.levelWarpAllowed);
		// A try at the locked door without the key settles nothing.
		if (spoil)
		{
			Touch(door);
			TestScene.Tap();
			Touch(door, false);
		}
		// On levels 3 and 4 the player touches the spoiler: an angered rat or the spikes.
		if (spoil && level <= 4) Touch(spoiler);
		if (spoil && level == 5)
		{
			// On level 5 one fast frame then a frame at rest breaks the first egg by a fall.
			spoiler.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -8f);
			Engine.Step();
			spoiler.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
		// On level 6 the first box hears a water object's trigger, which wets it.
		if (spoil && level == 6) spoiler.SendMessage("OnTriggerEnter2D", Make("Water", "Water", 2f).GetComponent<Collider2D>());

		Touch(key);
		TestScene.Tap();
		Touch(door);
		TestScene.Tap();
		Assert.True(Current.Solved);
		Assert.False(Pi.isHoldingPuzzleObject || key.gameObject.activeSelf); // the key is spent
		// Only an unspoiled level gives the skill flag, the double star and the skill achievement;
		// the key still solves it either way.
		Assert.Equal(!spoil, Current.SkillAccomplished);
		Assert.True(Pi.starAboveHeadObj.activeSelf);
		Assert.Equal(!spoil, Pi.starx2ImageObj.activeSelf);
		Assert.Equal(!spoil, Social.reportedProgress.ContainsKey("lvl_" + level + "_Skill_Achievement_ID"));
	}

	[Fact]
	public void CarriedKeysOpenTheExitDoorsAndKeptLevelGoalsGiveTwoStarsAndTheSkillAchievement()
	{
		Start();
		for (int level = 3; level <= 6; level++) ExitLevel(level, false);
		// The last exit door leads to the Chamber scene; up to 6 s are allowed for it to load
		// before the saved level 6 skill flag is read.
		TestScene.RunUntil(() => Application.loadedLevelName == "Chapter 01 Level Chamber", 6f);
		Assert.Equal(1, PlayerPrefs.GetInt("Chapter 01 Level 06 - skillAccomplished"));
	}

	[Fact]
	public void SpoiledLevelGoalsGiveOnlyTheUnlockedStar()
	{
		Start();
		for (int level = 3; level <= 6; level++) ExitLevel(level, true);
	}

	[Fact]
	public void CameraFollowsThePlayerZoomsOnButtonAndZKeyAndYAdjustZonesShiftAndZoomItOut()
	{
		Start();
		TestScene.Load("Chapter 01 Level 01"); // the title scene's camera stays put
		CameraController cc = ToolBox.cameraController;
		Camera cam = cc.GetComponent<Camera>();
		// A zoom speed of 5 lets each zoom settle within the one-second runs below.
		cc.zoomAdjustSpeed = 5f;
		Player.transform.position = new Vector3(4f, 1f, 0);
		Engine.Run(1.5f);
		// The camera follows the player to x 4 within 0.1 and stays above the player's height of
		// 1.
		Assert.Equal(4f, cam.transform.position.x, 1);
		float y = cam.transform.position.y;
		Assert.True(y > 1f);

		Assert.True(Gui.cameraZoomedIn);
		TestScene.Click("zoomButton");
		Engine.Run(1f);
		Assert.False(Gui.cameraZoomedIn);
		// The zoom button changes the orthographic size from 3 to 4; the Z key brings it back to
		// 3.
		Assert.Equal(4f, cam.orthographicSize, 1);
		TestScene.Tap(KeyCode.Z);
		Engine.Run(1f);
		Assert.True(Gui.cameraZoomedIn);
		Assert.Equal(3f, cam.orthographicSize, 1);

		cc.addYCamAdjust = CameraYAdjust.ADJUST_UP;
		Engine.Run(1.5f);
		Assert.False(Gui.cameraZoomedIn);
		// Turning the y adjust up shifts the camera about 2 units up and zooms it out; turning it
		// down shifts it about 2 below the start.
		Assert.InRange(cam.transform.position.y - y, 1.9f, 2.2f);
		cc.addYCamAdjust = CameraYAdjust.ADJUST_DOWN;
		Engine.Run(1.5f);
		Assert.InRange(y - cam.transform.position.y, 1.8f, 2.1f);

		ObjectZoomer zoomer = new GameObject("Far Moon").AddComponent<ObjectZoomer>();
		zoomer.zoomSpeed = 10f;
		// One frame lets the zoomer start before its direction and zooming flag are set.
		Engine.Step();
		zoomer.zoomDirection = ZoomState.ZOOM_OUT;
		zoomer.isZooming = true;
		Engine.Run(1f);
		// Zooming out for a second shrinks the object to a scale of 0.2; zooming in for a second
		// restores 1.
		Assert.Equal(0.2f, zoomer.transform.localScale.x, 2);
		zoomer.zoomDirection = ZoomState.ZOOM_IN;
		Engine.Run(1f);
		Assert.Equal(1f, zoomer.transform.localScale.y, 2);
	}
}
