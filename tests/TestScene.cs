using System;
using System.IO;
using UnityEngine;

// The tests share the engine's static state, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The shared start of the tests: a fresh engine and save file, the bootstrap scene, the game booted by itself.
public static class TestScene
{
	static string prefsFile;

	// Resets the engine with a new save file holding savedPrefs ("key\tvalue" lines), builds the bootstrap
	// scene and runs until the title scene is loaded and its loading has finished.
	public static void Boot(params string[] savedPrefs)
	{
		// The old scene's objects go first: GameManager saves its progress as it is destroyed.
		Engine.Reset();
		if (prefsFile != null) File.Delete(prefsFile);
		prefsFile = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllLines(prefsFile, savedPrefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Restart();
	}

	// The game objects start again on the same save file (the game quit and started anew): the bootstrap
	// scene, with sceneSettings applied as the scene would set them, runs until the title scene is loaded.
	public static void Restart(Action sceneSettings = null)
	{
		Engine.Reset();
		BootstrapScene.Build();
		if (sceneSettings != null) sceneSettings();
		RunUntil(() => Application.loadedLevelName == "Title Start Scene" && !ToolBox.gameManager.isLoadingNewLevel);
	}

	// Loads a level through the game (as a door does when byDoor) and runs until its loading has finished.
	public static void Load(string level, bool byDoor = false)
	{
		ToolBox.gameManager.LoadLevel(level, false, byDoor);
		RunUntil(() => !ToolBox.gameManager.isLoadingNewLevel);
	}

	// Runs frames of 0.02 s until done holds; throws after maxSeconds.
	public static void RunUntil(Func<bool> done, float maxSeconds = 30f)
	{
		for (float t = 0; !done(); t += 0.02f)
		{
			if (t > maxSeconds) throw new TimeoutException("condition not met in " + maxSeconds + " s");
			Engine.Step();
		}
	}

	// A key pressed for one frame (the action key by default), then released for one.
	public static void Tap(KeyCode key = KeyCode.DownArrow)
	{
		Input.SetKey(key, true);
		Engine.Step();
		Input.SetKey(key, false);
		Engine.Step();
	}

	// The name of the music playing, or null.
	public static string Music()
	{
		AudioObject m = AudioController.GetCurrentMusic();
		return m == null ? null : m.audioItem.Name;
	}

	// An NGUI click on an active GUI object found by name, then one frame.
	public static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		go.SendMessage("OnClick");
		Engine.Step();
	}
}
