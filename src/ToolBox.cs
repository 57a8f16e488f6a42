using UnityEngine;

/// <summary>
/// On the bootstrap scene's manager object: holds static references to the game's managers, fills
/// them once in Awake, survives level loads and on its first Update loads the initial start scene.
/// </summary>
public class ToolBox : MonoBehaviour
{
	public static GameManager gameManager;
	public static GameGUI gameGUI;
	public static PlayerInteractions playerInteractions;
	public static PlayerController playerController;
	public static PlayerAnimator playerAnimator;
	public static CameraController cameraController;
	public static SceneLoadingBar sceneLoadingBar;
	public static DebugGUI debugGUI;

	private bool hasStartedGame = false;

	void Awake()
	{
		gameManager = FindObjectOfType<GameManager>();
		gameGUI = FindObjectOfType<GameGUI>();
		playerInteractions = FindObjectOfType<PlayerInteractions>();
		playerController = FindObjectOfType<PlayerController>();
		playerAnimator = FindObjectOfType<PlayerAnimator>();
		cameraController = FindObjectOfType<CameraController>();
		debugGUI = FindObjectOfType<DebugGUI>();
		// The loading screen may be inactive, so the lookup includes inactive objects.
		sceneLoadingBar = Resources.FindObjectsOfTypeAll<SceneLoadingBar>()[0];
		DontDestroyOnLoad(gameObject);
	}

	// Runs after every Start of the bootstrap scene.
	void Update()
	{
		if (!hasStartedGame)
		{
			hasStartedGame = true;
			gameManager.LoadLevel(gameManager.initialStartScene, true);
		}
	}
}
