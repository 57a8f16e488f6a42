/*
 * Marks the box once it enters any trigger whose name contains "WATER" in any case; the flag is
 * never cleared.
 */
using UnityEngine;

public class StackableBoxInWater : MonoBehaviour
{
		public bool hasBeenUnderWater;

		void OnTriggerEnter2D (Collider2D colliderObj)
		{
				if (colliderObj.name.ToUpper ().Contains ("WATER")) {
						hasBeenUnderWater = true;
				}
		}
}
