using UnityEngine;

public static class Utility
{
	// Mirrors a sprite horizontally by negating localScale.x; twice restores it.
	public static void FlipSpriteImageYAxis(Transform t)
	{
		Vector3 scale = t.localScale;
		scale.x *= -1;
		t.localScale = scale;
	}

	// True when a lies left of b.
	public static bool ObjectIsToTheLeft(GameObject a, GameObject b)
	{
		return a.transform.position.x < b.transform.position.x;
	}
}
