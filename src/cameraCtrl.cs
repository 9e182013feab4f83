/*
 * Moves the camera chosen by a CameraToggle across the world from WASD keys or a four-way touch
 * pad, and tints the pad's arrows to show the active direction. initCamCtrl must run before either
 * per-frame operation method, because both use the textures, pad and toggle it looks up by child
 * name. Each frame, input sets currentDirection. Only when that differs from the last handled
 * direction does camOperation pick a travel vector, recolour the arrows and set CanMove. The
 * camera is then translated while CanMove holds, and hiding or showing the pad clears the
 * direction, which stops it.
 */
using System.Timers;
using UnityEngine;

public class CameraCtrl{
    private enum CamTravelDirection {Up, Down, Left, Right, None};
    private CamTravelDirection currentDirection;
    /// <summary>
    /// Holds the last direction camOperation handled, so recolouring and the travel-vector update
    /// happen once per change, not every frame.
    /// </summary>
    private CamTravelDirection chg_currentDirection;
    private GUITexture grp_controlPad;
    private GUITexture btn_camCtrlToggle;
    
    private GUITexture btn_camCtrl_left;
    private GUITexture btn_camCtrl_right;
    private GUITexture btn_camCtrl_up;
    private GUITexture btn_camCtrl_down;
    
    private GUITexture hitTest_up;
    private GUITexture hitTest_down;
    private GUITexture hiteTest_left;
    private GUITexture hitTest_right;
    
    private guiareatest padarea;
    
    private bool ControlPadIsOn;
    private bool CanMove;
    
    private Vector4 fade;
    private Vector4 visible;
    
    private Vector3 travelVector;
	private float moveSpeed;
    private Camera cam;
    private Camera chg_cam;
	private CameraToggle acamToggle;
	
	private bool isMoving;

    public void initCamCtrl(_battleGUIPlacement aplacement ,CameraToggle atoggle)
    {
        btn_camCtrlToggle = aplacement.getCamControlToggle();
        grp_controlPad = aplacement.getCamControlPad();
		acamToggle = atoggle;
        GUITexture[] gt = grp_controlPad.GetComponentsInChildren<GUITexture>();

        foreach (GUITexture t in gt)
        {
            if (t.name == "btn_camCtrl_left") btn_camCtrl_left = t;
            if (t.name == "btn_camCtrl_right") btn_camCtrl_right = t;
            if (t.name == "btn_camCtrl_up") btn_camCtrl_up = t;
            if (t.name == "btn_camCtrl_down") btn_camCtrl_down = t;

            if (t.name == "btn_hitTest_Up" ) hitTest_up = t;
            if (t.name == "btn_hitTest_Down") hitTest_down = t;
            if (t.name == "btn_hitTest_Right") hitTest_right = t;
            if (t.name == "btn_hitTest_Left") hiteTest_left = t;
        }

        fade = new Vector4(0.5f, 0.5f, 0.5f, 0.15f);
        visible = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);

        cam = Camera.main;
        chg_cam = cam;
        currentDirection = CamTravelDirection.None;
        chg_currentDirection = currentDirection;

        padarea = aplacement.getCamPadControlArea();
        // This is in world units per second: at 60 frames per second Time.deltaTime is about
        // 0.0167, so the camera moves about 8.3 units a frame.
        moveSpeed = 500f;

        // The hit-test areas are drawn with alpha 0, so they are invisible while their rectangles
        // still decide which arrow a touch selects.
        hitTest_up.color = new Vector4(0.5f, 0.5f, 0.5f, 0f);
        hitTest_down.color = new Vector4(0.5f, 0.5f, 0.5f, 0f);
        hiteTest_left.color = new Vector4(0.5f, 0.5f, 0.5f, 0f);
        hitTest_right.color = new Vector4(0.5f, 0.5f, 0.5f, 0f);

        ControlPadIsOn = true;
        fadeallPad();
    }

    public void CameraPadControlOperationPC()
    {
        if (btn_camCtrlToggle.HitTest(Input.mousePosition) && Input.GetMouseButtonUp(0))
        {
            if (ControlPadIsOn == true) hideControlPad();
            else if (ControlPadIsOn == false) showControlPad();

        }

		// Re-read every frame so movement follows whichever camera the toggle currently reports.
		cam = acamToggle.getCurrentCamera ();

        // GetKeyDown fires only on the frame of the press, so the most recently pressed of W, A, S
        // and D sets the direction.
        if(Input.GetKeyDown(KeyCode.W))
        {
            currentDirection = CamTravelDirection.Up;
        }

        if (Input.GetKeyDown(KeyCode.S))
        {
            currentDirection = CamTravelDirection.Down;
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            currentDirection = CamTravelDirection.Left;
        }

        if (Input.GetKeyDown(KeyCode.D))
        {
            currentDirection = CamTravelDirection.Right;
        }


        // The direction clears only when no key at all is held; pressing D while W is held and
        // then releasing D keeps moving Right until W is released too.
        if (Input.anyKey == false)
        {
            currentDirection = CamTravelDirection.None;
        }

        if (currentDirection != CamTravelDirection.None)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }

        // A direction held over several frames skips camOperation and keeps the travel vector set
        // when it began.
        if (chg_currentDirection != currentDirection)
        {
            chg_currentDirection = currentDirection;
            camOperation();
        }

        if (CanMove == true)
        {
			cam.transform.Translate((travelVector) * moveSpeed * Time.deltaTime, Space.World);
        }
    }

    public void CameraPadControlOperationAndroid()
    {
        if (Input.touchCount > 0 && btn_camCtrlToggle.HitTest(Input.touches[0].position)
            && Input.touches[0].phase == TouchPhase.Began)
        {
            if (ControlPadIsOn == true) hideControlPad();
            else if (ControlPadIsOn == false) showControlPad();

        }

		cam = acamToggle.getCurrentCamera ();

        // A direction is read only while the first touch is held still and the pad is shown; a
        // moving touch leaves the previous direction as it was.
        if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Stationary && ControlPadIsOn)
        {
			Touch atouch = Input.touches[0];
			
			// The four checks run in order, so a touch inside several hit areas ends on the last
			// match: right over left over down over up.
			if (hitTest_up.HitTest(atouch.position))
			{
				currentDirection = CamTravelDirection.Up;
			}
			
			if (hitTest_down.HitTest(atouch.position))
			{
				currentDirection = CamTravelDirection.Down;
			}
			
			if (hiteTest_left.HitTest(atouch.position))
			{
				currentDirection = CamTravelDirection.Left;
			}
			
			if (hitTest_right.HitTest(atouch.position))
			{
				currentDirection = CamTravelDirection.Right;
			}
		}
		
		else if(Input.touchCount == 0)
		{
			// With no touches the direction resets, and the change check below then runs
			// camOperation, which stops the camera on this same frame.
			currentDirection = CamTravelDirection.None;	
		}


        if (currentDirection != CamTravelDirection.None)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }
		
		if (chg_currentDirection != currentDirection)
        {
            chg_currentDirection = currentDirection;
            camOperation();
        }
		
		if (CanMove == true)
        {
			cam.transform.Translate((travelVector) * moveSpeed * Time.deltaTime, Space.World);
        }
    }

    private void camOperation()
    {
        // The pad's Up moves along world +X, Down along -X, Left along +Z and Right along -Z.
        switch (currentDirection)
        {
            case CamTravelDirection.Up:
                travelVector = Vector3.right;
                upFade();
                break;
            case CamTravelDirection.Down:
                travelVector = Vector3.left;
                downFade();
                break;
            case CamTravelDirection.Left:
                travelVector = Vector3.forward;
                leftFade();
                break;
            case CamTravelDirection.Right:
                travelVector = Vector3.back;
                rightFade();
                break;
            case CamTravelDirection.None:
                fadeallPad();
                break;
        }

        if (currentDirection != CamTravelDirection.None)
        {
            CanMove = true;
        }
        else
        {
            CanMove = false;
        }
    }
    
    /// <summary>
    /// Only currentDirection is cleared here; the operation method's change check then sees it
    /// differ from chg_currentDirection and runs camOperation, which stops the camera.
    /// </summary>
    private void hideControlPad()
    {
        grp_controlPad.gameObject.SetActive(false);
        currentDirection = CamTravelDirection.None;
        ControlPadIsOn = false;
        fadeToggle();
    }
    
    private void showControlPad()
    {
        grp_controlPad.gameObject.SetActive(true);
        currentDirection = CamTravelDirection.None;
        ControlPadIsOn = true;
        showToggle();
        fadeallPad();
    }


    /// <summary>
    /// Besides dimming every arrow, this clears CanMove and both direction fields, leaving the
    /// controller idle with no pending change.
    /// </summary>
    private void fadeallPad()
    {
        btn_camCtrl_up.color          = fade;
        btn_camCtrl_down.color        = fade;
        btn_camCtrl_left.color        = fade;
        btn_camCtrl_right.color       = fade;
        CanMove = false;
        currentDirection = CamTravelDirection.None;
        chg_currentDirection = currentDirection;
    }


    /// <summary>
    /// Each of the four direction methods lights one arrow at the visible alpha and dims the other
    /// three.
    /// </summary>
    private void leftFade()
    {
        btn_camCtrl_up.color = fade;
        btn_camCtrl_down.color = fade;
        btn_camCtrl_left.color = visible;
        btn_camCtrl_right.color = fade;
    }


    private void rightFade()
    {
        btn_camCtrl_up.color = fade;
        btn_camCtrl_down.color = fade;
        btn_camCtrl_left.color = fade;
        btn_camCtrl_right.color = visible;

    }


    private void upFade()
    {
        btn_camCtrl_up.color = visible;
        btn_camCtrl_down.color = fade;
        btn_camCtrl_left.color = fade;
        btn_camCtrl_right.color = fade;

    }


    private void downFade()
    {
        btn_camCtrl_up.color = fade;
        btn_camCtrl_down.color = visible;
        btn_camCtrl_left.color = fade;
        btn_camCtrl_right.color = fade;
    }
    
    private void fadeToggle()
    {
        btn_camCtrlToggle.color = fade;
    }
    
    private void showToggle()
    {
        btn_camCtrlToggle.color = visible;
    }
    
    public bool isPadOn() { return ControlPadIsOn; }
    
    public bool isCameraMoving() { return isMoving; }
}
