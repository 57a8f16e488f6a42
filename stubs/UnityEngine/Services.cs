// Stand-in for the Unity engine: saved preferences, resources, the screen, devices and the sign-in service (plain stand-ins).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	// Kept in a plain file, "key<TAB>value" a line: PLAYERPREFS_FILE names it, else the user's application-data folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		public static string path
		{
			get
			{
				return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity-game", "PlayerPrefs.txt");
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static void Set(string key, string value)
		{
			Values[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			// The whole file is rewritten on every set. Unity instead keeps changes in memory
			// until PlayerPrefs.Save or application quit writes them to disk.
			File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + kv.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { string v; float f; return Values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}

	// Assets are small text files under Resources/ beside the game: "tag: ..." and "component: TypeName" lines.
	public static class Resources
	{
		static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			asset = new GameObject(path.Split('/').Last());
			asset.SetActive(false);
			Engine.objects.Remove(asset);
			foreach (string line in File.ReadAllLines(file))
			{
				string[] kv = line.Split(new[] { ':' }, 2);
				if (kv.Length < 2) continue;
				string value = kv[1].Trim();
				if (kv[0].Trim() == "tag") asset.tag = value;
				if (kv[0].Trim() == "component") asset.AddComponent(FindType(value));
			}
			return loaded[path] = asset;
		}

		static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
		}

		/// <summary>
		/// This does nothing here, unlike Unity, which unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }

		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Engine.AllComponents().OfType<T>().ToArray(); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, writable fields here. In Unity they are read-only and follow the real
		/// display.
		/// </summary>
		public static int width = 1280, height = 720;
		public static bool showCursor = true;
	}

	public static class Handheld
	{
		/// <summary>
		/// This only prints a line, where Unity makes the device vibrate.
		/// </summary>
		public static void Vibrate() { Console.WriteLine("Handheld.Vibrate"); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	// The sign-in and achievements service's plain stand-in: sign-in succeeds, reported progress is recorded.
	public static class Social
	{
		internal class LocalUser : ILocalUser
		{
			/// <summary>
			/// This always reports success at once, with no real sign-in as Unity's platform
			/// services do.
			/// </summary>
			public void Authenticate(Action<bool> callback) { callback(true); }
		}

		public static ILocalUser localUser { get; internal set; } = new LocalUser();
		public static Dictionary<string, double> reportedProgress = new Dictionary<string, double>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			reportedProgress[achievementID] = progress;
			if (callback != null) callback(true);
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements: " + string.Join(", ", reportedProgress.Select(kv => kv.Key + " " + kv.Value + "%")));
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
