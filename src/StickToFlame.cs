using UnityEngine;

public class StickToFlame : MonoBehaviour
{
	public PuzzleObject flame;
	private DirectionFacing currentDirection = DirectionFacing.RIGHT;

	// Update is called once per frame - LateUpdate should be used for anything related to camera follow
	void LateUpdate ()
	{
		// Flips only when the flame switches between LEFT and RIGHT, so other directions never
		// flip this.
		if (flame.currentDirectionFacing == DirectionFacing.LEFT && currentDirection == DirectionFacing.RIGHT ||
			flame.currentDirectionFacing == DirectionFacing.RIGHT && currentDirection == DirectionFacing.LEFT)
		{
			Utility.FlipSpriteImageYAxis (transform);
			currentDirection = flame.currentDirectionFacing;
		}

		// Runs in LateUpdate so the flame has already moved this frame.
		transform.position = new Vector3 (flame.transform.position.x, flame.transform.position.y, flame.transform.position.z);
		transform.rotation = flame.transform.rotation;
	}
}
