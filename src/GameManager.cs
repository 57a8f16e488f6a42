using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

public class GameManager : MonoBehaviour
{
	public bool displayingAds = false;
	/*BOOTSTRAP SCENE SHOULD BE SET TO "PROTOTYPE SCENE" which is what new data sources (levels) should use when checking hashTable names*/
	public string initialStartScene = "Title Start Scene";

	//build up your static level list
	public Hashtable gameLevelHashTable = new Hashtable()
		{
			{GameLevel.CHAPTER_01_BOOTSTRAP, new Level("Pre-Game Bootstrap Scene", GameLevel.CHAPTER_01_BOOTSTRAP, GameLevelCategory.BOOTSTRAP)},
			{GameLevel.CHAPTER_01_PROTOTYPE_LEVEL, new Level("Prototype Scene", GameLevel.CHAPTER_01_PROTOTYPE_LEVEL, GameLevelCategory.PROTOTYPE)},
			{GameLevel.CHAPTER_01_TITLE_START_LEVEL, new Level("Title Start Scene", GameLevel.CHAPTER_01_TITLE_START_LEVEL, GameLevelCategory.TITLE_START, "<no description>", "Pool of Thoughts")},
			{GameLevel.CHAPTER_01_LEVEL_CHAMBER, new Level("Chapter 01 Level Chamber", GameLevel.CHAPTER_01_LEVEL_CHAMBER, GameLevelCategory.LEVEL_CHAMBER, "<no description>", "Pool of Thoughts")},
			{GameLevel.CHAPTER_01_LEVEL_01, new Level("Chapter 01 Level 01", GameLevel.CHAPTER_01_LEVEL_01, GameLevelCategory.LEVEL, "Move the crate to the elevator without breaking it.", "Spiritual Gravity")},
			{GameLevel.CHAPTER_01_LEVEL_02, new Level("Chapter 01 Level 02", GameLevel.CHAPTER_01_LEVEL_02, GameLevelCategory.LEVEL, "Poison the bat.", "Spiritual Gravity")},
			{GameLevel.CHAPTER_01_LEVEL_03, new Level("Chapter 01 Level 03", GameLevel.CHAPTER_01_LEVEL_03, GameLevelCategory.LEVEL, "Exit the level without angering the rats.", "Introspection")},
			{GameLevel.CHAPTER_01_LEVEL_04, new Level("Chapter 01 Level 04", GameLevel.CHAPTER_01_LEVEL_04, GameLevelCategory.LEVEL, "Exit the level without touching the spikes.", "Introspection")},
			{GameLevel.CHAPTER_01_LEVEL_05, new Level("Chapter 01 Level 05", GameLevel.CHAPTER_01_LEVEL_05, GameLevelCategory.LEVEL, "Exit the level without breaking any snake eggs.", "Mind's Eye")},
			{GameLevel.CHAPTER_01_LEVEL_06, new Level("Chapter 01 Level 06", GameLevel.CHAPTER_01_LEVEL_06, GameLevelCategory.LEVEL, "Do not allow the boxes to touch the water.", "Introspection")},
		};

	public bool hasPlayedTrial = false;
	public bool isPlayingTrial = false;

	public List<Level> playerLevelList = new List<Level>();		//what the player has actually visited
	public List<Level> chapterOneLevelList = new List<Level>();

	public Level currentLevel;
	public Level previousLevel;
	public float tileSize = 96;
	public bool isPaused;
	public CameraZoomState cameraZoomState = CameraZoomState.ZOOM_OUT;
	public Vector3 lastDoorEnteredPosition = Vector3.zero;

	public bool warpedToMissingLevel;
	public bool hasBrokenLevelWarp;
	public bool isLoadingNewLevel = false;
	public bool levelWarpAllowed = true;
	public float levelWarpSpamPause = 3.0f;

	public string[] sceneNames;
	public float levelTransitionTimer = 1f;	//time of complete fade out and fade in

	public float doorCloseDelay = 1f;

	public float puzzleObjectHintDelay = 45.0f;
	public bool displayHintShine = false;
	public bool resetPuzzleObjectHintTime = false;
	Vector2 gravity = Vector3.zero;

	//THIS IS HERE FOR MOBILE AND WEB-GL BUILDS THAT POSSESS NO KEYBOARDS
	public bool showScreenControls = false;

	public GameLevel storyScrollLevel = GameLevel.NONE;

	float gameTimeScale;

	string stoppedAudioObjID;
	float stoppedAudioTime;

	public bool hasCompletedAllStars = false;

	public GameObject gameTitle;
	public Texture2D loadingBarImage;
	Texture2D loadingScreenImage;
	public Texture2D loadingScreenPrototypeScene;
	public Texture2D loadingScreenTitleScene;
	public Texture2D loadingScreenLevelChamber;
	public Texture2D loadingScreenLvl1;
	public Texture2D loadingScreenLvl2;
	public Texture2D loadingScreenLvl3;
	public Texture2D loadingScreenLvl4;
	public Texture2D loadingScreenLvl5;
	public Texture2D loadingScreenLvl6;
	public bool deactivateLoadingComponent = false;

	public bool resetMusicOnGameReset = false;

	public string lvl_1_Jewel_Achievement_ID;
	public string lvl_1_Skill_Achievement_ID;
	public string lvl_2_Jewel_Achievement_ID;
	public string lvl_2_Skill_Achievement_ID;
	public string lvl_3_Jewel_Achievement_ID;
	public string lvl_3_Skill_Achievement_ID;
	public string lvl_4_Jewel_Achievement_ID;
	public string lvl_4_Skill_Achievement_ID;
	public string lvl_5_Jewel_Achievement_ID;
	public string lvl_5_Skill_Achievement_ID;
	public string lvl_6_Jewel_Achievement_ID;
	public string lvl_6_Skill_Achievement_ID;

	public string Chatper01_Game_Skill_Achievement_ID;

	/****************************************
	GAME MANAGEMENT FUNCTIONS
	Menu Loader, Game Play States, ETC.
	****************************************/
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		gameTimeScale = Time.timeScale;

		//**** add all chapter 01 levels to another list so save visited and not visited states ****
		List<string> sceneNamesList = new List<string>();
		foreach (Level obj in gameLevelHashTable.Values)
		{
			if (PlayerPrefs.GetInt(obj.Name + " - solved") == 1)
			{
				obj.Solved = true;
			}
			if (PlayerPrefs.GetInt(obj.Name + " - secretFound") == 1)
			{
				obj.SecretFound = true;
			}
			if (PlayerPrefs.GetInt(obj.Name + " - skillAccomplished") == 1)
			{
				obj.SkillAccomplished = true;
			}
			if (PlayerPrefs.GetInt(obj.Name + " - storyScrollFound") == 1)
			{
				obj.StoryScrollFound = true;
			}

			if (obj.LevelId == GameLevel.CHAPTER_01_LEVEL_03 ||
				obj.LevelId == GameLevel.CHAPTER_01_LEVEL_04 ||
				obj.LevelId == GameLevel.CHAPTER_01_LEVEL_05 ||
				obj.LevelId == GameLevel.CHAPTER_01_LEVEL_06)
			{
				obj.HasEndLevelSkillReqCheck = true;
			}

			sceneNamesList.Add(obj.Name);
			chapterOneLevelList.Add(obj);
		}
		sceneNames = sceneNamesList.ToArray();

		currentLevel = levelFromString(Application.loadedLevelName);
		playerLevelList.Add(currentLevel);

		gravity = Physics.gravity;
		Physics.gravity = new Vector3(0,0,0);

		// If our app is running in a web player
		if ((Application.platform == RuntimePlatform.WindowsWebPlayer) ||
			(Application.platform == RuntimePlatform.OSXWebPlayer))
		{
			gameTitle.transform.localScale = new Vector3(300,300,gameTitle.transform.localScale.z);
			gameTitle.transform.localPosition = new Vector3(-120f,-240f,gameTitle.transform.localPosition.z);
			showScreenControls = false;
		}
		else if ((Application.platform == RuntimePlatform.Android) ||
			(Application.platform == RuntimePlatform.WP8Player) ||
			(Application.platform == RuntimePlatform.IPhonePlayer))
		{
			showScreenControls = true;
		}

		AudioController.SetCategoryVolume("Music", PlayerPrefs.GetFloat("music_volume", 1f));
		AudioController.SetCategoryVolume("SFX", PlayerPrefs.GetFloat("sfx_volume", 1f));

		//GET ACHIEVEMENTS SETUP
		#if (UNITY_IPHONE || UNITY_ANDROID)
		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
		#endif
	}


	// Use this for initialization
	void Start()
	{
		//GOOGLE PLAY SERVICES SOLVED ACHIEVEMENT SETUP
		Social.localUser.Authenticate((bool success) => {
			return;
		});
	}


	// Update is called once per frame
	void Update()
	{
		if (ToolBox.playerInteractions.isHoldingPuzzleObject == false && resetPuzzleObjectHintTime == true)
		{
			resetPuzzleObjectHintTime = false;
			PuzzleObjectHintTimeTrackerReset();
		}
	}


	/****************************************
	HELPER FUNCTIONS
	Level Loader, Singleton Access, ETC.
	****************************************/
	public Level levelFromString(String levelName)
	{
		foreach (Level obj in gameLevelHashTable.Values)
		{
			if (levelName.ToUpper() == obj.Name.ToUpper())
			{
				return obj;
			}
		}

		return null;
	}

	public void ActivateSceneAndGravity()
	{
		ToolBox.gameGUI.transform.Find("GUI Camera").gameObject.SetActive(true);
		ToolBox.gameGUI.pauseButton.SetActive(true);
		ToolBox.gameGUI.zoomButton.SetActive(true);

		Physics.gravity = gravity;

		//Don't do this for every scene - just the ones which have puzzle levels
		if (ToolBox.gameManager.currentLevel.LevelCat == GameLevelCategory.LEVEL)
		{
			ToolBox.gameGUI.DisplayStarSetOnTopOfScreen();
		}
	}

	public void LoadLevel(string gameLevelName, bool bootstrapping = false, bool loadLvlByEnteringDoor = true)
	{
		isLoadingNewLevel = true;

		if (gameLevelName.ToUpper().Contains("TITLE START SCENE"))
		{
			ToolBox.cameraController.trackingPlayer = false;
		}
		else
		{
			ToolBox.cameraController.trackingPlayer = true;
		}

		//turn off the star above player's head and the start value child at beginning of levels
		ToolBox.playerInteractions.starx2ImageObj.SetActive(false);
		ToolBox.playerInteractions.starAboveHeadObj.SetActive(false);

		ToolBox.playerController.raycastController.IsSwimming = false;
		// Stop sounds
		AudioController.Stop("fire_ambience");
		AudioController.Stop("water_bubble_up 1");
		AudioController.Stop("water_sewer_ambience 1");
		ToolBox.playerInteractions.breathBubblesParticleEffect.SetActive(false);

		ToolBox.gameGUI.endTrialMessageText.SetActive(false);
		bool validLvlNameFound = false;
		foreach (string scenename in ToolBox.gameManager.sceneNames)
		{
			if (gameLevelName.ToUpper() == scenename.ToUpper())
			{
				validLvlNameFound = true;
			}
			Debug.Log ("@level: " + scenename);
		}

		if (validLvlNameFound == false)
		{
			String messageVar = "LEVEL NOT FOUND IN BUILD SETTINGS OR MISPELLED IN GAME EDITOR (see level door obj): \n\"" + gameLevelName + "\"";
			ToolBox.gameManager.hasBrokenLevelWarp = true;
			ToolBox.debugGUI.fatalErrorLabel.text = messageVar;
			Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			Debug.LogError("!!!!! " + messageVar + " !!!!!");
			Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			isLoadingNewLevel = false;
			return;
		}

		ToolBox.gameManager.previousLevel = ToolBox.gameManager.currentLevel;
		ToolBox.gameManager.currentLevel = ToolBox.gameManager.levelFromString(gameLevelName);
		if (!bootstrapping)
		{
			AudioController.Play ("next_level_sound", ToolBox.cameraController.transform.position);
		}

		ToolBox.gameGUI.HideStarSetOnTopOfScreen();

		if (loadLvlByEnteringDoor == true)
		{
			ToolBox.playerController.raycastController.stunTimer = 60;
		}

		ToolBox.sceneLoadingBar.levelName = ToolBox.gameManager.currentLevel.Name;

		//set next level, fade out, remove player dialogs and set next GUI stae accordingly
		CameraFade.StartAlphaFade(Color.black, false, levelTransitionTimer, levelTransitionTimer, () =>
		{
			ToolBox.playerInteractions.ClearAllPuzzleObjects();
			ToolBox.gameGUI.pauseButton.SetActive(false);
			ToolBox.gameGUI.zoomButton.SetActive(false);
			ToolBox.gameGUI.endGameMessageTextTop.SetActive(false);
			ToolBox.gameGUI.endGameMessageTextBottom.SetActive(false);
			SetPlayerPrefsLevelValues();
			SetupLoadingBar();

			playerLevelList.Add(ToolBox.gameManager.currentLevel);
		}
		);
	}

	public void StartMusicForNewLevel()
	{
		Debug.Log("void StartMusicForNewLevel()");

		if (resetMusicOnGameReset == true)
		{
			resetMusicOnGameReset = false;
			if (previousLevel.BackgroundMusicName != null)
			{
				AudioController.Stop(previousLevel.BackgroundMusicName, 3f);
			}
			AudioController.PlayMusic("Pool of Thoughts", ToolBox.cameraController.transform.position);
			Debug.Log("Play 1");
		}
		//only plays for gameplay if it's not already playing
		if (currentLevel.LevelId == GameLevel.CHAPTER_01_TITLE_START_LEVEL && previousLevel.LevelId == GameLevel.CHAPTER_01_BOOTSTRAP && !AudioController.IsPlaying("Pool of Thoughts"))
		{
			if (previousLevel.BackgroundMusicName != null)
			{
				AudioController.Stop(previousLevel.BackgroundMusicName, 3f);
			}
			AudioController.PlayMusic("Pool of Thoughts", ToolBox.cameraController.transform.position);
			Debug.Log("Play 2");
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_TITLE_START_LEVEL && previousLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_06)
		{
			if (previousLevel.BackgroundMusicName != null)
			{
				AudioController.Stop(previousLevel.BackgroundMusicName, 3f);
			}
			AudioController.PlayMusic("Pool of Thoughts", ToolBox.cameraController.transform.position);
			Debug.Log("Play 3");
		}
		else if (
			(currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_CHAMBER && previousLevel.LevelId == GameLevel.CHAPTER_01_TITLE_START_LEVEL) ||
			(currentLevel.LevelId == GameLevel.CHAPTER_01_TITLE_START_LEVEL && previousLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_CHAMBER)
			)
		{
			Debug.Log("Play 4");
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_CHAMBER && previousLevel.LevelId == GameLevel.CHAPTER_01_TITLE_START_LEVEL)
		{
			if (previousLevel.BackgroundMusicName != null)
			{
				AudioController.Stop(previousLevel.BackgroundMusicName, 3f);
			}
			AudioController.PlayMusic("Pool of Thoughts", ToolBox.cameraController.transform.position);
			Debug.Log("Play 5");
		}
		else if (currentLevel.BackgroundMusicName == "<no name>")
		{
			if (previousLevel.BackgroundMusicName != null)
			{
				AudioController.Stop(previousLevel.BackgroundMusicName, 3f);
			}
			AudioController.PlayMusic("Introspection", ToolBox.cameraController.transform.position);
			Debug.Log("Play 6");
		}
		else if (currentLevel.Name.Contains("Level") && !AudioController.IsPlaying(currentLevel.BackgroundMusicName))
		{
			if (previousLevel.BackgroundMusicName != null)
			{
				AudioController.Stop(previousLevel.BackgroundMusicName, 3f);
			}
			AudioController.PlayMusic(currentLevel.BackgroundMusicName, ToolBox.cameraController.transform.position);
			Debug.Log("Play 7: " + currentLevel.BackgroundMusicName);
		}
	}

	public void SaveCurrentMusicPlayState()
	{
		if (AudioController.GetCurrentMusic() != null)
		{
			stoppedAudioObjID = AudioController.GetCurrentMusic().audioItem.Name;
			stoppedAudioTime = AudioController.GetCurrentMusic().audioTime;
		}
	}

	public void RestartSavedStateMusic()
	{
		if (AudioController.GetCurrentMusic() != null)
		{
			AudioController.PlayMusic(stoppedAudioObjID, ToolBox.cameraController.transform.position, ToolBox.cameraController.transform, 1, 0, stoppedAudioTime);
		}
	}

	public void SetupLoadingBar()
	{
		ToolBox.gameGUI.transform.FindChild("Top Anchor").FindChild("Game Title").gameObject.SetActive(false);

		ToolBox.debugGUI.guiToggle = false;

		//don't reload on the first load of the title screen - it was already built in the external inspector
		if (playerLevelList.Count > 1)
		{
			Resources.UnloadAsset(loadingScreenImage);
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2(ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			loadingScreenImage = SetLoadingImage();
			ToolBox.sceneLoadingBar.SetLoadingBarImage(loadingBarImage);
			ToolBox.sceneLoadingBar.backgroundImage = loadingScreenImage;
			ToolBox.sceneLoadingBar.GetComponent<GUITexture>().texture = loadingScreenImage;
		}

		ToolBox.sceneLoadingBar.gameObject.SetActive(true);
		ToolBox.sceneLoadingBar.LoadNextLevel();
	}

	//FOR CHAPTER 01 ONLY
	public int SolvedChapter01LevelCount()
	{
		int count = 0;

		foreach (Level obj in ToolBox.gameManager.chapterOneLevelList)
		{
			Debug.Log("LEVEL PLAYER LIST: " + obj.Name);
			if (
				obj.Name.ToUpper().Contains("LEVEL") &&
				!obj.Name.ToUpper().Contains("CHAMBER") &&
				obj.Solved
			)
			{
				count++;
			}
		}
		return count;
	}

	//FOR CHAPTER 01 SECRET AND SKILL SINGLE COUNTER ONLY
	public int SolvedChapter01SecretAndSkillCount()
	{
		int count = 0;

		foreach (Level obj in ToolBox.gameManager.chapterOneLevelList)
		{
			Debug.Log("LEVEL PLAYER LIST: " + obj.Name);
			if (
				obj.Name.ToUpper().Contains("LEVEL") &&
				!obj.Name.ToUpper().Contains("CHAMBER") &&
				obj.Solved
			)
			{
				if (
					obj.SkillAccomplished ||
					obj.SecretFound
				)
				{
					count++;
				}
			}
		}
		return count;
	}

	public IEnumerator PauseForNoLevelWarpSpam()
	{
		levelWarpAllowed = false;
		yield return new WaitForSeconds(levelWarpSpamPause);
		levelWarpAllowed = true;
	}

	public IEnumerator PuzzleObjectHintTimeTrackerStart()
	{
		Debug.Log("+++ PuzzleObjectHintTimeTrackerStart() +++");
		yield return new WaitForSeconds(puzzleObjectHintDelay);
		displayHintShine = true;
	}

	public void PuzzleObjectHintTimeTrackerReset()
	{
		Debug.Log("--- PuzzleObjectHintTimeTrackerReset() ---");
		resetPuzzleObjectHintTime = false;
		displayHintShine = false;
		StopCoroutine("PuzzleObjectHintTimeTrackerStart");
		StartCoroutine("PuzzleObjectHintTimeTrackerStart");
	}

	public void PuzzleObjectHintTimeTrackerStop()
	{
		resetPuzzleObjectHintTime = false;
		displayHintShine = false;
		StopCoroutine("PuzzleObjectHintTimeTrackerStart");
	}

	public Texture2D SetLoadingImage ()
	{
		if (currentLevel.LevelId == GameLevel.CHAPTER_01_PROTOTYPE_LEVEL)
		{
			return loadingScreenPrototypeScene;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_TITLE_START_LEVEL)
		{
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2 (ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			return loadingScreenTitleScene;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_CHAMBER)
		{
			return loadingScreenLevelChamber;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_01)
		{
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2 (ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			return loadingScreenLvl1;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_02)
		{
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2 (ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			return loadingScreenLvl2;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_03)
		{
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2 (ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			return loadingScreenLvl3;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_04)
		{
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2 (ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			return loadingScreenLvl4;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_05)
		{
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2 (ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			return loadingScreenLvl5;
		}
		else if (currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_06)
		{
			ToolBox.sceneLoadingBar.loadingBarPosition = new Vector2 (ToolBox.sceneLoadingBar.loadingBarPosition.x, 0.5f);
			return loadingScreenLvl6;
		}
		//fall back to the title screen
		return loadingScreenTitleScene;
	}

	public void SetPlayerPrefsLevelValues()
	{
		foreach (Level obj in gameLevelHashTable.Values)
		{
			//if it has been completed, set the PlayerPref value to true for that level
			if (obj.Solved)
			{
				PlayerPrefs.SetInt(obj.Name + " - solved", 1);
			}
			//if it has the secret found, set the PlayerPref value to true for that level
			if (obj.SecretFound)
			{
				PlayerPrefs.SetInt(obj.Name + " - secretFound", 1);
			}
			//if it has the skill accomplished, set the PlayerPref value to true for that level
			if (obj.SkillAccomplished)
			{
				PlayerPrefs.SetInt(obj.Name + " - skillAccomplished", 1);
			}
			//if it found the story scroll PlayerPref value to true for that level
			if (obj.StoryScrollFound)
			{
				PlayerPrefs.SetInt(obj.Name + " - storyScrollFound", 1);
			}
		}
	}

	public void PauseGame()
	{
		Time.timeScale = 0;
	}

	public void UnpauseGame()
	{
		Time.timeScale = gameTimeScale;
	}

	public void CheckForDisplayTrialMessage()
	{
		//at title screen, game over, or pause screen, show between trial taste and full version, basically any level but levels unlocked by solving preceding puzzle
		if (isPlayingTrial && ToolBox.gameManager.hasPlayedTrial)
		{
			ToolBox.gameGUI.endTrialMessageText.SetActive(true);
		}
	}

	public void OnDestroy()
	{
		SetPlayerPrefsLevelValues();

		Debug.Log(" >>>>>>>>>>>> GameManager is being destroyed... ");
	}
}
