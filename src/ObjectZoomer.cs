/*
 * Eases the object's scale toward maxScale or minScale while isZooming is set. The starting scale
 * is kept so that ResetInitialScale can restore it.
 */
using UnityEngine;

public class ObjectZoomer : MonoBehaviour
{
	private Vector2 targetScale;
	private Vector2 originalScale;
	public float minScale = 0.2f;
	public float maxScale = 1f;
	
	public bool isZooming;
	
	public ZoomState zoomDirection;
	
	public float zoomSpeed = 1f;
	
	// Use this for initialization
	void Start () 
	{
		originalScale = transform.localScale;
	}
	
	public void ResetInitialScale()
	{
		transform.localScale = originalScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isZooming)
		{
			if(zoomDirection == ZoomState.ZOOM_IN)
			{
				targetScale.Set(maxScale, maxScale);
			}
			
			if(zoomDirection == ZoomState.ZOOM_OUT)
			{
				targetScale.Set(minScale, minScale);
			}
			
			// Each frame covers deltaTime * zoomSpeed of the remaining gap, about 1.7% at 60 fps
			// with speed 1, so the scale nears the target without exactly reaching it.
			transform.localScale = Vector2.Lerp(transform.localScale, targetScale, Time.deltaTime * zoomSpeed);
			
			
		}
			
	}
}
