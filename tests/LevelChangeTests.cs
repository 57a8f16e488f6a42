/*
 * The tests drive the real game objects through TestScene and Engine. Each test boots with chosen
 * saved-progress lines, moves between levels and advances game time with Engine.Run or
 * TestScene.RunUntil. Scene contents that a level would normally hold are built in an
 * Engine.levelLoaded callback, which the engine calls with the scene name as each level loads. The
 * static chamber field is shared by the chamber helpers, so ChamberDoor, Lit and Chained always
 * read the chamber built by the most recent LoadChamber. Player actions go through Use and
 * TestScene.Click, so they pass through the same input path the game itself uses.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Level changes and what rides on them: saved progress, restart and reset, the chapter ending, the exit panel,
// trial and beta builds, music and the level chamber.
public class LevelChangeTests
{
	static GameGUI Gui { get { return ToolBox.gameGUI; } }
	static GameManager Gm { get { return ToolBox.gameManager; } }
	/// <summary>
	/// P("01", "solved") gives "Chapter 01 Level 01 - solved\t1". That is one preferences line
	/// setting that flag to 1, in the key-tab-value form the PlayerPrefs file holds.
	/// </summary>
	static string P(string level, string key) { return "Chapter 01 Level " + level + " - " + key + "\t1"; }
	/// <summary>
	/// The argument is only the suffix after "Chapter 01 Level ", for example "02", so that the
	/// name matches the level table.
	/// </summary>
	static Level L(string level) { return Gm.levelFromString("Chapter 01 Level " + level); }

	// The player touches a switch or pickup and presses the action key.
	static void Use(Collider2D c)
	{
		// The collider reaches the player's interactions object by SendMessage instead of physics,
		// and DownArrow is then tapped as the action key.
		ToolBox.playerInteractions.gameObject.SendMessage("OnTriggerEnter2D", c);
		TestScene.Tap(KeyCode.DownArrow);
	}

	/// <summary>
	/// Passing active as false gives an object that starts hidden, as the lit torches and the magic
	/// effects of unchained doors do.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	// "Chapter 01 Level Chamber" as its scene holds it: a door per level with unlit torches left and right,
	// levels 02, 04 and 05 locked and chained, the chains, hidden ladders and the setup object.
	static SetupLevelChamber BuildChamber()
	{
		GameObject set = new GameObject("Level Doors");
		foreach (string n in new[] { "Level Chamber", "Level 01", "Level 02", "Level 03", "Level 04", "Level 05" })
		{
			GameObject d = Child(set, "Chapter 01 " + n);
			d.AddComponent<BoxCollider2D>();
			Door door = d.AddComponent<Door>();
			door.doorOpenSound = door.doorCloseSound = new AudioClip("door", 1f);
			// Only the names ending in 2, 4 or 5 start locked and chained. "Level Chamber", "Level
			// 01" and "Level 03" do not.
			door.doorIsLocked = door.doorIsChained = n.EndsWith("2") || n.EndsWith("4") || n.EndsWith("5");
			// The Animator's isChained bool mirrors the door flag, so a test can check that the
			// setup clears it when it unchains a door.
			d.AddComponent<Animator>().SetBool("isChained", door.doorIsChained);
			// The magic effect is active only on chained doors, and Chained needs it active to
			// report a door as chained.
			door.magicParticleFX = Child(d, "Magic FX", door.doorIsChained);
			foreach (string side in new[] { " Left", " Right" })
			{
				// Lit finds the torches by these exact names. The unlit torch starts shown and the
				// lit one hidden, so a lit torch proves that the setup swapped them.
				Child(d, "Mounted Unlit Torch" + side);
				Child(d, "Mounted Lit Torch" + side, false);
			}
		}
		SetupLevelChamber s = new GameObject("Setup Level Chamber").AddComponent<SetupLevelChamber>();
		s.levelDoorsSet = set;
		s.leftLadder = new GameObject("Left Ladder");
		s.rightLadder = new GameObject("Right Ladder");
		s.leftLadder.SetActive(false);
		s.rightLadder.SetActive(false);
		// The Jupiter and Neptune chains start shown and the Mercury chains hidden. The tests
		// check that Jupiter and Neptune are hidden once levels 2 and 4 open, and that Mercury
		// shows in a trial.
		s.chainedJupiterDoor = new GameObject("Jupiter Chains");
		s.chainedNeptuneDoor = new GameObject("Neptune Chains");
		s.chainedMercuryDoor = new GameObject("Mercury Chains");
		s.chainedMercuryDoor.SetActive(false);
		return s;
	}

	static SetupLevelChamber chamber;

	static void LoadChamber()
	{
		// The callback builds the chamber only for the chamber's own scene name, so loading any
		// other level leaves chamber as it was.
		Engine.levelLoaded = n => { if (n == "Chapter 01 Level Chamber") chamber = BuildChamber(); };
		TestScene.Load("Chapter 01 Level Chamber", true);
	}

	/// <summary>
	/// With "03" this finds the child "Chapter 01 Level 03" under the door set and returns its
	/// Door.
	/// </summary>
	static Door ChamberDoor(string level) { return chamber.levelDoorsSet.transform.Find("Chapter 01 Level " + level).GetComponent<Door>(); }
	static bool Lit(string level, string side)
	{
		Transform d = ChamberDoor(level).transform;
		// A side counts as lit only when its lit torch is shown and its unlit torch hidden at the
		// same time.
		return d.Find("Mounted Lit Torch " + side).gameObject.activeSelf && !d.Find("Mounted Unlit Torch " + side).gameObject.activeSelf;
	}
	/// <summary>
	/// All three marks must hold, so a door with any one of lock, chain or effect cleared does not
	/// count as chained.
	/// </summary>
	static bool Chained(string level) { Door d = ChamberDoor(level); return d.doorIsLocked && d.doorIsChained && d.magicParticleFX.activeSelf; }

	[Fact]
	public void LevelChangeSavesProgressShowsLevelImageMusicAndStarsAndProgressIsReadBackAfterRestart()
	{
		TestScene.Boot(P("01", "solved"));
		// These flags are set only in memory. The file check below shows that the level change
		// itself writes them out.
		L("02").Solved = L("02").SkillAccomplished = L("02").StoryScrollFound = true;
		TestScene.Load("Chapter 01 Level 02", true);

		Assert.Equal("Chapter 01 Level 02", Application.loadedLevelName);
		Assert.Same(Gm.loadingScreenLvl2, ToolBox.sceneLoadingBar.backgroundImage);
		Assert.Same(Gm.loadingScreenLvl2, ToolBox.sceneLoadingBar.GetComponent<GUITexture>().texture);
		// The loading bar keeps level 2's image but is hidden once the load is done.
		Assert.False(ToolBox.sceneLoadingBar.gameObject.activeSelf);
		Assert.Equal("Spiritual Gravity", TestScene.Music());
		Assert.True(Gui.guiStarSlotOne.GetComponent<Renderer>().enabled && Gui.guiStarThree.GetComponent<Renderer>().enabled);
		// saved by the level change itself, before anything shuts down
		string saved = File.ReadAllText(PlayerPrefs.path);
		foreach (string key in new[] { "solved", "skillAccomplished", "storyScrollFound" }) Assert.Contains(P("02", key), saved);
		// secretFound was never set, so no line for it is written at all, not even one with 0.
		Assert.DoesNotContain("Chapter 01 Level 02 - secretFound", saved);

		// the star set is not put up outside LEVEL scenes; the chamber has its own image
		TestScene.Load("Chapter 01 Level Chamber", true);
		Assert.False(Gui.guiStarSlotOne.GetComponent<Renderer>().enabled);
		Assert.Same(Gm.loadingScreenLevelChamber, ToolBox.sceneLoadingBar.backgroundImage);

		// Restart reads progress back from the saved file. Level 3 was never solved, so it stays
		// false.
		TestScene.Restart();
		Assert.True(L("01").Solved && L("02").Solved && L("02").SkillAccomplished && L("02").StoryScrollFound);
		Assert.False(L("02").SecretFound || L("03").Solved);
	}

	// A door naming a level that is not in the game leaves the player where he is; letter case alone does not matter
	[Fact]
	public void MisspeltLevelNameWritesTheFatalErrorLabelAndLetterCaseIsIgnored()
	{
		TestScene.Boot();
		// The manager's levelWarpSpamPause time is let pass before the door is used.
		Engine.Run(Gm.levelWarpSpamPause);
		GameObject go = new GameObject("Door");
		go.AddComponent<Animator>();
		Door door = go.AddComponent<Door>();
		door.doorOpenSound = new AudioClip("door_open", 1f);
		door.warpToLevel = true;
		// The misspelt name matches no level in any letter case, unlike the lower-case load at the
		// end of this test.
		door.gameLevelWarpTo = "Chapter 01 Levle 01";
		Collider2D c = go.AddComponent<BoxCollider2D>();
		// One step lets the new door's components start before the door is used.
		Engine.Step();

		Use(c);
		Engine.Run(2f);
		Assert.Contains("\"Chapter 01 Levle 01\"", ToolBox.debugGUI.fatalErrorLabel.text);
		Assert.StartsWith("LEVEL NOT FOUND", ToolBox.debugGUI.fatalErrorLabel.text);
		Assert.True(Gm.hasBrokenLevelWarp);
		Assert.Equal("Title Start Scene", Application.loadedLevelName);
		// The failed warp leaves no load running, so the manager is not stuck in a loading state.
		Assert.False(Gm.isLoadingNewLevel);
		Assert.Equal("Title Start Scene", Gm.currentLevel.Name);

		TestScene.Load("chapter 01 level 01");
		Assert.Equal("Chapter 01 Level 01", Application.loadedLevelName);
	}

	[Fact]
	public void RestartConfirmedLoadsTheCurrentLevelAgainAndKeepsProgress()
	{
		TestScene.Boot();
		int loads = 0;
		GameObject crate = null;
		// Every load counts itself and makes a fresh crate, so a reload replaces the crate instead
		// of keeping the moved one.
		Engine.levelLoaded = n => { loads++; crate = new GameObject("Crate"); };
		TestScene.Load("Chapter 01 Level 02", true);
		GameObject first = crate;
		first.transform.position = new Vector3(5, 0, 0);
		// The secret is set only in memory. The saved value checked after the restart comes from
		// the restart path.
		Gm.currentLevel.SecretFound = true;

		TestScene.Click("pauseButton");
		TestScene.Click("restartLvlBtn");
		Assert.True(Gui.restartLvlPanel.activeSelf);
		TestScene.Click("restartLvlValidateBtn");
		// Confirming unpauses the game and closes both panels at once, before the reload has
		// finished.
		Assert.False(Gm.isPaused || Gui.buttonPanel.activeSelf || Gui.restartLvlPanel.activeSelf);
		TestScene.RunUntil(() => !Gm.isLoadingNewLevel);

		// The count is two: one for the load above and one for the confirmed restart.
		Assert.Equal(2, loads);
		Assert.Equal("Chapter 01 Level 02", Application.loadedLevelName);
		// The first crate now compares equal to null, because the reload destroyed it.
		Assert.True(first == null);
		Assert.Equal(Vector3.zero, crate.transform.position);
		// A restart leaves previousLevel and currentLevel as the same Level object.
		Assert.Same(Gm.previousLevel, Gm.currentLevel);
		Assert.True(L("02").SecretFound);
		Assert.Equal(1, PlayerPrefs.GetInt("Chapter 01 Level 02 - secretFound"));
		Assert.Equal("Spiritual Gravity", TestScene.Music());

		// outside a level (the chamber) restart is not offered: its button takes no click
		TestScene.Load("Chapter 01 Level Chamber", true);
		TestScene.Click("pauseButton");
		TestScene.Click("restartLvlBtn");
		Assert.False(Gui.restartLvlPanel.activeSelf);
	}

	[Fact]
	public void ResetConfirmedZeroesEverySavedKeyClearsFlagsAndLoadsTheTitle()
	{
		// Level 1 has all four flags saved, level 5 only solved, and the title scene its scroll.
		// Level 2's secret is set later, in memory only.
		TestScene.Boot(P("01", "solved"), P("01", "secretFound"), P("01", "skillAccomplished"), P("01", "storyScrollFound"),
			P("05", "solved"), "Title Start Scene - storyScrollFound\t1");
		TestScene.Load("Chapter 01 Level 02", true);
		Gm.currentLevel.SecretFound = true;
		TestScene.Click("pauseButton");
		// These scroll buttons are shown because storyScrollFound was saved for level 1 and the
		// title scene.
		Assert.True(Gui.scrollBtnLvl01.activeSelf && Gui.scrollBtnTitleStartScreen.activeSelf);
		TestScene.Click("resetSaveBtn");
		Assert.True(Gui.resetSavePanel.activeSelf);
		TestScene.Click("resetSaveValidateBtn");

		foreach (Level l in Gm.gameLevelHashTable.Values)
		{
			foreach (string key in new[] { "solved", "secretFound", "skillAccomplished", "storyScrollFound" })
				Assert.Contains(l.Name + " - " + key + "\t0", File.ReadAllLines(PlayerPrefs.path));
			Assert.False(l.Solved || l.SecretFound || l.SkillAccomplished || l.StoryScrollFound);
		}
		Assert.False(Gui.scrollBtnLvl01.activeSelf || Gui.scrollBtnTitleStartScreen.activeSelf);
		Assert.False(Gm.isPaused || Gui.buttonPanel.activeSelf || Gui.resetSavePanel.activeSelf);
		TestScene.RunUntil(() => !Gm.isLoadingNewLevel);
		Assert.Equal("Title Start Scene", Application.loadedLevelName);
		Assert.Equal("Pool of Thoughts", TestScene.Music());
		Assert.False(AudioController.IsPlaying("Spiritual Gravity"));

		// After a restart the zeros are read back, so no earlier progress returns.
		TestScene.Restart();
		Assert.False(L("01").Solved || L("01").StoryScrollFound || L("02").SecretFound || L("05").Solved);
	}

	[Fact]
	public void ClosingLevel6ScrollInPlayFlickersPaddedRoomOpensExitAndEndingReturnsToTitle()
	{
		TestScene.Boot();
		Chapter01Ending ending = null;
		GameObject exit = null;
		Engine.levelLoaded = n =>
		{
			ending = new GameObject("_Game End Setup Chapter 01").AddComponent<Chapter01Ending>();
			ending.endRoomStuff = new GameObject("End Room");
			ending.endRoomPaddedStuff = new GameObject("Padded Room");
			// The padded room starts hidden. Closing the scroll then shows it in place of the end
			// room for a while.
			ending.endRoomPaddedStuff.SetActive(false);
			exit = new GameObject("Chapter 01 Exit");
			exit.AddComponent<Animator>();
			// The exit's collider starts disabled, so the exit cannot be used until the ending
			// turns it on.
			exit.AddComponent<BoxCollider2D>().enabled = false;
			exit.AddComponent<SpriteRenderer>();
			exit.AddComponent<FadeInSprite>();
			exit.AddComponent<Chapter01Level06Exit>();
		};
		TestScene.Load("Chapter 01 Level 06", true);
		GameObject scroll = new GameObject("Story Scroll");
		// The Pickup tag makes the player treat the scroll as something to pick up. In level 6
		// that shows storyLvl06.
		scroll.tag = "Pickup";
		scroll.AddComponent<PuzzleObject>();
		Use(scroll.AddComponent<BoxCollider2D>());
		Assert.True(Gui.storyLvl06.activeInHierarchy);

		TestScene.Click("scrollHideBtn");
		// Hiding the level 6 scroll locks the GUI buttons for the whole sequence that follows.
		Assert.False(Gui.canPressGUIButtons);
		Engine.Run(1.1f);
		Assert.True(ending.endRoomPaddedStuff.activeSelf);
		Assert.False(ending.endRoomStuff.activeSelf);
		BoxCollider2D exitCollider = exit.GetComponent<BoxCollider2D>();
		// Counting from the scroll's close, the exit is still closed at 1.1 + 11 = 12.1 s and open
		// by 12.1 + 1.5 = 13.6 s.
		Engine.Run(11f, 0.1f);
		Assert.False(exitCollider.enabled);
		Engine.Run(1.5f, 0.1f);
		Assert.True(exitCollider.enabled);
		Assert.True(ending.endRoomStuff.activeSelf);
		Assert.False(ending.endRoomPaddedStuff.activeSelf);
		Assert.True(exit.GetComponent<Animator>().GetBool("playAnimation") && exit.GetComponent<FadeInSprite>().isFading);
		// The GUI buttons unlock again only after the exit has faded in.
		Engine.Run(1.1f);
		Assert.True(Gui.canPressGUIButtons);

		Use(exitCollider);
		// Using the exit shows only the top message, turns off the exit and locks the buttons
		// again.
		Assert.True(Gui.endGameMessageTextTop.activeSelf);
		Assert.False(Gui.endGameMessageTextBottom.activeSelf || exitCollider.enabled || Gui.canPressGUIButtons);
		Assert.True(AudioController.IsPlaying("Introspection_Ending"));
		Engine.Run(6f, 0.1f);
		Assert.True(Gui.endGameMessageTextBottom.activeSelf && Gui.endGameMessageTextBottom.GetComponent<FadeInSprite>().isFading);
		// 24 s after the bottom message the ending is still on level 6, so the title loads only
		// some time later.
		Engine.Run(24f, 0.25f);
		Assert.Equal("Chapter 01 Level 06", Application.loadedLevelName);
		TestScene.RunUntil(() => Application.loadedLevelName == "Title Start Scene" && !Gm.isLoadingNewLevel);
		Assert.False(Gui.endGameMessageTextTop.activeSelf || Gui.endGameMessageTextBottom.activeSelf);
		Assert.Equal("Pool of Thoughts", TestScene.Music());
		// the ending's input lock is over once the title is back: the pause button works again
		TestScene.Click("pauseButton");
		Assert.True(Gm.isPaused);
	}

	[Fact]
	public void EscapeOpensExitPanelNoClosesAndResumesYesQuits()
	{
		TestScene.Boot();
		TestScene.Tap(KeyCode.Escape);
		Assert.True(Gui.exitGamePanel.activeSelf && Gm.isPaused);
		// The music's play time is noted while paused and must not move during half a second of
		// game time.
		float t = AudioController.GetCurrentMusic().audioTime;
		Engine.Run(0.5f);
		Assert.Equal(t, AudioController.GetCurrentMusic().audioTime);

		TestScene.Click("exitNoButton");
		Assert.False(Gui.exitGamePanel.activeSelf || Gm.isPaused);
		Assert.True(Gui.guiStarObjectSet.activeSelf);
		Engine.Run(0.5f);
		// Once the panel is closed, the same half second does move the music on.
		Assert.True(AudioController.GetCurrentMusic().audioTime > t);
		Assert.False(Engine.quitRequested);

		// Escape toggles the panel shut too
		TestScene.Tap(KeyCode.Escape);
		TestScene.Tap(KeyCode.Escape);
		Assert.False(Gui.exitGamePanel.activeSelf || Gm.isPaused);

		TestScene.Tap(KeyCode.Escape);
		TestScene.Click("exitYesButton");
		Assert.True(Engine.quitRequested);
	}

	// Escape while paused unpauses; while a level loads it does nothing
	[Fact]
	public void EscapeWhilePausedUnpausesAndWhileLoadingIsIgnored()
	{
		TestScene.Boot();
		TestScene.Click("pauseButton");
		TestScene.Tap(KeyCode.Escape);
		Assert.False(Gm.isPaused || Gui.buttonPanel.activeSelf || Gui.exitGamePanel.activeSelf);

		// This starts a load without waiting for it. The Escape tap below falls while it is still
		// loading.
		Gm.LoadLevel("Chapter 01 Level Chamber", false, true);
		TestScene.Tap(KeyCode.Escape);
		Assert.False(Gui.exitGamePanel.activeSelf || Gm.isPaused);
	}

	[Fact]
	public void TrialBuildChainsLevel3InChamberAndShowsTrialMessage()
	{
		TestScene.Boot(P("01", "solved"), P("01", "secretFound"), P("01", "skillAccomplished"));
		// The lambda sets the trial flag as part of the restart, so the chamber setup sees a trial
		// game.
		TestScene.Restart(() => Gm.isPlayingTrial = true);
		Assert.False(Gui.endTrialMessageText.activeSelf);

		LoadChamber();
		// Outside a trial, level 3 with level 1 solved is not chained, as the next test shows.
		// Here it is chained and the Mercury chains are shown.
		Assert.True(Chained("03") && chamber.chainedMercuryDoor.activeSelf);
		// in a trial solving level 1 does not open level 2
		Assert.True(Chained("02") && chamber.chainedJupiterDoor.activeSelf);
		// hasPlayedTrial becomes true in the chamber. Outside a trial it stays false.
		Assert.True(Gm.hasPlayedTrial && Gm.isPlayingTrial);
		Assert.True(Gui.endTrialMessageText.activeSelf);

		// it is hidden while a level loads and shown again once it is in
		Gm.LoadLevel("Chapter 01 Level 01", false, true);
		Assert.False(Gui.endTrialMessageText.activeSelf);
		TestScene.RunUntil(() => !Gm.isLoadingNewLevel);
		Assert.True(Gui.endTrialMessageText.activeSelf && Gm.isPlayingTrial);
	}

	[Fact]
	public void BetaBuildEndsAtLevel6WarpOrb()
	{
		TestScene.Boot();
		// The beta flag is set during the restart, before level 6 loads.
		TestScene.Restart(() => ToolBox.debugGUI.betaBuild = true);
		WarpOrb orb = null;
		// The orb and its parts are built on every load that follows, and level 6 is the only load
		// here.
		Engine.levelLoaded = n =>
		{
			orb = new GameObject("Warp Orb").AddComponent<WarpOrb>();
			orb.warpDestObj = new GameObject("Warp Destination");
			orb.warpDestObj.transform.position = new Vector3(10, 2, 0);
			orb.shadowPlayer = new GameObject("Shadow Player");
			orb.lockedDoorKey = new GameObject("Locked Door Key");
		};
		TestScene.Load("Chapter 01 Level 06", true);
		Collider2D c = orb.gameObject.AddComponent<BoxCollider2D>();
		Engine.Step();
		// The player is set to face right before the warp.
		ToolBox.playerAnimator.currentDirectionFacing = DirectionFacing.RIGHT;

		Use(c);
		Engine.Run(Gm.doorCloseDelay / 2f);
		// The destination's x is 10, and the player lands at 10.25, checked to three decimal
		// places, half a door-close delay after using the orb.
		Assert.Equal(10.25f, ToolBox.playerController.transform.position.x, 3);
		Assert.True(Gui.endTrialMessageText.activeSelf);
		// The first warp hides the shadow player and the key along with showing the message.
		Assert.False(orb.shadowPlayer.activeSelf || orb.lockedDoorKey.activeSelf);

		// warping again with the message up takes it down and brings the shadow player and key back
		Use(c);
		Engine.Run(Gm.doorCloseDelay / 2f);
		Assert.False(Gui.endTrialMessageText.activeSelf);
		Assert.True(orb.shadowPlayer.activeSelf && orb.lockedDoorKey.activeSelf);
	}

	[Fact]
	public void AudioManagerPlaysItsClipsLevelsPlayTheirMusicAndAmbienceStopsOnLevelChange()
	{
		TestScene.Boot();
		// The engine is cleared and the bootstrap scene built again, so that sound can be enabled
		// on a fresh AudioManager before its first step.
		Engine.Reset();
		BootstrapScene.Build();
		AudioManager am = UnityEngine.Object.FindObjectOfType<AudioManager>();
		am.gameSoundEnabled = true;
		// This first step starts the theme on the manager's own source, which has no parent.
		Engine.Step();
		AudioSource theme = am.audioSource;
		Assert.Same(am.gameThemeMusic, theme.clip);
		Assert.True(theme.isPlaying);
		Assert.Null(theme.transform.parent);
		// Play gives the sound a new source, parented to the transform that is passed in.
		AudioSource s = am.Play(am.secretFoundSound, ToolBox.playerController.transform);
		Assert.Same(ToolBox.playerController.transform, s.transform.parent);
		// The time is set to 0.4 before the pause and to 0 during it. UnPause brings back 0.4, so
		// the pause records the time and restores it.
		s.time = 0.4f;
		am.Pause();
		s.time = 0f;
		Assert.False(s.isPlaying);
		am.UnPause();
		Assert.True(s.isPlaying && s.time == 0.4f);
		Engine.Run(am.secretFoundSound.length + 0.05f);
		// Both sources now compare equal to null, so neither outlives that span.
		Assert.True(theme == null && s == null);

		TestScene.RunUntil(() => Application.loadedLevelName == "Title Start Scene" && !Gm.isLoadingNewLevel);
		AudioObject pool = AudioController.GetCurrentMusic();
		Assert.Equal("Pool of Thoughts", pool.audioItem.Name);
		TestScene.Load("Chapter 01 Level Chamber", true);
		// The chamber keeps the exact music object from the title, so the track is not restarted.
		Assert.Same(pool, AudioController.GetCurrentMusic());
		TestScene.Load("Chapter 01 Level 01", true);
		// Level 1 switches the music to Spiritual Gravity and stops Pool of Thoughts.
		AudioObject spiritual = AudioController.GetCurrentMusic();
		Assert.Equal("Spiritual Gravity", spiritual.audioItem.Name);
		Assert.False(AudioController.IsPlaying("Pool of Thoughts"));

		// a running valve's sewer ambience stops as the next level begins to load; same music keeps playing
		GameObject pipe = new GameObject("Water Pipe");
		// The valve's animator field is filled by hand here.
		pipe.AddComponent<WaterPipe>().animator = pipe.AddComponent<Animator>();
		Collider2D c = pipe.AddComponent<BoxCollider2D>();
		Engine.Step();
		Use(c);
		Assert.True(AudioController.IsPlaying("water_sewer_ambience 1"));
		Gm.LoadLevel("Chapter 01 Level 02", false, true);
		Assert.False(AudioController.IsPlaying("water_sewer_ambience 1"));
		TestScene.RunUntil(() => !Gm.isLoadingNewLevel);
		// Level 2 keeps the same music object that level 1 started.
		Assert.Same(spiritual, AudioController.GetCurrentMusic());
	}

	[Fact]
	public void ChamberUnlocksDoorsAndLightsTorchesFromSavedProgress()
	{
		// Level 1 has solved and secretFound saved, and level 3 has solved and skillAccomplished.
		TestScene.Boot(P("01", "solved"), P("01", "secretFound"), P("03", "solved"), P("03", "skillAccomplished"));
		LoadChamber();

		// The left torch follows a found secret and the right torch an accomplished skill. So
		// level 1 lights only its left torch and level 3 only its right.
		Assert.True(Lit("01", "Left") && Lit("03", "Right"));
		Assert.False(Lit("01", "Right") || Lit("03", "Left") || Lit("02", "Left") || Lit("02", "Right"));
		// Only solved doors glow. Level 2 was never solved, so its door does not glow.
		Assert.True(ChamberDoor("01").GetComponent<Animator>().GetBool("isGlowing") && ChamberDoor("03").GetComponent<Animator>().GetBool("isGlowing"));
		Assert.False(ChamberDoor("02").GetComponent<Animator>().GetBool("isGlowing"));
		// level 1 solved opens level 2, level 3 solved opens level 4
		Assert.False(Chained("02") || Chained("04") || ChamberDoor("02").doorIsLocked || ChamberDoor("04").doorIsChained);
		Assert.False(chamber.chainedJupiterDoor.activeSelf || chamber.chainedNeptuneDoor.activeSelf);
		// With no trial, level 3 is open, and the Mercury chains it starts with hidden stay
		// hidden.
		Assert.False(Chained("03") || chamber.chainedMercuryDoor.activeSelf);
		// two solved levels: no ladders, level 5 stays chained
		Assert.True(Chained("05"));
		Assert.False(chamber.leftLadder.activeSelf || chamber.rightLadder.activeSelf);
		// Loading the chamber outside a trial does not mark a trial as played.
		Assert.False(Gm.hasPlayedTrial);
	}

	// The ladders and the level-5 path open with four solved levels and four with a secret or skill,
	// or with level 5 solved
	[Fact]
	public void ChamberLaddersNeedFourSolvedWithFourSecretsOrSkillsOrLevel5Solved()
	{
		// Four levels are solved, but only three of them have a secret or skill, one short of what
		// the ladders need.
		string[] four = { P("01", "solved"), P("02", "solved"), P("03", "solved"), P("04", "solved"), P("01", "secretFound"), P("02", "skillAccomplished"), P("03", "secretFound") };
		TestScene.Boot(four);
		LoadChamber();
		Assert.False(chamber.leftLadder.activeSelf);
		Assert.True(Chained("05"));

		// Adding level 4's skill makes the fourth, which opens both ladders and unchains level 5.
		TestScene.Boot(four.Concat(new[] { P("04", "skillAccomplished") }).ToArray());
		LoadChamber();
		Assert.True(chamber.leftLadder.activeSelf && chamber.rightLadder.activeSelf);
		Assert.False(Chained("05") || ChamberDoor("05").doorIsLocked || ChamberDoor("05").doorIsChained);
		Assert.False(ChamberDoor("05").GetComponent<Animator>().GetBool("isChained"));

		// Level 5 saved as solved opens the ladders with no other progress.
		TestScene.Boot(P("05", "solved"));
		LoadChamber();
		Assert.True(chamber.leftLadder.activeSelf && !Chained("05"));
	}
}
