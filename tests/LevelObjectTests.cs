/*
 * Builds each level puzzle object in code the way a scene would hold it, sets its fields by hand,
 * then drives it and checks the states the objects end in. Every test calls Begin first: it
 * silences logging, boots the test scene and, when given a name, loads that level. Make, Item and
 * Hidden create the objects, and Touch and Leave feed trigger contacts to the player's scripts.
 * TestScene.Tap then makes the player act on whatever it last touched. Engine.Step and Engine.Run
 * move time forward frame by frame or by simulated seconds, so delayed effects such as fades,
 * solve delays and respawns can be observed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The level objects (torches and stove, levels 5 and 6, and the small level helpers), built as a
// scene holds them and worked by the player through PlayerInteractions.
public class LevelObjectTests
{
	/// <summary>
	/// Read through ToolBox on every access, so after each boot it refers to that boot's player.
	/// </summary>
	static GameObject Player { get { return ToolBox.playerInteractions.gameObject; } }
	/// <summary>
	/// The player's own BoxCollider2D; the trigger tests send this collider so the objects see a
	/// contact from the player and not from some other object.
	/// </summary>
	static Collider2D PlayerBody { get { return Player.GetComponent<BoxCollider2D>(); } }

	/// <summary>
	/// When level is null the scene that Boot leaves loaded stays; those tests work only with
	/// objects they build themselves.
	/// </summary>
	static void Begin(string level = null)
	{
		// Set before Boot so the quiet setting is already in force while booting.
		Debug.quiet = true;
		TestScene.Boot();
		if (level != null) TestScene.Load(level);
	}

	// A level object: a sprite, a collider and the given components.
	static GameObject Make(string name, params Type[] parts)
	{
		// Every object gets a SpriteRenderer and a BoxCollider2D before its other parts, so Alpha,
		// Touch and the renderer and collider assertions always find them.
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		// Extra parts are added in the order given, after the renderer and collider.
		foreach (Type t in parts) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Builds an object with T as its only extra part and returns that component.
	/// </summary>
	static T Make<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }

	// Something the player can carry (its tag says "Pickup"), with a body and an animator.
	static T Item<T>(string name) where T : PuzzleObject
	{
		// The Rigidbody2D lets the fall tests set a velocity, and the Animator carries the bools
		// the tests read, such as isBroken and isBeingHeld.
		GameObject go = Make(name, typeof(Rigidbody2D), typeof(Animator), typeof(T));
		go.tag = "Pickup Object";
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Returns the same object so it can be hidden inline inside an assignment.
	/// </summary>
	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
	/// <summary>
	/// Makes a new object that starts inactive.
	/// </summary>
	static GameObject Hidden(string name) { return Hidden(Make(name)); }

	/// <summary>
	/// SendMessage calls the player's trigger handler by name, so no physics contact is needed; the
	/// argument is the touched object's collider.
	/// </summary>
	static void Touch(Component c) { Player.SendMessage("OnTriggerEnter2D", c.GetComponent<Collider2D>()); }
	static void Leave(Component c) { Player.SendMessage("OnTriggerExit2D", c.GetComponent<Collider2D>()); }

	/// <summary>
	/// Null while the player's hands are empty.
	/// </summary>
	static PuzzleObject Holding { get { return ToolBox.playerInteractions.puzzleObjectHolding; } }
	/// <summary>
	/// Alpha of the _Color on the object's renderer material; any component of the object can be
	/// passed, for example a transform.
	/// </summary>
	static float Alpha(Component c) { return c.GetComponent<Renderer>().material.GetColor("_Color").a; }

	/// <summary>
	/// The three light objects start hidden, so a test can see them switch on once the torch
	/// catches fire.
	/// </summary>
	static HoldableTorch Torch()
	{
		HoldableTorch torch = Item<HoldableTorch>("Holdable Torch");
		// Item does not fill the animator field, so it is set here.
		torch.animator = torch.GetComponent<Animator>();
		torch.radialLightFlame = Hidden("Flame Light");
		torch.radialLightSurrounding = Hidden("Surrounding Light");
		torch.torchPointLight = Hidden("Point Light");
		return torch;
	}

	/// <summary>
	/// lit picks which of the two sprites is visible. The platform starts hidden either way; the
	/// first test expects it to appear once a lit torch lights the sconce.
	/// </summary>
	static UnlitTorch Sconce(bool lit)
	{
		UnlitTorch sconce = Make<UnlitTorch>(lit ? "Lit Wall Torch" : "Unlit Wall Torch");
		sconce.litTorchObj = lit ? Make("Lit Sprite") : Hidden("Lit Sprite");
		sconce.unlitTorchObj = lit ? Hidden("Unlit Sprite") : Make("Unlit Sprite");
		sconce.platformObj = Hidden("Torch Platform");
		return sconce;
	}

	[Fact]
	public void TorchLitAtTheStoveLightsASconceAndGoesOutInWater()
	{
		Begin("Chapter 01 Level 04");
		HoldableTorch torch = Torch();
		WoodStove stove = Make<WoodStove>("Wood Stove");
		stove.openStoveObj = Hidden("Open Stove");
		stove.closedStoveObj = Make("Closed Stove");
		UnlitTorch sconce = Sconce(false);
		// One step lets the new objects run their start-up before any interaction.
		Engine.Step();

		// Touch then Tap picks up what was touched.
		Touch(torch); TestScene.Tap();
		Assert.Same(torch, Holding);
		Touch(sconce); TestScene.Tap(); // an unlit torch lights nothing
		Assert.False(sconce.litTorchObj.activeSelf);
		// The first tap at the closed stove opens it.
		Touch(stove); TestScene.Tap();
		Assert.True(stove.openStoveObj.activeSelf && !stove.closedStoveObj.activeSelf);
		TestScene.Tap(); // closing the open stove with the unlit torch in hand lights the torch instead
		// Right after the tap the flame is still off, while torchState is already ACTIVE and the
		// player is STUNNED until solveDelay has passed.
		Assert.True(stove.openStoveObj.activeSelf && !torch.radialLightFlame.activeSelf);
		Assert.Equal(ToggleState.ACTIVE, torch.torchState);
		Assert.Equal(CharacterState.STUNNED, ToolBox.playerController.raycastController.State);
		// The extra 0.1 s moves just past solveDelay, when isOnFire, the flame light and the point
		// light are expected to be on.
		Engine.Run(torch.solveDelay + 0.1f);
		Assert.True(torch.animator.GetBool("isOnFire") && torch.radialLightFlame.activeSelf && torch.torchPointLight.activeSelf);

		Touch(sconce); TestScene.Tap();
		// A lit torch in hand swaps the sconce's sprites and shows its platform.
		Assert.True(sconce.litTorchObj.activeSelf && !sconce.unlitTorchObj.activeSelf && sconce.platformObj.activeSelf);
		Touch(stove); TestScene.Tap(); // with the torch lit the stove closes
		Assert.True(stove.closedStoveObj.activeSelf && !stove.openStoveObj.activeSelf);

		// The contact is sent to the torch itself, with the collider of an object named Water; one
		// step later the torch is expected to be out and marked as under water.
		torch.SendMessage("OnTriggerEnter2D", Make("Water").GetComponent<Collider2D>());
		Engine.Step();
		Assert.Equal(ToggleState.INACTIVE, torch.torchState);
		Assert.False(torch.animator.GetBool("isOnFire") || torch.torchPointLight.activeSelf);
		Assert.True(torch.isUnderWater);
	}

	[Fact]
	public void TorchFromAWallSconceRelightsAtALitOneAndGoesOutWhenLeft()
	{
		Begin("Chapter 01 Level 04");
		HoldableTorch torch = Torch();
		// The torch starts inactive because the sconce is holding it.
		torch.gameObject.SetActive(false);
		UnlitTorch holder = Sconce(false), lit = Sconce(true);
		// removeable, an Animator with hasTorch set, and the holdableTorch reference make up a
		// sconce that can hand its torch over.
		holder.removeable = true;
		holder.animator = holder.gameObject.AddComponent<Animator>();
		holder.holdableTorch = torch;
		holder.animator.SetBool("hasTorch", true);
		Engine.Step();

		Touch(holder); TestScene.Tap(); // the sconce hands its torch over: it lands at the player and is taken at once
		Assert.True(torch.gameObject.activeSelf && !holder.animator.GetBool("hasTorch"));
		// A touch alone, with no tap, is enough to put the handed-over torch in the player's
		// hands.
		Touch(torch);
		Assert.Same(torch, Holding);
		Touch(lit); TestScene.Tap(); // a lit sconce relights a torch that is out, at once
		Assert.True(torch.animator.GetBool("isOnFire") && torch.torchState == ToggleState.ACTIVE);

		// Leave(lit) stops the lit sconce from taking the tap, so the tap puts the torch down
		// instead.
		Leave(lit); TestScene.Tap(); // put down
		Assert.Null(Holding);
		Engine.Run(1f);
		TestScene.Tap(); // taken back before flameExtinguishTime: it stays lit
		Assert.Same(torch, Holding);
		// A full flameExtinguishTime passes with the torch in hand and it stays lit, so the
		// countdown only runs while the torch is put down.
		Engine.Run(torch.flameExtinguishTime);
		Assert.True(torch.animator.GetBool("isOnFire"));

		TestScene.Tap(); // left on the ground it goes out
		// Once more than flameExtinguishTime has passed on the ground, the torch state, isOnFire
		// and the point light are all off.
		Engine.Run(torch.flameExtinguishTime + 0.1f);
		Assert.Equal(ToggleState.INACTIVE, torch.torchState);
		Assert.False(torch.animator.GetBool("isOnFire") || torch.torchPointLight.activeSelf);
	}

	[Fact]
	public void StoveToolsHandOutTheShovelThatDigsTheBonePilesJewel()
	{
		Begin("Chapter 01 Level 04");
		PuzzleObject stone = Item<PuzzleObject>("Pickup Stone");
		PuzzleObject shovel = Item<PuzzleObject>("Holdable Shovel");
		PuzzleObject jewel = Item<PuzzleObject>("Secret Jewel");
		// Renderers are disabled and the objects hidden, so the later asserts show that both are
		// restored.
		shovel.GetComponent<Renderer>().enabled = jewel.GetComponent<Renderer>().enabled = false;
		Hidden(shovel.gameObject);
		Hidden(jewel.gameObject);
		StoveTools tools = Make("Stove Tools", typeof(Animator), typeof(StoveTools)).GetComponent<StoveTools>();
		tools.animator = tools.GetComponent<Animator>();
		// The tools and the pile share the same shovel; the pile takes shovelObj as its game
		// object to check against what the player holds.
		tools.holdableShovelPzlObj = shovel;
		BonePile pile = Make("Bone Pile", typeof(Animator), typeof(BonePile)).GetComponent<BonePile>();
		pile.animator = pile.GetComponent<Animator>();
		pile.secretJewel = jewel;
		pile.shovelObj = shovel.gameObject;
		Engine.Step();

		Touch(pile); TestScene.Tap(); // bare hands dig nothing
		// Leave(pile) after Touch(stone) makes the next tap go to the stone rather than the pile.
		Touch(stone); Leave(pile); TestScene.Tap();
		Assert.Same(stone, Holding);
		Touch(pile); TestScene.Tap(); // nor does anything but the shovel
		Assert.False(jewel.gameObject.activeSelf || pile.animator.GetBool("digInBones"));

		Touch(tools); TestScene.Tap();
		// The tools reveal the shovel and set removeShovel on their animator.
		Assert.True(shovel.gameObject.activeSelf && shovel.GetComponent<Renderer>().enabled && tools.animator.GetBool("removeShovel"));
		Touch(shovel); // handed straight into the player's hands, the stone put down
		Assert.Same(shovel, Holding);
		// Taking the shovel leaves the stone NOT_HELD.
		Assert.Equal(HoldState.NOT_HELD, stone.holdState);

		// With the shovel in hand the pile is dug: the jewel is shown and digInBones is set.
		Touch(pile); TestScene.Tap();
		Assert.True(jewel.gameObject.activeSelf && jewel.GetComponent<Renderer>().enabled && pile.animator.GetBool("digInBones"));
		Assert.True(AudioController.IsPlaying("shovel_dig_dirt"));
	}

	[Fact]
	public void SnakeEggBreaksWhenItLandsAfterAFastFallThatNobodyCarried()
	{
		Begin("Chapter 01 Level 05");
		// Three eggs: eggs[0] breaks on its own, eggs[1] falls slowly, and eggs[2] is carried.
		SnakeEggBreak[] eggs = Enumerable.Range(1, 3).Select(i => Item<SnakeEggBreak>("Snake Egg " + i)).ToArray();
		// Only eggs[0] gets a clip, so the egg_crack check can only come from that egg.
		eggs[0].eggBreakingSound = new AudioClip("egg_crack", 1f);
		Engine.Step();
		// Sets the vertical velocity and runs one frame; a speed of 0 after a fall counts as the
		// landing.
		Action<SnakeEggBreak, float> fall = (egg, speed) => { egg.GetComponent<Rigidbody2D>().velocity = new Vector2(0, speed); Engine.Step(); };

		// Falling at -8 and then stopping breaks the egg; at -5 it does not.
		fall(eggs[0], -8f);
		Assert.False(eggs[0].hasBrokenEgg); // still falling
		fall(eggs[0], 0f);
		Assert.True(eggs[0].hasBrokenEgg && eggs[0].GetComponent<Animator>().GetBool("isBroken"));
		Assert.False(eggs[0].objectCanPressButton);
		Assert.True(AudioController.IsPlaying("egg_crack"));

		fall(eggs[1], -5f); // a slow fall
		fall(eggs[1], 0f);
		Touch(eggs[2]); TestScene.Tap(); // the player jumps down with an egg in hand
		fall(eggs[2], -8f);
		fall(eggs[2], 0f);
		// The second tap puts eggs[2] down after its landing, and a further step runs before the
		// check.
		TestScene.Tap();
		Engine.Step();
		Assert.False(eggs[1].hasBrokenEgg || eggs[2].hasBrokenEgg);
	}

	// The secret rooms of levels 5 and 6
	[Theory]
	[InlineData("Chapter 01 Level 05", typeof(Level5SecretRoom))]
	[InlineData("Chapter 01 Level 06", typeof(Level6SecretRoom))]
	public void SecretRoomShowsItsJewelWhileThePlayerIsInsideUntilItIsFound(string level, Type room)
	{
		// Runs once for each room type with the same fields.
		Begin(level);
		GameObject secret = Make("Secret Room", room);
		GameObject tiles = Make("Secret Room Tiles"), stand = Hidden("Jewel Stand");
		PuzzleObject jewel = Item<PuzzleObject>("Secret Jewel");
		Hidden(jewel.gameObject);
		// The room type is only known at run time, so the fields are set by reflection.
		// Type.GetField finds only public fields, and the names must match exactly.
		foreach (var f in new[] { ("secretRoomTiles", tiles), ("secretJewel", jewel.gameObject), ("jewelStand", stand) })
			room.GetField(f.Item1).SetValue(secret.GetComponent(room), f.Item2);
		Engine.Step();

		// Contact from an object that is not the player changes nothing.
		secret.SendMessage("OnTriggerEnter2D", Make("Crate").GetComponent<Collider2D>());
		Assert.True(tiles.activeSelf && !jewel.gameObject.activeSelf);
		// With the player inside, the tiles are hidden and the jewel and its stand are shown;
		// leaving reverses both.
		secret.SendMessage("OnTriggerEnter2D", PlayerBody);
		Assert.True(!tiles.activeSelf && jewel.gameObject.activeSelf && stand.activeSelf);
		secret.SendMessage("OnTriggerExit2D", PlayerBody);
		Assert.True(tiles.activeSelf && !jewel.gameObject.activeSelf && !stand.activeSelf);

		secret.SendMessage("OnTriggerEnter2D", PlayerBody);
		// Picking up the jewel marks the current level's secret as found.
		Touch(jewel); TestScene.Tap();
		Assert.True(ToolBox.gameManager.currentLevel.SecretFound);
		TestScene.Tap(); // put down in the room
		secret.SendMessage("OnTriggerExit2D", PlayerBody);
		secret.SendMessage("OnTriggerEnter2D", PlayerBody); // once found it is not shown again
		// After the find, entering keeps the tiles hidden and shows the stand without the jewel.
		Assert.True(!tiles.activeSelf && !jewel.gameObject.activeSelf && stand.activeSelf);
	}

	[Fact]
	public void Level6KeyIsHandedOverOnlyToThePlayerStandingStillAtTheSpotFacingLeft()
	{
		Begin("Chapter 01 Level 06");
		PuzzleObject key = Item<PuzzleObject>("Locked Door Key");
		// The key starts as not pickable and kinematic, so it stays put until the spot hands it
		// over.
		key.playerCanPickUp = false;
		key.GetComponent<Rigidbody2D>().isKinematic = true;
		Level6KeyEvent spot = Make<Level6KeyEvent>("Key Event");
		spot.keyObj = key.gameObject;
		spot.particleFX = Hidden("Magic Particles");
		Engine.Step();
		// Moves the player to x, sends a stay contact and reports whether the key has ended up in
		// the player's hands.
		Func<float, bool> stayAt = x =>
		{
			Player.transform.position = new Vector3(x, 0, 0);
			spot.SendMessage("OnTriggerStay2D", PlayerBody);
			return Holding == key;
		};

		// Pressing and releasing the right arrow leaves the player standing still and facing
		// right.
		Input.SetKey(KeyCode.RightArrow, true);
		Engine.Step();
		Input.SetKey(KeyCode.RightArrow, false);
		Engine.Step();
		Assert.False(stayAt(69.1f)); // facing right
		// While the left arrow is held the player is walking, so the spot must not hand anything
		// over.
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Step();
		Assert.False(stayAt(69.1f)); // walking left through the spot
		Input.SetKey(KeyCode.LeftArrow, false);
		Engine.Step();
		// After release the player faces left and stands still; 68.9 and 69.4 are rejected and
		// 69.1 is accepted, so only a narrow band of x works.
		Assert.False(stayAt(68.9f));
		Assert.False(stayAt(69.4f));
		Assert.True(stayAt(69.1f));
		// On handover the key becomes pickable, the particles show and the spot turns itself off.
		Assert.True(key.playerCanPickUp && spot.particleFX.activeSelf && !spot.gameObject.activeSelf);
		Assert.True(AudioController.IsPlaying("magic_jingle"));
	}

	// The level-6 lever puzzle as the scene holds it: three levers that know each other, two warp orbs to show
	// (the first one warps to x 40) and two dead orbs to hide.
	static Level6LeverPuzzleObject[] LeverPuzzle()
	{
		// Each lever also gets an Animator, read for isActivated, and a FadeOutAndDestroyObj,
		// which makes the levers fade after the solve.
		Level6LeverPuzzleObject[] levers = Enumerable.Range(1, 3).Select(i =>
			Make("Lever " + i, typeof(Animator), typeof(FadeOutAndDestroyObj), typeof(Level6LeverPuzzleObject)).GetComponent<Level6LeverPuzzleObject>()).ToArray();
		WarpOrb orb = Make<WarpOrb>("Warp Orb One");
		orb.warpDestObj = new GameObject("Warp Destination");
		orb.warpDestObj.transform.position = new Vector3(40, 3, 0);
		GameObject orbTwo = Hidden("Warp Orb Two"), deadOne = Make("Inactive Warp Orb One"), deadTwo = Make("Inactive Warp Orb Two");
		Hidden(orb.gameObject);
		// Every lever gets the same six references, so any one of them can check or reset the
		// others.
		foreach (Level6LeverPuzzleObject l in levers)
		{
			l.leverOne = levers[0].gameObject; l.leverTwo = levers[1].gameObject; l.leverThree = levers[2].gameObject;
			l.warpOrbOne = orb.gameObject; l.warpOrbTwo = orbTwo; l.inactiveWarpOrbOne = deadOne; l.inactiveWarpOrbTwo = deadTwo;
		}
		Engine.Step();
		return levers;
	}

	/// <summary>
	/// Lever numbers start at 1: Pull(levers, 3, 1, 2) touches levers[2], levers[0] and levers[1]
	/// in turn, with a tap after each touch.
	/// </summary>
	static void Pull(Level6LeverPuzzleObject[] levers, params int[] order)
	{
		foreach (int n in order) { Touch(levers[n - 1]); TestScene.Tap(); }
	}

	[Fact]
	public void Level6LeversSolveInTheOrder312AndResetAfterAWrongOrder()
	{
		Begin("Chapter 01 Level 06");
		Level6LeverPuzzleObject[] levers = LeverPuzzle();
		GameObject orb = levers[0].warpOrbOne, orbTwo = levers[0].warpOrbTwo, deadOne = levers[0].inactiveWarpOrbOne, deadTwo = levers[0].inactiveWarpOrbTwo;

		// Each wrong order has only two pulls, already enough to break the 3-1-2 sequence.
		foreach (int[] wrong in new[] { new[] { 3, 2 }, new[] { 1, 2 }, new[] { 1, 3 } })
		{
			Pull(levers, wrong);
			// Right after a wrong pull, that second lever still shows ACTIVE, for example
			// levers[1] for the order {3, 2}.
			Assert.Equal(ToggleState.ACTIVE, levers[wrong[1] - 1].toggleState);
			// 0.6 s later every lever is INACTIVE with isActivated cleared, and the orb stays
			// hidden.
			Engine.Run(0.6f);
			Assert.All(levers, l => Assert.True(l.toggleState == ToggleState.INACTIVE && !l.GetComponent<Animator>().GetBool("isActivated")));
			Assert.True(!orb.activeSelf && deadOne.activeSelf);
		}

		Pull(levers, 3, 1, 2);
		Engine.Run(0.6f);
		Assert.All(levers, l => Assert.Equal(ToggleState.ACTIVE, l.toggleState));
		Assert.True(orb.activeSelf && orbTwo.activeSelf && !deadOne.activeSelf && !deadTwo.activeSelf);
		// 2.5 s more lets the fade finish and turn off every lever's renderer.
		Engine.Run(2.5f);
		Assert.All(levers, l => Assert.False(l.GetComponent<Renderer>().enabled)); // faded away

		Touch(orb.transform); TestScene.Tap(); // the warp orb now takes the player over; on level 6 one facing left arrives turned right
		// Half of doorCloseDelay plus 0.05 s is the point by which the player is expected to be
		// moved.
		Engine.Run(ToolBox.gameManager.doorCloseDelay / 2f + 0.05f);
		// The destination is at x 40 and the player is expected at 40.75, checked to 3 decimal
		// places.
		Assert.Equal(40.75f, Player.transform.position.x, 3);
		Assert.Equal(DirectionFacing.RIGHT, ToolBox.playerAnimator.currentDirectionFacing);
	}

	[Fact]
	public void Level6GoalFailsOnceABoxHasTouchedWater()
	{
		Begin("Chapter 01 Level 06");
		StackableBoxInWater[] boxes = Enumerable.Range(1, 3).Select(i => Make<StackableBoxInWater>("Stackable Box " + i)).ToArray();
		SkillAccomplishedCheck check = Make<SkillAccomplishedCheck>("Exit Door");
		check.stackableBox1 = boxes[0].gameObject; check.stackableBox2 = boxes[1].gameObject; check.stackableBox3 = boxes[2].gameObject;
		Engine.Step();

		// Only the Water Pool contact marks a box; the Stone Ledge contact leaves
		// hasBeenUnderWater false.
		boxes[0].SendMessage("OnTriggerEnter2D", Make("Stone Ledge").GetComponent<Collider2D>());
		boxes[1].SendMessage("OnTriggerEnter2D", Make("Water Pool").GetComponent<Collider2D>());
		Assert.False(boxes[0].hasBeenUnderWater);
		Assert.True(boxes[1].hasBeenUnderWater);
		// The check is called directly, and one wet box is enough to keep SkillAccomplished false.
		check.CheckForPassSkillRequirement();
		Assert.False(ToolBox.gameManager.currentLevel.SkillAccomplished);
	}

	[Fact]
	public void BallAndChainCarriedToTheFloatingDoorChainsIt()
	{
		Begin();
		BallAndChain ball = Item<BallAndChain>("Ball And Chain");
		ball.animator = ball.GetComponent<Animator>();
		PuzzleObject spot = Make<PuzzleObject>("Door Chain Spot");
		// The smoke carries its own FadeOutAndDestroyObj and starts hidden.
		spot.buildingAnimObj = Hidden(Make("Build Smoke", typeof(FadeOutAndDestroyObj)));
		ball.colliderTriggerObj = spot.gameObject;
		ball.floatingDoor = Make("Floating Door");
		ball.floatingDoorWithChainObj = Hidden("Floating Door With Chain");
		Engine.Step();

		Touch(ball); TestScene.Tap();
		Assert.True(ball.animator.GetBool("isBeingHeld"));
		// Bringing the held ball to the spot shows the smoke and stuns the player, but the chained
		// door only appears after solveDelay.
		Touch(spot); TestScene.Tap();
		Assert.True(spot.buildingAnimObj.activeSelf);
		Assert.Equal(CharacterState.STUNNED, ToolBox.playerController.raycastController.State);
		Assert.False(ball.floatingDoorWithChainObj.activeSelf);
		Engine.Run(ball.solveDelay + 0.1f);
		// At the end the plain door, the spot and the ball are gone, and the player holds nothing.
		Assert.True(ball.floatingDoorWithChainObj.activeSelf && !ball.floatingDoor.activeSelf && !spot.gameObject.activeSelf);
		Assert.False(ball.gameObject.activeSelf || ToolBox.playerInteractions.isHoldingPuzzleObject);
	}

	[Fact]
	public void PotBreaksWhenItLandsAfterAFastLongFallAndFreesTheScroll()
	{
		Begin();
		PotBreakPuzzle pot = Item<PotBreakPuzzle>("Green Pot");
		// The pot starts at y 5.
		pot.transform.position = new Vector3(2, 5, 0);
		pot.brokenPotObj = Hidden(Make("Broken Pot", typeof(PuzzleObject)));
		pot.storyScrollObj = Hidden("Story Scroll");
		pot.brokenPotObj.transform.parent = pot.storyScrollObj.transform.parent = pot.transform;
		Rigidbody2D body = pot.GetComponent<Rigidbody2D>();
		Engine.Step();
		// Moves the pot to y and sets its speed. A landing is sent as a trigger entry with the
		// player's collider; otherwise one frame runs.
		Action<float, float, bool> fall = (y, speed, lands) =>
		{
			pot.transform.position = new Vector3(2, y, 0);
			body.velocity = new Vector2(0, speed);
			if (lands) pot.SendMessage("OnTriggerEnter2D", PlayerBody); // it lands on the player's head
			else Engine.Step();
		};

		// A fast drop only down to y 4 lands without breaking.
		fall(4f, -8f, false); // a short fast drop
		fall(4f, 0f, true);
		Assert.True(pot.gameObject.activeSelf);
		// The fall continues fast to y 2, and landing there breaks the pot.
		fall(2f, -8f, false); // the fall goes on: a long one now
		Assert.True(pot.gameObject.activeSelf);
		fall(2f, 0f, true);
		Assert.True(pot.hasbrokenPot && !pot.gameObject.activeSelf);
		// The broken pot and the scroll are detached from the pot and shown. The broken pot can't
		// be stood on and is expected at y 1.6, and the scroll is moved to the Ignore Raycast
		// layer.
		Assert.True(pot.brokenPotObj.activeSelf && pot.brokenPotObj.transform.parent == null && !pot.brokenPotObj.GetComponent<PuzzleObject>().playerCanStandOn);
		Assert.Equal(1.6f, pot.brokenPotObj.transform.position.y, 3);
		Assert.True(pot.storyScrollObj.activeSelf && pot.storyScrollObj.transform.parent == null);
		Assert.Equal(LayerMask.NameToLayer("Ignore Raycast"), pot.storyScrollObj.layer);
		Assert.True(AudioController.IsPlaying("pot_break"));
	}

	[Fact]
	public void TimedPlatformsFallFadeAndRespawnOrBlink()
	{
		Begin();
		GameObject go = Make("Falling Platform", typeof(Rigidbody2D));
		go.tag = "Falling Platform";
		go.transform.position = new Vector3(3, 1, 0);
		Rigidbody2D body = go.GetComponent<Rigidbody2D>();
		// Zero gravity holds the platform in place until its fall is triggered; the asserts
		// compare gravityScale against this 0.
		body.gravityScale = 0;
		TimedFallingPlatform platform = go.AddComponent<TimedFallingPlatform>();
		Engine.Step();

		// Standing on it for 0.5 s and leaving before fallDelay cancels the fall, so gravity is
		// still 0 a second later.
		go.SendMessage("OnTriggerStay2D", PlayerBody); // stepped on and left before fallDelay
		Engine.Run(0.5f);
		go.SendMessage("OnTriggerExit2D", PlayerBody);
		Engine.Run(1f);
		Assert.Equal(0f, body.gravityScale);

		go.SendMessage("OnTriggerStay2D", PlayerBody);
		Engine.Run(platform.fallDelay + 0.1f);
		// After fallDelay the platform's own gravityScale is applied to the body.
		Assert.Equal(platform.gravityScale, body.gravityScale);
		// Position and velocity are set by hand to act out the fall.
		go.transform.position = new Vector3(3, -4, 0); // it falls
		body.velocity = new Vector2(0, -3f);
		Engine.Run(1f);
		// One second into the fall the alpha is about halfway, and after 1.7 s the renderer and
		// collider are off.
		Assert.InRange(Alpha(go.GetComponent<Renderer>()), 0.4f, 0.6f);
		Engine.Run(0.7f);
		Assert.False(go.GetComponent<Renderer>().enabled || go.GetComponent<BoxCollider2D>().enabled);
		Engine.Run(4.4f); // respawnTime after the fall started
		Assert.True(go.GetComponent<Renderer>().enabled && go.GetComponent<BoxCollider2D>().enabled);
		// On respawn the position, zero gravity, zero velocity and full alpha are all restored.
		Assert.Equal(new Vector3(3, 1, 0), go.transform.position);
		Assert.Equal(0f, body.gravityScale);
		Assert.Equal(Vector2.zero, body.velocity);
		Assert.Equal(1f, Alpha(go.GetComponent<Renderer>()));

		GameObject block = Make("Blinking Block");
		// The timer sits on its own object and toggles a separate block.
		TimedDisappearingObject blink = new GameObject("Blink Timer").AddComponent<TimedDisappearingObject>();
		blink.objectToToggle = block;
		Engine.Step();
		// Half a delay in, each check then lands midway between two toggles; the expected states
		// alternate starting from shown.
		Engine.Run(blink.timeDelay / 2f);
		foreach (bool shown in new[] { true, false, true, false })
		{
			Assert.Equal(shown, block.activeSelf);
			Engine.Run(blink.timeDelay);
		}
	}

	[Fact]
	public void TransitionPlatformLightsBlockPairsInTurnAndObjectsRotate()
	{
		Begin();
		GameObject[] b = Enumerable.Range(1, 6).Select(i => Make("Block " + i)).ToArray();
		GameObject chain = new GameObject("Transition Platform");
		TransitionPlatform tp = chain.AddComponent<TransitionPlatform>();
		tp.blockOne = b[0]; tp.blockTwo = b[1]; tp.blockThree = b[2]; tp.blockFour = b[3]; tp.blockFive = b[4]; tp.blockSix = b[5];
		// Encodes the six blocks as a string of 1s and 0s; "100001" means blocks 1 and 6 are on.
		Func<string> lit = () => string.Concat(b.Select(x => x.activeSelf ? "1" : "0"));
		Engine.Step();
		Engine.Run(0.2f); // the middle of each blockDelay step from here
		// The lit pair moves up one block each blockDelay and wraps around, so blocks 6 and 1 come
		// before 1 and 2.
		foreach (string pair in new[] { "100001", "110000", "011000", "001100", "000110", "000011", "100001", "110000" })
		{
			Engine.Run(tp.blockDelay);
			Assert.Equal(pair, lit());
		}
		// Turning the object off and on again starts from the first pair: 0.6 s later it shows
		// "100001".
		chain.SetActive(false); // switched off and on again it starts over
		chain.SetActive(true);
		Engine.Run(0.6f);
		Assert.Equal("100001", lit());

		RotateObject[] gears = Enumerable.Range(0, 3).Select(i => new GameObject("Gear " + i).AddComponent<RotateObject>()).ToArray();
		// Gear 0 turns clockwise, gear 1 turns the other way because movingClockwise is left
		// false, and gear 2 does not turn.
		gears[0].isInRotation = gears[1].isInRotation = gears[0].movingClockwise = true;
		Engine.Run(1f);
		// Adding 360 and taking modulo 360 folds negative angles into 0 to 360; after 1 s a
		// clockwise -10 reads 350 and the other gear reads 10.
		Assert.Equal(new[] { 350f, 10f, 0f }, gears.Select(g => (float)Math.Round((g.transform.eulerAngles.z + 360f) % 360f, 1)));
	}

	[Fact]
	public void FadingObjectsFadeOutAndHideOrFadeIn()
	{
		Begin();
		GameObject wall = Make("Crumbling Wall", typeof(FadeOutAndDestroyObj));
		GameObject part = Make("Wall Part");
		part.transform.parent = wall.transform;
		FadeOutAndDestroyObj fade = wall.GetComponent<FadeOutAndDestroyObj>();
		// Only the wall fades at the player's touch; the ice fades only on contact with
		// objToTriggerFade.
		fade.playerTriggerFade = true;
		PuzzleObject ice = Item<PuzzleObject>("Ice Block");
		FadeOutAndDestroyObj melt = ice.gameObject.AddComponent<FadeOutAndDestroyObj>();
		melt.objToTriggerFade = Make("Fire Pit");
		FadeInSprite message = Make<FadeInSprite>("End Message");
		Engine.Step();
		// The fade-in message starts fully transparent.
		Assert.Equal(0f, Alpha(message));

		wall.SendMessage("OnTriggerEnter2D", PlayerBody);
		ice.SendMessage("OnTriggerEnter2D", PlayerBody); // the player's touch fades only what is set to fade by it
		Engine.Run(fade.fadeDuration / 2f);
		// The child part is about halfway faded at half of fadeDuration, so children fade along
		// with the parent.
		Assert.InRange(Alpha(part.transform), 0.45f, 0.55f);
		Engine.Step(fade.fadeDuration / 2f + 0.1f); // one long frame ends the fade too
		Assert.False(wall.GetComponent<Renderer>().enabled || wall.GetComponent<BoxCollider2D>().enabled);
		Assert.False(part.GetComponent<Renderer>().enabled || part.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1f, Alpha(ice));

		Touch(ice); TestScene.Tap(); // carried into the fire pit it drops and melts away
		// The fire pit's collider is sent to the carried ice.
		ice.SendMessage("OnTriggerEnter2D", melt.objToTriggerFade.GetComponent<Collider2D>());
		Assert.Null(Holding);
		Engine.Run(melt.fadeDuration + 0.1f);
		Assert.False(ice.GetComponent<Renderer>().enabled);
		// The melted ice's name is gone from puzzleObjectPickupList.
		Assert.DoesNotContain("Ice Block", ToolBox.playerInteractions.puzzleObjectPickupList);

		// GUI buttons are locked first, and the finished fade-in is expected to unlock them.
		ToolBox.gameGUI.canPressGUIButtons = false;
		// The 0.5 s argument delays the fade start; halfway through the fade the alpha is about
		// 0.5, and at the end it is 1.
		message.StartFadeProcess(0.5f);
		Engine.Run(0.5f + message.fadeDuration / 2f);
		Assert.InRange(Alpha(message), 0.45f, 0.55f);
		Engine.Run(message.fadeDuration / 2f + 0.1f);
		Assert.Equal(1f, Alpha(message));
		Assert.True(ToolBox.gameGUI.canPressGUIButtons);
	}

	[Fact]
	public void ShowHideTriggersAnswerOnlyThePlayer()
	{
		Begin();
		GameObject ledge = Hidden("Hidden Ledge"), wall = Make("Wall"), barrels = Make("Barrels");
		// Four triggers show or hide a single target each, and the Underwater trigger toggles the
		// player's breath bubbles.
		Make<ObjectTriggerEnable>("Show Ledge").gameObj = ledge;
		Make<ObjectTriggerDisable>("Hide Wall").gameObj = wall;
		Make<BarrellTriggerDisable>("Hide Barrels").barrellObjs = barrels;
		Make<BarrellTriggerDisplay>("Show Barrels").barrellObjs = barrels;
		Make<PlayerBubbleTrigger>("Underwater");
		GameObject bubbles = ToolBox.playerInteractions.breathBubblesParticleEffect;
		Action<string, string, Collider2D> send = (trigger, message, who) => GameObject.Find(trigger).SendMessage(message, who);
		Collider2D crate = Make("Crate").GetComponent<Collider2D>();

		// A crate entering each trigger changes nothing.
		foreach (string t in new[] { "Show Ledge", "Hide Wall", "Hide Barrels", "Underwater" }) send(t, "OnTriggerEnter2D", crate);
		Assert.True(!ledge.activeSelf && wall.activeSelf && barrels.activeSelf && !bubbles.activeSelf);

		foreach (string t in new[] { "Show Ledge", "Hide Wall", "Hide Barrels", "Underwater" }) send(t, "OnTriggerEnter2D", PlayerBody);
		Assert.True(ledge.activeSelf && !wall.activeSelf && !barrels.activeSelf && bubbles.activeSelf);
		// Show Barrels brings back what Hide Barrels hid, and leaving Underwater hides the
		// bubbles.
		send("Show Barrels", "OnTriggerEnter2D", PlayerBody);
		send("Underwater", "OnTriggerExit2D", PlayerBody);
		Assert.True(barrels.activeSelf && !bubbles.activeSelf);
	}

	[Fact]
	public void PickupSparklesRandomFramesAndPausedAnimationsFollowTheGame()
	{
		Begin();
		PuzzleObject gem = Item<PuzzleObject>("Pickup Gem");
		PickupItemParticleEffect sparkle = gem.gameObject.AddComponent<PickupItemParticleEffect>();
		sparkle.pickupParicleEffect = Hidden("Sparkles");
		RandomAnimationFrame flicker = new GameObject("Flickering Candle").AddComponent<RandomAnimationFrame>();
		flicker.animator = flicker.gameObject.AddComponent<Animator>();
		flicker.animFrameCount = 3;
		flicker.changeAnimationSpeed = 0.02f;
		PauseAnimationHandler waterfall = new GameObject("Waterfall").AddComponent<PauseAnimationHandler>();
		waterfall.animator = waterfall.gameObject.AddComponent<Animator>();
		Engine.Step();

		// No sparkles appear before the gem is picked up.
		Engine.Run(0.5f);
		Assert.False(sparkle.pickupParicleEffect.activeSelf);
		Touch(gem); TestScene.Tap();
		// The sparkles appear one frame after pickup.
		Engine.Step();
		Assert.True(sparkle.pickupParicleEffect.activeSelf);
		TestScene.Tap(); // put down: the sparkles stay
		Assert.True(sparkle.pickupParicleEffect.activeSelf);

		HashSet<int> frames = new HashSet<int>();
		// 100 samples 0.04 s apart, with changes every 0.02 s, must cover exactly frames 0, 1 and
		// 2 for animFrameCount 3.
		for (int i = 0; i < 100; i++)
		{
			Engine.Run(0.04f);
			frames.Add(flicker.animator.GetInteger("animFrame"));
		}
		Assert.Equal(new[] { 0, 1, 2 }, frames.OrderBy(f => f));

		// The waterfall animator plays only while the game is paused.
		TestScene.Click("pauseButton");
		Assert.True(ToolBox.gameManager.isPaused && waterfall.animator.isPlayingBack);
		TestScene.Click("unPauseBtn");
		Assert.False(ToolBox.gameManager.isPaused || waterfall.animator.isPlayingBack);
	}
}
