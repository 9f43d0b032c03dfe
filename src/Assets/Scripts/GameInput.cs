/*
 * Turns mouse or single-touch input into GUI presses, hangar selection, camera drags, waypoint
 * taps and moon-cannon shots, and turns the mouse wheel or a two-finger pinch into camera zoom.
 * Update uses touch on Android and the mouse everywhere else. A press first tests the GUI camera's
 * colliders and only reaches the game world when nothing there is hit. A press on empty world
 * space starts a drag that records the pointer, the camera position and the finger, and a quick,
 * short release of that drag counts as a tap. The selected hangar ID decides what a tap does, and
 * the static current field exposes the instance set in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameInput : MonoBehaviour {
	[Header("Cameras")]
	public Camera guiCamera;
	public Camera gameCamera;
	public LayerMask inputMask;
	public static GameInput current;

	private Hangar selectedHangar;
	/// <summary>
	/// -1 means nothing is selected. -10 sends the next tap to the moon cannon. Any other value
	/// targets selectedHangar's waypoint.
	/// </summary>
	private int selectedHangarID = -1;
	private bool isMoving;
	private Vector3 hit_position;
	private Vector3 camera_position;
	private Vector3 current_position;
	/// <summary>
	/// Holds -1 when no drag is running. MoveCamera compares it with the finger that moved, so a
	/// different finger ends the drag.
	/// </summary>
	private int fingerID = -1;
	private Vector2 touchDown;
	/// <summary>
	/// Holds Time.timeSinceLevelLoad at the press. GamePressUp measures the tap duration from it.
	/// </summary>
	private float tapTimer;

	private GameObject currentSelectedGui;

	[Header("Zoom Settings")]
	public float zoomSpeed = 0.3f;
	public float minZoom = 5;
	public float maxZoom = 10;

	[Header("Tap Settings")]
	[Tooltip("The time for a legal tap")]
	public float tapTime = 0.7f;
	[Tooltip("The max offset a tap can have")]
	public float tapOffset = 8f;
	
	void Awake () {
		current = this;
	}

	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			UpdateTouch ();
		} else {
			UpdateMouse ();
		}
	}

	private void UpdateMouse () {
		MousePress();
		ScrollZoom();
	}

	private void UpdateTouch () {
		if (Input.touchCount == 1) {		
			TouchPress ();
		}
		if (Input.touchCount == 2) {
			PinchZoom ();
		}
	}
	
	private void MousePress () {
		// While the pointer is over EventSystem UI, this frame's mouse input is left to that
		// system and nothing below runs.
		if (EventSystem.current.IsPointerOverGameObject()) {
			return;
		}

		// Only the left button is read. The down, held and up branches exclude each other, so a
		// frame handles at most one of them.
		if (Input.GetMouseButtonDown (0)) {
			if (!GuiPressDown(Input.mousePosition)) {
				GamePressDown(Input.mousePosition, 0);
			}
   
		}	else if (Input.GetMouseButton(0) ) {
			if (isMoving) {
				MoveCamera(Input.mousePosition, 0);
			}
		} else if (Input.GetMouseButtonUp(0)) {
			if (!GuiPressUp(Input.mousePosition)) {
				GamePressUp(Input.mousePosition);
			}
		}
	}
	
	private void TouchPress () {
		if (EventSystem.current.IsPointerOverGameObject(0)) {
			return;
		}
	
		// Only the first touch is read. Its fingerId is passed along so a drag can be tied to one
		// finger.
		if (Input.GetTouch(0).phase == TouchPhase.Began) {
			if (!GuiPressDown(Input.GetTouch(0).position)) {
				GamePressDown(Input.GetTouch(0).position, Input.GetTouch(0).fingerId);
			}
		} else if (Input.GetTouch(0).phase == TouchPhase.Moved) {
			if (isMoving) {
				MoveCamera(Input.GetTouch(0).position, Input.GetTouch(0).fingerId);
			}
		} else if (Input.GetTouch(0).phase == TouchPhase.Ended) {

			if (!GuiPressUp(Input.GetTouch(0).position)) {
				GamePressUp(Input.GetTouch(0).position);
			}
		}
	}

	private void MoveCamera(Vector3 pos, int fingerId) {
		if (fingerID == fingerId) {
			current_position = pos;
			// Both screen points get the same depth, so the world-space difference reflects only
			// how far the pointer travelled.
			current_position.z = hit_position.z = camera_position.y;
			
			// The offset is measured from the press point and applied to the camera position
			// stored at the press. The camera therefore follows the finger without accumulating
			// drift. For example, dragging 3 world units right places the camera 3 units left of
			// where it started.
			Vector3 delta_position = gameCamera.ScreenToWorldPoint(current_position) - gameCamera.ScreenToWorldPoint(hit_position);
			delta_position *= -1;
			Vector3 position = camera_position + delta_position;
			gameCamera.transform.position = position;
		} else {
			isMoving = false;
			fingerID = -1;
		}
	}

	/// <summary>
	/// Pressed on the screen
	/// </summary>
	/// <returns><c>true</c>, if the game site isn't clicked, upon collision with a UI object <c>false</c> otherwise.</returns>
	private bool GuiPressDown(Vector2 pos) {
		Vector3 worldPosition = guiCamera.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2 (worldPosition.x, worldPosition.y);
		Collider2D rayHit = Physics2D.OverlapPoint(touchPos, inputMask);
		// The hit object is remembered so that GuiPressUp sends OnTouchUp only if the release
		// lands on the same object.
		if (rayHit) {
			currentSelectedGui = rayHit.gameObject;
			currentSelectedGui.SendMessage ("OnTouchDown",SendMessageOptions.DontRequireReceiver);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Pressed the screen
	/// </summary>
	/// <returns><c>true</c>, if the game site isn't clicked,upon collision with a UI object <c>false</c> otherwise.</returns>
	private bool GuiPressUp(Vector2 pos) {
		Vector3 worldPosition = guiCamera.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2 (worldPosition.x, worldPosition.y);
		Collider2D rayHit = Physics2D.OverlapPoint(touchPos, inputMask);
		
		if (rayHit) {
			// Any GUI hit on release consumes the release, even when it lands on a different
			// object than the press did. In that case OnTouchUp is simply not sent.
			if (currentSelectedGui != null) {
				if (rayHit.gameObject == currentSelectedGui) {
					rayHit.gameObject.SendMessage ("OnTouchUp", SendMessageOptions.DontRequireReceiver);
				}
			}
			currentSelectedGui = null;
			return true;
		}
		
		currentSelectedGui = null;
		return false;
	}

	private void GamePressDown(Vector2 pos, int fingerId) {
		// While paused, world presses are ignored, so no drag or tap can start.
		if (GameManager.current.isPaused) {
			return;
		}
		
		Vector3 worldPosition = gameCamera.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2 (worldPosition.x, worldPosition.y);

		// With the cannon armed, every world press starts a drag and records the tap start, even
		// over colliders, so a short tap anywhere fires.
		if (selectedHangarID != -10) {		//niet boom select
			Collider2D rayHit = Physics2D.OverlapPoint (touchPos, inputMask);
			if (rayHit) {
				// Pressing a Hangar-tagged object moves the selection to it and deselects the
				// previous hangar. Other colliders receive OnTouchDown instead.
				if (rayHit.gameObject.CompareTag ("Hangar")) {
					if (selectedHangar != null) {
						selectedHangar.Deselect ();
					}
					selectedHangar = rayHit.gameObject.GetComponent<Hangar> ();
					selectedHangarID = selectedHangar.hangerID;
					selectedHangar.Select ();
				} else {
					rayHit.gameObject.SendMessage ("OnTouchDown", SendMessageOptions.DontRequireReceiver);
				}
			} else {
				isMoving = true;
				fingerID = fingerId;
				hit_position = pos;
				camera_position = gameCamera.transform.position;

				// The tap start is recorded only when something is selected, because only then can
				// a tap act.
				if (selectedHangarID != -1) {
					tapTimer = Time.timeSinceLevelLoad;
					touchDown = pos;
				}
			}
		} else {
			isMoving = true;
			fingerID = fingerId;
			hit_position = pos;
			camera_position = gameCamera.transform.position;
			tapTimer = Time.timeSinceLevelLoad;
			touchDown = pos;
		}
	}

	private void GamePressUp(Vector2 pos) {
		if (GameManager.current.isPaused) {
			return;
		}
		
		// Only a release that ends a drag started here is considered. A release after pressing a
		// collider does nothing.
		if (isMoving) {
			Vector3 worldPosition = gameCamera.ScreenToWorldPoint(pos);
			
			isMoving = false;
			fingerID = -1;

			if (selectedHangarID != -1) {
				// Positions are in screen pixels. With the defaults of 0.7 s and 8 px, a release
				// after 0.5 s and 5 px away is a tap. A release after 1 s is only a drag.
				if (Time.timeSinceLevelLoad - tapTimer < tapTime && Vector2.Distance(touchDown, pos) < tapOffset ) {
					if (selectedHangarID == -10) {
						MoonCannon.current.FireCannon(worldPosition);
						// Firing clears the selection. A hangar selection stays, so later taps
						// keep moving its waypoint.
						selectedHangarID = -1;
					} else {
						selectedHangar.CreateWayPoint(worldPosition);
					}
				}	
			}
		}
	}

	//SCROLLZOOM
	private void ScrollZoom () {
		// Scrolling up shrinks the orthographic size and zooms in. A scroll value of 0.1 with
		// zoomSpeed 0.3 changes the size by 2.4.
		gameCamera.orthographicSize -= Input.GetAxis("Mouse ScrollWheel") * (zoomSpeed * 80);
		gameCamera.orthographicSize = Mathf.Clamp (gameCamera.orthographicSize, minZoom, maxZoom);
	}

	//PINCHZOOM
	private void PinchZoom () {
		// A second finger cancels any camera drag so the pinch does not also pan the view.
		if (isMoving) {
			isMoving = false;
		}
		Touch firstTouch = Input.GetTouch(0);
		Touch secondTouch = Input.GetTouch(1);
		
		// Each touch's previous position is rebuilt by subtracting its movement since the last
		// frame.
		Vector2 firstTouchPrevPos = firstTouch.position - firstTouch.deltaPosition;
		Vector2 secondTouchPrevPos = secondTouch.position - secondTouch.deltaPosition;
		
		float prevMagnitude = (firstTouchPrevPos - secondTouchPrevPos).magnitude;
		float currentMagnitude = (firstTouch.position - secondTouch.position).magnitude;

		// When the fingers spread from 100 to 120 px, the difference is -20, so the size drops by
		// 6 at zoomSpeed 0.3 and the camera zooms in. The clamp below keeps the size between
		// minZoom and maxZoom.
		float difference = prevMagnitude - currentMagnitude;
		
		gameCamera.orthographicSize += difference * zoomSpeed;
		gameCamera.orthographicSize = Mathf.Clamp(gameCamera.orthographicSize, minZoom, maxZoom);
	}

	/// <summary>
	/// Sets the selection by number from outside, such as -10 for the cannon. The Hangar reference
	/// is cleared, so only pressing a hangar in the world sets it again.
	/// </summary>
	public void SetHangar (int nr) {
		if (selectedHangar != null) {
			selectedHangar.Deselect();
		}
		selectedHangarID = nr;
		selectedHangar = null;
	}
}
