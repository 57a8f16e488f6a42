using UnityEngine;

public class PickupItemParticleEffect : MonoBehaviour 
{
	public GameObject pickupParicleEffect;
	
	// Update is called once per frame
	void Update () 
	{
		// Only ever turns the effect on; it is not turned off when the item is dropped.
		if(gameObject.GetComponent<PuzzleObject>().holdState == HoldState.PICKED_UP)
		{
			pickupParicleEffect.SetActive(true);
		}
	}
	
}
