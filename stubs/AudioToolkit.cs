// Stand-in for the audio toolkit asset (AudioController, AudioObject, AudioItem): keeps account of what plays; no sound output.
using System.Collections.Generic;
using UnityEngine;

public class AudioItem
{
	public string Name;
}

// One sound: a component on its own GameObject; audioTime runs (in real time, as audio does) while it plays and is not paused.
public class AudioObject : MonoBehaviour
{
	public AudioItem audioItem { get; internal set; }
	public float audioTime { get; internal set; }
	internal bool paused, stopped;

	public bool IsPlaying() { return this != null && !stopped; }
	public void Stop() { Stop(0f); }
	internal void Stop(float fadeOutLength) { if (stopped) return; stopped = true; Destroy(gameObject, fadeOutLength); }
	void Update() { if (!paused && !stopped) audioTime += Time.unscaledDeltaTime; }
}

// The account lives on one kept-on-load object made when first needed, so Engine.Reset clears it with everything else.
public class AudioController : MonoBehaviour
{
	static AudioController instance;
	List<AudioObject> playing = new List<AudioObject>();
	Dictionary<string, float> volumes = new Dictionary<string, float>();
	AudioObject music;

	static AudioController Instance
	{
		get
		{
			if (instance == null) { instance = new GameObject("AudioController").AddComponent<AudioController>(); DontDestroyOnLoad(instance); }
			return instance;
		}
	}

	// Sounds still playing; stopped ones and those destroyed with their parent or by a level load drop out.
	static List<AudioObject> Playing() { Instance.playing.RemoveAll(o => !o.IsPlaying()); return instance.playing; }

	public static AudioObject Play(string audioID, Transform parentObj) { return Play(audioID, parentObj.position, parentObj); }

	// A sound without a parent goes with the next level load; one with a parent lives as long as the parent.
	public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null)
	{
		AudioObject a = new GameObject("AudioObject " + audioID).AddComponent<AudioObject>();
		a.audioItem = new AudioItem { Name = audioID };
		a.transform.position = worldPosition;
		a.transform.parent = parentObj;
		Playing().Add(a);
		return a;
	}

	// Music replaces the current music and, without a parent, is kept across level loads. volume and delay have nothing to act on.
	public static AudioObject PlayMusic(string audioID, Vector3 worldPosition, Transform parentObj = null, float volume = 1f, float delay = 0f, float startTime = 0f)
	{
		StopMusic();
		AudioObject a = Play(audioID, worldPosition, parentObj);
		a.audioTime = startTime;
		if (parentObj == null) DontDestroyOnLoad(a);
		return Instance.music = a;
	}

	public static AudioObject GetCurrentMusic() { AudioObject m = Instance.music; return m != null && m.IsPlaying() ? m : null; }

	public static bool StopMusic() { AudioObject m = GetCurrentMusic(); if (m != null) m.Stop(); return m != null; }

	public static bool Stop(string audioID) { return Stop(audioID, 0f); }

	// Stops every sound of that id at once; the object goes after the fade.
	public static bool Stop(string audioID, float fadeOutLength)
	{
		List<AudioObject> found = Playing().FindAll(o => o.audioItem.Name == audioID);
		foreach (AudioObject o in found) o.Stop(fadeOutLength);
		return found.Count > 0;
	}

	public static bool IsPlaying(string audioID) { return Playing().Exists(o => o.audioItem.Name == audioID); }
	public static void PauseAll() { foreach (AudioObject o in Playing()) o.paused = true; }
	public static void UnpauseAll() { foreach (AudioObject o in Playing()) o.paused = false; }
	public static void SetCategoryVolume(string name, float volume) { Instance.volumes[name] = volume; }
	public static float GetCategoryVolume(string name) { float v; return Instance.volumes.TryGetValue(name, out v) ? v : 1f; }
}
