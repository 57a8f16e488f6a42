/*
 * Drives the player's Animator each frame from the movement state read through ToolBox. It sets
 * one of the swimming, double-jump, jump, run or idle flag sets, checked in that priority order.
 * It flips the sprite when the movement direction changes. lastBlink tracks how long the player
 * has been idle, so a blink state is crossfaded in only after a random delay without movement.
 * currentDirectionFacing and currentAnimationFrame are public and are also written from outside,
 * for example by the warp orb when it turns the player around.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
    public Animator animator;
    public float animationSpeed;
    
    public int currentAnimationFrame = 0;
    /// <summary>
    /// Records which way the sprite faces so that a flip is applied only when the direction
    /// changes. It starts at LEFT, so the first frame with direction 1 flips the sprite once.
    /// </summary>
    public DirectionFacing currentDirectionFacing = DirectionFacing.LEFT;

    /// <summary>
    /// Time of the last movement frame or blink; idle blinking measures from here.
    /// </summary>
    private float lastBlink = 0;
    /// <summary>
    /// Idle seconds required before the next blink. It starts at 2 and is re-rolled between 0.5 and
    /// 4 after each blink.
    /// </summary>
    private float blinkDelay = 2f;

    private void Awake()
    {
        // Keeps the player's animator alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }
    
    private void Start()
    {
        this.animator = this.gameObject.GetComponent<Animator>();
        // Caches the animator's speed as it was at startup.
        animationSpeed = this.animator.speed;
    }
    
    //CALLED ONCE PER FRAME
    private void Update()
    {
        //STUNNED ANIMATION
        if (ToolBox.playerController.raycastController.State == CharacterState.STUNNED || ToolBox.gameManager.isPaused == true)
        {
            // While stunned or paused, these flags are cleared and the rest of Update is skipped,
            // including the zoom key, state handling and sprite flipping.
            animator.SetBool("isBlinking", false);
            animator.SetBool("isJumping", false);
            animator.SetBool("isRunning", false);
            animator.SetBool("isSwimming", false);
            
            return;
            
        }
        
		if (Input.GetKeyDown ("z"))
		{
			ToolBox.gameGUI.cameraZoomedIn = !ToolBox.gameGUI.cameraZoomedIn;
		}
        
        if (ToolBox.playerController.raycastController != null)
        {
            // Swimming wins over every other state, and horizontal input only selects running when
            // the player is not airborne. Each moving branch refreshes lastBlink, so a blink waits
            // for a full idle delay.
            if (ToolBox.playerController.raycastController.IsSwimming == true)
            {
                this.animator.SetBool("isBlinking", false);
                this.animator.SetBool("isJumping", false);
                this.animator.SetBool("isDoubleJumping", false);
                this.animator.SetBool("isRunning", false);
                this.animator.SetBool("isSwimming", true);
                this.lastBlink = Time.time;
            }
            else if (ToolBox.playerController.raycastController.State == CharacterState.DOUBLE_JUMPING)
            {
                this.animator.SetBool("isSwimming", false);
                this.animator.SetBool("isRunning", false);
                this.animator.SetBool("isJumping", false);
                this.animator.SetBool("isDoubleJumping", true);
                this.lastBlink = Time.time;
                ToolBox.playerAnimator.currentAnimationFrame = 0;
            }
            else if (ToolBox.playerController.raycastController.State == CharacterState.AIRBORNE || ToolBox.playerController.raycastController.State == CharacterState.FALLING)
            {
                this.animator.SetBool("isSwimming", false);
                this.animator.SetBool("isRunning", false);
                this.animator.SetBool("isJumping", true);
                this.lastBlink = Time.time;
                ToolBox.playerAnimator.currentAnimationFrame = 0;
            }
            else if (ToolBox.playerController.raycastController.State == CharacterState.WALKING || ToolBox.playerController.raycastController.State == CharacterState.RUNNING || 
                     Input.GetKey("left") || Input.GetKey("right") || ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.LEFT_PRESSED) || ToolBox.gameGUI.IsJoystickStateSet(JoystickGUIState.RIGHT_PRESSED))
            {
                this.animator.SetBool("isJumping", false);
                this.animator.SetBool("isDoubleJumping", false);
                this.animator.SetBool("isSwimming", false);
                this.animator.SetBool("isRunning", true);
                this.lastBlink = Time.time;
                
                // The step sound is requested on every frame this branch runs while the player is
                // grounded, not once per footstep.
                if (ToolBox.playerController.raycastController.IsGrounded(0f, true) == true)
                {
                    AudioController.Play("step_one", ToolBox.playerController.transform.position);
                }
            }
            else if (this.animator.GetBool("isInsane") == false)
            {
                this.animator.SetBool("isRunning", false);
                this.animator.SetBool("isJumping", false);
                this.animator.SetBool("isDoubleJumping", false);
                this.animator.SetBool("isSwimming", false);
                ToolBox.playerAnimator.currentAnimationFrame = 0;
                
                // Example: lastBlink 10.0 and blinkDelay 2 give a blink at time 12.0 or later. A
                // new delay such as 3.1 then puts the next blink at 15.1 if the player stays idle.
                if (Time.time - this.lastBlink >= this.blinkDelay)
                {
                    this.GetComponent<Animator>().CrossFade("Player Blink State", 0.5f);
                    this.lastBlink = Time.time;
                    this.blinkDelay = UnityEngine.Random.Range(0.5f, 4f);
                }
            }
            
            //FLIP THE PLAYER IMAGE
            if (ToolBox.playerController.raycastController.CurrentDirection == -1)
            {
                // The flip runs only on a change of direction, because repeating it every frame
                // would keep reversing the sprite. A direction of 0 leaves the facing untouched.
                if (currentDirectionFacing != DirectionFacing.LEFT)
                {
                    currentDirectionFacing = DirectionFacing.LEFT;
                    Utility.FlipSpriteImageYAxis(this.gameObject.transform); ////FLIP PLAYER IMAGE TO POINT IN THE DIRECTION THAT THE PLAYER IS BEING ATTRACTED TO
                }
            }
            else if (ToolBox.playerController.raycastController.CurrentDirection == 1)
            {
                if (currentDirectionFacing != DirectionFacing.RIGHT)
                {
                    currentDirectionFacing = DirectionFacing.RIGHT;
                    Utility.FlipSpriteImageYAxis(this.gameObject.transform); ////FLIP PLAYER IMAGE TO POINT IN THE DIRECTION THAT THE PLAYER IS BEING ATTRACTED TO
                }
            }
        }
        
    }
    
#region public
    
    public void PlayBendingAnimation()
    {
        // While walking or running, the bend cuts in almost at once (0.01 s); otherwise it blends
        // in over 0.5 s.
        if (ToolBox.playerController.raycastController.State == CharacterState.WALKING || ToolBox.playerController.raycastController.State == CharacterState.RUNNING)
        {
            this.GetComponent<Animator>().CrossFade("Player Bend Fast", 0.01f);
        } else
        {
            this.GetComponent<Animator>().CrossFade("Player Bend", 0.5f);
        }
    }
    
    /// <summary>
    /// Sets the frame counter from outside; Update resets it to 0 in the jump, double-jump and idle
    /// branches.
    /// </summary>
    public void CurrentAnimationFrame(int currentFrame)
    {
        currentAnimationFrame = currentFrame;
    }
    
    public void OnDestroy()
    {
        Debug.Log(" >>>>>>>>>>>> PlayerAnimator is being destroyed... ");
    }
#endregion
}
