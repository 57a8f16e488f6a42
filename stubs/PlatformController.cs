// Stand-in for the 2D raycast character controller asset (character controller, side sensors, states, stun, moving platforms): a plain stand-in; its raycasting against level geometry is a physics engine and is not rebuilt.
using UnityEngine;

public enum CharacterState { IDLE, WALKING, RUNNING, SLIDING, AIRBORNE, FALLING, DOUBLE_JUMPING, STUNNED, SWIMMING }

public enum StunType { STOP_INPUT_ONLY, STOP_INPUT_AND_ALL_MOVEMENT }

// A side sensor; only its ray length is kept (there is no level geometry to cast it against).
public class RaycastCollider2D
{
	public float distance = 1f;
}

// Speeds in units per second; gravity (units/s², negative) pulls Velocity.y down while airborne, never below terminalVelocity.
public class MovementDetails
{
	public float walkSpeed = 3f, jumpVelocity = 8f, gravity = -25f, terminalVelocity = -15f;
}

// Moves the character by Velocity each frame. Ground is the height it left the ground from: it is airborne from the
// frame Velocity.y becomes non-zero until gravity brings it back down to that height (local to its parent, so it rides platforms).
public class RaycastCharacterController2D : MonoBehaviour
{
	// Index 0 is the ground sensor, 1 and 2 face right, 3 and 4 face left.
	public RaycastCollider2D[] sides = { new RaycastCollider2D(), new RaycastCollider2D(), new RaycastCollider2D(), new RaycastCollider2D(), new RaycastCollider2D() };
	public MovementDetails movement = new MovementDetails();
	public StunType stun;
	// Seconds left of the stun Stun() started; writing it changes how long a running stun lasts.
	public float stunTimer;
	// Input the game hands on beside the keys: guiDirection -1 left, 1 right, 0 none (held); guiJump one jump press, used once.
	public int guiDirection;
	public bool guiJump;

	public Vector2 Velocity { get; set; }
	public CharacterState State { get; private set; }
	public int CurrentDirection { get; private set; }
	public bool IsSwimming { get; set; }

	bool stunned, airborne;
	float groundY;

	// Stunned (deaf to input) until stunTimer runs out; Stun(0) ends a stun.
	public void Stun(float stunTime)
	{
		stunTimer = stunTime;
		stunned = stunTime > 0;
		if (stunned) State = CharacterState.STUNNED;
	}

	// No ground is probed, so offset and climbables make no difference.
	public bool IsGrounded(float offset = 0, bool includeClimables = true)
	{
		return !airborne;
	}

	// Holds until the next frame works the state out from the motion again.
	public void ForceSetCharacterState(CharacterState state)
	{
		State = state;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		bool jump = guiJump || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow);
		guiJump = false;
		if (stunned && (stunTimer -= dt) <= 0) stunned = false;
		if (!stunned)
		{
			int dir = System.Math.Sign(guiDirection + (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) ? 1 : 0));
			if (dir != 0) CurrentDirection = dir;
			// In water the game itself swims the character up on a jump.
			Velocity = new Vector2(dir * movement.walkSpeed, jump && !airborne && !IsSwimming ? movement.jumpVelocity : Velocity.y);
		}
		// Stunned, it keeps sideways motion only in the air and only when just its input is stopped (a knock-back).
		else Velocity = new Vector2(stun == StunType.STOP_INPUT_ONLY && (airborne || Velocity.y != 0) ? Velocity.x : 0, Velocity.y);

		if (!airborne && Velocity.y != 0) { airborne = true; groundY = transform.localPosition.y; }
		if (airborne) Velocity = new Vector2(Velocity.x, Mathf.Max(Velocity.y + movement.gravity * dt, movement.terminalVelocity));
		transform.position += (Vector3)(Velocity * dt);
		if (airborne && Velocity.y <= 0 && transform.localPosition.y <= groundY)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, groundY, transform.localPosition.z);
			airborne = false;
			Velocity = new Vector2(Velocity.x, 0);
		}
		State = stunned ? CharacterState.STUNNED : IsSwimming ? CharacterState.SWIMMING : airborne ? (Velocity.y > 0 ? CharacterState.AIRBORNE : CharacterState.FALLING) : Velocity.x != 0 ? CharacterState.WALKING : CharacterState.IDLE;
	}
}

public class Platform2D : MonoBehaviour
{
	// The to-and-fro platforms: speed in units per second, length of the run from where they start.
	public float speed = 1f, distance = 3f;
	float travelled, heading = 1f;

	// The character rides the platform as its child.
	public virtual Transform ParentOnStand(RaycastCharacterController2D character)
	{
		character.transform.parent = transform;
		return transform;
	}

	protected void MoveToAndFro(Vector3 axis)
	{
		float step = Mathf.Clamp(travelled + heading * speed * Time.deltaTime, 0, distance) - travelled;
		travelled += step;
		heading = travelled >= distance ? -1f : travelled <= 0 ? 1f : heading;
		transform.position += axis * step;
	}
}

// Both move only while enabled (Update runs only then).
public class BackAndForthPlatform2D : Platform2D
{
	void Update() { MoveToAndFro(Vector3.right); }
}

public class UpAndDownPlatform2D : Platform2D
{
	void Update() { MoveToAndFro(Vector3.up); }
}
