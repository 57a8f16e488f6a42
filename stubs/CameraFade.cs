// Stand-in for the CameraFade script: times a screen fade in game time and calls back when it ends; drawing the overlay is left out.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
	static CameraFade instance;
	float remaining;
	Action onFinish;

	// One fade at a time: a new fade replaces the running one and its callback.
	public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action OnFadeFinish)
	{
		if (instance == null) { instance = new GameObject("CameraFade").AddComponent<CameraFade>(); DontDestroyOnLoad(instance); }
		instance.remaining = fadeDelay + fadeDuration;
		instance.onFinish = OnFadeFinish;
	}

	void Update()
	{
		if (onFinish == null || (remaining -= Time.deltaTime) > 1e-4f) return;
		Action done = onFinish;
		onFinish = null;
		done();
	}
}
