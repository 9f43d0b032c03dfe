using UnityEngine;

[ExecuteInEditMode ()]
public class ScaleToScreenWidth : MonoBehaviour
{
	public Camera orthoCamera;
	public bool keepInRatio = false;
	
	// Use this for initialization
	void Start ()
	{
		ResizeSpriteToScreen ();
	}
	
	void ResizeSpriteToScreen ()
	{
		//Check if sprite is set
		
		SpriteRenderer renderer = GetComponent <SpriteRenderer>();
		
		if(renderer == null)
		{
			return;
		}
		
		//Scale the width of the sprite to the with of the camera view
		Vector3 scale = transform.localScale;
		scale.x = 1.0f;
		
		float width = renderer.sprite.bounds.size.x;
		
		// Determine how many pixels the object should be to fit
		float worldScreenHeight = 10;
		
		try {
			worldScreenHeight = orthoCamera.orthographicSize * 2.0f;
		} catch {
			Debug.Log ("could not find height, use 10 instead");
		}
		
		float unitsToPixels = worldScreenHeight;
		
		try {
			unitsToPixels = (worldScreenHeight / Screen.height) * Screen.width;
		} catch {
			Debug.Log ("could not find width, use screen height instead");
		}
		//set the width
		scale.x = unitsToPixels / width;
		
		//set the height
		if (keepInRatio) {
			scale.y = scale.x;
		}
		transform.localScale = scale;
	}
}
