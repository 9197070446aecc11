/*
 * A third-person camera for a cover-shooter character that picks a view each frame from the
 * character's state on the sibling KCDNController. The views are free aim, a look-at chase, the
 * intro run, catapult targeting, rain of arrows, and victory or defeat. Update dispatches to
 * AimCamera, which either runs the touch-driven aim logic in CamAimControl or places the camera
 * for the other views. Afterwards a centre-screen raycast tells the controller whether an enemy is
 * under the crosshair, and LateUpdate adds any rumble once the camera has been placed. The views
 * share _mouseAbsolute (accumulated yaw and pitch in degrees), the tracked touch index and
 * smoothing state, so whenever a view sets the rotation directly it writes the angles back into
 * _mouseAbsolute to keep the next aim frame from jumping.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class KCDNCameraController : MonoBehaviour
{
    /// <summary>
    /// The last camera type passed to AimCamera, exposed so other components can read which view is
    /// active.
    /// </summary>
    public CameraType camCamType;

    #region Normal camera view

    /// <summary>
    /// Base follow distance: the look-at view sits twice this far behind the character and the
    /// intro view three times this far behind the cover it looks at.
    /// </summary>
    private const float distance = 2.3f;
    /// <summary>
    /// Serves both as the default aim distance behind the character and as the height of the aim
    /// centre above the character's pivot.
    /// </summary>
    private const float AimDist = 1.5f;
    private const float ZoomAimDist = 2f;
    private float height;
    private float InputHeight;

    #endregion

    #region Classic 3rd person shooter camera view

    public enum ShootingType
    {
        HUDButtonTap = 0,
        TapAndShoot
    }

    public ShootingType shootingType;

    #endregion

    /// <summary>
    /// True while a quick tap has moved aiming onto the tap-and-shoot camera; CameraTransform then
    /// returns that camera instead of the main one.
    /// </summary>
    [HideInInspector] public bool AimOnTap;
    public Transform tapAndShootCamera;
    private Transform cameraTransform;
    private Transform _target;
    private KCDNController controller;

    /// <summary>
    /// Base aim orientation in Euler degrees, taken from the main camera in Awake; CamAimControl
    /// applies it after the yaw and pitch input.
    /// </summary>
    [HideInInspector] public Vector2 _targetDirection;
    /// <summary>
    /// Accumulated aim angles in degrees: x is yaw, signed in -180..180, and y is pitch, with
    /// positive values meaning the view points up.
    /// </summary>
    Vector2 _mouseAbsolute;
    Vector2 _smoothMouse;
    float _preTouchX;
    float _preTouchY;

    /// <summary>
    /// Aim angles saved when tap aiming starts, restored whenever tap aiming ends and used as the
    /// base for each tap.
    /// </summary>
    Vector2 mouseAbsAimOntap = Vector2.zero;

    /// <summary>
    /// Accumulated catapult marker offset, clamped in CatapultMarkerControl and passed to the
    /// controller as X and Z.
    /// </summary>
    Vector2 _markerPosAbsolute;
    Vector2 _smoothMarkerPos;

    /// <summary>
    /// Seconds since SetUpRotation last ran; the aim position smoothing ramps up only after this
    /// passes 0.5.
    /// </summary>
    private float _tsCamStateChange;
    private KCDNController.CharacterState _prevCharState;
    /// <summary>
    /// Current distance behind the character for non-crouch aiming; SetZoomDist switches it between
    /// AimDist and ZoomAimDist.
    /// </summary>
    private float _aimDistance = AimDist;
    private float _crouchAimDistance = 2.5f;
    private float _splineLookAtRot;
    private bool followArrowROA;
    private bool ROACamActive;
    /// <summary>
    /// Sideways camera offset; it becomes -1.5 times this value (-0.6) when the current cover asks
    /// for the left side.
    /// </summary>
    private float _rightOffset = 0.4f;

    private int _chk = 0;
    private int _chk2 = 0;

    private Vector3 headOffset = Vector3.zero;
    private Vector3 originPosition;
    private Quaternion originRotation;
    private float shake_decay;
    private float shake_intensity;
    private Vector3 centerOffset = Vector3.zero;

    public Camera uiCamera;
    public LayerMask uiElement;

    private bool isEnteringArrowSlowMotion;
    private bool isCameraRotating_TapAndShoot;
    private float xValue;
    private float yValue;

    private bool bDragStarted;

    public float m_TimeToIncrease;
    private float m_Elapsed;
    private bool m_HitThresh;

    private float xCalculated;
    private float yCalculated;
    private bool temp;
    [HideInInspector]public Vector3 targetPosition;
    public Quaternion targetRotation;

    public bool isMouseDownTimeNoted;
    /// <summary>
    /// Touch deltas are multiplied by sensitivity times smoothing, so with the defaults a 10 pixel
    /// swipe becomes 3 degrees before smoothing.
    /// </summary>
    public Vector2 sensitivity = new Vector2(0.1f,0.1f);
    /// <summary>
    /// Each frame the smoothed delta moves 1/smoothing of the way toward the new input, so 3 closes
    /// a third of the gap per frame.
    /// </summary>
    public Vector2 smoothing = new Vector2(3,3);
    /// <summary>
    /// Both values are below 360, so yaw is always clamped to the cover's angle range and pitch to
    /// -20..35.
    /// </summary>
    Vector2 clampInDegrees = new Vector2(90,90);
    /// <summary>
    /// Index of the touch being tracked as a swipe, or -1 when none is tracked.
    /// </summary>
    int _swipeInputNum = -1;
    /// <summary>
    /// Fraction used to lerp the aim camera toward its target position each frame; 0.2 eases it in
    /// and 1 snaps it.
    /// </summary>
    private float _currSmooth =1;

    GameObject arrowToFollow;

    #region Constructor

    /// <summary>
    /// Whichever camera aim rotation and position are applied to: the tap-and-shoot camera during
    /// tap aiming, otherwise the main camera.
    /// </summary>
    public Transform CameraTransform
    {
        get { return (AimOnTap) ? tapAndShootCamera : cameraTransform; }
    }

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so an unset preference means
        // HUDButtonTap.
        shootingType = (ShootingType) PlayerPrefs.GetInt("ShootingType");
        // Replaces any inspector value with the scene object of this name, so that object must
        // exist when Start runs.
        tapAndShootCamera = GameObject.Find("TapAndShootCamera").transform;
    }

    void Awake()
    {
        // cameraTransform is private and unserialized, so in practice it always comes from
        // Camera.main here.
        if (!cameraTransform && Camera.main)
        {
            cameraTransform = Camera.main.transform;
        }
        if (!cameraTransform)
        {
            Debug.Log("Please assign a camera to the ThirdPersonCamera script.");
            enabled = false;
        }


        // Converting the Euler Vector3 to a Vector2 drops the z roll, so only pitch and yaw of the
        // starting camera are kept.
        _targetDirection = cameraTransform.rotation.eulerAngles;
        _target = transform;
        if (_target)
            controller = _target.GetComponent<KCDNController>();

        centerOffset = new Vector3(0, AimDist, 0);
        headOffset = centerOffset;
        // Head offset is the height of the collider's top above the character's pivot, used as the
        // head position in the look-at view.
        headOffset.y = _target.GetComponent<Collider>().bounds.max.y - _target.position.y;
    }

    #endregion

    #region Update camera

    Vector2 diff = Vector2.zero;
    /// <summary>
    /// Time of the current Fire1 press, or -1 when no press is being timed; a release within 0.3 s
    /// of it counts as a tap.
    /// </summary>
    public float timeWhenMouseDown = -1;

    // Update is called once per frame
    void Update()
    {
        // Pause and zero time scale skip both camera placement and the enemy raycast, leaving the
        // camera where it was.
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

        if (Time.timeScale == 0)
        {
            return;
        }

        // Maps the character state to a camera view; in NoState the intro camera is used only when
        // the character has no cover point, and states not listed leave the camera untouched.
        switch (controller.GetState())
        {
            case KCDNController.CharacterState.Aim:
                _chk++;
                if (_chk > 100) _chk = 0;
                AimCamera(CameraType.AimCamera);
                break;
            case KCDNController.CharacterState.Shoot:
                AimCamera(CameraType.AimCamera);
                break;
            case KCDNController.CharacterState.RunLeft:
                AimCamera(CameraType.LookAtCamera);
                break;
            case KCDNController.CharacterState.RunRight:
                AimCamera(CameraType.LookAtCamera);
                break;
            case KCDNController.CharacterState.Crouch:
                AimCamera(CameraType.AimCamera);
                break;
            case KCDNController.CharacterState.GetUp:
                AimCamera(CameraType.AimCamera);
                break;
            case KCDNController.CharacterState.GetHit:
                AimCamera(CameraType.AimCamera);
                break;
            case KCDNController.CharacterState.RapidFire:
                AimCamera(CameraType.AimCamera);
                break;
            case KCDNController.CharacterState.SupportCatapult:
                AimCamera(CameraType.CatapultCam);
                break;
            case KCDNController.CharacterState.SupportRainofArrows:
                AimCamera(CameraType.RainOfArrowsCamera);
                break;
            case KCDNController.CharacterState.Victory:
                AimCamera(CameraType.VictoryCamera);
                break;
            case KCDNController.CharacterState.Defeated:
                AimCamera(CameraType.DefeatedCamera);
                break;
			case KCDNController.CharacterState.IntroRun:
                AimCamera(CameraType.IntroRunCam);
                break;
            case KCDNController.CharacterState.NoState:
                if (controller.GetCurrCoverPt() == null)
                    AimCamera(CameraType.IntroRunCam);
                break;
        }

        // Casts up to 50 units from the main camera through the centre of the screen to find what
        // the crosshair covers.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 50))
        {
            // Only colliders with these exact names count as enemies; an enemy whose root has
            // AIHealth is marked visible, while a named collider without AIHealth leaves the
            // aiming flag unchanged.
            if (hit.transform.gameObject.name == "AI_HeadCollider" || hit.transform.gameObject.name == "AI_BodyCollider")
            {
                if (hit.transform.root.gameObject.GetComponent<AIHealth>() != null)
                {
                    hit.transform.root.gameObject.GetComponent<AIHealth>().m_IsVisible = true;
                    controller.IsAimingAtEnemy = true;
                }

            }
            else
            {
                // When the ray hits nothing the flag is not cleared, so it keeps its value from
                // the last hit.
                controller.IsAimingAtEnemy = false;
            }

        }
        _tsCamStateChange += Time.deltaTime;
    }

    void AimCamera(CameraType camType)
    {
        camCamType = camType;
        // centerPos is the aim centre AimDist above the pivot; headPos uses the collider-top
        // offset from Awake.
        Vector3 centerPos = _target.position + centerOffset;
        Vector3 headPos = _target.position + headOffset;
        float yAngle = controller.GetCrouchCamController().eulerAngles.y;
        float targetHeight = centerPos.y + height;

        // Per-frame lerp fraction for the smoothed views; at 60 fps this is about 0.083, so the
        // camera covers roughly 8% of the remaining gap each frame.
        float step = 5 * Time.deltaTime;
        Quaternion yRotation = Quaternion.Euler(0, yAngle, 0);


        switch (camType)
        {
            case CameraType.AimCamera:
                followArrowROA = false;
                ROACamActive = false;
                CamAimControl();

                break;

            // Leaving the aim view ends tap aiming and restores the saved pre-tap angles, so the
            // next aim frame resumes from them.
            default:
                if (AimOnTap)
                {
                    AimOnTap = false;
                    _mouseAbsolute = mouseAbsAimOntap;
                }
                break;
        }


        if (camType == CameraType.LookAtCamera)
        {
            followArrowROA = false;
            ROACamActive = false;
            // Target is twice the base distance (4.6 units) behind the aim centre along world -Z,
            // approached gradually, with the rotation handled by SetUpRotation.
            Vector3 nextCamPos = centerPos;
            nextCamPos += new Vector3(0, 0, -1) * (distance * 2);
            nextCamPos.y = targetHeight;

            cameraTransform.position = Vector3.Lerp(cameraTransform.position, nextCamPos, step);

            SetUpRotation(centerPos, headPos);

            InputHeight = 0;
        }
        if (camType == CameraType.VictoryCamera)
        {
            followArrowROA = false;
            ROACamActive = false;
            // Snaps to a joint found by name under the controller's victory object; both names
            // must exist in that hierarchy or the lookup yields no transform.
            Vector3 victoryCamPos = controller.GetVictoryCamObj().Find("Death_Camera_Root").Find("Death_Camera_J")
                .position;
            cameraTransform.position = victoryCamPos;
            cameraTransform.rotation = controller.GetVictoryCamObj().Find("Death_Camera_Root").Find("Death_Camera_J").rotation;
            InputHeight = 0;
        }
        if (camType == CameraType.DefeatedCamera)
        {
            followArrowROA = false;
            ROACamActive = false;
            Vector3 defeatedCamPos = controller.GetDefeatedCamObj().Find("Death_Camera_Root").Find("Death_Camera_J")
                .position;
            cameraTransform.position = defeatedCamPos;
            cameraTransform.rotation = controller.GetDefeatedCamObj().Find("Death_Camera_Root").Find("Death_Camera_J").rotation;
            InputHeight = 0;
        }
        if (camType == CameraType.IntroRunCam)
        {
            followArrowROA = false;
            ROACamActive = false;
            
            // Placed 6.9 units (three times the base distance) behind Cover3 along world -Z,
            // without smoothing, and aimed straight at it.
            Vector3 nextCamPos = controller.Cover3.position;
            nextCamPos += new Vector3(0, 0, -1) * (distance * 3);
            nextCamPos.y = targetHeight;

            cameraTransform.position = nextCamPos;
            cameraTransform.LookAt(controller.Cover3);
            InputHeight = 0;
        }
        if (camType == CameraType.CatapultCam)
        {
            followArrowROA = false;
            ROACamActive = false;

            //Look at boulder
            Vector3 target = Vector3.zero;
            // The look target defaults to the world origin and becomes the area marker when one
            // exists.
            if (controller.GetAreaMarker() != null)
            {
                target = controller.GetAreaMarker().position;
            }
            // After the throw the camera sits behind the character like the aim view, using the
            // crouch or aim distance and the cover-side offset, and follows the boulder.
            if (controller.GetBoulderThrown())
            {
                target = controller.GetCatapult().GetComponent<Catapult>().GetBoulder().position;
                targetHeight = centerPos.y + InputHeight;
                Vector3 centerPos2 = centerPos;
                if (controller.GetState() == KCDNController.CharacterState.Crouch)
                    centerPos2 += yRotation * Vector3.back * _crouchAimDistance;
                else
                    centerPos2 += yRotation * Vector3.back * _aimDistance;
                float rightOffsetVal = _rightOffset;
                if (controller.GetCurrCoverPt() && controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._camOffsetSide == CoverTrigger1.CameraOffsetSide.Left)
                    rightOffsetVal = -1.5f * _rightOffset;
                centerPos2 += yRotation * Vector3.right * rightOffsetVal;
                centerPos2.y = targetHeight;
                cameraTransform.position = centerPos2;
                SetXYLookAt(target, true);
            }
            else
            {
                // Before the throw the camera drifts toward a fixed overview point and watches the
                // marker while touches move it.
                Vector3 centerPos2 = new Vector3(0, 12, -18);
                cameraTransform.position = Vector3.Lerp(cameraTransform.position, centerPos2, step);
                SetXYLookAt(target, false);
            }

            CatapultMarkerControl();
        }

        if (camType == CameraType.RainOfArrowsCamera)
        {
            // The first object tagged Weapon is taken as the arrow to follow and may be null.
            GameObject roaArrow = GameObject.FindGameObjectWithTag("Weapon");
            if (ROACamActive == false)
            {
                if (followArrowROA == false)
                {
                    float ypos = 2.5f;
                    float camHeightPos = 0.6f;

                    // Pulls the camera 2.5 units behind and aims 0.6 below centre for one named
                    // crouch animation; other cover animations use 1.5 and 0.3.
                    if (controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._coverAnimation.ToString() !=
                        "RajiniCrouch")
                    {
                        ypos = AimDist;
                        camHeightPos = 0.3f;
                    }

                    Vector3 empt = new Vector3(centerPos.x, centerPos.y, centerPos.z - ypos);
                    cameraTransform.position = Vector3.Lerp(cameraTransform.position,
                        empt,
                        step);

                    Vector3 empt2 = new Vector3(centerPos.x, centerPos.y - camHeightPos, centerPos.z);
                    cameraTransform.LookAt(Vector3.Lerp(cameraTransform.position,
                        empt2,
                        step));

                    // Yaw and roll are forced to zero, so this view always faces world +Z and only
                    // its pitch follows the look-at.
                    cameraTransform.eulerAngles = new Vector3(cameraTransform.eulerAngles.x, 0, 0);

                }
                else
                {
                    // During the delay after the animation the camera turns gradually toward the
                    // arrow; after it, the camera tilts back and settles behind the character.
                    if (controller.ElapsedAfterRainOfArrowsAnimation <= controller.DelayAfterRainOfArrowsAnimation)
                    {
                        if (controller.RainOfArrowsAnimationComplete2)
                            if (roaArrow != null)
                            {
                                cameraTransform.LookAt(Vector3.Lerp(cameraTransform.position,
                                    roaArrow.transform.position, step));
                                cameraTransform.eulerAngles =
                                    new Vector3(cameraTransform.eulerAngles.x, 0, 0);
                            }
                    }
                    else
                    {
                        // eulerAngles.x reads in 0..360, so an upward pitch of -60 reads 300;
                        // adding about 0.83 degrees per frame at 60 fps carries it past 360, where
                        // it wraps to a small value and the else branch takes over.
                        float upperBorder = 8.5f;
                        float rotateUpSpeed = 10.0f;

                        if (cameraTransform.eulerAngles.x > upperBorder)
                        {
                            cameraTransform.eulerAngles +=
                                new Vector3(step * rotateUpSpeed, 0, 0);
                        }
                        else
                        {
                            // SetXYLookAt syncs _mouseAbsolute to looking at world (2, 0, 0), then
                            // the rotation is overridden to a 2 degree downward pitch facing +Z.
                            SetXYLookAt(new Vector3(2, 0, 0), false);
                            cameraTransform.eulerAngles = new Vector3(2, 0, 0);

                            Vector3 empt = new Vector3(centerPos.x, centerPos.y, centerPos.z - 2);
                            cameraTransform.position = Vector3.Lerp(cameraTransform.position,
                                empt,
                                step);
                        }
                    }
                }
            }
        }
    }

    void SetUpRotation(Vector3 centerPos, Vector3 headPos)
    {
        // Turns the camera horizontally toward the aim centre, then adds a pitch correction that
        // keeps the centre near the middle of the view.
        Vector3 cur_cam_pos = cameraTransform.position;
        Vector3 target_vector = centerPos - cur_cam_pos;
        float step = 5 * Time.deltaTime;

        Quaternion target_rot = Quaternion.LookRotation(new Vector3(target_vector.x, 0, target_vector.z));
        Vector3 cam_end_offset = Vector3.forward * distance + Vector3.down * height;

        cameraTransform.rotation = Quaternion.Lerp(cameraTransform.rotation,
            target_rot * Quaternion.LookRotation(cam_end_offset),
            step);


        // The two rays pass through the screen centre and three quarters up; the z of a viewport
        // point is ignored for rays.
        Ray cen = cameraTransform.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 1));
        Ray top = cameraTransform.GetComponent<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.75f, 1));
        Vector3 p1 = cen.GetPoint(distance);
        Vector3 p2 = top.GetPoint(distance);

        // fov is the angle between the rays, and a is degrees per unit of height at the base
        // distance; a is negative because the upper point is higher.
        float fov = Vector3.Angle(cen.direction, top.direction);
        float a = fov / (p1.y - p2.y);
        float b = a * (p1.y - centerPos.y);

        // Example: fov 10 and the upper point 0.5 higher gives a = -20; a centre point 0.8 below
        // the aim centre gives b = 16, so the camera pitches up by the 6 degree excess, while any
        // b under 10 leaves it alone.
        if (b < fov)
            b = 0;
        else
        {
            b = b - fov;
            cameraTransform.rotation = cameraTransform.rotation * Quaternion.Euler(-b, 0, 0);
        }

        // Writes the result back as signed yaw and up-positive pitch: eulerAngles.x of 350 gives
        // 10 and 10 gives -10, so aim control resumes from this rotation.
        if (cameraTransform.rotation.eulerAngles.y <= 180)
        {
            _mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y;
        }
        else
        {
            _mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y - 360;
        }

        if (cameraTransform.rotation.eulerAngles.x <= 180)
        {
            _mouseAbsolute.y = -cameraTransform.rotation.eulerAngles.x;
        }
        else
        {
            _mouseAbsolute.y = 360 - cameraTransform.rotation.eulerAngles.x;
        }
        // Restarts the aim smoothing ramp so a switch back to aiming eases in instead of snapping.
        _currSmooth = .2f;
        _tsCamStateChange = 0;
    }

    /// <summary>
    /// InputHeight is overwritten by OffsetCamHeight on every aim frame and zeroed by several
    /// views, so a value set here lasts only until the next such write.
    /// </summary>
    public float GetInputHeight()
    {
        return InputHeight;
    }

    public void SetInputHeight(float height)
    {
        InputHeight = height;
    }

    #endregion

    #region Classic 3rd person shooter camera view

    /// <summary>
    /// Adopts a touch as the swipe only when none is tracked and records its start, so the first
    /// delta is measured from where the touch was taken over.
    /// </summary>
    void SetSwipeInputNum(int num)
    {
        if (_swipeInputNum == -1)
        {
            _swipeInputNum = num;
            _preTouchX = Input.GetTouch(num).position.x;
            _preTouchY = Input.GetTouch(num).position.y;
        }
    }


    /// <summary>
    /// Scale tap offsets from screen centre into aim degrees; a tap a quarter screen right gives 58
    /// × 0.25 = 14.5 before the further scaling below.
    /// </summary>
    public float tweakingValueX = 58;
    public float tweakingValueY = 32;
    void CamAimControl()
    {
        // Base orientation applied after the yaw and pitch input.
        Quaternion yAngle = Quaternion.Euler(_targetDirection);
        Vector2 inputMouse = Vector2.zero;

        if (shootingType == ShootingType.TapAndShoot)
        {
            if (Input.GetButton("Fire1"))
            {
                // Holding Fire1 for 0.3 s or more during tap aiming counts as a hold, so tap
                // aiming ends and the saved angles come back.
                if (AimOnTap && timeWhenMouseDown > 0)
                    if (Time.time - timeWhenMouseDown >= 0.3f)
                    {
                        AimOnTap = false;
                        _mouseAbsolute = mouseAbsAimOntap;
                    }
                // Only the first frame of a press starts the timer; it stays set until release.
                if (Input.GetButtonDown("Fire1") && timeWhenMouseDown <= 0)
                {
                    timeWhenMouseDown = Time.time;
                }
            }

            // The release of a press on a HUD button is the HUD's: the camera forgets that press, so
            // the next tap shoots, and skips all aiming for that frame.
            if (Input.GetButtonUp("Fire1") && three3dHud.isAnyButtonClicked)
            {
                timeWhenMouseDown = -1;
                return;
            }

            
        }

        
        // Swipe delta is the tracked touch's pixel movement since last frame; tracking stops when
        // no touches remain or the touch ends.
        if (_swipeInputNum != -1)
        {
            if (Input.touchCount == 0)
            {
                _swipeInputNum = -1;
            }

            if (_swipeInputNum != -1)
            {
                    inputMouse = new Vector2(
                        Input.GetTouch(_swipeInputNum).position.x - _preTouchX,
                        Input.GetTouch(_swipeInputNum).position.y - _preTouchY
                    );
                
                _preTouchX = Input.GetTouch(_swipeInputNum).position.x;
                _preTouchY = Input.GetTouch(_swipeInputNum).position.y;

                if (Input.GetTouch(_swipeInputNum).phase == TouchPhase.Ended)
                {
                    _swipeInputNum = -1;
                }
            }
        }

        // Below, a drag is registered only when both axes move more than 0.05, so purely
        // horizontal or vertical moves do not count.
        inputMouse = Vector2.Scale(inputMouse, new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));
        
        if (Input.GetButton("Fire1"))
        {
            bDragStarted = false;
            if (Input.GetButtonDown("Fire1"))
            {
                diff = Vector2.zero;
            }
            if (Mathf.Abs(inputMouse.x) > 0.05f && Mathf.Abs(inputMouse.y) > 0.05f)
            {
                bDragStarted = true;
            }
            
        }
        // A release within 0.3 s of the press is a tap; timeWhenMouseDown is set only in the
        // TapAndShoot branch in this class, so otherwise taps do not shoot.
        if (Input.GetButtonUp("Fire1"))
        {
            if (Mathf.Abs(inputMouse.x) > 0.05f && Mathf.Abs(inputMouse.y) > 0.05f)
            {
                bDragStarted = true;
            }
//Shoot works for just touch and not drag.
            if (timeWhenMouseDown>0 && Time.time - timeWhenMouseDown < 0.3f)
            {
                // The first tap saves the current aim; later taps start again from that saved aim
                // before adding their own offset, then the controller is told to fire.
                if (!AimOnTap)
                {
                    AimOnTap = true;
                    mouseAbsAimOntap = _mouseAbsolute;
                }
                _mouseAbsolute = mouseAbsAimOntap;
                controller.SendMessage("FireShootLaunch");
            }
            timeWhenMouseDown = -1;
            if (AimOnTap)
            {
                // Tap aiming turns toward the first touch's position measured from screen centre,
                // in viewport units from -0.5 to 0.5.
                Vector3 pointerPos = Input.GetTouch(0).position;

                Vector3 relativeViewport =
                    Camera.main.ScreenToViewportPoint(pointerPos) - new Vector3(0.5f, 0.5f, 0);
                Ray ray = Camera.main.ScreenPointToRay(pointerPos);
                RaycastHit hit;
                // An enemy collider under the tap within 80 units gives targetPosition and
                // targetRotation; otherwise targetPosition is zeroed and targetRotation keeps its
                // old value.
                if (Physics.Raycast(ray, out hit, 80) &&
                    (hit.transform.gameObject.name == "AI_HeadCollider" || hit.transform.gameObject.name == "AI_BodyCollider"))
                {
                    targetPosition = hit.point;
                    targetRotation = Quaternion.LookRotation(hit.point - cameraTransform.position);
                }
                else
                {
                    targetPosition = Vector3.zero;
                }
                xValue = yValue = 0;
                
                // Example: a viewport x of +0.25 gives 14.5, and the 10 × 0.1 × 3 scale makes 43.5
                // degrees of yaw for this release.
                xCalculated = tweakingValueX *relativeViewport.x;
                yCalculated = tweakingValueY *relativeViewport.y;
                inputMouse = new Vector3(xCalculated,yCalculated, 0f);
                inputMouse = Vector2.Scale(inputMouse, new Vector2(10 * sensitivity.x * smoothing.x, 10 * sensitivity.y * smoothing.y));
            }

            
        }
        _chk2++;
        if (_chk2 > 100) _chk2 = 0;
        
        // From zero, smoothing adds a third of a 43.5 delta (14.5) now, then 9.7, 6.4 and so on on
        // later frames with no input, which sums to the full 43.5.
        _smoothMouse.x = Mathf.Lerp(_smoothMouse.x, inputMouse.x, 1.0f / smoothing.x);
        _smoothMouse.y = Mathf.Lerp(_smoothMouse.y, inputMouse.y, 1.0f / smoothing.y);


        // Smoothed deltas accumulate into absolute angles, so input is relative while the view is
        // set absolutely below.
        _mouseAbsolute += _smoothMouse;

        if (clampInDegrees.x < 360)
        {
            // Yaw limits come from the current cover's trigger, so aiming needs a current cover
            // point with a CoverTrigger1.
            _mouseAbsolute.x = Mathf.Clamp(_mouseAbsolute.x, controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._minAngle, controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._maxAngle);
        }
        if (clampInDegrees.y < 360)
        {
            // Pitch is limited from 20 degrees down to 35 up.
            _mouseAbsolute.y = Mathf.Clamp(_mouseAbsolute.y, -20, 35);
        }

        // Pitch is built about the base orientation's right axis and set first, then yaw about
        // world up in local space, then the base orientation is applied.
        Quaternion xRotation = Quaternion.AngleAxis(
            -_mouseAbsolute.y,
            yAngle * Vector3.right
        );

        CameraTransform.localRotation = xRotation;

        Quaternion yRotation = Quaternion.AngleAxis(
            _mouseAbsolute.x,
            CameraTransform.InverseTransformDirection(Vector3.up)
        );

        CameraTransform.localRotation *= yRotation;
        CameraTransform.rotation *= yAngle;

        // Derives the camera height offset from the new pitch before the position is computed.
        OffsetCamHeight();

        Vector3 centerPos = _target.position + centerOffset;
        float targetHeight = centerPos.y + InputHeight;
        float step = 5 * Time.deltaTime;

        Vector3 rawPos = centerPos;

        // Crouching and rain of arrows use the longer crouch distance; crossing between that group
        // and the others resets smoothing to 0.2 so the distance change eases in.
        if (controller.GetState() == KCDNController.CharacterState.Crouch ||
            controller.GetState() == KCDNController.CharacterState.SupportRainofArrows)
        {
            rawPos += yRotation * Vector3.back * _crouchAimDistance;
            if (_prevCharState != KCDNController.CharacterState.Crouch &&
                _prevCharState != KCDNController.CharacterState.SupportRainofArrows)
                _currSmooth = .2f;
        }
        else
        {
            rawPos += yRotation * Vector3.back * _aimDistance;
            if (_prevCharState == KCDNController.CharacterState.Crouch ||
                _prevCharState == KCDNController.CharacterState.SupportRainofArrows)
                _currSmooth = .2f;
        }

        _prevCharState = controller.GetState();

        // The camera sits 0.4 to the right of the aim line, or 0.6 to the left when the cover says
        // so.
        float rightOffsetVal = _rightOffset;

        if (controller.GetCurrCoverPt())
            if (controller.GetCurrCoverPt().GetComponent<CoverTrigger1>()._camOffsetSide ==
                CoverTrigger1.CameraOffsetSide.Left)
                rightOffsetVal = -1.5f * _rightOffset;

        rawPos += yRotation * Vector3.right * rightOffsetVal;

        rawPos.y = targetHeight;
        // After 0.5 s without a SetUpRotation call, smoothing grows by the frame time until it
        // reaches 1; Lerp clamps any slight overshoot.
        if (_currSmooth < 1f && _tsCamStateChange > 0.5f)
        {
            _currSmooth += Time.deltaTime;
        }
        // Position is left alone in slow motion, so only rotation follows input then.
        if (controller.IsInSlowMotion == false)
            CameraTransform.position = Vector3.Lerp(CameraTransform.position, rawPos, _currSmooth);
    }

    #endregion

    /// <summary>
    /// Moves the catapult marker with swipes, sharing the swipe index and last-touch fields with
    /// aim control; it adopts the first touch whose phase is Began.
    /// </summary>
    void CatapultMarkerControl()
    {
        Vector2 inputMouse = Vector2.zero;
        inputMouse = Vector2.zero;

        if (_swipeInputNum == -1)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                // Start touch tracking
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    _preTouchX = Input.GetTouch(i).position.x;
                    _preTouchY = Input.GetTouch(i).position.y;
                    _swipeInputNum = i;
                    break;
                }
            }
        }
        else if (Input.touchCount == 0)
        {
            _swipeInputNum = -1;
        }
        else
        {
            inputMouse = new Vector2(
                Input.GetTouch(_swipeInputNum).position.x - _preTouchX,
                Input.GetTouch(_swipeInputNum).position.y - _preTouchY
            );

            _preTouchX = Input.GetTouch(_swipeInputNum).position.x;
            _preTouchY = Input.GetTouch(_swipeInputNum).position.y;

            if (Input.GetTouch(_swipeInputNum).phase == TouchPhase.Ended)
            {
                _swipeInputNum = -1;
            }
        }

        // Uses the same sensitivity, smoothing and accumulation as aiming, but feeds the marker
        // offset instead of the camera angles.
        inputMouse = Vector2.Scale(inputMouse, new Vector2(sensitivity.x * smoothing.x, sensitivity.y * smoothing.y));

        // Interpolate mouse movement over time to apply smoothing delta.
        _smoothMarkerPos.x = Mathf.Lerp(_smoothMarkerPos.x, inputMouse.x, 1.0f / smoothing.x);
        _smoothMarkerPos.y = Mathf.Lerp(_smoothMarkerPos.y, inputMouse.y, 1.0f / smoothing.y);
        // Find the absolute mouse movement value from point zero.
        _markerPosAbsolute += _smoothMarkerPos;
        // The marker stays within ±18 sideways and from -6 to 20 along its depth axis; the y
        // component is passed as Z.
        _markerPosAbsolute.x = Mathf.Clamp(_markerPosAbsolute.x, -18, 18);
        _markerPosAbsolute.y = Mathf.Clamp(_markerPosAbsolute.y, -6, 20);

        controller.SetMarkerXZ(_markerPosAbsolute.x, _markerPosAbsolute.y);
    }

    

    /// <summary>
    /// Points the camera at pos and writes the resulting yaw and pitch into _mouseAbsolute, using
    /// the same conversion as SetUpRotation.
    /// </summary>
    void SetXYLookAt(Vector3 pos, bool thrown)
    {
        if (thrown)
        {
            // While following a thrown boulder the look target's z is held at -6 or more, so the
            // camera does not turn to follow it past that line.
            if (pos.z < -6f)
            {
                pos = new Vector3(pos.x, pos.y, -6f);
            }
        }

        cameraTransform.LookAt(pos);

        if (cameraTransform.rotation.eulerAngles.y <= 180)
        {
            _mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y;
        }
        else
        {
            _mouseAbsolute.x = cameraTransform.rotation.eulerAngles.y - 360;
        }

        if (cameraTransform.rotation.eulerAngles.x <= 180)
        {
            _mouseAbsolute.y = -cameraTransform.rotation.eulerAngles.x;
        }
        else
        {
            _mouseAbsolute.y = 360 - cameraTransform.rotation.eulerAngles.x;
        }
    }

    /// <summary>
    /// Runs after Update has placed the camera, so each frame's shake is added on top of the
    /// position computed that frame.
    /// </summary>
    public void LateUpdate()
    {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }

        if (Time.timeScale == 0)
        {
            return;
        }

        if (shake_intensity > 0)
        {
            originPosition = cameraTransform.position;
            originRotation = cameraTransform.rotation;

            // Position is offset by a random point within a sphere of radius shake_intensity, and
            // each rotation component by up to ±0.2 × intensity.
            cameraTransform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
            cameraTransform.rotation =
                new Quaternion(
                    originRotation.x + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
                    originRotation.y + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
                    originRotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f,
                    originRotation.w + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .2f);
            // Intensity falls linearly by shake_decay each frame: 0.5 with 0.05 lasts 10 frames,
            // and a decay of 0 never ends the shake.
            shake_intensity -= shake_decay;
        }
    }

    /// <summary>
    /// Maps pitch to a camera height offset of half a unit per 30 degrees: 30 degrees down gives
    /// 0.5 and 20 up gives about -0.33.
    /// </summary>
    void OffsetCamHeight()
    {
        float tempRot;

        if (CameraTransform.rotation.eulerAngles.x < 180)
        {
            tempRot = CameraTransform.rotation.eulerAngles.x;
        }
        else
        {
            tempRot = CameraTransform.rotation.eulerAngles.x - 360;
        }

        InputHeight = tempRot * 0.5f / 30;
    }

    /// <summary>
    /// Starts or replaces a shake; the shake moves only the main camera transform, not the
    /// tap-and-shoot camera.
    /// </summary>
    public void CameraRumble(float intensityVal, float decayVal)
    {
        shake_intensity = intensityVal;
        shake_decay = decayVal;
    }

    /// <summary>
    /// Switches rain of arrows to its arrow-following phase; each other view that Update selects
    /// clears the flag again.
    /// </summary>
    public void SetFollowROA()
    {
        followArrowROA = true;
    }

    /// <summary>
    /// Zoom lengthens the standing aim distance from 1.5 to 2; the crouch distance does not change.
    /// </summary>
    public void SetZoomDist(bool isZoomed)
    {
        if (isZoomed)
        {
            _aimDistance = ZoomAimDist;
        }
        else
        {
            _aimDistance = AimDist;
        }
    }

    #region End of logic script

    /// <summary>
    /// Views chosen by Update from the character state; Update never selects ArrowSlowMotion, which
    /// would fall to the default branch of AimCamera.
    /// </summary>
    public enum CameraType
    {
        AimCamera = 0,
        LookAtCamera = 1,
        CatapultCam = 2,
        RainOfArrowsCamera = 3,
        IntroRunCam = 4,
        VictoryCamera = 5,
        DefeatedCamera = 6,
        ArrowSlowMotion = 7
    }

    #endregion
}
