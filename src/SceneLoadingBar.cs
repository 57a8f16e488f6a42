using UnityEngine;
using System.Collections;

/// <summary>
/// The loading screen (with a GUITexture): loads levelName, stays up startDelay seconds once the
/// level is loaded, then finishes the level change and hides itself.
/// </summary>
public class SceneLoadingBar : MonoBehaviour
{
	public string levelName;
	public Vector2 loadingBarPosition = new Vector2(0.5f, 0.5f);	//normalised screen position
	public Texture2D backgroundImage;
	public Texture2D loadingBarImage;
	public float startDelay = 2f;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void SetLoadingBarImage(Texture2D image)
	{
		loadingBarImage = image;
	}

	public void LoadNextLevel()
	{
		StartCoroutine(LoadAndFinish());
	}

	IEnumerator LoadAndFinish()
	{
		yield return Application.LoadLevelAsync(levelName);
		yield return new WaitForSeconds(startDelay);

		GameManager gameManager = ToolBox.gameManager;
		gameManager.isLoadingNewLevel = false;
		gameManager.ActivateSceneAndGravity();
		gameManager.StartMusicForNewLevel();
		gameManager.StartCoroutine("PauseForNoLevelWarpSpam");
		gameManager.CheckForDisplayTrialMessage();
		CameraFade.StartAlphaFade(Color.black, true, gameManager.levelTransitionTimer, 0f, null);
		gameObject.SetActive(false);
	}
}
