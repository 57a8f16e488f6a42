/*
 * Builds the bootstrap scene in code: the manager, GUI, player, camera, loading screen, debug
 * overlay and audio objects, with their fields wired, before any of them wakes. Build relies on
 * Root and Child to make the objects, Sprite to add renderers, and Fill to give each manager blank
 * assets. The GUI is built in four steps, and their order matters. First, layout creates and
 * parents objects. Next, a reflection pass over GameGUI fields gets or creates one object per
 * field. Then extras adds components, and last, hidden switches objects off. Both extras and
 * hidden index objs directly, so every key they name must already have been made by one of the
 * first two steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The "Pre-Game Bootstrap Scene" as its scene file holds it: the managers, the GUI, the player, the camera,
// the loading screen and the debug overlay, with blank placeholder art and sound.
public static class BootstrapScene
{
	// The GUI: one object per GameGUI field, named after the field (save the few the game finds by name),
	// "parent: children" by field name; anything not listed sits right under the GUI root.
	static readonly string[] layout = {
		"topAnchor: gameTitle chapterOneGameTitle pauseButton zoomButton guiStarBtn guiStarObjectSet",
		"guiStarObjectSet: guiStarOne guiStarTwo guiStarThree guiStarSlotOne guiStarSlotTwo guiStarSlotThree",
		"centerAnchor: buttonPanel levelInoPanel settingsInfoPanel informationPanel restartLvlPanel resetSavePanel exitGamePanel storyScrollPanel screenControls onPlayerActionButton endGameMessageTextTop endGameMessageTextBottom endTrialMessageText chapterOneEndImage paddedRoomItems",
		"buttonPanel: unPauseBtn levelsBtn settingsBtn descriptionBtn restartLvlBtn resetSaveBtn googlePlayButton",
		"googlePlayButton: googlePressMeSprite",
		"levelInoPanel: chptr01Lvl01Btn chptr01Lvl02Btn chptr01Lvl03Btn chptr01Lvl04Btn chptr01Lvl05Btn chptr01Lvl06Btn prevLevelGridBtn nextLevelGridBtn xtraGrayLockSpriteObj singleLevelInfoPanel",
		"chptr01Lvl01Btn: lvl01StarCount", "chptr01Lvl02Btn: lvl02StarCount", "chptr01Lvl03Btn: lvl03StarCount lvl3GrayLockSpriteObj",
		"chptr01Lvl04Btn: lvl04StarCount lvl4GrayLockSpriteObj", "chptr01Lvl05Btn: lvl05StarCount lvl5GrayLockSpriteObj", "chptr01Lvl06Btn: lvl06StarCount lvl6GrayLockSpriteObj",
		"singleLevelInfoPanel: goldLockSpriteObj lockStarObj jewelSpriteObj jewelStarObj skillSpriteObj skillStarObj skillInfoBtn skillInfoSprite skillDescription pressMeLabel starRequirementLbl",
		"settingsInfoPanel: musicSlider soundSlider vibrationToggle",
		"informationPanel: scrollBtnTitleStartScreen scrollBtnLvl01 scrollBtnLvl02 scrollBtnLvl03 scrollBtnLvl04 scrollBtnLvl05 scrollBtnLvl06 zoomTextLbl goalsTextLbl doubleJumpTxtLbl",
		"restartLvlPanel: restartLvlValidateBtn", "resetSavePanel: resetSaveValidateBtn", "exitGamePanel: exitYesButton exitNoButton",
		"storyScrollPanel: storyTitleStartScreen storyLvl01 storyLvl02 storyLvl03 storyLvl04 storyLvl05 storyLvl06 scrollHideBtn",
		"screenControls: leftButton rightButton actionButton jumpButton",
	};
	/// <summary>
	/// Only get reads this map, and only when it first creates an object; objs stays keyed by field
	/// name either way.
	/// </summary>
	static readonly Dictionary<string, string> names = new Dictionary<string, string> {
		{ "guiCamera", "GUI Camera" }, { "topAnchor", "Top Anchor" }, { "gameTitle", "Game Title" },
		{ "leftButton", "Left Button" }, { "rightButton", "Right Button" }, { "actionButton", "Action Button" }, { "jumpButton", "Jump Button" },
	};
	// Closed until the game opens them.
	const string hidden = "buttonPanel levelInoPanel settingsInfoPanel informationPanel restartLvlPanel resetSavePanel exitGamePanel storyScrollPanel " +
		"storyTitleStartScreen storyLvl01 storyLvl02 storyLvl03 storyLvl04 storyLvl05 storyLvl06 scrollHideBtn scrollBtnTitleStartScreen scrollBtnLvl01 " +
		"scrollBtnLvl02 scrollBtnLvl03 scrollBtnLvl04 scrollBtnLvl05 scrollBtnLvl06 endGameMessageTextTop endGameMessageTextBottom endTrialMessageText " +
		"chapterOneEndImage paddedRoomItems skillInfoBtn skillInfoSprite skillDescription starRequirementLbl";
	// Components beside the one a field's type asks for ("...Btn"/"...Button" objects are NGUI buttons).
	static readonly Dictionary<string, Type[]> extras = new Dictionary<string, Type[]> {
		{ "guiStarOne guiStarTwo guiStarThree guiStarSlotOne guiStarSlotTwo guiStarSlotThree", new[] { typeof(SpriteRenderer), typeof(FadeOutAndDestroyObj) } },
		{ "endGameMessageTextBottom", new[] { typeof(SpriteRenderer), typeof(FadeInSprite) } },
		{ "chapterOneGameTitle", new[] { typeof(TweenAlpha) } },
		{ "singleLevelInfoPanel", new[] { typeof(UISprite) } },
		{ "musicSlider", new[] { typeof(MusicSlider) } },
		{ "soundSlider", new[] { typeof(SoundSlider) } },
		{ "leftButton rightButton actionButton jumpButton", new[] { typeof(GUIButtonDragManager) } },
	};

	// Builds the scene under inactive roots and wakes it as a scene load does (the loading screen stays
	// inactive). The game's own references are in ToolBox.
	public static void Build()
	{
		// The name is set before anything wakes, so code that reads the level name during Awake
		// sees the bootstrap scene.
		Application.loadedLevelName = "Pre-Game Bootstrap Scene";

		GameObject manager = Root("Game Manager");
		// Fill must run before the loading screen is built further down, since that code reads
		// gm.loadingScreenTitleScene and gm.loadingBarImage.
		GameManager gm = Fill(manager.AddComponent<GameManager>());
		// ToolBox's Awake locates the managers with FindObjectOfType, so every object below must
		// exist before the roots are woken.
		manager.AddComponent<ToolBox>();

		GameObject guiRoot = Root("UI Root");
		GameGUI gui = Fill(guiRoot.AddComponent<GameGUI>());
		Dictionary<string, GameObject> objs = new Dictionary<string, GameObject>();
		// The first request for a key creates it directly under guiRoot, and later requests return
		// the same object. A layout line can therefore move an object that an earlier line created
		// as a parent.
		Func<string, GameObject> get = key =>
		{
			GameObject go;
			if (!objs.TryGetValue(key, out go)) objs[key] = go = Child(guiRoot, names.ContainsKey(key) ? names[key] : key);
			return go;
		};
		foreach (string line in layout)
		{
			string[] parts = line.Split(':');
			// Each line splits at the colon. For example, "restartLvlPanel: restartLvlValidateBtn"
			// gives the parent "restartLvlPanel" and " restartLvlValidateBtn"; RemoveEmptyEntries
			// drops the empty piece left by the leading space.
			foreach (string child in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) get(child).transform.parent = get(parts[0]).transform;
		}
		// The field lastButtnPressed is skipped, so it gets no object and keeps its default value.
		foreach (FieldInfo f in typeof(GameGUI).GetFields().Where(f => f.Name != "lastButtnPressed"))
		{
			// Fields of any other type are left as they are.
			if (f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)) continue;
			GameObject go = get(f.Name);
			// A GameObject field receives the object itself. A component field receives a new
			// component of exactly the field's type, added to that object.
			f.SetValue(gui, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
			// This suffix rule works on the field name, so it also adds to objects whose field
			// already holds another component.
			if (f.Name.EndsWith("Btn") || f.Name.EndsWith("Button")) { go.AddComponent<UISprite>(); go.AddComponent<UIButton>(); }
		}
		// A space-separated key applies the same component types to each object it names. For
		// example, each of the six guiStar objects gets a SpriteRenderer and a
		// FadeOutAndDestroyObj.
		foreach (KeyValuePair<string, Type[]> e in extras)
			foreach (string key in e.Key.Split(' '))
				foreach (Type t in e.Value) objs[key].AddComponent(t);
		// This runs after the component steps, so hidden objects still receive their components
		// and references. They stay off when their root is later activated.
		foreach (string key in hidden.Split(' ')) objs[key].SetActive(false);
		// The manager's gameTitle and the GUI's gameTitle field point to one shared object.
		gm.gameTitle = objs["gameTitle"];
		// The TweenAlpha comes from extras; it is switched off so it does not run on wake.
		objs["chapterOneGameTitle"].GetComponent<TweenAlpha>().enabled = false;
		// MusicSlider's slider field is given the same component that was stored in the GUI's
		// musicSlider field.
		objs["musicSlider"].GetComponent<MusicSlider>().slider = gui.musicSlider;
		objs["soundSlider"].GetComponent<SoundSlider>().slider = gui.soundSlider;

		GameObject player = Root("Player");
		player.tag = "Player";
		player.AddComponent<RaycastCharacterController2D>();
		player.AddComponent<SpriteRenderer>().sortingLayerName = "Player Layer";
		player.AddComponent<Animator>();
		player.AddComponent<BoxCollider2D>();
		PlayerController pc = player.AddComponent<PlayerController>();
		PlayerInteractions pi = player.AddComponent<PlayerInteractions>();
		// This reuses the Animator added above rather than adding a second one.
		player.AddComponent<PlayerAnimator>().animator = player.GetComponent<Animator>();
		pc.raycastController = player.GetComponent<RaycastCharacterController2D>();
		pc.bodyIdleCollider = Child(player, "Body Idle Collider").AddComponent<PolygonCollider2D>();
		// The idle collider starts active and the walking one inactive.
		pc.bodyWalkingCollider = Child(player, "Body Walking Collider", false).AddComponent<PolygonCollider2D>();
		pi.breathBubblesParticleEffect = Child(player, "Breath Bubbles", false);
		pi.breathBubblesParticleEffect.AddComponent<ParticleSystem>();
		pi.playerWhiteFlash = Sprite(Child(player, "White Flash", false));
		pi.starAboveHeadObj = Sprite(Child(player, "Star Above Head", false));
		// The star and its "x2" image are nested so that DisplayStarAbovePlayerHead can toggle the
		// "x2" image separately beneath the star.
		pi.starx2ImageObj = Sprite(Child(pi.starAboveHeadObj, "Star x2", false));

		GameObject cam = Root("Main Camera");
		cam.tag = "MainCamera";
		// The camera sits at z = -10, in front of sprites at z = 0. An orthographicSize of 3 shows
		// 6 world units of height.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 3f;
		cam.AddComponent<CameraController>();

		// The loading screen starts hidden; the title screen's loading image is set in the scene.
		GameObject loading = new GameObject("Scene Loading Bar");
		// This object is not made with Root and is left out of the roots array. ToolBox finds it
		// with Resources.FindObjectsOfTypeAll, which also includes inactive objects.
		loading.SetActive(false);
		SceneLoadingBar bar = loading.AddComponent<SceneLoadingBar>();
		// The chained assignment gives the GUITexture and the bar's background the same blank
		// texture that Fill made.
		loading.AddComponent<GUITexture>().texture = bar.backgroundImage = gm.loadingScreenTitleScene;
		bar.loadingBarImage = gm.loadingBarImage;

		GameObject debug = Root("Debug GUI");
		debug.AddComponent<DebugGUI>().fatalErrorLabel = Child(debug, "Fatal Error Label").AddComponent<UILabel>();

		GameObject audio = Root("Audio Manager");
		Fill(audio.AddComponent<AudioManager>());

		GameObject[] roots = { manager, guiRoot, player, cam, debug, audio };
		Engine.Awaken(roots);
	}

	/// <summary>
	/// Roots start inactive, so no component's Awake runs while the tree is still being assembled.
	/// </summary>
	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// An active child under an inactive root reports activeSelf as true but is not active in the
	/// hierarchy until the root is.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Returns the same object so the call can be used inside an assignment.
	/// </summary>
	static GameObject Sprite(GameObject go)
	{
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	// What the scene sets on a component: blank art and silent clips named after their fields, achievement ids.
	static T Fill<T>(T c)
	{
		// typeof(T) is the static type at the call site, so Fill<GameManager> visits GameManager's
		// public fields.
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			// For example, a field named loadingBarImage gets a 1×1 texture named
			// "loadingBarImage".
			if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(1, 1) { name = f.Name });
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name, 1f));
			// Such a field gets its own name as its value. For example, lvl_1_Skill_Achievement_ID
			// becomes "lvl_1_Skill_Achievement_ID", which DisplayStarAbovePlayerHead then passes
			// to Social.ReportProgress.
			if (f.Name.EndsWith("_Achievement_ID")) f.SetValue(c, f.Name);
		}
		// Returning the component lets Build fill it and keep a typed reference in one step.
		return c;
	}
}
