/*
 * Runs the persistent on-screen interface: touch buttons for movement, action and jump, the pause
 * menu with its level grid, settings and save reset, the story scroll overlay, the exit prompt and
 * the Chapter 1 ending sequence. Start wires each NGUI button, toggle and slider to a handler
 * here. Those handlers read and write level progress, pause state and music state on
 * ToolBox.gameManager. Movement buttons fold into the joystickState bit flags, which other code
 * polls through IsJoystickStateSet. canPressGUIButtons gates the pause and exit entry points while
 * the ending coroutines lock input, and lastButtnPressed with currentLevelSelected tracks the
 * level chosen in the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the logic and important object references to the GUI buttons, joysticks,
/// character specific information, and other related functionality.
/// </summary>
public class GameGUI : MonoBehaviour
{
	// joystick input check
	public JoystickGUIState joystickState;
	
	// boolean to determine whether GUI buttons are pressable or not
	public bool canPressGUIButtons = true;
	
	// game object references, for accessing components
	public GameObject guiCamera = null;

	/// <summary>
	/// The three earned-star sprites on the top of the screen. DisplayStarSetOnTopOfScreen ties
	/// star one to SecretFound, star two to Solved and star three to SkillAccomplished.
	/// </summary>
	public GameObject guiStarOne = null;
	public GameObject guiStarTwo = null;
	public GameObject guiStarThree = null;
	public GameObject guiStarObjectSet = null;
	
	/// <summary>
	/// Empty slot sprites shown behind the stars; unlike the stars, their fade is reset every time
	/// the set is displayed.
	/// </summary>
	public GameObject guiStarSlotOne = null;
	public GameObject guiStarSlotTwo = null;
	public GameObject guiStarSlotThree = null;

	public GameObject guiStarBtn = null;

    public GameObject leftButton = null;
    public GameObject rightButton = null;
    public GameObject actionButton = null;
	public GameObject jumpButton = null;
    
	public GameObject pauseButton = null;
	public GameObject onPlayerActionButton = null;
	public GameObject levelInoPanel = null;
	public GameObject settingsInfoPanel = null;
	public GameObject informationPanel = null;
	public GameObject exitGamePanel = null;
	public GameObject exitYesButton = null;
	public GameObject exitNoButton = null;

	public GameObject zoomButton = null;
	
	public GameObject restartLvlPanel = null;
	public GameObject resetSavePanel = null;
	public GameObject buttonPanel = null;
	public GameObject storyScrollPanel = null;
	public GameObject screenControls = null;
	public GameObject starRequirementLbl = null;
	public GameObject nextLevelGridBtn = null;
	public GameObject prevLevelGridBtn = null;
	public GameObject scrollBtnTitleStartScreen = null;
	public GameObject scrollBtnLvl01 = null;
	public GameObject scrollBtnLvl02 = null;
	public GameObject scrollBtnLvl03 = null;
	public GameObject scrollBtnLvl04 = null;
	public GameObject scrollBtnLvl05 = null;
	public GameObject scrollBtnLvl06 = null;
	public GameObject scrollHideBtn = null;
	public GameObject storyTitleStartScreen = null;
	public GameObject storyLvl01 = null;
	public GameObject storyLvl02 = null;
	public GameObject storyLvl03 = null;
	public GameObject storyLvl04 = null;
	public GameObject storyLvl05 = null;
	public GameObject storyLvl06 = null;
	/// <summary>
	/// The grid button currently highlighted in the pause menu, null until the first selection.
	/// Each level click handler returns at once when its own button is already this one, and
	/// restores this button's colour before replacing it.
	/// </summary>
	public GameObject lastButtnPressed = null;
	public GameObject pressMeLabel = null;
	public GameObject chapterOneGameTitle = null;

	// top menu buttons
	public GameObject unPauseBtn = null;
	public GameObject restartLvlBtn = null;
	public GameObject restartLvlValidateBtn = null;
	public GameObject levelsBtn = null;
	public GameObject settingsBtn = null;
	public GameObject resetSaveBtn = null;
	public GameObject resetSaveValidateBtn = null;
	public GameObject descriptionBtn = null;
	
	// level change buttons
	public GameObject chptr01Lvl01Btn = null;
	public GameObject chptr01Lvl02Btn = null;
	public GameObject chptr01Lvl03Btn = null;
	public GameObject chptr01Lvl04Btn = null;
	public GameObject chptr01Lvl05Btn = null;
	public GameObject chptr01Lvl06Btn = null;

	/// <summary>
	/// Receive the "x N" star totals written by UpdateLevelDetailsPanel, one label per chapter
	/// level.
	/// </summary>
	public UILabel lvl01StarCount = null;
	public UILabel lvl02StarCount = null;
	public UILabel lvl03StarCount = null;
	public UILabel lvl04StarCount = null;
	public UILabel lvl05StarCount = null;
	public UILabel lvl06StarCount = null;

	public UILabel skillDescription = null;

	public UISlider musicSlider = null;
	public UISlider soundSlider = null;
	public GameObject singleLevelInfoPanel = null;

	public GameObject zoomTextLbl = null;
	public GameObject goalsTextLbl = null;
	public GameObject doubleJumpTxtLbl = null;

	public UIAnchor centerAnchor = null;
	public UIToggle vibrationToggle = null;

	// single level info objects
	public GameObject goldLockSpriteObj = null;
	public GameObject lockStarObj = null;

	/// <summary>
	/// Gray lock sprites on the level grid. UpdateIconsForLevelGrid hides the level 3, 4 and 6
	/// locks when levels 1, 3 and 5 are solved, and the level 5 lock once at least four chapter
	/// levels are solved.
	/// </summary>
	public GameObject lvl5GrayLockSpriteObj = null;
	public GameObject xtraGrayLockSpriteObj = null;
	public GameObject lvl3GrayLockSpriteObj = null;
	public GameObject lvl4GrayLockSpriteObj = null;
	public GameObject lvl6GrayLockSpriteObj = null;

	public GameObject jewelSpriteObj = null;
	public GameObject jewelStarObj = null;

	public GameObject googlePlayButton = null;
	public GameObject googlePressMeSprite = null;

	public GameObject skillSpriteObj = null;
	public GameObject skillStarObj = null;
	public GameObject skillInfoBtn = null;
	public GameObject skillInfoSprite = null;

	// button press feedback
	public bool displayScreenControls = false;
	public bool hasDisplayedTutorialText = false;
	
	// displaying skill info
	public bool displayingSkillInfo = false;
	
	//restarting the game
	public bool isResettingGame = false;
	
	//exitgame panel flagp
	public bool exitPanelToggle = false;
	
	/// <summary>
	/// Set as defaultColor on the selected grid button; the previously selected button is put back
	/// to defaultButtonColor.
	/// </summary>
	private Color32 highLightColor = new Color32(122, 207, 255, 255);
	
	// this boolean keeps track if the panel of control buttons have been displayed for more than one scene
	public bool overlayingStoryScrollOnOtherPanels = false;
	
	// keep track of the selected level for resetting purposes
	private Level currentLevelSelected;

	/// <summary>
	/// Captured in Start from the levels button, then used to mark one of the four side tabs
	/// (levels, settings, description, restart) as active and reset the other three.
	/// </summary>
	private Color sideBtnDefaultColor;
	private Color sideBtnHighlightColor;

	/// <summary>
	/// Captured in Start from the level info panel sprite; OnGridButtonPress restores it when a
	/// grid button is released.
	/// </summary>
	private Color defaultPanelColor;

	// Message to displayed for the end of the timed chapter 1 end game test
	public GameObject endGameMessageTextTop = null;
	public GameObject endGameMessageTextBottom = null;
	public GameObject endTrialMessageText = null;
	// Image displayed at the end of the game
	public GameObject chapterOneEndImage = null;
	// object reference for the padded room
	public GameObject paddedRoomItems = null;
	// displays the padded room effect 
	public int paddedRoomDisplayCount = 0;
	// the time delay in displaying the padded room
	public float paddedRoomDisplayTime1 = 1.0f;
	/// <summary>
	/// Waits in seconds used by FlickerPaddedRoom: time 1 for the first run, time 2 for runs two
	/// and four, and time 3 for run three and the final run.
	/// </summary>
	public float paddedRoomDisplayTime2 = 1.5f;
	public float paddedRoomDisplayTime3 = 2.5f;

	public Texture2D cursorImage = null;
	
	/// <summary>
	/// Tracks which zoom state the zoom button currently represents. OnZoomButtonClick flips it,
	/// and the ending coroutines read it to force a zoomed out and then a zoomed in view.
	/// </summary>
	public bool cameraZoomedIn = true;
	
	/// <summary>
	/// Gray only until Start replaces it with the first level button's defaultColor; used to
	/// unhighlight grid buttons and to tint the info panel while a grid button is held.
	/// </summary>
	private Color defaultButtonColor = Color.gray;
	
	/// <summary>
	/// Seconds handed to StartFadeProcess for every star and slot that starts fading in
	/// DisplayStarSetOnTopOfScreen.
	/// </summary>
	public float starDisplayDuration = 5f;
	
	// GUI panel scale value (based on aspect ratio)
	public float guiPanelResizeValue = 1f;
	
	////////////////////////////////////////////////////////////////////////////////
	//  Game life cycle methods
	////////////////////////////////////////////////////////////////////////////////

	void Awake()
	{
		// have this object survive through the levels
		DontDestroyOnLoad(this.gameObject);
	}

	// Use this for initialization.
	void Start () 
	{
		#region Event Configurations
		
		// configure joystick controls
		UIEventListener.Get(leftButton).onPress += OnLeftButtonPress;
        // The on-player action button and the overlay action button share one handler, so both
        // drive the same ACTION flags in joystickState.
        UIEventListener.Get(rightButton).onPress += OnRightButtonPress;
        UIEventListener.Get(actionButton).onPress += OnActionButtonPress;
		UIEventListener.Get(onPlayerActionButton).onPress += OnActionButtonPress;
		UIEventListener.Get(jumpButton).onPress += OnJumpButtonPress;
		
		// pause and exit buttons
		UIEventListener.Get(pauseButton).onClick += OnPauseButtonClick;

		// Listeners are added once in Start. Because Awake keeps this object across scene loads,
		// they are not added again when levels change.
		UIEventListener.Get(guiStarBtn).onClick += OnGUIStarButtonClick;

		// level change button events
		UIEventListener.Get(chptr01Lvl01Btn).onClick += OnChptr01Lvl01Click;
		// Clicks select a level in the pause grid; the separate onPress listeners below only tint
		// the info panel while a button is held.
		UIEventListener.Get(chptr01Lvl02Btn).onClick += OnChptr01Lvl02Click;
		UIEventListener.Get(chptr01Lvl03Btn).onClick += OnChptr01Lvl03Click;
		UIEventListener.Get(chptr01Lvl04Btn).onClick += OnChptr01Lvl04Click;
		UIEventListener.Get(chptr01Lvl05Btn).onClick += OnChptr01Lvl05Click;
		UIEventListener.Get(chptr01Lvl06Btn).onClick += OnChptr01Lvl06Click;

		UIEventListener.Get(chptr01Lvl01Btn).onPress += OnGridButtonPress;
		UIEventListener.Get(chptr01Lvl02Btn).onPress += OnGridButtonPress;
		UIEventListener.Get(chptr01Lvl03Btn).onPress += OnGridButtonPress;
		UIEventListener.Get(chptr01Lvl04Btn).onPress += OnGridButtonPress;
		UIEventListener.Get(chptr01Lvl05Btn).onPress += OnGridButtonPress;
		UIEventListener.Get(chptr01Lvl06Btn).onPress += OnGridButtonPress;
		
		// pause buttons top bar
		UIEventListener.Get(unPauseBtn).onClick += OnUnPauseButtonClick;
		UIEventListener.Get(skillInfoBtn).onClick += OnSkillInfoBtnClick;
		UIEventListener.Get(restartLvlBtn).onClick += OnRestartLvlBtnClick;
		UIEventListener.Get(restartLvlValidateBtn).onClick += OnRestartLvlValiateBtnClick;
		UIEventListener.Get(resetSaveBtn).onClick += OnResetSaveBtnClick;
		UIEventListener.Get(resetSaveValidateBtn).onClick += OnResetSaveValidateBtnClick;
		UIEventListener.Get(levelsBtn).onClick += OnLevelsBtnClick;
		UIEventListener.Get(settingsBtn).onClick += OnSettingsBtnClick;
		UIEventListener.Get(descriptionBtn).onClick += OnDescriptionBtnClick;
		
		UIEventListener.Get(scrollHideBtn).onClick += OnHideStoryScrollBtnClick;
		
		UIEventListener.Get(scrollBtnLvl01).onClick += OnShowLvl01StoryScrollClick;
		UIEventListener.Get(scrollBtnLvl02).onClick += OnShowLvl02StoryScrollClick;
		UIEventListener.Get(scrollBtnLvl03).onClick += OnShowLvl03StoryScrollClick;
		UIEventListener.Get(scrollBtnLvl04).onClick += OnShowLvl04StoryScrollClick;
		UIEventListener.Get(scrollBtnLvl05).onClick += OnShowLvl05StoryScrollClick;
		UIEventListener.Get(scrollBtnLvl06).onClick += OnShowLvl06StoryScrollClick;

		// Every reference wired here must be assigned in the inspector, since UIEventListener.Get
		// is called on each one directly without a null check.
		UIEventListener.Get(zoomButton).onClick += OnZoomButtonClick;
		UIEventListener.Get(scrollBtnTitleStartScreen).onClick += OnShowTitleStartScreenStoryScrollClick;

		// configure pop up message screen
		UIEventListener.Get(exitYesButton).onClick += OnExitYesButtonClick;
		UIEventListener.Get(exitNoButton).onClick += OnExitNoButtonClick;

		UIEventListener.Get(googlePlayButton).onClick += OnGooglePlayBtnClick;

		// settings slider value changed listeners
		EventDelegate.Add(musicSlider.onChange, OnMusicValueChanged);
		// Slider changes apply volumes immediately; OnUnPauseButtonClick is what writes them to
		// PlayerPrefs.
		EventDelegate.Add(soundSlider.onChange, OnSoundValueChanged);

		#endregion // Event Configurations
		
		// store for reference default button down state
		defaultButtonColor = chptr01Lvl01Btn.GetComponent<UIButton>().defaultColor;
		
		// store for reference default button down state
		defaultPanelColor = singleLevelInfoPanel.GetComponent<UISprite>().color;
		
		// store for reference default button down state
		sideBtnDefaultColor = levelsBtn.GetComponent<UIButton>().defaultColor;
		
		// store for reference default button highlight state
		sideBtnHighlightColor = levelsBtn.GetComponent<UIButton>().hover;
		
		// clear the joystick (all flags are false)
		SetJoystickState(JoystickGUIState.NONE_PRESSED);

		// Started by name, so it could be stopped with StopCoroutine using the same string; it
		// enables the title fade 8 seconds after Start.
		StartCoroutine("PauseFadeChapterOneTitle");

		// Hides the system cursor for the whole session.
		Screen.showCursor = false;

		// PlayerPrefs.GetInt returns 0 for a missing key, so the toggle starts off until
		// OnUnPauseButtonClick has stored a 1.
		if (PlayerPrefs.GetInt("vibration") == 1) 
		{
			vibrationToggle.value = true;
		}
		else 
		{
			vibrationToggle.value = false;
		}
		
		// Deactivating and then reactivating leaves the button active, but its components go
		// through OnDisable and OnEnable once.
		googlePlayButton.SetActive(false);
		googlePlayButton.SetActive(true);
	}

	/// <summary>
	/// Runs every frame; GetKeyDown is true only on the frame the key goes down, so holding the key
	/// toggles the exit panel once.
	/// </summary>
	void Update()
	{
		// The Android back key arrives as Escape.
		if(Input.GetKeyDown(KeyCode.Escape)) ToggleExitGamePanel();
	}

	void OnGUI()
	{
	}

	////////////////////////////////////////////////////////////////////////////////
	// Coroutines
	////////////////////////////////////////////////////////////////////////////////
	IEnumerator PauseFadeChapterOneTitle()
	{
		// The title stays fully visible for these 8 seconds before its TweenAlpha component is
		// enabled.
		yield return new WaitForSeconds(8f);

		chapterOneGameTitle.GetComponent<TweenAlpha>().enabled = true;
	}

	#region GUI Camera Handlers
	void OnGUICameraDrag(GameObject gameObj = null)
	{
	}
	
	#endregion	// GUI Camera Handlers
	
	#region Star Set Handling
	
	void OnGUIStarButtonClick(GameObject gameObj = null)
	{
		// The star set is not shown in the chamber or on the title start level, so the button does
		// nothing there.
		if(ToolBox.gameManager.currentLevel.LevelId != GameLevel.CHAPTER_01_LEVEL_CHAMBER
		   && ToolBox.gameManager.currentLevel.LevelId != GameLevel.CHAPTER_01_TITLE_START_LEVEL)
		{
			DisplayStarSetOnTopOfScreen();
		}
	}
	
	public void HideStarSetOnTopOfScreen(int updateCount = 0)
	{
		// Only the renderers are switched off here; the star and slot objects stay active in the
		// hierarchy.
		guiStarOne.GetComponent<Renderer>().enabled = false;
		guiStarTwo.GetComponent<Renderer>().enabled = false;
		guiStarThree.GetComponent<Renderer>().enabled = false;
		
		guiStarSlotOne.GetComponent<Renderer>().enabled = false;
		guiStarSlotTwo.GetComponent<Renderer>().enabled = false;
		guiStarSlotThree.GetComponent<Renderer>().enabled = false;
	}
	
	public void DisplayStarSetOnTopOfScreen()
	{
		// reset the fade state
		if(ToolBox.gameManager.currentLevel.SecretFound)
		{
			guiStarOne.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
		}
		// reset the fade state
		if(ToolBox.gameManager.currentLevel.Solved)
		{
			guiStarTwo.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
		}
		// reset the fade state
		if(ToolBox.gameManager.currentLevel.SkillAccomplished)
		{
			guiStarThree.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
		}
		
		// reset the fade state
		guiStarSlotOne.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
		// reset the fade state
		guiStarSlotTwo.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
		// reset the fade state
		guiStarSlotThree.GetComponent<FadeOutAndDestroyObj>().ResetFadeObj();
		
		// start the star fade out and destroy process
		if(guiStarOne.GetComponent<Renderer>().enabled && guiStarOne.gameObject.activeInHierarchy)
		{ 
			guiStarOne.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(starDisplayDuration);
		}
		
		// start the star fade out and destroy process
		if(guiStarSlotOne.GetComponent<Renderer>().enabled && guiStarSlotOne.gameObject.activeInHierarchy)
		{ 
			guiStarSlotOne.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(starDisplayDuration);
		}
		
		// start the star fade out and destroy process
		if(guiStarTwo.GetComponent<Renderer>().enabled && guiStarTwo.gameObject.activeInHierarchy)
		{ 
			guiStarTwo.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(starDisplayDuration);
		}
	
		// start the star fade out and destroy process
		if(guiStarSlotTwo.GetComponent<Renderer>().enabled && guiStarSlotTwo.gameObject.activeInHierarchy)
		{ 
			guiStarSlotTwo.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(starDisplayDuration);
		}
		
		// start the star fade out and destroy process
		if(guiStarThree.GetComponent<Renderer>().enabled && guiStarThree.gameObject.activeInHierarchy)
		{ 
			guiStarThree.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(starDisplayDuration);
		}
		
		// start the star fade out and destroy process
		if(guiStarSlotThree.GetComponent<Renderer>().enabled && guiStarSlotThree.gameObject.activeInHierarchy)
		{ 
			guiStarSlotThree.GetComponent<FadeOutAndDestroyObj>().StartFadeProcess(starDisplayDuration);
		}

	}
	
	#endregion // Star Set Handling

	#region Singular Level Details

	private void OnGridButtonPress(GameObject go, bool isPressed)
	{
		// While a grid button is held the info panel takes the button colour; on release it goes
		// back to the colour captured in Start.
		if(isPressed)
		{
			singleLevelInfoPanel.GetComponent<UISprite>().color = defaultButtonColor;
		}
		else
		{
			singleLevelInfoPanel.GetComponent<UISprite>().color = defaultPanelColor;
		}
	}
	#endregion

	#region Controls Overlay Events
	
	public void OnZoomButtonClick(GameObject gameObj = null)
	{
		// Pressing the button toggles the flag, so two clicks return to the starting state.
		cameraZoomedIn = !cameraZoomedIn;
		
		// The sprite shows the action the next click will perform: when zoomed out it shows the
		// zoom in image. Both spriteName and normalSprite are set so the button's idle state keeps
		// the same image.
		if(!cameraZoomedIn)
		{
			zoomButton.GetComponent<UISprite>().spriteName = "zoom_in_button";
			zoomButton.GetComponent<UIButton>().normalSprite = "zoom_in_button";
		}
		else
		{
			zoomButton.GetComponent<UISprite>().spriteName = "zoom_out_button";
			zoomButton.GetComponent<UIButton>().normalSprite = "zoom_out_button";
		}

	}
	
	#endregion // Controls Overlay Events

	#region Story Scroll Panel Button Events

	private void ShowingStoryScrollBtnPanel()
	{
		// This must be read before the panels are hidden below, or the button panel would always
		// be found inactive and the scroll would never count as opened from the pause menu.
		if(buttonPanel.activeInHierarchy)
		{
			overlayingStoryScrollOnOtherPanels = true;
		}
		else
		{	
			overlayingStoryScrollOnOtherPanels = false;
		}

		// Activating and then deactivating ends with the panel hidden; its components still
		// receive OnEnable and then OnDisable.
		buttonPanel.SetActive(true);
		buttonPanel.SetActive(false);
		levelInoPanel.SetActive(false);
		settingsInfoPanel.SetActive(false);
		informationPanel.SetActive(false);
		restartLvlPanel.SetActive(false);
		resetSavePanel.SetActive(false);

		scrollHideBtn.SetActive(true);

		// The current music state is saved before switching to the story track so that
		// OnHideStoryScrollBtnClick can bring it back with RestartSavedStateMusic.
		ToolBox.gameManager.SaveCurrentMusicPlayState();
		AudioController.PlayMusic("Tears for Toil", ToolBox.cameraController.transform.position, null, 1f, 0f, 0f);
	}

	void OnHideStoryScrollBtnClick(GameObject gameObj = null)
	{
		// pop up the flickering padded room scene only if you are at the end of the
		// chapter 1 story
		if(storyLvl06.gameObject.activeInHierarchy &&
		   !overlayingStoryScrollOnOtherPanels)
		{
			// The ending starts only when the last chapter page is closed during play, not from
			// the pause menu. The check is made before storyLvl06 is deactivated below, which
			// would otherwise make it false.
			StartCoroutine("FlickerPaddedRoom");
		}

		scrollHideBtn.SetActive(false);
		
		storyScrollPanel.SetActive(false);
		
		// Every page is hidden whichever one was shown, so a single hide button serves all seven
		// scroll handlers.
		storyTitleStartScreen.SetActive(false);
		storyLvl01.SetActive(false);
		storyLvl02.SetActive(false);
		storyLvl03.SetActive(false);
		storyLvl04.SetActive(false);
		storyLvl05.SetActive(false);
		storyLvl06.SetActive(false);

		// A scroll opened over the pause menu returns to that menu, and the game stays paused with
		// the saved music back and paused. Otherwise play resumes with the saved music.
		if(overlayingStoryScrollOnOtherPanels)
		{
			buttonPanel.SetActive(true);
			levelInoPanel.SetActive(true);
			ToolBox.gameManager.RestartSavedStateMusic();
			AudioController.PauseAll();
		}
		else
		{
			ToolBox.gameManager.isPaused = false;
			// force the player back to the idle state and reset the puzzle object to
			// origin if he is holding it
			ToolBox.gameManager.resetPuzzleObjectHintTime = true;
			ToolBox.gameManager.RestartSavedStateMusic();
		}

		// Clearing storyScrollLevel and the overlay flag returns both to their idle values for the
		// next scroll.
		ToolBox.gameManager.storyScrollLevel = GameLevel.NONE;
		
		overlayingStoryScrollOnOtherPanels = false;
	}

	public IEnumerator FlickerPaddedRoom()
	{
		// Each run raises the count, locks input, stuns the player and branches on the new count.
		// Runs one to four schedule the next run, and the fifth ends the loop. With default times:
		// run one waits 1.0s, shows the padded room, waits 1.0s and hides it (t=2); run two shows
		// it at t=3.5; run three hides it at t=6; run four shows it at t=7.5; run five hides it at
		// t=10 and starts the exit sequence.
		Debug.Log("FlickerPaddedRoom() - " + paddedRoomDisplayCount);

		// The count persists between runs; it selects the branch below and is set back to 0 only
		// by the final run.
		paddedRoomDisplayCount++;

		// player control locked out
		canPressGUIButtons = false;
		// player is crazy
		ToolBox.playerController.raycastController.Stun(8f);
		// get the game object
		GameObject gameObj = GameObject.Find("_Game End Setup Chapter 01");

		// show the zoomed out camera
		if(cameraZoomedIn)
		{
			// Forces the zoomed out view for the flicker; CreateExitImageSequence zooms back in
			// afterwards.
			OnZoomButtonClick();
		}

		AudioController.StopMusic();

		// Every branch needs an object named "_Game End Setup Chapter 01" carrying Chapter01Ending
		// in the loaded scene, since its padded and normal room groups are swapped directly.
		if(paddedRoomDisplayCount == 1)
		{
			// padded room scene has to be off for duration of pause
			yield return new WaitForSeconds(paddedRoomDisplayTime1);
			ToolBox.playerAnimator.animator.SetBool("isInsane", true);
			// turn the padded room on
			gameObj.GetComponent<Chapter01Ending>().endRoomPaddedStuff.SetActive(true);
			// turn the room off
			gameObj.GetComponent<Chapter01Ending>().endRoomStuff.SetActive(false);

			// play track for sound effects
			AudioController.Play("crazy_note_one", gameObject.transform);
			AudioController.Play("crazy_note_one_2", gameObject.transform);
			
			// pause for a bit of time to keep the padded room on
			yield return new WaitForSeconds(paddedRoomDisplayTime1);

			ToolBox.playerAnimator.animator.SetBool("isInsane", false);
			// turn the padded room off
			gameObj.GetComponent<Chapter01Ending>().endRoomPaddedStuff.SetActive(false);
			// turn the room on
			gameObj.GetComponent<Chapter01Ending>().endRoomStuff.SetActive(true);
			
			// start the cycle again
			StartCoroutine("FlickerPaddedRoom");

			// StartCoroutine has already run the next pass up to its first wait, so that pass's
			// count increment, stun and music stop happen before these two notes play.
			AudioController.Play("crazy_note_two", gameObject.transform);
			AudioController.Play("crazy_note_two_2", gameObject.transform);
		}
		else if(paddedRoomDisplayCount == 2)
		{
			// padded room scene has to be off for duration of pause
			yield return new WaitForSeconds(paddedRoomDisplayTime2);
			ToolBox.playerAnimator.animator.SetBool("isInsane", true);

			// turn the padded room on
			gameObj.GetComponent<Chapter01Ending>().endRoomPaddedStuff.SetActive(true);
			// turn the room off
			gameObj.GetComponent<Chapter01Ending>().endRoomStuff.SetActive(false);
			
			// start the cycle again
			StartCoroutine("FlickerPaddedRoom");

			// play track for sound effects
			AudioController.Play("crazy_note_one", gameObject.transform);
			AudioController.Play("crazy_note_one_2", gameObject.transform);
		}
		else if(paddedRoomDisplayCount == 3)
		{
			// padded room scene has to be off for duration of pause
			yield return new WaitForSeconds(paddedRoomDisplayTime3);
			ToolBox.playerAnimator.animator.SetBool("isInsane", false);
			
			// turn the padded room off
			gameObj.GetComponent<Chapter01Ending>().endRoomPaddedStuff.SetActive(false);
			// turn the room on
			gameObj.GetComponent<Chapter01Ending>().endRoomStuff.SetActive(true);
			
			// start the cycle again
			StartCoroutine("FlickerPaddedRoom");

			AudioController.Play("crazy_note_two", gameObject.transform);
			AudioController.Play("crazy_note_two_2", gameObject.transform);
		}
		else if(paddedRoomDisplayCount == 4)
		{
			// padded room scene has to be off for duration of pause
			yield return new WaitForSeconds(paddedRoomDisplayTime2);
			ToolBox.playerAnimator.animator.SetBool("isInsane", true);

			// turn the padded room on
			gameObj.GetComponent<Chapter01Ending>().endRoomPaddedStuff.SetActive(true);
			// turn the room off
			gameObj.GetComponent<Chapter01Ending>().endRoomStuff.SetActive(false);

			// The stun is cleared here, but the next run starts immediately afterwards and applies
			// an 8 second stun again at its start.
			ToolBox.playerController.raycastController.Stun(0f);

			// start the cycle again
			StartCoroutine("FlickerPaddedRoom");

			// play track for sound effects
			AudioController.Play("crazy_note_one", gameObject.transform);
			AudioController.Play("crazy_note_one_2", gameObject.transform);
		}
		else
		{
			// padded room scene has to be off for duration of pause
			yield return new WaitForSeconds(paddedRoomDisplayTime3);

			// turn the padded room off
			gameObj.GetComponent<Chapter01Ending>().endRoomPaddedStuff.SetActive(false);
			// turn the room on
			gameObj.GetComponent<Chapter01Ending>().endRoomStuff.SetActive(true);

			// Final run: it restores the normal room, clears the insane animation, starts the exit
			// sequence and resets the count so a later trigger starts again from run one.
			ToolBox.playerAnimator.animator.SetBool("isInsane", false);
			// start the exit sequence
			StartCoroutine("CreateExitImageSequence");

			AudioController.Play("crazy_note_two", gameObject.transform);
			AudioController.Play("crazy_note_two_2", gameObject.transform);

			// reset the count
			paddedRoomDisplayCount = 0;
		}
	}

	public IEnumerator CreateExitImageSequence()
	{
		// With default times this fires about 12.5 seconds after the flicker began, that is 10
		// seconds of flicker plus this wait.
		yield return new WaitForSeconds(2.5f);

		// Undoes the forced zoom out from FlickerPaddedRoom so the exit is shown zoomed in.
		if(!cameraZoomedIn)
		{
			OnZoomButtonClick();
		}

		ToolBox.playerController.raycastController.Stun(0f);
		AudioController.Play("explosion", gameObject.transform);

		// Requires an object named "Chapter 01 Exit" with an Animator, a BoxCollider2D and
		// FadeInSprite; enabling its collider here is what makes it reachable.
		GameObject gameObj = GameObject.Find("Chapter 01 Exit");

		gameObj.GetComponent<Animator>().SetBool("playAnimation", true);
		gameObj.GetComponent<BoxCollider2D>().enabled = true;
		gameObj.GetComponent<FadeInSprite>().isFading = true;

		// GUI input stays locked for one more second after the exit appears, about 13.5 seconds
		// after the flicker started with default times.
		StartCoroutine("PauseAndEnableGUI");
	}

	public IEnumerator PauseAndEnableGUI()
	{
		yield return new WaitForSeconds(1f);

		canPressGUIButtons = true;
	}

	void OnShowTitleStartScreenStoryScrollClick(GameObject gameObj = null)
	{
		// All seven scroll handlers follow the same order: record the level on the game manager,
		// show the scroll panel and one page, then let ShowingStoryScrollBtnPanel hide the pause
		// panels and switch the music.
		ToolBox.gameManager.storyScrollLevel = GameLevel.CHAPTER_01_TITLE_START_LEVEL;
		storyScrollPanel.SetActive(true);
		storyTitleStartScreen.SetActive(true);
		
		// always show
		scrollHideBtn.SetActive(true);
		
		ShowingStoryScrollBtnPanel();
	}

	void OnShowLvl01StoryScrollClick(GameObject gameObj = null)
	{
		ToolBox.gameManager.storyScrollLevel = GameLevel.CHAPTER_01_LEVEL_01;
		storyScrollPanel.SetActive(true);
		storyLvl01.SetActive(true);
		
		// always show
		scrollHideBtn.SetActive(true);
		
		ShowingStoryScrollBtnPanel();
	}
	
	void OnShowLvl02StoryScrollClick(GameObject gameObj = null)
	{
		ToolBox.gameManager.storyScrollLevel = GameLevel.CHAPTER_01_LEVEL_02;
		storyScrollPanel.SetActive(true);
		storyLvl02.SetActive(true);
		
		// always show
		scrollHideBtn.SetActive(true);
		
		ShowingStoryScrollBtnPanel();
	}
	
	void OnShowLvl03StoryScrollClick(GameObject gameObj = null)
	{
		ToolBox.gameManager.storyScrollLevel = GameLevel.CHAPTER_01_LEVEL_03;
		storyScrollPanel.SetActive(true);
		storyLvl03.SetActive(true);
		
		// always show
		scrollHideBtn.SetActive(true);
		
		ShowingStoryScrollBtnPanel();
	}
	
	void OnShowLvl04StoryScrollClick(GameObject gameObj = null)
	{
		ToolBox.gameManager.storyScrollLevel = GameLevel.CHAPTER_01_LEVEL_04;
		storyScrollPanel.SetActive(true);
		storyLvl04.SetActive(true);
		
		// always show
		scrollHideBtn.SetActive(true);
		
		ShowingStoryScrollBtnPanel();
	}
	
	void OnShowLvl05StoryScrollClick(GameObject gameObj = null)
	{
		ToolBox.gameManager.storyScrollLevel = GameLevel.CHAPTER_01_LEVEL_05;
		storyScrollPanel.SetActive(true);
		storyLvl05.SetActive(true);
		
		// always show
		scrollHideBtn.SetActive(true);
		
		ShowingStoryScrollBtnPanel();
	}
	
	void OnShowLvl06StoryScrollClick(GameObject gameObj = null)
	{
		ToolBox.gameManager.storyScrollLevel = GameLevel.CHAPTER_01_LEVEL_06;
		storyScrollPanel.SetActive(true);
		storyLvl06.SetActive(true);
		
		// always show
		scrollHideBtn.SetActive(true);
		
		ShowingStoryScrollBtnPanel();
	}

	#endregion // Story Scroll Panel Button Events

	#region Pause Button Event Handlers
	
	/// <summary>
	/// Shows the confirmation panel only; nothing is reset until the validate button is pressed.
	/// </summary>
	void OnResetSaveBtnClick(GameObject gameObj = null)
	{
		settingsInfoPanel.SetActive(false);
		informationPanel.SetActive(false);
		levelInoPanel.SetActive(false);
		restartLvlPanel.SetActive(false);
		
		resetSavePanel.SetActive(true);
	}
	
	void OnResetSaveValidateBtnClick(GameObject gameObj = null)
	{
		// reset the games
		foreach (Level lvl in ToolBox.gameManager.gameLevelHashTable.Values)
		{
			// Keys are built from the level name, so a level named "Level A" gets "Level A -
			// solved", "Level A - secretFound" and so on, each set to 0. The in-memory flags are
			// cleared as well so the current session agrees with the stored values.
			PlayerPrefs.SetInt(lvl.Name + " - solved", 0);
			PlayerPrefs.SetInt(lvl.Name + " - secretFound", 0);
			PlayerPrefs.SetInt(lvl.Name + " - skillAccomplished", 0);
			PlayerPrefs.SetInt(lvl.Name + " - storyScrollFound", 0);
			
			lvl.Solved = false;
			lvl.SecretFound = false;
			lvl.SkillAccomplished = false;
			lvl.StoryScrollFound = false;
		}

		// Found scrolls are forgotten, so every scroll button is hidden until
		// UpdateIconsForLevelGrid finds StoryScrollFound set again.
		scrollBtnTitleStartScreen.SetActive(false);
		scrollBtnLvl01.SetActive(false);
		scrollBtnLvl02.SetActive(false);
		scrollBtnLvl03.SetActive(false);
		scrollBtnLvl04.SetActive(false);
		scrollBtnLvl05.SetActive(false);
		scrollBtnLvl06.SetActive(false);
		
		guiStarObjectSet.SetActive(true);
		
		isResettingGame = true;
		ToolBox.playerInteractions.forcingDropPuzzleObject = true;

		// Only the z coordinate of the player is changed, to 0, while x and y are kept.
		ToolBox.playerController.transform.position = new Vector3(ToolBox.playerController.transform.position.x,
		                                                          ToolBox.playerController.transform.position.y,
		                                                          0f);
		
		// The title scene is loaded before unpausing; OnUnPauseButtonClick then clears the pause
		// panels and saves the audio settings.
		ToolBox.gameManager.LoadLevel("Title Start Scene", false, true);
		
		OnUnPauseButtonClick();
		// Music is stopped after the unpause has restarted the saved track, so the title scene
		// starts silent until the game manager acts on resetMusicOnGameReset.
		AudioController.StopMusic();
		ToolBox.gameManager.resetMusicOnGameReset = true;
	}
	
	void OnRestartLvlBtnClick(GameObject gameObj = null)
	{
		// Marks the restart tab as the active one by colour and resets the other three side tabs.
		levelsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		settingsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		descriptionBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		restartLvlBtn.GetComponent<UIButton>().defaultColor = sideBtnHighlightColor;
		 

		// Cycling isEnabled off and on leaves each button enabled but puts it through a state
		// change, which lets the newly assigned defaultColor show.
		levelsBtn.GetComponent<UIButton>().isEnabled = false;
		levelsBtn.GetComponent<UIButton>().isEnabled = true;
		settingsBtn.GetComponent<UIButton>().isEnabled = false;
		settingsBtn.GetComponent<UIButton>().isEnabled = true;
		descriptionBtn.GetComponent<UIButton>().isEnabled = false;
		descriptionBtn.GetComponent<UIButton>().isEnabled = true;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = true;

		settingsInfoPanel.SetActive(false);
		informationPanel.SetActive(false);
		levelInoPanel.SetActive(false);
		resetSavePanel.SetActive(false);
		restartLvlPanel.SetActive(true);
	}
	
	void OnRestartLvlValiateBtnClick(GameObject gameObj = null)
	{
		// Unpausing first hides the pause panels; the current level is then reloaded by name and
		// the star set is shown again.
		OnUnPauseButtonClick();
		ToolBox.gameManager.LoadLevel(ToolBox.gameManager.currentLevel.Name, false, false);
		
		guiStarObjectSet.SetActive(true);
	}
	
	void OnLevelsBtnClick(GameObject gameObj = null)
	{
		levelsBtn.GetComponent<UIButton>().defaultColor = sideBtnHighlightColor;
		settingsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		descriptionBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		restartLvlBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;

		levelsBtn.GetComponent<UIButton>().isEnabled = false;
		levelsBtn.GetComponent<UIButton>().isEnabled = true;
		settingsBtn.GetComponent<UIButton>().isEnabled = false;
		settingsBtn.GetComponent<UIButton>().isEnabled = true;
		descriptionBtn.GetComponent<UIButton>().isEnabled = false;
		descriptionBtn.GetComponent<UIButton>().isEnabled = true;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = true;

		// only give the player the option of resetting the level
		// if he has only started the level
		if(ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("LEVEL") &&
		   !ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("CHAMBER") )
		{
			// This check must come after the isEnabled cycling above, which always ends enabled. A
			// level name containing "LEVEL" but not "CHAMBER", in any letter case, keeps restart
			// available; a name containing both disables it.
			restartLvlBtn.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		}

		settingsInfoPanel.SetActive(false);
		informationPanel.SetActive(false);
		restartLvlPanel.SetActive(false);
		resetSavePanel.SetActive(false);

		// Mirrors the rule in UpdateIconsForLevelGrid: four solved chapter levels unlock level 5.
		if(ToolBox.gameManager.SolvedChapter01LevelCount() >= 4)
		{
			ToolBox.gameGUI.lvl5GrayLockSpriteObj.SetActive(false);
		}

		levelInoPanel.SetActive(true);
	}
	
	void OnSettingsBtnClick(GameObject gameObj = null)
	{
		levelsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		settingsBtn.GetComponent<UIButton>().defaultColor = sideBtnHighlightColor;
		descriptionBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		restartLvlBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		 
		levelsBtn.GetComponent<UIButton>().isEnabled = false;
		levelsBtn.GetComponent<UIButton>().isEnabled = true;
		settingsBtn.GetComponent<UIButton>().isEnabled = false;
		settingsBtn.GetComponent<UIButton>().isEnabled = true;
		descriptionBtn.GetComponent<UIButton>().isEnabled = false;
		descriptionBtn.GetComponent<UIButton>().isEnabled = true;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = true;

		// only give the player the option of resetting the level
		// if he has only started the level
		if(ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("LEVEL") &&
		   !ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("CHAMBER") )
		{
			restartLvlBtn.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		}

		// reset the slider on music and sound effects
		musicSlider.value = AudioController.GetCategoryVolume("Music");
		// The sliders are loaded from the audio controller's current category volumes each time
		// the settings tab opens.
		soundSlider.value = AudioController.GetCategoryVolume("SFX");

		informationPanel.SetActive(false);
		levelInoPanel.SetActive(false);
		restartLvlPanel.SetActive(false);
		resetSavePanel.SetActive(false);
		settingsInfoPanel.SetActive(true);
	}

	void OnDescriptionBtnClick(GameObject gameObj = null)
	{
		levelsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		settingsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		descriptionBtn.GetComponent<UIButton>().defaultColor = sideBtnHighlightColor;
		restartLvlBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		 
		levelsBtn.GetComponent<UIButton>().isEnabled = false;
		levelsBtn.GetComponent<UIButton>().isEnabled = true;
		settingsBtn.GetComponent<UIButton>().isEnabled = false;
		settingsBtn.GetComponent<UIButton>().isEnabled = true;
		descriptionBtn.GetComponent<UIButton>().isEnabled = false;
		descriptionBtn.GetComponent<UIButton>().isEnabled = true;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = true;

		// only give the player the option of resetting the level
		// if he has only started the level
		if(ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("LEVEL") &&
		   !ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("CHAMBER") )
		{
			restartLvlBtn.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		}

		levelInoPanel.SetActive(false);
		settingsInfoPanel.SetActive(false);
		restartLvlPanel.SetActive(false);
		resetSavePanel.SetActive(false);
		
		informationPanel.SetActive(true);
	}

	void OnSkillInfoBtnClick(GameObject gameObj = null)
	{
		// Each click flips the skill info display on or off. The press-me hint is hidden on any
		// click and is not shown again here.
		displayingSkillInfo = !displayingSkillInfo;
		skillInfoSprite.SetActive(displayingSkillInfo);
		skillDescription.gameObject.SetActive(displayingSkillInfo);
		pressMeLabel.gameObject.SetActive(false);

		// show the description if turned on
		if(displayingSkillInfo)
		{
			// Relies on a grid handler having set currentLevelSelected; opening the pause menu
			// does this through UpdateStarCountLabels, and the skill info button is shown only for
			// solved levels.
			skillDescription.text = currentLevelSelected.SkillDescription;
		}
	}

	void OnGooglePlayBtnClick(GameObject gameObj = null)
	{
		// The hint sprite is hidden before the platform achievements UI is requested through
		// Unity's Social API.
		googlePressMeSprite.SetActive(false);
		Social.ShowAchievementsUI();
	}
	
	void OnChptr01Lvl01Click(GameObject gameObj = null)
	{
		// Selecting the level that is already selected does nothing, which also lets
		// UpdateStarCountLabels skip a redundant refresh.
		if(lastButtnPressed == chptr01Lvl01Btn )
		{
			return;
		}
		
		chptr01Lvl01Btn.GetComponent<UIButton>().defaultColor = highLightColor;
		chptr01Lvl01Btn.GetComponent<UIButton>().isEnabled = false;
		chptr01Lvl01Btn.GetComponent<UIButton>().isEnabled = true;
		
		// When the lookup yields no Level, the details panel keeps its previous contents, but
		// selection, highlighting and lastButtnPressed still move to this button.
		currentLevelSelected =
			ToolBox.gameManager.gameLevelHashTable[GameLevel.CHAPTER_01_LEVEL_01] as Level;
		
		// go to the corresponding level 
		if(currentLevelSelected != null)
		{
			UpdateLevelDetailsPanel(currentLevelSelected, lvl01StarCount);
		}

		if(lastButtnPressed != null)
		{
			// The previous selection goes back to the default colour, and its deactivate and
			// reactivate cycle makes it pick that colour up.
			lastButtnPressed.GetComponent<UIButton>().defaultColor = defaultButtonColor;
			
			lastButtnPressed.SetActive(false);
			lastButtnPressed.SetActive(true);
		}
		
		// Any open skill info is closed, so the next skill info click turns it on for the newly
		// selected level.
		displayingSkillInfo = false;
		skillInfoSprite.SetActive(false);
		
		lastButtnPressed = chptr01Lvl01Btn;

		// The star requirement label is shown only while level 5 is selected; every other level
		// handler hides it.
		starRequirementLbl.SetActive(false);

	}
	
	void OnChptr01Lvl02Click(GameObject gameObj = null)
	{
		if(lastButtnPressed == chptr01Lvl02Btn )
		{
			return;
		}
		
		chptr01Lvl02Btn.GetComponent<UIButton>().defaultColor = highLightColor;
		chptr01Lvl02Btn.GetComponent<UIButton>().isEnabled = false;
		chptr01Lvl02Btn.GetComponent<UIButton>().isEnabled = true;
		
		currentLevelSelected =
			ToolBox.gameManager.gameLevelHashTable[GameLevel.CHAPTER_01_LEVEL_02] as Level;
		
		// go to the corresponding level 
		if(currentLevelSelected != null)
		{
			
			UpdateLevelDetailsPanel(currentLevelSelected, lvl02StarCount);
		}

		if(lastButtnPressed != null)
		{
			lastButtnPressed.GetComponent<UIButton>().defaultColor = defaultButtonColor;

			lastButtnPressed.SetActive(false);
			lastButtnPressed.SetActive(true);
		}
		
		displayingSkillInfo = false;
		skillInfoSprite.SetActive(false);
		
		lastButtnPressed = chptr01Lvl02Btn;
		
		starRequirementLbl.SetActive(false);
	}
	
	void OnChptr01Lvl03Click(GameObject gameObj = null)
	{
		if(lastButtnPressed == chptr01Lvl03Btn )
		{
			return;
		}
		
		chptr01Lvl03Btn.GetComponent<UIButton>().defaultColor = highLightColor;
		chptr01Lvl03Btn.GetComponent<UIButton>().isEnabled = false;
		chptr01Lvl03Btn.GetComponent<UIButton>().isEnabled = true;
		
		currentLevelSelected =
			ToolBox.gameManager.gameLevelHashTable[GameLevel.CHAPTER_01_LEVEL_03] as Level;
		
		// go to the corresponding level 
		if(currentLevelSelected != null)
		{
			
			UpdateLevelDetailsPanel(currentLevelSelected, lvl03StarCount);
		}

		if(lastButtnPressed != null)
		{
			lastButtnPressed.GetComponent<UIButton>().defaultColor = defaultButtonColor;

			lastButtnPressed.SetActive(false);
			lastButtnPressed.SetActive(true);
		}
		
		displayingSkillInfo = false;
		skillInfoSprite.SetActive(false);
		
		lastButtnPressed = chptr01Lvl03Btn;

		starRequirementLbl.SetActive(false);
	}
	
	void OnChptr01Lvl04Click(GameObject gameObj = null)
	{
		if(lastButtnPressed == chptr01Lvl04Btn )
		{
			return;
		}
		
		chptr01Lvl04Btn.GetComponent<UIButton>().defaultColor = highLightColor;
		chptr01Lvl04Btn.GetComponent<UIButton>().isEnabled = false;
		chptr01Lvl04Btn.GetComponent<UIButton>().isEnabled = true;
		
		currentLevelSelected =
			ToolBox.gameManager.gameLevelHashTable[GameLevel.CHAPTER_01_LEVEL_04] as Level;
		
		// go to the corresponding level 
		if(currentLevelSelected != null)
		{
			
			UpdateLevelDetailsPanel(currentLevelSelected, lvl04StarCount);
		}

		if(lastButtnPressed != null)
		{
			lastButtnPressed.GetComponent<UIButton>().defaultColor = defaultButtonColor;

			lastButtnPressed.SetActive(false);
			lastButtnPressed.SetActive(true);
		}
		
		displayingSkillInfo = false;
		skillInfoSprite.SetActive(false);
		
		lastButtnPressed = chptr01Lvl04Btn;

		starRequirementLbl.SetActive(false);
	}
	
	void OnChptr01Lvl05Click(GameObject gameObj = null)
	{
		if(lastButtnPressed == chptr01Lvl05Btn )
		{
			return;
		}
		
		chptr01Lvl05Btn.GetComponent<UIButton>().defaultColor = highLightColor;
		chptr01Lvl05Btn.GetComponent<UIButton>().isEnabled = false;
		chptr01Lvl05Btn.GetComponent<UIButton>().isEnabled = true;
		
		currentLevelSelected =
			ToolBox.gameManager.gameLevelHashTable[GameLevel.CHAPTER_01_LEVEL_05] as Level;
		
		// go to the corresponding level 
		if(currentLevelSelected != null)
		{
			
			UpdateLevelDetailsPanel(currentLevelSelected, lvl05StarCount);
		}

		if(lastButtnPressed != null)
		{
			lastButtnPressed.GetComponent<UIButton>().defaultColor = defaultButtonColor;

			lastButtnPressed.SetActive(false);
			lastButtnPressed.SetActive(true);
		}
		
		displayingSkillInfo = false;
		skillInfoSprite.SetActive(false);
		
		lastButtnPressed = chptr01Lvl05Btn;

		// Level 5 is the only level that shows the star requirement label, matching the
		// four-solved-levels unlock rule.
		starRequirementLbl.SetActive(true);
	}
	
	void OnChptr01Lvl06Click(GameObject gameObj = null)
	{
		if(lastButtnPressed == chptr01Lvl06Btn )
		{
			return;
		}
		
		chptr01Lvl06Btn.GetComponent<UIButton>().defaultColor = highLightColor;
		chptr01Lvl06Btn.GetComponent<UIButton>().isEnabled = false;
		chptr01Lvl06Btn.GetComponent<UIButton>().isEnabled = true;
		
		currentLevelSelected =
			ToolBox.gameManager.gameLevelHashTable[GameLevel.CHAPTER_01_LEVEL_06] as Level;
		
		// go to the corresponding level 
		if(currentLevelSelected != null)
		{
			
			UpdateLevelDetailsPanel(currentLevelSelected, lvl06StarCount);
		}

		if(lastButtnPressed != null)
		{
			lastButtnPressed.GetComponent<UIButton>().defaultColor = defaultButtonColor;

			lastButtnPressed.SetActive(false);
			lastButtnPressed.SetActive(true);
		}
		
		displayingSkillInfo = false;
		skillInfoSprite.SetActive(false);
		
		lastButtnPressed = chptr01Lvl06Btn;

		starRequirementLbl.SetActive(false);
	}



	#endregion 	// Pause Button Event Handlers
	
	/// <summary>
	/// Updates the icons for level grid.
	/// </summary>
	public void UpdateIconsForLevelGrid()
	{
		// Counts solved levels among the six chapter levels; the title start and chamber entries
		// are not counted.
		int cnt = 0;

		foreach (GameLevel key in ToolBox.gameManager.gameLevelHashTable.Keys)
		{
			Level lvl = (Level)ToolBox.gameManager.gameLevelHashTable[key];
			
			// Scroll buttons are only ever switched on here; a level whose scroll is not found
			// leaves its button as it was.
			if(lvl != null && lvl.StoryScrollFound)
			{	
				if(lvl.LevelId == GameLevel.CHAPTER_01_TITLE_START_LEVEL)
				{
					scrollBtnTitleStartScreen.SetActive(true);
				}
				if(lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_01)
				{
					scrollBtnLvl01.SetActive(true);
				}
				if(lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_02)
				{
					scrollBtnLvl02.SetActive(true);
				}
				if(lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_03)
				{
					scrollBtnLvl03.SetActive(true);
				}
				if(lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_04)
				{
					scrollBtnLvl04.SetActive(true);
				}
				if(lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_05)
				{
					scrollBtnLvl05.SetActive(true);
				}
				if(lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_06)
				{
					scrollBtnLvl06.SetActive(true);
				}
			}
			
			// Each lock is hidden by solving the level before it: level 1 unlocks level 3, level 3
			// unlocks level 4, and level 5 unlocks level 6. Locks are only hidden here; this
			// method never shows them again.
			if(lvl != null &&
			   lvl.Solved &&
			   lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_01)
			{	
				lvl3GrayLockSpriteObj.SetActive(false);
			}
			
			if(lvl != null &&
			   lvl.Solved &&
			   lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_03 )
			{	
				lvl4GrayLockSpriteObj.SetActive(false);
			}
			
			if(lvl != null &&
			   lvl.Solved &&
			   lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_05 )
			{	
				lvl6GrayLockSpriteObj.SetActive(false);
			}

			// Each solved chapter level adds one to the count, whichever entry of the table it
			// comes from.
			if(lvl != null && lvl.Solved &&
			   (lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_01 ||
			 	lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_02 ||
			    lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_03 ||
			    lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_04 ||
			    lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_05 ||
			    lvl.LevelId == GameLevel.CHAPTER_01_LEVEL_06) )
			{	
				cnt++;
			}
		}
		
		// For example, with levels 1, 2, 3 and 6 solved the count is 4 and the level 5 lock is
		// hidden; with three solved levels it stays.
		if(cnt >= 4)
		{
			lvl5GrayLockSpriteObj.SetActive(false);
		}
	}
	
	
	private void UpdateLevelDetailsPanel(Level lvl, UILabel lbl)
	{
		// One star for each of Solved, SecretFound and SkillAccomplished. A level solved with its
		// skill done but its secret missing gives "x 2".
		int counter = 0;
		
		// The sprite objects are shared by all levels, so they always show the most recently
		// updated level; only the label is per level.
		goldLockSpriteObj.SetActive(lvl.Solved);
		lockStarObj.SetActive(lvl.Solved);
		// The skill info button is only shown when the level is solved.
		skillInfoBtn.SetActive(lvl.Solved);

		if(lvl.Solved)
		{
			counter++;
		}
		
		jewelSpriteObj.SetActive(lvl.SecretFound);
		jewelStarObj.SetActive(lvl.SecretFound);
		
		if(lvl.SecretFound)
		{
			counter++;
		}
		
		skillSpriteObj.SetActive(lvl.SkillAccomplished);
		skillStarObj.SetActive(lvl.SkillAccomplished);
		
		if(lvl.SkillAccomplished)
		{
			counter++;
		}

		// The count is written into the label passed by the caller, so each grid handler updates
		// only its own level's total.
		lbl.text = "x " + counter.ToString();
	}

	/// <summary>
	/// Updates the star count labels.
	/// </summary>
	private void UpdateStarCountLabels()
	{
		// got to the corresponding level 
		if(ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_01)
		{
			// Calling every handler refreshes all six labels and ends on the current level,
			// leaving it selected and highlighted. Because each handler skips itself when already
			// selected, the first call in a sequence does nothing if that button was the last
			// selection.
			OnChptr01Lvl06Click();
			OnChptr01Lvl05Click();
			OnChptr01Lvl04Click();
			OnChptr01Lvl03Click();
			OnChptr01Lvl02Click();
			OnChptr01Lvl01Click();
		}
		else if(ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_02)
		{
			OnChptr01Lvl01Click();
			OnChptr01Lvl06Click();
			OnChptr01Lvl05Click();
			OnChptr01Lvl04Click();
			OnChptr01Lvl03Click();
			OnChptr01Lvl02Click();
		}
		else if(ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_03)
		{
			OnChptr01Lvl02Click();
			OnChptr01Lvl01Click();
			OnChptr01Lvl06Click();
			OnChptr01Lvl05Click();
			OnChptr01Lvl04Click();
			OnChptr01Lvl03Click();
		}
		else if(ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_04)
		{
			OnChptr01Lvl03Click();
			OnChptr01Lvl02Click();
			OnChptr01Lvl01Click();
			OnChptr01Lvl06Click();
			OnChptr01Lvl05Click();
			OnChptr01Lvl04Click();
		}
		else if(ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_05)
		{
			OnChptr01Lvl04Click();
			OnChptr01Lvl03Click();
			OnChptr01Lvl02Click();
			OnChptr01Lvl01Click();
			OnChptr01Lvl06Click();
			OnChptr01Lvl05Click();
		}
		else if(ToolBox.gameManager.currentLevel.LevelId == GameLevel.CHAPTER_01_LEVEL_06)
		{
			OnChptr01Lvl05Click();
			OnChptr01Lvl04Click();
			OnChptr01Lvl03Click();
			OnChptr01Lvl02Click();
			OnChptr01Lvl01Click();
			OnChptr01Lvl06Click();
		}
		else
		{
			// Outside the six chapter levels, such as the title or chamber, the sequence ends with
			// level 1 selected.
			OnChptr01Lvl06Click();
			OnChptr01Lvl05Click();
			OnChptr01Lvl04Click();
			OnChptr01Lvl03Click();
			OnChptr01Lvl02Click();
			OnChptr01Lvl01Click();
		}
	}

	void OnPauseButtonClick(GameObject gameObj = null)
	{
		// Pausing is refused while input is locked by the ending coroutines and while a level is
		// loading.
		if(!canPressGUIButtons) 
		{
			return;
		}
		
		// ignore any button input if the new level is loading.
		// this can take several second during loading phase
		if(ToolBox.gameManager.isLoadingNewLevel)
		{
			return;
		}
		
		if(onPlayerActionButton != null)
		{
			onPlayerActionButton.SetActive(false);
		}

		// An open exit prompt is closed so the two menus are never shown together.
		if(exitGamePanel.activeInHierarchy == true)
		{
			exitGamePanel.SetActive(false);
		}
		
		// mute the sounds
		AudioController.PauseAll();

		// The pause menu always opens on the levels tab, so that tab is highlighted and refreshed
		// here.
		levelsBtn.GetComponent<UIButton>().defaultColor = sideBtnHighlightColor;
		levelsBtn.GetComponent<UIButton>().isEnabled = false;
		levelsBtn.GetComponent<UIButton>().isEnabled = true;
		
		ToolBox.debugGUI.guiToggle = false;

		// only give the player the option of resetting the level
		// if he has only started the level
		if(ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("LEVEL") &&
		   !ToolBox.gameManager.currentLevel.Name.ToUpper().Contains("CHAMBER") )
		{
			restartLvlBtn.GetComponent<UIButton>().isEnabled = true;
		}
		else
		{
			restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		}
		
		// The pause menu replaces the on-screen controls and the star set until it is closed.
		buttonPanel.SetActive(true);
		levelInoPanel.SetActive(true);
		screenControls.SetActive(false);
		
		guiStarObjectSet.SetActive(false);
		// Labels are refreshed before the grid icons; both read the current progress flags from
		// the game manager.
		UpdateStarCountLabels();
		UpdateIconsForLevelGrid();

		ToolBox.gameManager.isPaused = true;

		// The toggle is reloaded from PlayerPrefs each time, discarding any unsaved change from
		// the previous pause.
		if(PlayerPrefs.GetInt("vibration") == 1) 
		{
			vibrationToggle.value = true;
		}
		else 
		{
			vibrationToggle.value = false;
		}

		// Saved after PauseAll so that RestartSavedStateMusic on unpause or after a story scroll
		// can bring the music back.
		ToolBox.gameManager.SaveCurrentMusicPlayState();
	}
	
	/// <summary>
	/// Unpauses this instance.
	/// </summary>
	void OnUnPauseButtonClick(GameObject gameObj = null)
	{
		// Also called by the restart, reset save and exit toggle paths, so it must work from any
		// pause menu tab.
		AudioController.UnpauseAll();
		if(onPlayerActionButton != null)
		{
			onPlayerActionButton.SetActive(true);
		}
		
		levelsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		settingsBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		descriptionBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		restartLvlBtn.GetComponent<UIButton>().defaultColor = sideBtnDefaultColor;
		 

		levelsBtn.GetComponent<UIButton>().isEnabled = false;
		levelsBtn.GetComponent<UIButton>().isEnabled = true;
		settingsBtn.GetComponent<UIButton>().isEnabled = false;
		settingsBtn.GetComponent<UIButton>().isEnabled = true;
		descriptionBtn.GetComponent<UIButton>().isEnabled = false;
		descriptionBtn.GetComponent<UIButton>().isEnabled = true;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = false;
		restartLvlBtn.GetComponent<UIButton>().isEnabled = true;

		// The debug GUI and the screen controls are shown again only when screen controls are enabled.
		if(ToolBox.gameManager.showScreenControls)
		{
			ToolBox.debugGUI.guiToggle = true;
			screenControls.SetActive(true);
		}
		
		// Activating and then deactivating ends with the panel hidden; all four sub-panels are
		// hidden too.
		buttonPanel.SetActive(true);
		buttonPanel.SetActive(false);
		levelInoPanel.SetActive(false);
		settingsInfoPanel.SetActive(false);
		informationPanel.SetActive(false);
		restartLvlPanel.SetActive(false);
		resetSavePanel.SetActive(false);
		
		// Unpausing always shows the star set again, whether or not the screen controls come back.
		guiStarObjectSet.SetActive(true);

		ToolBox.gameManager.isPaused = false;

		// do not save the setting if the volume is zero. cannot tell if it is really
		// zero, or muted.  
		if(AudioController.GetCategoryVolume("Music") == 0f)
		{
			// A zero volume is stored as 0.01 and any other value as it is, so 0 becomes 0.01 and
			// 0.4 stays 0.4; the same applies to the SFX volume below.
			PlayerPrefs.SetFloat("music_volume", 0.01f);
		}
		else
		{
			PlayerPrefs.SetFloat("music_volume", AudioController.GetCategoryVolume("Music"));
		}
		// ditto
		if(AudioController.GetCategoryVolume("SFX") == 0f)
		{
			PlayerPrefs.SetFloat("sfx_volume", 0.01f);
		}
		else
		{
			PlayerPrefs.SetFloat("sfx_volume", AudioController.GetCategoryVolume("SFX"));
		}
		// Brings back the music state saved when the pause menu opened.
		ToolBox.gameManager.RestartSavedStateMusic();

		if(vibrationToggle.value == true)
		{
			// The vibration choice is stored only here, as 1 or 0, when the pause menu is closed.
			PlayerPrefs.SetInt("vibration", 1);
		}
		else 
		{
			PlayerPrefs.SetInt("vibration", 0);
		}
	}

	public void EndTrialGameDisplay()
	{
		// The trial message appears only when the debug GUI marks this as a beta build; otherwise
		// the call does nothing.
		if(ToolBox.debugGUI.betaBuild)
		{
			endTrialMessageText.SetActive(true);
		}

	}
	
	public void EndChapterOneGameDisplay()
	{
		// Both coroutines run at the same time: the bottom message appears after 6 seconds and the
		// title scene loads after 30.
		endGameMessageTextTop.SetActive(true);
		
		StartCoroutine("ShowEndGameMessageBottom");
		StartCoroutine("GameEndGoBackToTitleScreen");
	}

	IEnumerator ShowEndGameMessageBottom()
	{
		yield return new WaitForSeconds(6f);
		endGameMessageTextBottom.SetActive(true);
		// The bottom text is activated first and then told to fade in through its FadeInSprite.
		endGameMessageTextBottom.GetComponent<FadeInSprite>().isFading = true;
	}

	IEnumerator GameEndGoBackToTitleScreen()
	{
		yield return new WaitForSeconds(30f);

		// The ending locked the GUI (Chapter01Level06Exit); the title scene takes input again.
		canPressGUIButtons = true;
		ToolBox.gameManager.LoadLevel("Title Start Scene", false, true);
	}

	#region Joystick Events

	void OnLeftButtonPress(GameObject gameObj, bool isPressed)
	{	
		// Left and right map directly to their flags: set while held and cleared on release.
		if(isPressed)
			SetJoystickState(JoystickGUIState.LEFT_PRESSED);
		else
			ResetJoystickState(JoystickGUIState.LEFT_PRESSED);
	}

	void OnRightButtonPress(GameObject gameObj, bool isPressed)
	{	
		if(isPressed)
			SetJoystickState(JoystickGUIState.RIGHT_PRESSED);
		else
			ResetJoystickState(JoystickGUIState.RIGHT_PRESSED);
	}
		
	public void OnActionButtonPress(GameObject gameObj, bool isPressed)
	{
		// A press sets ACTION_PRESSED only while ACTION_PROCESSED is clear. A release, or a press
		// while ACTION_PROCESSED is still set, clears both flags, so the next press registers
		// again.
		if(isPressed && !IsJoystickStateSet(JoystickGUIState.ACTION_PROCESSED))
		{
			SetJoystickState(JoystickGUIState.ACTION_PRESSED);
		}
		else
		{
			ResetJoystickState(JoystickGUIState.ACTION_PRESSED);
			ResetJoystickState(JoystickGUIState.ACTION_PROCESSED);
		}
	}

	void OnJumpButtonPress(GameObject gameObj, bool isPressed)
	{	
		// A press sets JUMP_PRESSED only if it is not already set. A release, or a second press
		// without a release in between, clears JUMP_PRESSED and JUMP_PROCESSED together.
		if(isPressed && ! IsJoystickStateSet(JoystickGUIState.JUMP_PRESSED))
		{
			SetJoystickState(JoystickGUIState.JUMP_PRESSED);
		}
		else
		{
			ResetJoystickState(JoystickGUIState.JUMP_PRESSED);
			ResetJoystickState(JoystickGUIState.JUMP_PROCESSED);
		}
	}

	#endregion // Joystick Events
	
	#region Joystick State Managment

	public bool IsJoystickStateSet(JoystickGUIState stateFlag ) 
	{ 
		// True only when every bit of the given flag is set. With LEFT_PRESSED and JUMP_PRESSED
		// both set, asking for LEFT_PRESSED returns true while asking for ACTION_PRESSED returns
		// false.
		return (joystickState & stateFlag) == stateFlag;
	}
	
	public void SetJoystickState(JoystickGUIState stateFlag)
	{ 
		// ORs the bits in, leaving every other flag as it was.
		joystickState |= stateFlag ; 
	}

	public void ResetJoystickState(JoystickGUIState stateFlag) 
	{ 
		// Clears only the given bits and keeps the rest.
		joystickState &= ~stateFlag; 
	}

	#endregion // Joystick State Managment

	#region Slider Value Changed Event Handlers
	
	void OnMusicValueChanged()
	{
		Debug.Log(musicSlider.value);
		// The value applies to the music category at once.
		AudioController.SetCategoryVolume("Music", musicSlider.value);
	}
		
	void OnSoundValueChanged()
	{
		// Sound effect volume follows the slider the same way.
		AudioController.SetCategoryVolume("SFX", soundSlider.value);
	}

	#endregion // Slider Value Changed Event Handlers

	#region Exit Game Panel Methods and Event Handlers

	/// <summary>
	/// Shows the game exit panel if hidden. my show the panel 
	/// if unpausing logic is off.
	/// </summary>
	public void ToggleExitGamePanel()
	{
		// When the pause menu is open, the back key closes it instead of showing the exit prompt.
		// While the prompt is open isPaused is true, so a second press reaches the close branch
		// below.
		if(ToolBox.gameManager.isPaused && !exitGamePanel.activeInHierarchy)
		{
			OnUnPauseButtonClick();
			return;
		}
		
		// The same input and level loading guards as OnPauseButtonClick apply to opening and
		// closing the prompt.
		if(!canPressGUIButtons) return;
		
		// ignore any button input if the new level is loading.
		// this can take several second during loading phase
		if(ToolBox.gameManager.isLoadingNewLevel)
		{
			return;
		}

		if(exitGamePanel.activeInHierarchy)
		{
			// Closing resumes play: audio, the action button, the controls and the star set come
			// back and isPaused is cleared.
			exitGamePanel.SetActive(false);
			
			onPlayerActionButton.SetActive(true);
			AudioController.UnpauseAll();
			ToolBox.debugGUI.guiToggle = true;
			
			screenControls.SetActive(true);
			guiStarObjectSet.SetActive(true);
			
			UpdateStarCountLabels();
			UpdateIconsForLevelGrid();

			ToolBox.gameManager.isPaused = false;
		}
		else
		{
			// Opening pauses the game like the pause menu does, but shows only the exit prompt
			// over the level.
			exitGamePanel.SetActive(true);
			if(onPlayerActionButton != null)
			{
				onPlayerActionButton.SetActive(false);
			}

			AudioController.PauseAll();
			ToolBox.debugGUI.guiToggle = false;
			
			screenControls.SetActive(false);
			guiStarObjectSet.SetActive(false);

			UpdateStarCountLabels();
			UpdateIconsForLevelGrid();

			ToolBox.gameManager.isPaused = true;


		}
	}

	/// <summary>
	/// Called when the exit yes button is clicked.  Quits the application.
	/// </summary>
	/// <param name="gameObj">Game object.</param>
	public void OnExitYesButtonClick(GameObject gameObj = null)
	{
		// Quits the application; inside the editor this call has no effect.
		Application.Quit();
	}
	
	/// <summary>
	/// Called when the exit no button is clicked.  Turns off the exit panel.
	/// </summary>
	/// <param name="gameObj">Game object.</param>
	public void OnExitNoButtonClick(GameObject gameObj = null)
	{
		// Resumes play like the back-key close path, but restores the debug GUI and screen
		// controls only when showScreenControls is set.
		AudioController.UnpauseAll();

		if(onPlayerActionButton != null)
		{
			onPlayerActionButton.SetActive(true);
		}
		
		if(ToolBox.gameManager.showScreenControls)
		{
			ToolBox.debugGUI.guiToggle = true;
			screenControls.SetActive(true);
		}
		
		guiStarObjectSet.SetActive(true);
		
		ToolBox.gameManager.isPaused = false;
		
		exitGamePanel.SetActive(false);
		
		// The flag flips on each "no" click and is not changed anywhere else in this class.
		exitPanelToggle = !exitPanelToggle;
		exitNoButton.GetComponent<UIButton>().isEnabled = true;
	}
	#endregion // Exit Game Panel Methods and Event Handlers

	public void OnDestroy()
	{
		// Logs when this persistent object is destroyed, such as on application quit.
		Debug.Log(" >>>>>>>>>>>> GameGUI is being destroyed... ");
	}
}
