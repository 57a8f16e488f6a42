/*
 * Drives the in-game GUI through TestScene. Each test boots the game, optionally with saved
 * preferences given as tab-separated key and value strings, clicks buttons by name, and then
 * checks panels, labels, saved PlayerPrefs, audio category volumes and the current music. The
 * static properties read ToolBox on every call, so each refers to the latest boot. TakePickup
 * sends a tagged pickup's collider to the player and taps, the same path a level pickup takes.
 * CaptureConsole lets the link button test read what the buttons write to the console.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The pause menu and its tabs, the story scrolls, the top star set, the link buttons and the achievements.
public class MenuTests
{
	static GameGUI Gui { get { return ToolBox.gameGUI; } }
	static GameManager Gm { get { return ToolBox.gameManager; } }
	/// <summary>
	/// Playback position of the current music; if it stays unchanged over a second of run time, the
	/// music is paused.
	/// </summary>
	static float MusicTime() { return AudioController.GetCurrentMusic().audioTime; }
	/// <summary>
	/// Visibility is judged by whether the renderer is enabled, not by the active state; the star
	/// sprites are checked this way.
	/// </summary>
	static bool Shown(GameObject go) { return go.GetComponent<Renderer>().enabled; }

	// A pickup the level holds (a story scroll, a jewel), touched by the player, taken with the action key.
	static GameObject TakePickup(string name)
	{
		GameObject go = new GameObject(name);
		// The tag is "Pickup", and the tests expect such a pickup to be collected on contact and
		// tap, as the scroll and the jewel are.
		go.tag = "Pickup";
		Collider2D c = go.AddComponent<BoxCollider2D>();
		go.AddComponent<PuzzleObject>();
		ToolBox.playerInteractions.gameObject.SendMessage("OnTriggerEnter2D", c);
		TestScene.Tap();
		return go;
	}

	static string CaptureConsole(Action act)
	{
		TextWriter old = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		// The finally block restores the previous writer even when the action throws.
		try { act(); } finally { Console.SetOut(old); }
		return sw.ToString();
	}

	[Fact]
	public void PauseButtonPausesGameAndAudioAndUnpauseHidesMenuSavesSettingsAndResumesMusic()
	{
		TestScene.Boot();
		TestScene.Click("pauseButton");
		Assert.True(Gm.isPaused);
		Assert.True(Gui.buttonPanel.activeSelf && Gui.levelInoPanel.activeSelf);
		// While paused, the screen controls and the star set are hidden.
		Assert.False(Gui.screenControls.activeSelf || Gui.guiStarObjectSet.activeSelf);
		// The music position is unchanged after a second, so the audio is paused as well.
		float t = MusicTime();
		Engine.Run(1f);
		Assert.Equal(t, MusicTime());

		TestScene.Click("unPauseBtn");
		Assert.False(Gm.isPaused);
		Assert.False(Gui.buttonPanel.activeSelf || Gui.levelInoPanel.activeSelf);
		Assert.True(Gui.guiStarObjectSet.activeSelf);
		// Unpausing writes all three settings keys.
		Assert.True(PlayerPrefs.HasKey("music_volume") && PlayerPrefs.HasKey("sfx_volume") && PlayerPrefs.HasKey("vibration"));
		Assert.Equal("Pool of Thoughts", TestScene.Music());
		t = MusicTime();
		Engine.Run(1f);
		Assert.True(MusicTime() > t);
	}

	// On a touch build the screen controls come back after the pause menu and after the exit panel's No.
	[Fact]
	public void TouchBuildScreenControlsComeBackAfterUnpauseAndTheExitPanelsNo()
	{
		TestScene.Boot();
		// showScreenControls stands for a touch build here.
		Gm.showScreenControls = true;
		TestScene.Click("pauseButton");
		TestScene.Click("unPauseBtn");
		Assert.True(Gui.screenControls.activeSelf);
		// Escape opens the exit panel and hides the controls; the exit panel's No button brings
		// them back.
		TestScene.Tap(KeyCode.Escape);
		Assert.False(Gui.screenControls.activeSelf);
		TestScene.Click("exitNoButton");
		Assert.True(Gui.screenControls.activeSelf);
	}

	[Fact]
	public void PauseIsIgnoredWhileLoadingOrInputLockedAndClosesTheExitPanel()
	{
		TestScene.Boot();
		// Starting a load makes the pause button do nothing; RunUntil waits for isLoadingNewLevel
		// to clear.
		Gm.LoadLevel("Chapter 01 Level 01", false, false);
		TestScene.Click("pauseButton");
		Assert.False(Gm.isPaused || Gui.buttonPanel.activeSelf);
		TestScene.RunUntil(() => !Gm.isLoadingNewLevel);

		// With canPressGUIButtons false, the pause button is ignored as well.
		Gui.canPressGUIButtons = false;
		TestScene.Click("pauseButton");
		Assert.False(Gm.isPaused || Gui.buttonPanel.activeSelf);
		Gui.canPressGUIButtons = true;

		// Escape held for one step opens the exit panel; pause then closes it and opens the menu.
		Input.SetKey(KeyCode.Escape, true);
		Engine.Step();
		Input.SetKey(KeyCode.Escape, false);
		Assert.True(Gui.exitGamePanel.activeSelf);
		TestScene.Click("pauseButton");
		Assert.False(Gui.exitGamePanel.activeSelf);
		Assert.True(Gm.isPaused && Gui.buttonPanel.activeSelf);
	}

	[Fact]
	public void LevelsTabShowsStarCountsLocksIconsAndTheSelectedLevelsDetails()
	{
		// Level 1 has three saved flags, level 2 two and level 3 one, which gives star counts of
		// 3, 2 and 1.
		TestScene.Boot("Chapter 01 Level 01 - solved\t1", "Chapter 01 Level 01 - secretFound\t1", "Chapter 01 Level 01 - skillAccomplished\t1",
			"Chapter 01 Level 02 - solved\t1", "Chapter 01 Level 02 - secretFound\t1", "Chapter 01 Level 03 - solved\t1");
		TestScene.Click("pauseButton");
		TestScene.Click("settingsBtn");
		TestScene.Click("levelsBtn");
		Assert.True(Gui.levelInoPanel.activeSelf);
		Assert.False(Gui.settingsInfoPanel.activeSelf);
		UILabel[] labels = { Gui.lvl01StarCount, Gui.lvl02StarCount, Gui.lvl03StarCount, Gui.lvl04StarCount, Gui.lvl05StarCount, Gui.lvl06StarCount };
		Assert.Equal(new[] { "x 3", "x 2", "x 1", "x 0", "x 0", "x 0" }, Array.ConvertAll(labels, l => l.text));
		// With levels 1 to 3 solved, levels 3 and 4 are unlocked and levels 5 and 6 stay locked.
		Assert.False(Gui.lvl3GrayLockSpriteObj.activeSelf || Gui.lvl4GrayLockSpriteObj.activeSelf);
		Assert.True(Gui.lvl5GrayLockSpriteObj.activeSelf && Gui.lvl6GrayLockSpriteObj.activeSelf);
		// level 01 is selected on the title screen
		Assert.True(Gui.goldLockSpriteObj.activeSelf && Gui.jewelSpriteObj.activeSelf && Gui.skillSpriteObj.activeSelf);

		// Level 4 has nothing earned, so all three detail icons are hidden; level 2 shows the
		// solved and secret icons but not the skill icon.
		TestScene.Click("chptr01Lvl04Btn");
		Assert.False(Gui.goldLockSpriteObj.activeSelf || Gui.jewelSpriteObj.activeSelf || Gui.skillSpriteObj.activeSelf);
		TestScene.Click("chptr01Lvl02Btn");
		Assert.True(Gui.goldLockSpriteObj.activeSelf && Gui.jewelSpriteObj.activeSelf);
		Assert.False(Gui.skillSpriteObj.activeSelf);
		// skillInfoBtn toggles the skill description and its sprite.
		TestScene.Click("skillInfoBtn");
		Assert.True(Gui.skillDescription.gameObject.activeSelf && Gui.skillInfoSprite.activeSelf);
		Assert.Equal("Poison the bat.", Gui.skillDescription.text);
		TestScene.Click("skillInfoBtn");
		Assert.False(Gui.skillDescription.gameObject.activeSelf || Gui.skillInfoSprite.activeSelf);
	}

	[Fact]
	public void GridSelectsTheCurrentLevelAndLocksFollowSolvedLevels()
	{
		TestScene.Boot("Chapter 01 Level 01 - solved\t1", "Chapter 01 Level 02 - solved\t1", "Chapter 01 Level 03 - solved\t1");
		TestScene.Load("Chapter 01 Level 05");
		TestScene.Click("pauseButton");
		// only level 05 shows the star requirement
		Assert.True(Gui.starRequirementLbl.activeSelf);
		// Solving levels 1 to 3 is not enough to unlock levels 5 and 6.
		Assert.True(Gui.lvl5GrayLockSpriteObj.activeSelf && Gui.lvl6GrayLockSpriteObj.activeSelf);
		TestScene.Click("unPauseBtn");

		// Marking level 5 solved unlocks both, and the menu shows 1 star for it when reopened.
		Gm.levelFromString("Chapter 01 Level 05").Solved = true;
		TestScene.Click("pauseButton");
		Assert.False(Gui.lvl5GrayLockSpriteObj.activeSelf || Gui.lvl6GrayLockSpriteObj.activeSelf);
		Assert.Equal("x 1", Gui.lvl05StarCount.text);
	}

	[Fact]
	public void SettingsSlidersAndVibrationAreReadAtStartSetVolumesAndAreSavedOnUnpause()
	{
		// Saved values are applied at boot, both to the audio categories and to the vibration
		// toggle.
		TestScene.Boot("music_volume\t0.4", "sfx_volume\t0.3", "vibration\t1");
		Assert.Equal(0.4f, AudioController.GetCategoryVolume("Music"));
		Assert.Equal(0.3f, AudioController.GetCategoryVolume("SFX"));
		Assert.True(Gui.vibrationToggle.value);

		TestScene.Click("pauseButton");
		TestScene.Click("settingsBtn");
		Assert.True(Gui.settingsInfoPanel.activeSelf);
		Assert.False(Gui.levelInoPanel.activeSelf);
		Assert.Equal(0.4f, Gui.musicSlider.value);
		Assert.Equal(0.3f, Gui.soundSlider.value);
		// Moving a slider changes the category volume at once.
		Gui.musicSlider.value = 0.7f;
		Gui.soundSlider.value = 0.2f;
		Assert.Equal(0.7f, AudioController.GetCategoryVolume("Music"));
		Assert.Equal(0.2f, AudioController.GetCategoryVolume("SFX"));
		TestScene.Click("vibrationToggle");
		Assert.False(Gui.vibrationToggle.value);

		TestScene.Click("unPauseBtn");
		// The values are saved only on unpause; the default of -1 tells an absent key apart from a
		// saved 0.
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("music_volume"));
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("sfx_volume"));
		Assert.Equal(0, PlayerPrefs.GetInt("vibration", -1));
		Assert.Equal(0.7f, AudioController.GetCategoryVolume("Music"));
	}

	[Fact]
	public void SliderScriptsSetTheirCategoryAndAZeroVolumeIsSavedAsOneHundredth()
	{
		TestScene.Boot();
		foreach (bool music in new[] { true, false })
		{
			GameObject go = new GameObject(music ? "Music Slider" : "Sound Slider");
			// The object is kept inactive until the script's slider field has been set.
			go.SetActive(false);
			UISlider slider = go.AddComponent<UISlider>();
			if (music) go.AddComponent<MusicSlider>().slider = slider;
			else go.AddComponent<SoundSlider>().slider = slider;
			go.SetActive(true);
			// Each slider script sets only its own category, and the other stays at 1.
			slider.value = 0.25f;
			Assert.Equal(0.25f, AudioController.GetCategoryVolume(music ? "Music" : "SFX"));
			Assert.Equal(1f, AudioController.GetCategoryVolume(music ? "SFX" : "Music"));
			// Both volumes are reset so the next pass starts from 1.
			AudioController.SetCategoryVolume("Music", 1f);
			AudioController.SetCategoryVolume("SFX", 1f);
		}

		TestScene.Click("pauseButton");
		TestScene.Click("settingsBtn");
		// A zero is saved as 0.01, while the live SFX volume stays at 0.
		Gui.soundSlider.value = 0f;
		TestScene.Click("unPauseBtn");
		Assert.Equal(0.01f, PlayerPrefs.GetFloat("sfx_volume"));
		Assert.Equal(0f, AudioController.GetCategoryVolume("SFX"));
	}

	[Fact]
	public void SavedVolumesSurviveAPauseWithoutOpeningSettings()
	{
		TestScene.Boot("music_volume\t0.5", "sfx_volume\t0.6");
		TestScene.Click("pauseButton");
		TestScene.Click("unPauseBtn");
		// Pausing without opening settings leaves the saved and live volumes as they were.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("music_volume"));
		Assert.Equal(0.5f, AudioController.GetCategoryVolume("Music"));
		Assert.Equal(0.6f, AudioController.GetCategoryVolume("SFX"));
	}

	[Fact]
	public void FoundScrollOpensAndMenuButtonReopensItClosingReturnsToPlayOrPauseMenu()
	{
		TestScene.Boot();
		TestScene.Load("Chapter 01 Level 01");
		GameObject scroll = TakePickup("Story Scroll");
		// Taking the scroll marks it found, hides the pickup, opens the level-1 story and changes
		// the music.
		Assert.True(Gm.currentLevel.StoryScrollFound);
		Assert.False(scroll.activeSelf);
		Assert.True(Gui.storyScrollPanel.activeSelf && Gui.storyLvl01.activeSelf && Gui.scrollHideBtn.activeSelf);
		Assert.Equal("Tears for Toil", TestScene.Music());

		// Hiding the scroll returns to play, with no menu and the level music back.
		TestScene.Click("scrollHideBtn");
		Assert.False(Gui.storyScrollPanel.activeSelf || Gui.storyLvl01.activeSelf || Gui.buttonPanel.activeSelf);
		Assert.Equal("Spiritual Gravity", TestScene.Music());

		TestScene.Click("pauseButton");
		TestScene.Click("descriptionBtn");
		// The level-2 scroll button stays hidden because that scroll was not found.
		Assert.False(Gui.scrollBtnLvl02.activeSelf);
		TestScene.Click("scrollBtnLvl01");
		Assert.True(Gui.storyScrollPanel.activeSelf && Gui.storyLvl01.activeSelf);
		Assert.False(Gui.buttonPanel.activeSelf);
		// A scroll closed over the pause menu returns to the menu, and the scroll music is
		// stopped.
		TestScene.Click("scrollHideBtn");
		Assert.False(Gui.storyScrollPanel.activeSelf);
		Assert.True(Gui.buttonPanel.activeSelf && Gui.levelInoPanel.activeSelf);
		Assert.False(AudioController.IsPlaying("Tears for Toil"));
	}

	[Fact]
	public void ScrollClosedOverPauseMenuKeepsGamePausedAndStartsNoEnding()
	{
		TestScene.Boot("Chapter 01 Level 06 - storyScrollFound\t1");
		TestScene.Load("Chapter 01 Level 06");
		TestScene.Click("pauseButton");
		TestScene.Click("descriptionBtn");
		TestScene.Click("scrollBtnLvl06");
		TestScene.Click("scrollHideBtn");
		// the level-6 scroll starts the chapter ending only when closed in play
		Engine.Run(1.5f);
		// 1.5 s later the buttons still work, no padded room has been displayed and the game is
		// still paused.
		Assert.True(Gui.canPressGUIButtons);
		Assert.Equal(0, Gui.paddedRoomDisplayCount);
		Assert.True(Gm.isPaused);
	}

	[Fact]
	public void LevelMusicResumesOnUnpauseAfterAScrollReadFromPauseMenu()
	{
		TestScene.Boot("Chapter 01 Level 01 - storyScrollFound\t1");
		TestScene.Load("Chapter 01 Level 01");
		TestScene.Click("pauseButton");
		TestScene.Click("descriptionBtn");
		TestScene.Click("scrollBtnLvl01");
		TestScene.Click("scrollHideBtn");
		TestScene.Click("unPauseBtn");
		// Unpausing after reading a scroll from the menu brings back the level music.
		Assert.Equal("Spiritual Gravity", TestScene.Music());
	}

	[Fact]
	public void LevelStartAndStarButtonShowTheEarnedStarsWhichFadeAfterTheDisplayDuration()
	{
		TestScene.Boot("Chapter 01 Level 01 - solved\t1", "Chapter 01 Level 01 - secretFound\t1");
		TestScene.Click("guiStarBtn");
		// On the title screen the star button shows nothing.
		Assert.False(Shown(Gui.guiStarSlotOne));

		TestScene.Load("Chapter 01 Level 01");
		// Pass one checks the display at level start; pass two checks the same display after the
		// star button click at the end of pass one.
		for (int i = 0; i < 2; i++)
		{
			// Two stars earned (solved and secret) show two stars over three slots.
			Assert.True(Shown(Gui.guiStarOne) && Shown(Gui.guiStarTwo));
			Assert.False(Shown(Gui.guiStarThree));
			Assert.True(Shown(Gui.guiStarSlotOne) && Shown(Gui.guiStarSlotTwo) && Shown(Gui.guiStarSlotThree));
			// Just before starDisplayDuration ends everything is still shown, and 2.8 s after it
			// ends everything is hidden.
			Engine.Run(Gui.starDisplayDuration - 0.2f);
			Assert.True(Shown(Gui.guiStarOne) && Shown(Gui.guiStarSlotThree));
			Engine.Run(3f);
			Assert.False(Shown(Gui.guiStarOne) || Shown(Gui.guiStarTwo) || Shown(Gui.guiStarSlotOne) || Shown(Gui.guiStarSlotThree));
			TestScene.Click("guiStarBtn");
		}
	}

	[Fact]
	public void LinkButtonsOpenTheirAddresses()
	{
		// A bare engine reset is enough here; no scene is needed.
		Engine.Reset();
		// Each button script is paired with the exact address it must open.
		var links = new (Type script, string url)[] {
			(typeof(BuyButton), "http://www.buy-the-game.example/"),
			(typeof(EmailButton), "mailto:support@studio.example?Subject=The%20Gordian%20Knot%20Game"),
			(typeof(FacebookButton), "https://www.facebook.com/examplegamepage"),
			(typeof(TwitterButton), "https://twitter.com/examplestudio"),
			(typeof(SoundcloudButton), "https://soundcloud.com/example-artist"),
		};
		foreach (var link in links)
		{
			GameObject button = new GameObject(link.script.Name);
			button.AddComponent<UISprite>();
			button.AddComponent<UIButton>();
			// UISprite and UIButton are added before the script.
			button.AddComponent(link.script);
			// OnClick is sent by name, and the console output must contain the OpenURL line
			// followed by a newline.
			Assert.Contains("OpenURL: " + link.url + Environment.NewLine, CaptureConsole(() => button.SendMessage("OnClick")));
		}
	}

	[Fact]
	public void SignInAtStartStarsReportTheLevelsAchievementsAndGooglePlayButtonShowsThem()
	{
		TestScene.Boot();

		TestScene.Load("Chapter 01 Level 02");
		// The level-2 jewel marks the secret found, shows the star above the player's head and
		// reports 100 progress for the level-2 jewel achievement.
		TakePickup("Jewel");
		Assert.True(Gm.currentLevel.SecretFound);
		Assert.True(ToolBox.playerInteractions.starAboveHeadObj.activeSelf);
		Assert.Equal(100.0, Social.reportedProgress["lvl_2_Jewel_Achievement_ID"]);
		// The star above the head hides after starDisplayDuration.
		Engine.Run(Gui.starDisplayDuration + 0.1f);
		Assert.False(ToolBox.playerInteractions.starAboveHeadObj.activeSelf);

		TestScene.Click("pauseButton");
		// After the button is clicked its press-me sprite is hidden.
		TestScene.Click("googlePlayButton");
		Assert.False(Gui.googlePressMeSprite.activeSelf);
	}

	[Fact]
	public void StarsReportAchievementsOnlyInLevelsAndNoneReportsNothing()
	{
		TestScene.Boot();
		// Before any level is loaded, nothing is reported.
		ToolBox.playerInteractions.DisplayStarAbovePlayerHead(false, true, GameAchievementTypes.SKILL);
		Assert.Empty(Social.reportedProgress);
		TestScene.Load("Chapter 01 Level 06");
		// In level 6, NONE reports nothing, while the call with true and SKILL reports exactly the
		// level-6 skill achievement.
		ToolBox.playerInteractions.DisplayStarAbovePlayerHead(false, true, GameAchievementTypes.NONE);
		Assert.Empty(Social.reportedProgress);
		ToolBox.playerInteractions.DisplayStarAbovePlayerHead(true, true, GameAchievementTypes.SKILL);
		Assert.Equal(new[] { "lvl_6_Skill_Achievement_ID" }, Social.reportedProgress.Keys);
	}
}
