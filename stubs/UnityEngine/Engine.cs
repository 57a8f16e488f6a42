// Stand-in for the Unity engine: the frame loop, coroutines, scene loading, time, input and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// Drives the engine stand-in: the host and the tests call Reset, Step and Run.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingLoad;
		public static bool quitRequested;
		// Called after a level is loaded with its name, so the host or a test can build its content.
		public static Action<string> levelLoaded;

		internal static IEnumerable<Component> AllComponents()
		{
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components).Where(c => !c.destroyed).ToList();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			pendingLevel = null;
			pendingLoad = null;
			quitRequested = false;
			levelLoaded = null;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
			Application.loadedLevelName = "";
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Social.reportedProgress.Clear();
			Social.localUser = new Social.LocalUser();
		}

		// Wakes a scene built under inactive roots: all of them become active first, then each gets Awake and OnEnable, as a scene load does.
		public static void Awaken(params GameObject[] roots)
		{
			foreach (GameObject go in roots) go.SetActiveQuietly();
			foreach (GameObject go in roots) go.WakeUp();
		}

		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - dt * 0.5f; t += dt) Step(dt);
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static void Each(List<MonoBehaviour> live, string message)
		{
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) mb.Message(message);
		}

		// One frame: Start for new behaviours, then FixedUpdate, Update, the coroutines, LateUpdate and OnGUI.
		public static void Step(float dt = 0.02f)
		{
			Time.Advance(dt);
			List<MonoBehaviour> live = AllComponents().OfType<MonoBehaviour>().Where(mb => mb.awoken).ToList();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Runs(mb)) { mb.started = true; mb.Message("Start"); }
			// FixedUpdate runs exactly once per frame with that frame's dt, unlike Unity, which
			// calls it on its own fixed timestep, zero or several times a frame.
			Each(live, "FixedUpdate");
			Each(live, "Update");
			foreach (MonoBehaviour mb in live)
				foreach (Coroutine c in mb.routines.ToList())
					if (Runs(mb) && c.Ready()) c.Step();
			Each(live, "LateUpdate");
			Each(live, "OnGUI");
			Input.EndFrame();

			foreach (KeyValuePair<Object, float> d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null) LoadNow();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour mb && mb.awoken && c.gameObject.activeInHierarchy) { mb.StopAllCoroutines(); if (mb.enabled) mb.Message("OnDisable"); mb.Message("OnDestroy"); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			bool active = go.activeInHierarchy;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				mb.StopAllCoroutines();
				if (active && mb.awoken && mb.enabled) mb.Message("OnDisable");
				if (mb.awoken) mb.Message("OnDestroy");
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		// Loads a level: every object not kept by DontDestroyOnLoad goes, then the survivors hear of it.
		static void LoadNow()
		{
			string level = pendingLevel;
			AsyncOperation op = pendingLoad;
			pendingLevel = null;
			pendingLoad = null;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(go);
			Application.loadedLevelName = level;
			Debug.Log("Loaded level: " + level);
			if (levelLoaded != null) levelLoaded(level);
			// Every object gets level 0 whatever was loaded, unlike Unity, which passes the loaded
			// level's index.
			foreach (GameObject go in objects.ToList()) go.SendMessage("OnLevelWasLoaded", 0);
			if (op != null) op.isDone = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal string methodName;
		internal MonoBehaviour owner;
		internal bool done;
		object waitingOn;
		float resumeAt;
		int stepFrame;

		internal bool Ready()
		{
			if (done || stepFrame == Time.frameCount) return false;
			if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
			if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
			if (waitingOn is AsyncOperation) return ((AsyncOperation)waitingOn).isDone;
			return true;
		}

		internal void Step()
		{
			stepFrame = Time.frameCount;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { Stop(); return; }
			waitingOn = routine.Current;
			if (waitingOn is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitingOn).seconds;
		}

		internal void Stop() { done = true; owner.routines.Remove(this); }
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { deltaTime = unscaledDeltaTime = time = 0; timeScale = 1f; frameCount = 0; }
	}

	public enum KeyCode
	{
		Escape, Space,
		A, D, Q, S, W, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		// Presses or releases a key between frames (the host's keyboard).
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed) held.Remove(key);
		}

		// Unity's key names: "a", "d", "q", "s", "w", "z", "up", "down", "left", "right", "space", "escape".
		public static KeyCode KeyFromName(string name)
		{
			name = name.ToLower();
			if (name == "up" || name == "down" || name == "left" || name == "right") name += "arrow";
			KeyCode key;
			if (Enum.TryParse(name, true, out key)) return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }

		internal static void EndFrame() { down.Clear(); }
		internal static void Reset() { held.Clear(); EndFrame(); }
	}

	public enum RuntimePlatform { OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android, LinuxPlayer, WP8Player }

	public static class Application
	{
		public static string loadedLevelName { get; set; } = "";
		/// <summary>
		/// Always LinuxPlayer, whatever the host runs on, unlike Unity, which reports the platform
		/// it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// The level loads at the end of this frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLevel = name;
			return Engine.pendingLoad = new AsyncOperation();
		}

		/// <summary>
		/// Only prints the address, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// Only prints and raises Engine.quitRequested for the host to act on, unlike Unity, where
		/// Quit shuts the player down.
		/// </summary>
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.quitRequested = true; }
	}

	public static class Debug
	{
		public static bool quiet;
		public static void Log(object message) { if (!quiet) Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}
}
