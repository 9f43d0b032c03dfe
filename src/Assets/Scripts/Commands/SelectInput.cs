/*
 * Turns mouse or touch input into map actions: dragging pans gameCamera, scrolling or pinching
 * zooms it, and GUI colliders seen through guiCamera get first claim on each press. A press that
 * hits no GUI collider either selects a Hangar, sends OnTouchDown to another collider, or starts a
 * drag. A short drag that barely moves counts as a tap, which places a waypoint for the selected
 * hangar, or, in the mode SetHangar(-10) sets, fires MoonCannon at that point once. The static
 * current field holds the most recently awakened instance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectInput : MonoBehaviour {

    public static SelectInput current;

	[HeaderAttribute("Cameras")]
    public Camera guiCamera;
    public Camera gameCamera;
    public LayerMask inputMask;
    public GameObject preventTouch;

    [HeaderAttribute("Zoom Settings")]
    public float zoomSpeed = 0.3f;
    public float minZoom = 5f;
    public float maxZoom = 10f;

    [HeaderAttribute("Tap Settings")]
    public float tapTime = 0.7f;
    public float tapOffset = 8f;

    private Hangar selectedHangar;
    /// <summary>
    /// -1 means no hangar is selected, and -10 is the cannon-aiming mode; any other value comes
    /// from a Hangar's hangerID or from SetHangar.
    /// </summary>
    private int selectedHangarID = -1;

    private bool isMoving;
    private Vector3 hit_position;
    private Vector3 camera_position;
    private Vector3 current_position;
    private Vector2 touchDown;
    private float tapTimer;
    private GameObject currentSelectedGui;

    /// <summary>
    /// This is the finger that started the current drag. Mouse input passes 0 both on press and on
    /// move, so the check in MoveCamera always matches for the mouse.
    /// </summary>
    private int fingerID = -1;

    void Awake()
    {
        current = this;        
    }

	void Update () 
    {
        // Android reads touches and every other platform reads the mouse, so a touchscreen on
        // another platform goes through the mouse path.
        if (Application.platform == RuntimePlatform.Android)
        {
            UpdateTouch();
        }
        else
        {
            UpdateMouse();
        }
	}

    void UpdateMouse()
    {
        MousePress();
        ScrollZoom();
    }

    void UpdateTouch()
    {
        // One finger taps and drags, and two fingers pinch; three or more do nothing.
        if (Input.touchCount == 1)
        {
            TouchPress();
        }

        if (Input.touchCount == 2)
        {
            PinchZoom();
        }
    }

    void MousePress()
    {
        // Presses over event-system UI are ignored completely, so they neither select anything nor
        // pan the camera.
        if (!EventSystem.current.IsPointerOverGameObject(-1))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (!GuiPressDown(Input.mousePosition))
                {
                    GamePressDown(Input.mousePosition,0);
                }
            }
            else if (Input.GetMouseButton(0))
            {
                //Move camera
                if(isMoving) MoveCamera(Input.mousePosition, 0);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                if (!GuiPressUp(Input.mousePosition))
                {
                    GamePressUp(Input.mousePosition);
                }
            }
        }
    }

    void TouchPress()
    {
        // Unlike the mouse path, touch is also blocked while preventTouch is active.
        if (!EventSystem.current.IsPointerOverGameObject(0) && !preventTouch.activeSelf)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (!GuiPressDown(Input.GetTouch(0).position))
                {
                    GamePressDown(Input.GetTouch(0).position, Input.GetTouch(0).fingerId);
                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                //Move camera
                if (isMoving) MoveCamera(Input.GetTouch(0).position, Input.GetTouch(0).fingerId);
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (!GuiPressUp(Input.GetTouch(0).position))
                {
                    GamePressUp(Input.GetTouch(0).position);
                }
            }
        }
    }

    private void MoveCamera(Vector3 pos, int fingerId)
    {
        // If a different finger moves, the drag is dropped instead of jumping to that finger.
        if (fingerID == fingerId)
        {
            current_position = pos;
            // Both screen points get the same depth, so their world difference is the pure pan.
            current_position.z = hit_position.z = camera_position.y;
            Vector3 delta_position = gameCamera.ScreenToWorldPoint(current_position) - gameCamera.ScreenToWorldPoint(hit_position);
            // Negating makes the world follow the pointer. The offset is applied to the camera
            // position saved at press time, not added up frame by frame, so small errors do not
            // build up.
            delta_position *= -1;
            Vector3 position = camera_position + delta_position;
            gameCamera.transform.position = position;
        }
        else
        {
            isMoving = false;
            fingerID = -1;
        }
    }

    private bool GuiPressDown(Vector2 pos)
    {        
        Vector3 wp = guiCamera.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);        
        Collider2D hit = Physics2D.OverlapPoint(touchPos, inputMask);

        if (hit)
        {
            currentSelectedGui = hit.transform.gameObject;
            currentSelectedGui.SendMessage("OnTouchDown", SendMessageOptions.DontRequireReceiver);
            return true;
        }
        return false;
    }

    private bool GuiPressUp(Vector2 pos)
    {
        Vector3 wp = guiCamera.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        Collider2D hit = Physics2D.OverlapPoint(touchPos, inputMask);

        if (hit)
        {
            if (currentSelectedGui != null)
            {
                // OnTouchUp fires only when the release lands on the object that got OnTouchDown;
                // any release clears currentSelectedGui.
                if (hit.transform.gameObject == currentSelectedGui)
                {
                    hit.transform.gameObject.SendMessage("OnTouchUp", SendMessageOptions.DontRequireReceiver);
                }
            }
            currentSelectedGui = null;            
            return true;
        }
        currentSelectedGui = null;
        return false;
    }

    void GamePressDown(Vector2 pos, int fingerId)
    {
        Vector3 wp = gameCamera.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);

        // In cannon mode, every press starts a drag and a tap timer, whatever lies under it.
        if (selectedHangarID != -10)
        {
            Collider2D hit = Physics2D.OverlapPoint(touchPos, inputMask);

            if (hit)
            {
                if(hit.transform.gameObject.CompareTag("Hangar"))
                {
                    //Hangar
                    if (selectedHangar != null)
                    {
                        selectedHangar.Deselect();
                    }
                    // Selecting a new hangar deselects the old one, so at most one stays selected.
                    selectedHangar = hit.transform.gameObject.GetComponent<Hangar>();
                    selectedHangarID = selectedHangar.hangerID;
                    selectedHangar.Select();
                }
                else
                {
                    // another gameobject
                    hit.transform.gameObject.SendMessage("OnTouchDown", SendMessageOptions.DontRequireReceiver);
                }
            }
            else
            {
                isMoving = true;
                fingerID = fingerId;
                hit_position = pos;
                camera_position = gameCamera.transform.position;
                // Empty space always pans, but a tap is timed only while a hangar is selected.
                if (selectedHangarID != -1)
                {
                    tapTimer = Time.timeSinceLevelLoad;
                    touchDown = pos;
                }
            }
        }
        else
        {
            //Move Camera
            isMoving = true;
            fingerID = fingerId;
            hit_position = pos;
            camera_position = gameCamera.transform.position;
            tapTimer = Time.timeSinceLevelLoad;
            touchDown = pos;
        }
    }

    void GamePressUp(Vector2 pos)
    {
        Vector3 wp = gameCamera.ScreenToWorldPoint(pos);
        if (isMoving)
        {
            isMoving = false;
            fingerID = -1;
            // A tap must end within tapTime seconds and within tapOffset pixels of the press
            // point. With 0.7 and 8, a release after 0.3 s that moved 5 pixels is a tap, while one
            // that moved 12 pixels is only a pan.
            if (selectedHangarID != -1 && Time.timeSinceLevelLoad - tapTimer < tapTime && Vector2.Distance(touchDown, pos) < tapOffset)
            {
                if (selectedHangarID == -10)
                {
                    //Fire Cannon on this pos wp
                    MoonCannon.current.FireCannon(wp);
                    // After one shot the mode returns to no selection, so each shot needs
                    // SetHangar(-10) again.
                    selectedHangarID = -1;
                }
                else
                {
                    selectedHangar.CreateWayPoint(wp);
                }
            }
        }
    }

    void ScrollZoom()
    {
        // A scroll value of 0.1 with zoomSpeed 0.3 reduces orthographic size by 2.4, which zooms
        // in, and the result is kept within minZoom and maxZoom.
        gameCamera.orthographicSize -= Input.GetAxis("Mouse ScrollWheel") * (zoomSpeed * 80);
        gameCamera.orthographicSize = Mathf.Clamp(gameCamera.orthographicSize, minZoom, maxZoom);
    }

    void PinchZoom()
    {
        // A pinch stops any pan, so lifting back to one finger does not move the camera until a
        // new press.
        if (isMoving)
        {
            isMoving = false;
        }

        Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);

        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

        float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
        // Spreading fingers from 200 to 220 pixels gives -20, and with zoomSpeed 0.3 the size
        // shrinks by 6 before clamping.
        float difference = prevMagnitude - currentMagnitude;

        gameCamera.orthographicSize += difference * zoomSpeed;
        gameCamera.orthographicSize = Mathf.Clamp(gameCamera.orthographicSize, minZoom, maxZoom);
    }

    public void SetHangar(int nr)
    {
        if(selectedHangar!=null)
        {
            selectedHangar.Deselect();
        }        
        // The ID is stored without a Hangar object, so the next tap's action depends only on this
        // number.
        selectedHangarID = nr;
        selectedHangar = null;
    }

}
