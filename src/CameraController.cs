/*
 * Follows the player with a smoothed orthographic camera and eases its zoom toward a size picked
 * from the game manager's zoom state and the GUI's zoom toggle. Each frame while tracking, it
 * works out where the camera must move to centre the player and lifts that target by a small
 * tile-based offset in grounded states. The level's CameraYAdjust setting can shift the target up
 * or down and force a zoom-out. One or both axes can be pinned to values captured on the first
 * tracked frame before the camera moves there with SmoothDamp. With no player or tracking off,
 * only the zoom keeps updating.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
		
	public float dampTime = 0.2f;
	public bool trackingPlayer = true;
	public bool lockXCoord;
	public bool lockYCoord;
	
	private Vector3 velocity;
	private Vector3 point;
	private Vector3 delta;
	private Vector3 destination;
	private Vector3 playerPosition;
	
	private Transform playerTransform;
	private Transform cameraTransform;
	private Camera myCamera;
	
	float zoomInOrthographicSize = 2.2f;
	float zoomOutOrthographicSize = 3.0f;
    float zoomOut2xOrthographicSize = 5.0f;
    float guitButtonZoomVal;
    public float guiButtonScreenZoomOutMax = 1.0f;
    public float zoomAdjustSpeed = 0.5f;
	
	public bool hasLockedCoordinates;
	public float xFixedCameraCoord;
	public float yFixedCameraCoord;
	
	float pixelRatio;
	float yCamAdjust;
	public CameraYAdjust addYCamAdjust;
	
	private RaycastCharacterController2D charController;

		void Awake ()
		{
				DontDestroyOnLoad (gameObject);
		}

		void Start ()
		{
				myCamera = GetComponent<Camera> ();
				cameraTransform = transform;
				// The player references are fetched once in Start, so the player controller must
				// already be in the ToolBox when this runs.
				playerTransform = ToolBox.playerController.transform;
				charController = ToolBox.playerController.raycastController;

		}
	
		void Update ()
		{
	
				if (playerTransform && trackingPlayer) {
						point = GetComponent<Camera> ().WorldToViewportPoint (playerTransform.position);	
						// The player's viewport point is mapped back to world space at the screen
						// centre with the same depth, so delta is the player's distance from the
						// centre, and adding it to the camera position centres the player.
						delta = playerTransform.position - GetComponent<Camera> ().ViewportToWorldPoint (new Vector3 (0.5f, 0.5f, point.z));
						destination = cameraTransform.position + delta;
						// World units per screen pixel: an orthographic size of 3 on a
						// 600-pixel-high view gives 6 / 600 = 0.01, and the offset below is a
						// third of a tile measured in those units.
						pixelRatio = GetComponent<Camera> ().orthographicSize * 2 / GetComponent<Camera> ().pixelHeight;
						yCamAdjust = pixelRatio * ToolBox.gameManager.tileSize / 3;

			
						// Either adjustment shifts the target by two world units and forces the
						// zoomed-out state, clicking the GUI zoom button to leave zoomed-in mode.
						if (addYCamAdjust == CameraYAdjust.ADJUST_UP) {
								yCamAdjust += 2;
				
								ToolBox.gameManager.cameraZoomState = CameraZoomState.ZOOM_OUT;
				
								if (ToolBox.gameGUI.cameraZoomedIn) {
										ToolBox.gameGUI.OnZoomButtonClick (null);
								}
				
				
						} else if (addYCamAdjust == CameraYAdjust.ADJUST_DOWN) {
								yCamAdjust -= 2;
				
								ToolBox.gameManager.cameraZoomState = CameraZoomState.ZOOM_OUT;
				
								if (ToolBox.gameGUI.cameraZoomedIn) {
										ToolBox.gameGUI.OnZoomButtonClick (null);
								}
				
						}
			
			
						// In grounded states the target height follows the player plus the offset;
						// in other states it keeps the plain centred height from delta.
						if (charController.State == CharacterState.WALKING || charController.State == CharacterState.RUNNING || charController.State == CharacterState.IDLE || charController.State == CharacterState.SLIDING) {
								destination.y = playerTransform.position.y + yCamAdjust;
						} 
						if (charController.State == CharacterState.FALLING) {
								// The faster smoothing time is used only while falling with
								// vertical velocity at or above half the terminal velocity; every
								// other case uses 0.3.
								if (charController.Velocity.y >= charController.movement.terminalVelocity * 0.5f) {
										dampTime = 0.1f;
								} else {
										dampTime = 0.3f;	
								}
						
						} else {
								dampTime = 0.3f;
						}
						
						// SET ZOOM STATE
						if (!ToolBox.gameGUI.cameraZoomedIn) {
								if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_IN) {
                                    guitButtonZoomVal = zoomInOrthographicSize + guiButtonScreenZoomOutMax;
                                } else if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_OUT_2X) {
                                    guitButtonZoomVal = zoomOut2xOrthographicSize + guiButtonScreenZoomOutMax;
                                } else {
                                    guitButtonZoomVal = zoomOutOrthographicSize + guiButtonScreenZoomOutMax;
                                }
                                
							
						} else {
								if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_IN) {
										guitButtonZoomVal = zoomInOrthographicSize;
								} else if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_OUT_2X) {
                                    guitButtonZoomVal = zoomOut2xOrthographicSize;
                                } else {
										guitButtonZoomVal = zoomOutOrthographicSize;
								}
						}
			
                        // The lerp factor applies per frame, so at 60 fps with speed 0.5 each
                        // frame closes about 0.8 percent of the remaining gap, easing toward the
                        // target instead of stepping to it.
                        myCamera.orthographicSize  = Mathf.Lerp(myCamera.orthographicSize, guitButtonZoomVal, Time.deltaTime * zoomAdjustSpeed);
			

						// The fixed coordinates come from the first tracked destination only;
						// setting hasLockedCoordinates back to false makes the next frame capture
						// them again.
						if (hasLockedCoordinates == false) {
								if (lockXCoord) {
										xFixedCameraCoord = destination.x;
								}
								if (lockYCoord) {
										yFixedCameraCoord = destination.y;
								}
				
								hasLockedCoordinates = true;
						}
			
						if (lockXCoord) {
								destination.x = xFixedCameraCoord;
						}
						if (lockYCoord) {
								destination.y = yFixedCameraCoord;
						}
			
						// The scene name is compared case-insensitively, and only the title scene
						// gets this extra lift.
						if (Application.loadedLevelName.ToUpper () == "TITLE START SCENE") {
								destination.y += .46f;
						}

						cameraTransform.position = Vector3.SmoothDamp (cameraTransform.position, destination, ref velocity, dampTime);
				} else {

						if (!ToolBox.gameGUI.cameraZoomedIn) {
								if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_IN) {
                                    guitButtonZoomVal = zoomInOrthographicSize + guiButtonScreenZoomOutMax;
                                } else if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_OUT_2X) {
                                    guitButtonZoomVal = zoomOut2xOrthographicSize + guiButtonScreenZoomOutMax;
                                } else {
                                    guitButtonZoomVal = zoomOutOrthographicSize + guiButtonScreenZoomOutMax;
                                }
                                
							
						} else {
								if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_IN) {
										guitButtonZoomVal = zoomInOrthographicSize;
								} else if (ToolBox.gameManager.cameraZoomState == CameraZoomState.ZOOM_OUT_2X) {
                                    guitButtonZoomVal = zoomOut2xOrthographicSize;
                                } else {
										guitButtonZoomVal = zoomOutOrthographicSize;
								}
						}
			
                        myCamera.orthographicSize  = Mathf.Lerp(myCamera.orthographicSize, guitButtonZoomVal, Time.deltaTime * zoomAdjustSpeed);
				
				}
	
		}
	
	public void OnDestroy()
	{
		Debug.Log (" >>>>>>>>>>>> CameraController is being destroyed... ");
	}

}
