using System;
using UnityEngine;
using Xunit;

// The title scene and the puzzles of levels 1-3: the scene objects built as the scene holds them, the player acting
// with the action key, trigger contacts sent as the physics engine sends them, falls made frame by frame by setting
// position and velocity.
public class PuzzleTests
{
	static GameObject Player { get { return ToolBox.playerInteractions.gameObject; } }
	static PlayerInteractions Hands { get { return ToolBox.playerInteractions; } }

	// A scene object at (x, y) with a sprite, a box collider and the given components.
	static GameObject Obj(string name, float x = 0, float y = 0, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		foreach (Type t in types) go.AddComponent(t);
		return go;
	}

	static GameObject Hidden(string name, params Type[] types)
	{
		GameObject go = Obj(name, 0, 0, types);
		go.SetActive(false);
		return go;
	}

	// A puzzle object the player can pick up, with its body.
	static T Item<T>(string name, float x = 0, float y = 0) where T : PuzzleObject
	{
		GameObject go = Obj(name, x, y, typeof(Rigidbody2D));
		go.tag = "Pickup Puzzle Object";
		return go.AddComponent<T>();
	}

	static void Enter(GameObject to, GameObject other) { to.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>()); }
	static void Stay(GameObject to, GameObject other) { to.SendMessage("OnTriggerStay2D", other.GetComponent<Collider2D>()); }
	static void Exit(GameObject to, GameObject other) { to.SendMessage("OnTriggerExit2D", other.GetComponent<Collider2D>()); }

	// The player walks up to obj, acts (picks it up, uses the switch, or uses the carried object on it) and walks away.
	static void Use(Component obj)
	{
		Enter(Player, obj.gameObject);
		TestScene.Tap();
		Exit(Player, obj.gameObject);
	}

	// A free body falls to height y at speed, frame by frame, and lands.
	static void Fall(Component c, float y, float speed = 8f)
	{
		Rigidbody2D body = c.GetComponent<Rigidbody2D>();
		body.velocity = new Vector2(0, -speed);
		while (c.transform.position.y > y)
		{
			c.transform.position += new Vector3(0, -speed * 0.02f, 0);
			Engine.Step();
		}
		body.velocity = Vector2.zero;
		Engine.Step();
	}

	static bool Stunned() { return ToolBox.playerController.raycastController.State == CharacterState.STUNNED; }

	static void Level(string name)
	{
		Debug.quiet = true;
		TestScene.Boot();
		TestScene.Load(name);
	}

	// The title scene's objects: locked door, unlocked door, key-drop trigger, scroll, locked jail door, open jail door.
	static GameObject[] TitleScene()
	{
		GameObject[] s = { Obj("Chapter 01 Locked Door"), Obj("Chapter 01 Door"), Obj("Key Drop Trigger"), Obj("Story Scroll"), Obj("Jail Door Locked"), Obj("Jail Door Open") };
		SetupTitleStartScene setup = new GameObject("Setup").AddComponent<SetupTitleStartScene>();
		setup.chapter01LockedDoor = s[0];
		setup.chapter01UnlockedDoor = s[1];
		setup.chapter01KeyDropTriggerObj = s[2];
		setup.storyScroll = s[3];
		setup.lockedJailDoor = s[4];
		setup.unlockedJailDoor = s[5];
		Engine.Step();
		return s;
	}

	[Fact]
	public void TitleSceneFollowsSavedProgressAndTheGuyDropsTheKey()
	{
		Debug.quiet = true;
		TestScene.Boot();
		GameObject[] s = TitleScene();
		Assert.Equal(new[] { true, false, true, true, true, false }, Array.ConvertAll(s, g => g.activeSelf));
		Assert.True(Vector3.Distance(new Vector3(6.5f, 9f, -10f), ToolBox.cameraController.transform.position) < 0.5f);
		Assert.False(ToolBox.gameGUI.endTrialMessageText.activeSelf);

		// The player walking into the key-drop trigger starts the guy's animation; anything else does not.
		GameObject window = Obj("Window", 0, 0, typeof(Animator), typeof(KeyObjTitleScreen));
		KeyDropTitleScreen keyDrop = s[2].AddComponent<KeyDropTitleScreen>();
		keyDrop.windowObj = window;
		KeyObjTitleScreen keyShow = window.GetComponent<KeyObjTitleScreen>();
		keyShow.keyObj = Hidden("Chapter 01 Key");
		keyShow.showKey = true; // a scene value; Start clears it
		Engine.Step();
		Enter(s[2], s[3]);
		Assert.False(window.GetComponent<Animator>().GetBool("showDropKeyGuy"));
		Assert.False(keyShow.keyObj.activeSelf);
		Enter(s[2], Player);
		Assert.True(window.GetComponent<Animator>().GetBool("showDropKeyGuy"));
		// The animation sets showKey: the key shows once.
		keyShow.showKey = true;
		Engine.Step();
		Assert.True(keyShow.keyObj.activeSelf);
		Assert.False(keyShow.showKey);

		// Title solved, level 5 solved, scroll found: the chapter door is open, the jail open, the scroll gone.
		TestScene.Boot("Title Start Scene - solved\t1", "Chapter 01 Level 05 - solved\t1", "Title Start Scene - storyScrollFound\t1");
		s = TitleScene();
		Assert.Equal(new[] { false, true, false, false, false, true }, Array.ConvertAll(s, g => g.activeSelf));
	}

	[Fact]
	public void Level01CrateBreaksAfterAFallAndTheHammerRebuildsIt()
	{
		Level("Chapter 01 Level 01");
		CratePuzzle crate = Item<CratePuzzle>("Crate", 2, 10);
		crate.crateBreakingSound = new AudioClip("crate_break", 1f);
		PuzzleObject broken = Obj("Broken Crate").AddComponent<PuzzleObject>();
		broken.gameObject.SetActive(false);
		broken.buildingAnimObj = Hidden("Build Smoke", typeof(FadeOutAndDestroyObj));
		crate.brokenCrateObj = broken.gameObject;
		HammerPuzzle hammer = Item<HammerPuzzle>("Hammer");
		hammer.brokenCrateObj = broken.gameObject;
		hammer.builtCrateObj = crate.gameObject;
		hammer.buildingSound = new AudioClip("build", 1f);
		PuzzleObject web = Obj("SpiderWeb").AddComponent<PuzzleObject>();
		Engine.Step();

		// A fast drop of 2 units leaves it whole.
		Fall(crate, 8f);
		Assert.True(crate.gameObject.activeSelf);

		// Carried 3 units above where it stood, it is forced out of the player's hands.
		Player.transform.position = new Vector3(2, 8, 0);
		Use(crate);
		Assert.Same(crate, Hands.puzzleObjectHolding);
		Player.transform.position = new Vector3(2, 13.5f, 0);
		Engine.Step();
		Engine.Step();
		Assert.False(Hands.isHoldingPuzzleObject);
		Assert.Equal(HoldState.NOT_HELD, crate.holdState);

		// Falling from there and landing breaks it.
		Fall(crate, 5f);
		Assert.False(crate.gameObject.activeSelf);
		Assert.True(crate.hasbrokenCrate);
		Assert.True(broken.gameObject.activeSelf);
		Assert.Equal(crate.transform.position.y - 0.4f, broken.transform.position.y, 3);
		Assert.True(AudioController.IsPlaying("crate_break"));

		// The hammer does nothing to a spider web (it only leaves the player's lists).
		Use(hammer);
		Use(web);
		Assert.False(hammer.puzzleSolved);
		Assert.DoesNotContain("SpiderWeb", Hands.puzzleObjectCollisionList);
		Assert.False(broken.buildingAnimObj.activeSelf);

		// Used on the broken crate: the build smoke on it, the player stunned, then the crate built again above it.
		Enter(Player, broken.gameObject);
		TestScene.Tap();
		Assert.True(broken.buildingAnimObj.activeSelf);
		Assert.Equal(broken.transform.position, broken.buildingAnimObj.transform.position);
		Assert.True(Stunned());
		Assert.True(AudioController.IsPlaying("build"));
		Engine.Run(1.4f);
		Assert.False(crate.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.True(crate.gameObject.activeSelf);
		Assert.False(broken.gameObject.activeSelf);
		Assert.Equal(broken.transform.position.y + 0.5f, crate.transform.position.y, 3);
		Assert.False(Stunned());
		// The smoke fades out after the delay.
		Engine.Run(2.6f);
		Assert.False(broken.buildingAnimObj.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void Level01ButtonStartsTheElevatorAndTheCrateRidingItWholeGivesTheSkillStar()
	{
		Level("Chapter 01 Level 01");
		GameObject button = Obj("Button", 0, 0, typeof(Animator), typeof(ButtonToggle));
		ButtonToggle toggle = button.GetComponent<ButtonToggle>();
		toggle.animator = button.GetComponent<Animator>();
		GameObject elevator = Obj("Elevator", 5, 0, typeof(UpAndDownPlatform2D));
		elevator.tag = "Moving Platform";
		elevator.GetComponent<UpAndDownPlatform2D>().enabled = false;
		ButtonPlatformToggleLevel01 lift = new GameObject("Elevator Switch").AddComponent<ButtonPlatformToggleLevel01>();
		lift.button = toggle;
		lift.upAndDownPlatform = elevator;
		lift.platform01 = Hidden("Platform 01");
		lift.platform02 = Hidden("Platform 02");
		CratePuzzle crate = Item<CratePuzzle>("Crate");
		crate.brokenCrateObj = Hidden("Broken Crate");
		PuzzleObject brokenEgg = Item<PuzzleObject>("Broken Egg");
		brokenEgg.objectCanPressButton = false;
		Engine.Run(0.5f);
		Assert.Equal(0f, elevator.transform.position.y);

		// Neither an object that cannot press buttons nor a crate still in the player's hands holds it down.
		Stay(button, brokenEgg.gameObject);
		Assert.False(toggle.isPressed);
		Use(crate);
		Stay(button, crate.gameObject);
		Assert.False(toggle.isPressed);

		// The player carrying the crate presses it: the elevator runs and its platforms show, until the player leaves.
		Stay(button, Player);
		Assert.True(toggle.isPressed);
		Assert.True(toggle.animator.GetBool("isPressed"));
		Assert.True(AudioController.IsPlaying("button_place_wood_magic"));
		Engine.Run(1f);
		Assert.True(elevator.transform.position.y > 0.5f);
		Assert.True(lift.platform01.activeSelf && lift.platform02.activeSelf);
		Exit(button, Player);
		Assert.False(toggle.isPressed);
		Engine.Step();
		Assert.False(elevator.GetComponent<UpAndDownPlatform2D>().enabled);
		Assert.False(lift.platform01.activeSelf || lift.platform02.activeSelf);

		// The crate put down on it holds it down by itself until it leaves.
		TestScene.Tap();
		Assert.False(Hands.isHoldingPuzzleObject);
		Stay(button, crate.gameObject);
		Assert.True(toggle.isPressed);
		Exit(button, crate.gameObject);
		Assert.False(toggle.isPressed);

		// The crate whole on the moving platform for a second earns the level's skill star.
		Enter(crate.gameObject, elevator);
		Engine.Run(0.9f);
		Assert.False(ToolBox.gameManager.currentLevel.SkillAccomplished);
		Engine.Run(0.2f);
		Assert.True(ToolBox.gameManager.currentLevel.SkillAccomplished);
		Assert.True(Hands.starAboveHeadObj.activeSelf);
		Assert.Equal(100.0, Social.reportedProgress["lvl_1_Skill_Achievement_ID"]);
	}

	[Fact]
	public void Level01StickPokedIntoTheRockRevealsTheJewel()
	{
		Level("Chapter 01 Level 01");
		RevealJewelLevel01 rock = Obj("Jewel Rock", 0, 0, typeof(RevealJewelLevel01)).GetComponent<RevealJewelLevel01>();
		PuzzleObject jewel = Item<PuzzleObject>("Jewel");
		jewel.gameObject.SetActive(false);
		rock.jewelInWallObj = jewel.gameObject;
		rock.spiderObj = Obj("Spider");
		rock.holeForJewelObj = Hidden("Hole");
		PuzzleObject stick = Item<PuzzleObject>("Stick");
		Engine.Step();

		// Acting there empty-handed, or standing there with the stick, does nothing.
		Input.SetKey(KeyCode.DownArrow, true);
		Stay(rock.gameObject, Player);
		TestScene.Tap();
		Use(stick);
		Stay(rock.gameObject, Player);
		Assert.False(jewel.gameObject.activeSelf);
		Assert.True(rock.gameObject.activeSelf);

		// Poking the stick in with the action key: the jewel and the hole show, the spider and the trigger go.
		Input.SetKey(KeyCode.DownArrow, true);
		Stay(rock.gameObject, Player);
		Engine.Step();
		Input.SetKey(KeyCode.DownArrow, false);
		Assert.True(jewel.gameObject.activeSelf);
		Assert.True(rock.holeForJewelObj.activeSelf);
		Assert.False(rock.spiderObj.activeSelf);
		Assert.False(rock.gameObject.activeSelf);

		// Picking the jewel up finds the level's secret.
		Use(jewel);
		Assert.True(ToolBox.gameManager.currentLevel.SecretFound);
		Assert.Equal(100.0, Social.reportedProgress["lvl_1_Jewel_Achievement_ID"]);
	}

	[Fact]
	public void Level02FlameLightsThePoisonSackAndItsSmokePoisonsTheBat()
	{
		Level("Chapter 01 Level 02");
		PuzzleObject flame = Item<PuzzleObject>("Green Flame");
		StickToFlame flameSprite = new GameObject("Flame Sprite").AddComponent<StickToFlame>();
		flameSprite.flame = flame;
		PoisonSackPuzzle sack = Obj("Poison Sack", 0, 0, typeof(PoisonSackPuzzle)).GetComponent<PoisonSackPuzzle>();
		sack.greenFlameParticleEffect = Hidden("Green Flame Particles");
		sack.poisonSmokeColliderObj = Hidden("Poison Smoke");
		PoisonBatPuzzle bat = Obj("Bat", 0, 0, typeof(Animator), typeof(PoisonBatPuzzle)).GetComponent<PoisonBatPuzzle>();
		bat.batAnimator = bat.GetComponent<Animator>();
		bat.batMovementAnimator = new GameObject("Bat Path").AddComponent<Animator>();
		bat.batMovementAnimator.speed = 1.5f;
		bat.solveDelay = 1f;
		Engine.Step();

		// The carried flame's sprite follows it and turns with the player.
		Use(flame);
		foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.LeftArrow })
		{
			Input.SetKey(key, true);
			Engine.Step();
			Input.SetKey(key, false);
			Engine.Step();
			Assert.Equal(key == KeyCode.RightArrow ? DirectionFacing.RIGHT : DirectionFacing.LEFT, flame.currentDirectionFacing);
			Assert.Equal(key == KeyCode.RightArrow ? 1f : -1f, flameSprite.transform.localScale.x);
			Assert.Equal(flame.transform.position, flameSprite.transform.position);
		}

		// The flame lights the sack: the player is stunned, then the green flame and the poison smoke come out.
		Enter(sack.gameObject, Player);
		Assert.False(Stunned());
		Enter(sack.gameObject, flame.gameObject);
		Assert.True(Stunned());
		Engine.Run(0.9f);
		Assert.False(sack.poisonSmokeColliderObj.activeSelf);
		Engine.Run(0.2f);
		Assert.True(sack.greenFlameParticleEffect.activeSelf && sack.poisonSmokeColliderObj.activeSelf);

		// The smoke poisons the bat once: slowed to a third, and the skill star after its delay.
		Enter(bat.gameObject, sack.poisonSmokeColliderObj);
		Enter(bat.gameObject, sack.poisonSmokeColliderObj);
		Assert.True(bat.batAnimator.GetBool("isPoisoned"));
		Assert.Equal(0.5f, bat.batMovementAnimator.speed, 4);
		Engine.Run(1.1f);
		Assert.True(ToolBox.gameManager.currentLevel.SkillAccomplished);
		Assert.True(Hands.starAboveHeadObj.activeSelf);
		Assert.Equal(100.0, Social.reportedProgress["lvl_2_Skill_Achievement_ID"]);

		// The smoke clears after its time, and the burnt sack does not light again.
		Engine.Run(4f);
		Assert.False(sack.greenFlameParticleEffect.activeSelf || sack.poisonSmokeColliderObj.activeSelf);
		Enter(sack.gameObject, flame.gameObject);
		Engine.Run(1.1f);
		Assert.False(sack.poisonSmokeColliderObj.activeSelf);
	}

	[Fact]
	public void Level02FlameMeltsTheIceJewelOutAndTheButtonRunsThePlatform()
	{
		Level("Chapter 01 Level 02");
		RevealJewelLevel02 ice = Obj("Ice", 3, 4, typeof(RevealJewelLevel02)).GetComponent<RevealJewelLevel02>();
		PuzzleObject jewel = Item<PuzzleObject>("Jewel");
		jewel.gameObject.AddComponent<CircleCollider2D>().enabled = false;
		jewel.GetComponent<Rigidbody2D>().gravityScale = 0f;
		jewel.gameObject.SetActive(false);
		ice.jewelInIceObj = jewel.gameObject;
		PuzzleObject flame = Item<PuzzleObject>("Green Flame");
		ButtonToggle button = Obj("Button", 0, 0, typeof(Animator), typeof(ButtonToggle)).GetComponent<ButtonToggle>();
		button.animator = button.GetComponent<Animator>();
		UpAndDownPlatform2D platform = Obj("Platform", 0, 0, typeof(UpAndDownPlatform2D)).GetComponent<UpAndDownPlatform2D>();
		platform.enabled = false;
		ButtonPlatformToggleLevel02 lift = new GameObject("Platform Switch").AddComponent<ButtonPlatformToggleLevel02>();
		lift.button = button;
		lift.upAndDownPlatform1 = platform.gameObject;
		Engine.Step();

		// Only a flame melts the ice; the jewel drops out after the melt.
		Stay(ice.gameObject, Player);
		Engine.Run(3.5f);
		Assert.False(jewel.gameObject.activeSelf);
		Stay(ice.gameObject, flame.gameObject);
		Engine.Run(3.1f);
		Assert.False(jewel.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.True(jewel.gameObject.activeSelf);
		Assert.True(jewel.GetComponent<CircleCollider2D>().enabled);
		Assert.Equal(1f, jewel.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(new Vector3(3, 4.2f, 0), jewel.transform.position);

		// Picked up it is the level's secret; put down it falls again at a quarter of gravity.
		Use(jewel);
		Assert.True(ToolBox.gameManager.currentLevel.SecretFound);
		Assert.True(jewel.GetComponent<Rigidbody2D>().isKinematic);
		TestScene.Tap();
		Assert.False(jewel.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(0.25f, jewel.GetComponent<Rigidbody2D>().gravityScale);

		// The player on the button runs the platform until leaving it.
		Stay(button.gameObject, Player);
		Engine.Step();
		Assert.True(platform.enabled);
		Exit(button.gameObject, Player);
		Engine.Step();
		Assert.False(platform.enabled);
	}

	// A child of parent with a sprite (every part of the lamp fire fades).
	static GameObject Child(GameObject parent, string name, params Type[] types)
	{
		GameObject go = Obj(name, 0, 0, types);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void LampBreaksIntoAHayFireAndThreeIceBlocksPutItOut()
	{
		Level("Chapter 01 Level 02");
		LampPuzzle lamp = Item<LampPuzzle>("Lamp", 44.7f, 40f);
		lamp.crateLampSound = new AudioClip("lamp_break", 1f);
		lamp.hayObjSet = Obj("Hay");
		lamp.brokenLamp = Hidden("Broken Lamp");
		GameObject fire = Obj("Lamp Fire", 0, 0, typeof(FadeOutAndDestroyLampFire));
		FadeOutAndDestroyLampFire fade = fire.GetComponent<FadeOutAndDestroyLampFire>();
		GameObject flames = Child(fire, "Flames");
		fade.radialLight1 = Child(fire, "Light 1");
		fade.radialLight2 = Child(fire, "Light 2");
		fade.radialLight3 = Child(fire, "Light 3");
		fade.radialLight4 = Child(fire, "Light 4");
		fade.radialLight5 = Child(fire, "Light 5");
		fade.lightObj = Child(fire, "Fire Light");
		fade.particleEffectObj = Child(fire, "Fire Particles", typeof(ParticleSystem));
		fade.poisonParticleEffectObj = Child(fire, "Smoke Particles", typeof(ParticleSystem));
		PuzzleObject[] ice = { Item<PuzzleObject>("Ice Block 1"), Item<PuzzleObject>("Ice Block 2"), Item<PuzzleObject>("Ice Block 3") };
		fade.objectToTriggerFade1 = ice[0].gameObject;
		fade.objectToTriggerFade2 = ice[1].gameObject;
		fade.objectToTriggerFade3 = ice[2].gameObject;
		fire.SetActive(false);
		lamp.lampFireObjSet = fire;
		Engine.Step();

		// The lamp falls into the hay and breaks: the hay burns.
		Fall(lamp, 34.8f);
		Assert.False(lamp.gameObject.activeSelf);
		Assert.True(fire.activeSelf && lamp.brokenLamp.activeSelf);
		Assert.False(lamp.hayObjSet.activeSelf);
		Assert.Equal(new Vector3(44.72621f, 34.76701f, 0), fire.transform.position);
		Assert.True(AudioController.IsPlaying("fire_ambience"));

		// Two ice blocks are not enough; the third, carried in, starts the fire going out after its delay.
		Stay(fire, ice[0].gameObject);
		Stay(fire, ice[1].gameObject);
		Stay(fire, Player);
		Engine.Run(3.5f);
		Assert.True(fade.lightObj.activeSelf);
		Use(ice[2]);
		Stay(fire, Player);
		Engine.Run(2.9f);
		Assert.True(fade.lightObj.activeSelf);
		Engine.Run(0.2f);
		Assert.False(fade.lightObj.activeSelf || fade.radialLight1.activeSelf || fade.radialLight5.activeSelf);
		Assert.False(fade.particleEffectObj.GetComponent<ParticleSystem>().enableEmission);
		Assert.False(fire.GetComponent<BoxCollider2D>().enabled);
		Assert.False(AudioController.IsPlaying("fire_ambience"));

		// The flames fade over fadeDuration, then go out.
		Engine.Run(1.5f);
		Assert.True(flames.activeSelf);
		Assert.InRange(flames.GetComponent<Renderer>().material.color.a, 0.4f, 0.6f);
		Engine.Run(1.6f);
		Assert.False(flames.activeSelf || fire.activeSelf);
	}

	static PotionBurner Burner()
	{
		PotionBurner burner = Obj("Potion Burner", 10, 0, typeof(Animator), typeof(PotionBurner)).GetComponent<PotionBurner>();
		burner.burnerRadialLight = Hidden("Burner Light");
		burner.buildingAnimObj = Hidden("Burner Smoke", typeof(FadeOutAndDestroyObj));
		burner.potionBurnerPFX = Hidden("Burner Gas");
		return burner;
	}

	[Fact]
	public void Level03CandleLitAtTheTorchLightsTheBurner()
	{
		Level("Chapter 01 Level 03");
		CandleLightingTorch torch = Obj("Lighting Torch", 0, 0, typeof(CandleLightingTorch)).GetComponent<CandleLightingTorch>();
		torch.candleRadialLight = Hidden("Candle Light");
		HoldableCandle candle = Item<HoldableCandle>("Holdable Candle");
		candle.animator = candle.gameObject.AddComponent<Animator>();
		candle.radialLightFlame = Hidden("Candle Flame Light");
		candle.radialLightSurrounding = Hidden("Candle Surrounding Light");
		candle.buildingAnimObj = Hidden("Candle Smoke", typeof(FadeOutAndDestroyObj));
		PotionBurner burner = Burner();
		Animator burnerAnim = burner.GetComponent<Animator>();
		Engine.Step();

		// A press at the torch with nothing to light lights nothing, and leaves the next press working.
		Use(torch);
		Assert.False(torch.candleRadialLight.activeSelf);

		// Empty-handed at the burner the player turns the gas on.
		Use(burner);
		Assert.True(burner.burnerIsOn && burnerAnim.GetBool("burnerIsOn"));
		Assert.True(burner.potionBurnerPFX.activeSelf);

		// An unlit candle does not light it.
		Use(candle);
		Use(burner);
		Assert.False(Stunned());
		Assert.False(burner.buildingAnimObj.activeSelf);

		// The candle held to the lighting torch catches fire; its flame light shows after the delay.
		Use(torch);
		Assert.Equal(ToggleState.ACTIVE, torch.toggleState);
		Assert.True(torch.candleRadialLight.activeSelf);
		Assert.True(candle.animator.GetBool("isActivated"));
		Assert.Equal(LayerMask.NameToLayer("Ignore Raycast"), candle.gameObject.layer);
		Assert.True(candle.buildingAnimObj.activeSelf);
		Assert.True(Stunned());
		Assert.False(candle.radialLightFlame.activeSelf);
		Engine.Run(1.6f);
		Assert.True(candle.radialLightFlame.activeSelf);
		Assert.Same(candle, Hands.puzzleObjectHolding);

		// The lit candle lights the gassed burner after the delay, and its light stays on.
		Use(burner);
		Assert.True(Stunned());
		Assert.True(burner.buildingAnimObj.activeSelf);
		Engine.Run(1.6f);
		Assert.True(burner.burnerIsLit && burnerAnim.GetBool("isActivated"));
		Assert.False(burner.potionBurnerPFX.activeSelf);
		Engine.Run(1f);
		Assert.True(burner.burnerRadialLight.activeSelf);

		// Empty-handed again, the player turns the gas off and the light with it.
		TestScene.Tap();
		Use(burner);
		Assert.False(burner.burnerIsOn || burner.burnerIsLit || burnerAnim.GetBool("isActivated"));
		Assert.False(burner.burnerRadialLight.activeSelf);
	}

	[Fact]
	public void Level03BurnerMixesPotionsAndHandsBackAnEmptyBottle()
	{
		Level("Chapter 01 Level 03");
		PotionBurner burner = Burner();
		burner.burnerIsOn = burner.burnerIsLit = true; // gas on and lit (see the test above)
		Potion[] potions = new Potion[3];
		string[] colours = { "Green", "Yellow", "Red" };
		for (int i = 0; i < 3; i++)
		{
			potions[i] = Item<Potion>(colours[i] + " Potion", i, 0);
			potions[i].potionBurner = burner;
		}
		Potion green = potions[0], yellow = potions[1], red = potions[2];
		Engine.Step();
		Vector3 onBurner = new Vector3(9.95f, 0.2f, 0);

		// A potion carried to the burner is put on it.
		Use(green);
		Use(burner);
		Assert.False(Hands.isHoldingPuzzleObject);
		Assert.Same(green.gameObject, burner.potionOnBurner);
		Assert.True(burner.hasPotionOnBurner);
		Assert.Equal(onBurner, green.transform.position);
		Assert.Equal("Untagged", green.tag);

		// Red and green make nothing.
		Use(red);
		Use(burner);
		Assert.True(AudioController.IsPlaying("negative"));
		Assert.Same(red, Hands.puzzleObjectHolding);
		Assert.Same(green.gameObject, burner.potionOnBurner);
		TestScene.Tap();

		// Yellow on green: after the delay a blue potion stands on the burner and the player holds an empty bottle.
		Use(yellow);
		Use(burner);
		Assert.True(AudioController.IsPlaying("magic_jingle"));
		Assert.True(Stunned());
		Engine.Run(1.6f);
		GameObject blue = burner.potionOnBurner;
		Assert.Equal("Blue Potion(Clone)", blue.name);
		Assert.True(blue.activeInHierarchy);
		Assert.Equal(onBurner, blue.transform.position);
		Assert.False(green.gameObject.activeSelf || yellow.gameObject.activeSelf);
		Assert.Equal("Empty Potion(Clone)", Hands.puzzleObjectHolding.name);

		// The empty bottle mixes nothing.
		PuzzleObject bottle = Hands.puzzleObjectHolding;
		Use(burner);
		Assert.Same(bottle, Hands.puzzleObjectHolding);
		Assert.Same(blue, burner.potionOnBurner);
		Assert.False(Stunned());
		TestScene.Tap();

		// Red on the blue potion makes purple, with its smoke, and another empty bottle.
		Use(red);
		Use(burner);
		Engine.Run(1.6f);
		GameObject purple = burner.potionOnBurner;
		Assert.Equal("Purple Potion(Clone)", purple.name);
		Assert.Equal(onBurner, purple.transform.position);
		Assert.NotNull(purple.GetComponentsInChildren<ParticleSystem>()[0]);
		Assert.False(blue.activeSelf || red.gameObject.activeSelf);
		Assert.Equal("Empty Potion(Clone)", Hands.puzzleObjectHolding.name);
		Assert.NotSame(bottle, Hands.puzzleObjectHolding);

		// With the gas off, the player takes the purple potion back off the burner.
		TestScene.Tap();
		Use(burner);
		Assert.False(burner.burnerIsOn);
		Use(burner);
		Assert.Same(purple, Hands.puzzleObjectHolding.gameObject);
		Assert.False(burner.hasPotionOnBurner);
		Assert.Equal("Pickup Puzzle Object", purple.tag);
	}

	[Fact]
	public void Level03PurplePotionPutsTheDogToSleepAndTheRatCageAndPotionTriggersWork()
	{
		Level("Chapter 01 Level 03");
		GameObject dog = Obj("Dog", 0, 0, typeof(Animator));
		dog.GetComponent<Animator>().SetBool("isAngry", true);
		DogSleepPotionCollider sleep = Obj("Dog Sleep Collider", 0, 0, typeof(DogSleepPotionCollider)).GetComponent<DogSleepPotionCollider>();
		sleep.dogObj = dog;
		sleep.dogObjAniim = dog.GetComponent<Animator>();
		sleep.potionExplosionPFX = Hidden("Potion Explosion");
		sleep.wolfSleepPFX = Hidden("Sleep Particles");
		PuzzleObject red = Item<PuzzleObject>("Red Potion"), purple = Item<PuzzleObject>("Purple Potion");
		RatCageOpenTrigger cage = Obj("Rat Cage Trigger", 0, 0, typeof(RatCageOpenTrigger)).GetComponent<RatCageOpenTrigger>();
		cage.ratCageObj = Obj("Rat Cage", 0, 0, typeof(Animator));
		cage.ratOutOfCageObj = Hidden("Rat");
		GameObject shelf = Hidden("Wall Potions");
		PotionTriggerDisplay show = Obj("Show Potions", 0, 0, typeof(PotionTriggerDisplay)).GetComponent<PotionTriggerDisplay>();
		PotionTriggerDisable hide = Obj("Hide Potions", 0, 0, typeof(PotionTriggerDisable)).GetComponent<PotionTriggerDisable>();
		show.potionObjs = hide.potionObjs = shelf;
		Engine.Step();

		// Another potion leaves the dog awake; the player bringing the purple one puts it to sleep.
		Use(red);
		Enter(sleep.gameObject, Player);
		Assert.False(sleep.dogIsPutToSleep);
		TestScene.Tap();
		Use(purple);
		Enter(sleep.gameObject, Player);
		Assert.True(sleep.dogIsPutToSleep);
		Assert.True(dog.GetComponent<Animator>().GetBool("isAsleep"));
		Assert.False(dog.GetComponent<Animator>().GetBool("isAngry"));
		Assert.False(dog.GetComponent<Collider2D>().enabled);
		Assert.True(sleep.potionExplosionPFX.activeSelf && sleep.wolfSleepPFX.activeSelf);

		// Only the player opens the rat cage.
		Enter(cage.gameObject, red.gameObject);
		Assert.False(cage.ratOutOfCageObj.activeSelf);
		Enter(cage.gameObject, Player);
		Assert.True(cage.isOpen && cage.ratOutOfCageObj.activeSelf);
		Assert.True(cage.ratCageObj.GetComponent<Animator>().GetBool("isCageOpen"));
		Assert.True(AudioController.IsPlaying("button_click"));

		// The player walking through the triggers shows and hides the wall potions.
		Enter(show.gameObject, red.gameObject);
		Assert.False(shelf.activeSelf);
		Enter(show.gameObject, Player);
		Assert.True(shelf.activeSelf);
		Enter(hide.gameObject, Player);
		Assert.False(shelf.activeSelf);
	}
}
