/*
 * Places the object at a screen anchor (the center, an edge or a corner) of a chosen camera. It
 * converts that pixel point to world space at a fixed depth and adds a world offset. Positioning
 * runs once in Start and also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode ()]
public class AlignToScreen : MonoBehaviour
{
	public Camera alignCamera;
	public aligning position = aligning.Center;
	/// <summary>
	/// The offset is added in world units after the screen-to-world conversion, so it does not
	/// scale with the screen size.
	/// </summary>
	public Vector3 offset = new Vector3 ();
	/// <summary>
	/// Used as the z of the screen point, which ScreenToWorldPoint reads as the world distance in
	/// front of the camera.
	/// </summary>
	public float depth = 5.0f;
	
	private float halfHeight;
	private float halfWidth;
	private float screenHeight;
	private float screenWidth;
	private Vector3 screenPoint;
	private Vector3 worldPoint;
	
	public bool updatePosition = false;
	
	void Start ()
	{
		SetPosition ();
	}
	
	private void SetPosition ()
	{
		// Without a camera the object stays where it is. The warning is only logged in play mode,
		// so edit-mode runs stay quiet.
		if (alignCamera) {
			//Set point from the screen size and based on the orientation
			MakeSceenPoint ();
			
			//Set it off the camera field with camera.ScreenToWorldPoint
			worldPoint = alignCamera.ScreenToWorldPoint (screenPoint);
			
			//Put the transform at that point
			transform.position = (worldPoint + offset);
		} else if (Application.isPlaying) {
			Debug.LogWarning ("Asign a camera to the AlignToScreen script in " + gameObject.name);
		}
	}
	
	public void MakeSceenPoint ()
	{
		screenWidth = alignCamera.pixelWidth;
		screenHeight = alignCamera.pixelHeight;
		
		halfWidth = screenWidth / 2;
		halfHeight = screenHeight / 2; 
		
		// Screen coordinates start at the bottom-left, so Top uses the full pixelHeight and Bottom
		// uses 0. For example, on an 800x600 camera TopRight is (800, 600, depth).
		switch (position) {
		case aligning.Center:
			screenPoint = new Vector3 (halfWidth, halfHeight, depth);
			break;
			
		case aligning.TopLeft:
			screenPoint = new Vector3 (0, screenHeight, depth);
			break;
		case aligning.Top:
			screenPoint = new Vector3 (halfWidth, screenHeight, depth);
			break;
		case aligning.TopRight:
			screenPoint = new Vector3 (screenWidth, screenHeight, depth);
			break;
			
		case aligning.Left:
			screenPoint = new Vector3 (0, halfHeight, depth);
			break;
		case aligning.Right:
			screenPoint = new Vector3 (screenWidth, halfHeight, depth);
			break;
			
		case aligning.BottomLeft:
			screenPoint = new Vector3 (0, 0, depth);
			break;
		case aligning.Bottom:
			screenPoint = new Vector3 (halfWidth, 0, depth);
			break;
		case aligning.BottomRight:
			screenPoint = new Vector3 (screenWidth, 0, depth);
			break;	
		}
	}
	
	/// <summary>
	/// Nine anchor points; Center is the default for a new component.
	/// </summary>
	public enum aligning
	{
		Center,
		TopLeft,
		Top,
		TopRight,
		Left,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}
}
