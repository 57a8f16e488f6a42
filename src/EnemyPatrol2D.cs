using UnityEngine;

/// <summary>
/// Enemy the player can hurt itself on ("BounceBack Enemy", the rats of level 3); the values are
/// read by PlayerController on contact.
/// </summary>
public class EnemyPatrol2D : MonoBehaviour
{
	public bool canSquash = false;
	public float ySquashVal = 0f;
	public float bounceVelocity = 0f;
	public float stunTime = 0f;
	public bool getsAngry = false;
	public bool hasBeenAngered = false;

	// Once angered it stays angered; level 3's skill goal fails on it.
	public void setAngry()
	{
		hasBeenAngered = true;
	}

	// A squashed enemy is out of play.
	public void SquashEnemy()
	{
		gameObject.SetActive(false);
	}
}
