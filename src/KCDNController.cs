/*
 * Drives the player archer as a state machine over CharacterState. Each frame Update applies
 * gravity, reads input, runs the per-state logic in UpdateStates and then moves the
 * CharacterController, and LateUpdate bends the spine toward the camera pitch. Every transition
 * goes through ChangePlayerState, which accepts a target only from certain current states and can
 * park a request in _nextStateOnQ until the player is back in Aim. Cover points are chained
 * through CoverTrigger1 neighbours, and a run ends when DoubleCheckReach sees the distance to the
 * target grow. Methods that nothing here calls, such as ChangeArrowState, FireShootLaunch and
 * ROAAnimComplete, are the entry points that release arrows, throw the catapult boulder and
 * advance the rain-of-arrows sequence.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class KCDNController : MonoBehaviour
{
    private CoverTrigger1.CPtsTraversalAnims _currTravesalAnim;

    public float AimControlSpeed = 2.0f;
    public bool isTapAndShoot = false;
    /// <summary>
    /// NoState lasts only until Update starts IntroRun, which it tries once more than a second has
    /// passed since the level loaded and no cover point is set.
    /// </summary>
    public enum CharacterState
    {
        NoState,
        Aim,
        Shoot,
        RunLeft,
        RunRight,
        Crouch,
        GetUp,
        SupportCatapult,
        SupportRainofArrows,
        RapidFire,
        GetHit,
        Victory,
        Defeated,
        IntroRun
    };

    public CharacterState _characterState;
    /// <summary>
    /// A transition deferred until the player is back in Aim. ChangePlayerState(Aim) replays it and
    /// then resets it to NoState. Requests made from Crouch, GetUp, Shoot or RapidFire are parked
    /// here.
    /// </summary>
    private CharacterState _nextStateOnQ;

    /// <summary>
    /// Copied in LateUpdate, so during Update and from GetPrevState it holds the state from the end
    /// of the previous frame.
    /// </summary>
    private CharacterState _prevCharState;
    /// <summary>
    /// Result of the last CharacterController.Move. ApplyGravity reads it on the next frame, so
    /// ground contact is always one frame old.
    /// </summary>
    private CollisionFlags collisionFlags;
    private float verticalSpeed = 0f;
    /// <summary>
    /// Downward acceleration in units per second squared, added only while airborne. For example,
    /// half a second of falling takes verticalSpeed to about -4.9.
    /// </summary>
    private float Gravity = 9.81f;
    /// <summary>
    /// Horizontal speed in units per second. Run states ease it toward walkSpeed, and Aim and
    /// Crouch set it back to zero.
    /// </summary>
    private float moveSpeed;
    private Vector3 moveDirection;
    /// <summary>
    /// Overwritten by PlayerMovement on every traversal: 9 for a normal run, 4.3 for a cartwheel, 3
    /// for a crouched swat turn and 0.5 for the intro run.
    /// </summary>
    private float walkSpeed = 5.0f;
    /// <summary>
    /// Static, so it is shared by every instance. Slow motion sets it, and only Awake clears it.
    /// </summary>
    public static bool IsLastShot = false;

    public Transform Arrow;
    public Transform BowAttachPt;
    public Transform ArrowAttachPt;
	public Transform BowSpawned;
    /// <summary>
    /// The arrow parented at ArrowAttachPt. After ChangeArrowState releases it, this still points
    /// at the flying arrow until SpawnNewArrow replaces it.
    /// </summary>
    private Transform ArrowSpawned;
    /// <summary>
    /// Follows the player's position and the camera's rotation in CharacterControl, and gives GetUp
    /// its target heading.
    /// </summary>
    private Transform _CrouchCamController;
	public Transform spineNode;

    //AREA MARKER
    public Transform _areaMarkerModel;
    /// <summary>
    /// Ground marker for the catapult. It is created on entering SupportCatapult and destroyed a
    /// second after the boulder is thrown.
    /// </summary>
    private Transform _areaMarker;

    //AIM MODE
    private int runLeftOrRight = 0;
    private bool _mouseDown = false;

    //coverpts
    public Transform Cover1;
    public Transform Cover2;
    public Transform Cover3;
    public Transform Cover4;
    public Transform Cover5;
    public Transform Cover6;

    public AudioClip m_VictoryAudio;

    AudioClip m_ROA_Audio;

    /// ************ PUBLIC METHODS ************
    /// ******** PLAY ROA SOUND ***********
    public void PlayROA_Audio(){
        // The clip comes from Resources.Load in Awake; when it was not found the reference is null
        // and nothing plays.
        if(m_ROA_Audio!=null){
            InGameAudioManager.Get().PlayAudioOnGameObject(gameObject,m_ROA_Audio,false);
        }
    }

    //KEEP TRACK OF PLAYERS COVER PTS
    private Transform _currCoverPt;

    private KCDNCameraController _camController;
    private int _distToNxtCPt;
    /// <summary>
    /// Read at the end of UpdateStates to blend the field of view, toward 30 when true and 55 when
    /// false. In Crouch a true value immediately switches the player to Aim.
    /// </summary>
    private bool _zoomIn = false;
    private HL_Arrow.ArrowType _currArrowType;
    /// <summary>
    /// Seconds spent in RapidFire. It is reset on entry, and once it reaches 2 SpawnNewArrow plays
    /// the blend animation instead of making a new arrow.
    /// </summary>
    private float _tsRapidFireStarted = 0.0f;

    //AREA MARKER X & Z
    private float _markerX = 0.0f;
    private float _markerZ = 0.0f;

    private float _tsCatapultAimed;
    public Transform _catapultPrefab;
    private Transform _catapult;
    /// <summary>
    /// Once true, the marker stops following the aim point and the catapult button stops pulsing.
    /// </summary>
    private bool _boulderThrown = false;
    /// <summary>
    /// False from release until the next arrow spawns; Aim spawns a new arrow whenever this is
    /// false.
    /// </summary>
    private bool _arrowInHand = false;
    /// <summary>
    /// One-shot gate: WaitingForApproval sets it, and ApproveArrowTypeChange consumes it.
    /// </summary>
    private bool _approval = false;
    private bool _swapToRegularArrow = false;
    private GameObject _HUD;
    /// <summary>
    /// Distance to the target cover point measured on the previous frame, which DoubleCheckReach
    /// compares against.
    /// </summary>
    private float _prevCoverPtDist = 0.0f;
    /// <summary>
    /// Set by SetArrowRotation; until then the rain-of-arrows state leaves the arrow's rotation
    /// alone.
    /// </summary>
    private bool _ROAArrowRotation = false;
    private bool _ROABowRotation = false;
    /// <summary>
    /// Stays 0 in Victory until VictoryAnimationCompleted sets it to 0.1, which starts the
    /// scorecard countdown.
    /// </summary>
    private float _tsWinLose;

    /// ************ PUBLIC METHODS ************
    /// ***** PUBLIC METHODS TO GET & SET POPERTIES ******
    public Transform CurrentCoverPoint()
    {
        return _currCoverPt;
    }

    public bool IsInSlowMotion
    {
        get
        {
            return isInSlowMotion;
        }
        set
        {
            // Turning slow motion on hands the view to the arrow-following camera and hides the 3D
            // HUD; turning it off restores both.
            isInSlowMotion = value;
            if(value){
                // Runs at a fifth of normal speed. Update keeps running, because it stops only
                // when timeScale is exactly 0.
                Time.timeScale=0.2f;
                _camController.enabled = false;
                m_three3dHudScriptRef.gameObject.SetActive(false);
                CameraObj_FollowingArrow.SetActive(true);
                // Not cleared by the false branch, so it stays true after slow motion ends.
                IsLastShot = true;
            }
            else{
                Time.timeScale=1;
                CameraObj_FollowingArrow.SetActive(false);
                _camController.enabled = true;
                m_three3dHudScriptRef.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Nothing in this class writes it. CanCameraFollowArrowSlowMotion combines it with the
    /// last-enemy check.
    /// </summary>
    public bool IsAimingAtEnemy
    {
        get;
        set;
    }


    // ******************* UNITY ENGINE EVENTS *******************
    // ********** ON ENABLE() *********
    void OnEnable()
    {
        // Keeps the screen from dimming while the player is active. Update also re-asserts this
        // setting after a pause.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // ********* ON DISABLE() *********
    void OnDisable()
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
    }

    // ********* AWAKE() *********
    void Awake()
    {
        // Created once from Resources and kept inactive until IsInSlowMotion turns it on. It
        // receives this controller so it can report back.
        CameraObj_FollowingArrow = Instantiate(Resources.Load("Prefabs/CameraFollowingArrow")) as GameObject;
        CameraObj_FollowingArrow.SetActive(false);
        CameraObj_FollowingArrow.GetComponent<CameraFollowArrow>().controller = this;
        // Requires an object tagged AISpawn, whose spawn system answers whether the current wave
        // is down to its last enemy.
        aiSpawnSystem = GameObject.FindGameObjectWithTag("AISpawn").GetComponent<AISpawnSystem>();

        m_ROA_Audio = Resources.Load("Bow_SupportCall")as AudioClip;

        // The damage type starts at the minimum and is rewritten by each ApplyDamage call.
        m_DamageType = DamageType.eDT_Min;
        _camController = transform.GetComponent<KCDNCameraController>();
        moveDirection = transform.TransformDirection(Vector3.forward);
        // The first arrow is spawned with its collider off; SpawnNewArrow does the same for each
        // later arrow.
        ArrowSpawned = Instantiate(Arrow, new Vector3(0.0f, 0.0f, 0.0f), transform.rotation) as Transform;
        ArrowSpawned.parent = ArrowAttachPt;
        ArrowSpawned.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // The collider stays off while the arrow is held and is turned on in ChangeArrowState.
        ArrowSpawned.GetComponent<BoxCollider>().enabled = false;
        _arrowInHand = true;

        //set the start point
        if(Cover3)
        {
            // Starts 7 units along (0.2, 0, -1) from Cover3, that is at (1.4, 0, -7) from it, so
            // IntroRun has ground to cover back to Cover3.
            Vector3 spawnPos = Cover3.position;
            spawnPos += new Vector3(0.2f, 0.0f, -1.0f) * 7.0f;
            transform.position = spawnPos;
        }
        // The crouch camera helper is an instance of the arrow prefab's TargetGuider.
        _CrouchCamController = Instantiate(ArrowSpawned.GetComponent<HL_Arrow>().TargetGuider, transform.position, transform.rotation) as Transform;
        _CrouchCamController.name = "CrouchCamController";
        //spawn catapult
        Vector3 posForCata = new Vector3(transform.position.x, transform.position.y + 5.0f, transform.position.z - 5.0f);
        // The catapult is placed 5 units above and 5 units behind the player's start.
        _catapult = Instantiate(_catapultPrefab, posForCata, transform.rotation) as Transform;
        _HUD = GameObject.FindGameObjectWithTag("HUD");
        // Each armour level enables the previous level's pieces plus its own: 1 shows both first
        // hand guards, 2 adds the leg guards, and 3 adds the second hand guards and the body
        // armour. A stored value outside 0 to 3 shows none.
        switch(PlayerPrefs.GetInt("healthUpgrade", 0))
        {
            case 0:
                break;
            case 1:
                transform.Find("Geometry").Find("Lt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Rt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 2:
                transform.Find("Geometry").Find("Lt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Rt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Lt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Rt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
                break;
            case 3:
                transform.Find("Geometry").Find("Lt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Rt_hand_Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Lt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Rt_leg_Armour").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Lt_hand_Armour2").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Rt_hand_Armour2").GetComponent<SkinnedMeshRenderer>().enabled = true;
                 transform.Find("Geometry").Find("Armour1").GetComponent<SkinnedMeshRenderer>().enabled = true;   
                break;
        }
        // A stored value of exactly 1 shows the upgraded bow; any other value, including a missing
        // key that reads 0, shows the first one.
        if(PlayerPrefs.GetInt("bowUpgrade")==1)
        {
            BowSpawned.Find("Bow1").gameObject.SetActive(false);
            BowSpawned.Find("Bow2").gameObject.SetActive(true);
        }
        else
        {
            BowSpawned.Find("Bow1").gameObject.SetActive(true);
            BowSpawned.Find("Bow2").gameObject.SetActive(false);
        }
        // Resets the static flag that slow motion from an earlier scene may have left set.
        IsLastShot = false;
        
    }

    // ******** START() **********
    void Start()
    {
        // Looked up in Start by a fixed bone path; CharacterSplineRotation writes to this node
        // every frame while aiming.
        spineNode = transform.Find("Root_J").Find("Spline_01_J").Find("Spline_02_J");

        // Resets the rain-of-arrows counters and flags that RainOfArrows reads.
        m_CurrentArrowFromRain = 0;
        m_CurrentKilledUnit = 0;
        m_ElapsedSinceLastArrow_ROA = 0;
        m_ROAAnimationComplete = false;
        m_ROAEmissionBegun = false;

        m_RainOfArrowsParticleObjects = GameObject.FindGameObjectsWithTag("ROA_Tag");
        // Every ROA_Tag particle system starts with emission off; only the particle method of
        // RainOfArrows switches it on and back off.
        for(int i=0; i<m_RainOfArrowsParticleObjects.Length; i++)
        {
               m_RainOfArrowsParticleObjects[i].GetComponent<ParticleSystem>().enableEmission = false;
        }

        GameObject objHealthHUD = GameObject.FindGameObjectWithTag("UIHealthCam");
        // The 3D HUD reference is kept only when the tagged object exists. The shared in-game UI
        // stays hidden until ChangePlayerState(Aim) shows it.
        if(objHealthHUD != null)
        {
            m_three3dHudScriptRef = objHealthHUD.transform.GetComponent<three3dHud>();
            if(three3dHud.staticInGameUI != null)
                three3dHud.staticInGameUI.SetActive(false);
        }
        GameObject HUD=GameObject.FindGameObjectWithTag("HUD");
        // The crosshair stays off through the intro run; Aim turns it back on.
        HUD.SendMessage("CrosshairEnable",false);
    }

    // ********* UPDATE() *********
    void Update()
    {   
        // While paused the system sleep setting is restored and nothing else runs, not even the
        // death check.
        if(GameStateManager.GetInstance().IsGamePaused())
        {
            if(Screen.sleepTimeout!=SleepTimeout.SystemSetting){
                Screen.sleepTimeout= SleepTimeout.SystemSetting;
            }
            return;
        }
        if(Screen.sleepTimeout!=SleepTimeout.NeverSleep){
                Screen.sleepTimeout= SleepTimeout.NeverSleep;
        }
        // Exactly zero counts as frozen; the 0.2 used for slow motion still lets the frame run.
        if(Time.timeScale==0)
        {
            return;
        }
        if(IsDead())
        {
            // Called every frame while dead, but ChangePlayerState acts only from Aim, or from
            // Crouch by queuing Defeated behind GetUp.
            ChangePlayerState(CharacterState.Defeated);
        }
        else
        {   
            // Starts the intro run one time only: afterwards the state is no longer NoState, and
            // arriving at a cover point sets _currCoverPt.
            if(GetState() == CharacterState.NoState && _currCoverPt==null && Time.timeSinceLevelLoad > 1.0)
            {
                ChangePlayerState(CharacterState.IntroRun);
            }

            // Gravity runs first, using the collision flags from the previous Move, and then input
            // and state logic may change moveDirection and moveSpeed before this frame's move.
            ApplyGravity();

            ProcessInput();
            UpdateStates();

            // Move the controller
            Vector3 movement = (moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0)) * Time.deltaTime;
            CharacterController controller = transform.GetComponent<CharacterController>();

            // Each frame moves by (moveDirection * moveSpeed + vertical speed) * deltaTime. For
            // example, a unit direction at speed 9 over 0.02 s moves 0.18 units. The returned
            // flags feed IsGrounded on the next frame.
            collisionFlags = controller.Move(movement);

            // The arrow is aligned after the body has moved and turned, so it matches this frame's
            // pose.
            BowAndArrowRotation();

            // Below 30 health the damage overlay is requested again on every frame.
            if(healthControl.health <30.0f)
            {
                _HUD.GetComponent<HUD>().DisplayDamageHUD(DamageType.eDT_ArrowDamage);
            }
        }
    }

    public void LateUpdate()
    {
        if (GameStateManager.GetInstance().IsGamePaused())
        {
            return;
        }
        // Runs after Update and after animation, so the spine bend is written over the animated
        // pose; it is skipped while paused.
        CharacterSplineRotation();
        _prevCharState = _characterState;
    }

    private void CharacterSplineRotation()
    {
        if(GetState() == CharacterState.Aim
            || GetState() == CharacterState.Shoot
            || GetState() == CharacterState.RapidFire 
            ||GetState()==CharacterState.GetUp)
        {
            // Converts the camera pitch from 0-360 degrees to a signed angle plus 10. For example,
            // 355 becomes 365 and then 5, while 20 becomes 30.
            float vSpineRot = _camController.CameraTransform.rotation.eulerAngles.x+ 10;

            if(vSpineRot > 180)
                vSpineRot -= 360;

            if(GetState()==CharacterState.GetUp){
                _splineLookAtRot = Mathf.Lerp(_splineLookAtRot,vSpineRot, Time.deltaTime * 10);
            }
            else
            {
                _splineLookAtRot = Mathf.Lerp(_splineLookAtRot,vSpineRot, Time.deltaTime * 10);
            }
            // Only the spine's local Y is replaced by the eased angle; X and Z keep their animated
            // values.
            spineNode.localEulerAngles = new Vector3(spineNode.localEulerAngles.x, 
                                                            _splineLookAtRot, 
                                                            spineNode.localEulerAngles.z);
        }
    }

    ///***** Bow and arrow rotation*****
    private void BowAndArrowRotation()
    {

        // Guards against frames in which no arrow reference exists.
        if(ArrowSpawned==null)
          return;

        if( _characterState == CharacterState.Aim
            || _characterState == CharacterState.Shoot
            || _characterState == CharacterState.RapidFire)
        {
            Quaternion arrowRot = new Quaternion();
            // While aiming, the held arrow takes the camera's pitch and roll and the body's yaw,
            // so it points where the camera looks.
            arrowRot.eulerAngles = new Vector3(_camController.CameraTransform.rotation.eulerAngles.x,
                                         transform.rotation.eulerAngles.y,
                                         _camController.CameraTransform.rotation.eulerAngles.z);
            ArrowSpawned.rotation = arrowRot;
        }
        else if(_characterState == CharacterState.SupportRainofArrows)
        {
            if(_ROAArrowRotation)
            {
                // Once SetArrowRotation has fired, the arrow eases toward pointing from its attach
                // point at the bow's attach point.
                Vector3 arrowTarget = BowAttachPt.position - ArrowAttachPt.position;
                Quaternion arrowRotLook = Quaternion.LookRotation(arrowTarget);
                ArrowSpawned.rotation = Quaternion.Lerp(ArrowSpawned.rotation, arrowRotLook, Time.deltaTime * 10);
            }
        }
        else if(_characterState == CharacterState.IntroRun)
        {
            Vector3 arrowTarget = BowAttachPt.position - ArrowAttachPt.position;
            Quaternion arrowRotLook = Quaternion.LookRotation(arrowTarget);
            ArrowSpawned.rotation = arrowRotLook;
        }
    }

    #region PROPERTIES

    ///********** PROPERTIES ******
    public bool IsDead()
    {
        // Zero or negative health counts as dead.
        if(healthControl.health <=0)
            return true;
        return false;
    }

    ///********** APPLY GRAVITY *********
    void ApplyGravity()
    {
        // On the ground the vertical speed resets, so falling speed does not build up between
        // jumps or drops.
        if(IsGrounded())
        {
            verticalSpeed = 0.0f;
        }
        else
        {
            verticalSpeed -= Gravity * Time.deltaTime;
        }
    }

    ///********** IsGround *********
    bool IsGrounded()
    {
        // True when the last Move reported contact below.
        return((collisionFlags & CollisionFlags.CollidedBelow) != 0);
    }

    //********** INPUT CONTROL ***********
    void ProcessInput()
    {
        // Tracks whether the left mouse button is held, from its press until its release.
        if(Input.GetMouseButtonDown(0))
        {
            _mouseDown = true;
        }
        if(Input.GetMouseButtonUp(0))
        {
            _mouseDown = false;
        }

        switch(_characterState)
        {
            case CharacterState.Aim:
                CharacterControl();
                break;
            case CharacterState.Shoot:
                CharacterControl();
                break;

            case CharacterState.RunLeft:
                break;

            case CharacterState.RunRight:
                break;

            case CharacterState.Crouch:
                // In cover the body eases toward the cover point's rotation at 5 × deltaTime. This
                // needs _currCoverPt, which is set on arrival at every cover point.
                transform.rotation = Quaternion.Lerp(transform.rotation, _currCoverPt.transform.rotation , 5.0f * Time.deltaTime);
                CharacterControl();
                break;
            case CharacterState.GetUp:
                CharacterControl();
                break;
            case CharacterState.GetHit:
                break;
            case CharacterState.RapidFire:
                CharacterControl();
                break;
            case CharacterState.SupportCatapult:

                break;
            case CharacterState.SupportRainofArrows:

                break;
        }
    }

    #endregion

    ///******* CHARACTER CONTROLL ********
    void CharacterControl()
    {
        // Keeps the crouch camera helper on the player with the camera's rotation. Outside Crouch
        // it also blends the body toward a rotation built from the helper's y and w quaternion
        // components at 5 × deltaTime.
        float fRotSpeed = 5.0f * Time.deltaTime;
        _CrouchCamController.position = transform.position;
        _CrouchCamController.rotation = _camController.CameraTransform.rotation;

        if(_characterState != CharacterState.Crouch)
        {
            Quaternion vRot = new Quaternion(transform.rotation.x, _CrouchCamController.rotation.y, transform.rotation.z, _CrouchCamController.rotation.w);
            transform.rotation = Quaternion.Lerp(transform.rotation, vRot , fRotSpeed);
        }
    }

    void AimOnTap()
    {
    }

    ///********** PLAYER MOVEMENT *********
    bool PlayerMovement(CharacterState state)
    {
        // Sets moveDirection, walkSpeed, _currTravesalAnim and the facing for the requested run,
        // and returns false when there is no neighbour in that direction; ChangePlayerState then
        // refuses the transition.
        if(state == CharacterState.RunLeft)
        {
            if(_currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint)
            {
                Vector3 _distFrmPt = _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position - transform.position;
                _currTravesalAnim = _currCoverPt.GetComponent<CoverTrigger1>()._AnimToPrevCPoint;
                walkSpeed = 9.0f;
                // The enum name is compared as a string, so this matches only the traversal value
                // whose name is Cartwheel.
                if(_currTravesalAnim.ToString() == "Cartwheel")
                {
                    walkSpeed = 4.3f;
                    if(_characterState==CharacterState.Crouch)
                    {
                        // From cover a cartwheel becomes a swat turn at speed 3, and the body
                        // keeps the cover point's orientation instead of facing the direction of
                        // travel.
                        _currTravesalAnim = CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunR;
                        walkSpeed = 3.0f;
                    }
                }
                // The direction is flattened to the ground plane so the run neither climbs nor
                // dips toward the target's height.
                moveDirection = new Vector3(_distFrmPt.x, 0.0f, _distFrmPt.z);
                Quaternion vRot = Quaternion.LookRotation(moveDirection);

                if(_currTravesalAnim != CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunR)
                {
                    transform.rotation = vRot;
                }else{
                    transform.rotation = _currCoverPt.transform.rotation;
                }
                // It is normalised after LookRotation, so speed comes from moveSpeed alone.
                moveDirection = moveDirection.normalized;
                return true;
            }
            return false;
        }
        else if(state == CharacterState.RunRight)
        {
            if(_currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint)
            {
                Vector3 _distFrmPt = _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position - transform.position;
                _currTravesalAnim = _currCoverPt.GetComponent<CoverTrigger1>()._AnimToNextCPoint;
                walkSpeed = 9.0f;


                if(_currTravesalAnim.ToString() == "Cartwheel")
                {
                    walkSpeed = 4.3f;
                    if(_characterState==CharacterState.Crouch)
                    {
                        _currTravesalAnim = CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunL;
                        walkSpeed = 3.0f;
                    }
                }

                moveDirection = new Vector3(_distFrmPt.x, 0.0f, _distFrmPt.z);

                Quaternion vRot = Quaternion.LookRotation(moveDirection);

                if(_currTravesalAnim != CoverTrigger1.CPtsTraversalAnims.RajiniSwatTrunL)
                { 
                    transform.rotation = vRot;
                } else {
                    transform.rotation = _currCoverPt.transform.rotation;
                }
                moveDirection = moveDirection.normalized;
                return true;
            }
            return false;
        }
        else if(state == CharacterState.IntroRun)
        {
            if(Cover3)
            {
                Vector3 _distFrmPt = Cover3.position - transform.position;
                walkSpeed = 0.5f;
                // Left unnormalised, so its length, the starting distance to Cover3, multiplies
                // walkSpeed. From the Awake offset of about 7.14 units, 0.5 gives about 3.6 units
                // per second.
                moveDirection = new Vector3(_distFrmPt.x, 0.0f, _distFrmPt.z);
                Quaternion vRot = Quaternion.LookRotation(moveDirection);
                transform.rotation = vRot;
                return true;
            }
            return false;
        }
        return false;
    }


    ///********** UPDATE CHARACTER STATES *********
    void UpdateStates()
    {
        //LERP
        float fSpeed = 10* Time.deltaTime;
        // fSpeed, 10 × deltaTime, is the blend factor shared by the run speed ramp and the
        // field-of-view blend at the end of this method.
        switch(_characterState)
        {
        case CharacterState.Aim:
            //spawn arrow
            if(!_arrowInHand)
            {
                // A released arrow is replaced on the first frame back in Aim. A pending swap to
                // the regular arrow is applied to the HUD only together with that new arrow.
                SpawnNewArrow();
                if(_swapToRegularArrow)
                {
                    _swapToRegularArrow = false;
                    m_three3dHudScriptRef.SwapToRegularArrow();
                }
            }
            moveSpeed = 0.0f;
            break;
        case CharacterState.Shoot:
            break;
        case CharacterState.RunLeft:
            // Eases toward walkSpeed, so a run starts gradually rather than at full speed.
            moveSpeed = Mathf.Lerp(moveSpeed, walkSpeed, fSpeed); 
            _zoomIn = false;
            // Checks each frame whether the runner has passed the target cover point.
            DoubleCheckReach();

            break;
        case CharacterState.RunRight:
            _zoomIn = false;
            moveSpeed = Mathf.Lerp(moveSpeed, walkSpeed, fSpeed);  
            DoubleCheckReach();
            break;
        case CharacterState.Crouch:
            if(_zoomIn)
                ChangePlayerState(CharacterState.Aim);
               // Runs in Crouch whether or not the zoom request switched the player to Aim.
               moveSpeed = 0.0f;
            break;
        case CharacterState.GetUp:
            // Uses the helper's y quaternion component as the heading to rotate toward while
            // getting up.
            float fLookAt = _CrouchCamController.rotation.y;
            Quaternion vRot = new Quaternion(transform.rotation.x, fLookAt, transform.rotation.z, transform.rotation.w);
            transform.rotation = Quaternion.Lerp(transform.rotation, vRot , 10.0f * Time.deltaTime);
            break;
        case CharacterState.GetHit:
            if(!GetComponent<Animation>().IsPlaying("KCDN_GetHit_Shortened"))
            {
                GetComponent<Animation>().CrossFade("KCDN_GetHit_Shortened", 0.5f);
            }
            else if(GetComponent<Animation>()["KCDN_GetHit_Shortened"].time >= (GetComponent<Animation>()["KCDN_GetHit_Shortened"].length -0.01f))
            {
                // Returns to Aim once the hit animation is within 0.01 s of its end. The first
                // branch starts the animation whenever it is not playing.
                ChangePlayerState(CharacterState.Aim);
            }
            break;
        case CharacterState.RapidFire:
            // Counts time only while in RapidFire; SpawnNewArrow compares it with 2 s.
            _tsRapidFireStarted += Time.deltaTime;
            break;
        case CharacterState.SupportCatapult:
            if(!_boulderThrown)
            {
                RaycastHit hit;
                // Casts from height 20 straight down at the marker's X and Z and puts the marker
                // on the first surface hit; with no hit the marker stays where it was.
                if(UnityEngine.Physics.Raycast(new Vector3(_markerX, 20.0f, _markerZ), -Vector3.up, out hit))
                {
                    if(_areaMarker)
                        _areaMarker.position = hit.point;
                }

                // Pulses the catapult button by 0.1 per frame, reversing above 1 and below 0, so
                // its scale swings between about 5.2 and 6.4 at a rate tied to frame rate.
                _btnTweenVal+=_btnTweenIncrementer;
                if(_btnTweenVal>1){
                    _btnTweenIncrementer= -0.1f;
                }
                if(_btnTweenVal<0){
                     _btnTweenIncrementer= 0.1f;
                }
                three3dHud.staticCatapultButon.transform.localScale = new Vector3(5.3f+_btnTweenVal,5.3f+_btnTweenVal,5.3f+_btnTweenVal);
            }
            break;
        case CharacterState.SupportRainofArrows:
            // Rain of arrows runs in three phases: until ROAAnimComplete the body turns to the
            // cover heading and AI units are cached, then one frame respawns the arrow, and from
            // then on RainOfArrows runs every frame.
            if((m_ElapsedAfterROAAnimation>m_DelayAfterROAAnimation))
            {
                RainOfArrows();
            }
            else if(m_ROAAnimationComplete)
            {
                // Pushes the elapsed value past the delay so that the next frame goes straight to
                // RainOfArrows.
                m_ElapsedAfterROAAnimation=m_DelayAfterROAAnimation+1;

                SpawnNewArrow();
            }
            else
            {
                // Takes the y quaternion component of the cover point's rotation as the heading to
                // ease toward.
                fLookAt = _currCoverPt.transform.rotation.y;
                vRot = new Quaternion(transform.rotation.x, fLookAt, transform.rotation.z, transform.rotation.w);
                transform.rotation = Quaternion.Lerp(transform.rotation, vRot , 10.0f * Time.deltaTime);

                m_UnitsToKill = GameObject.FindGameObjectsWithTag("AIUnit");
            }
            break;
        case CharacterState.Victory:
            // Counts from the 0.1 set by VictoryAnimationCompleted, so the scorecard is allowed
            // about 0.9 s after that event.
            if(_tsWinLose > 0.0f)
            {
                _tsWinLose += Time.deltaTime;
                if(_tsWinLose > 1.0f)
                {
                    GameObject.FindGameObjectWithTag("HUD").GetComponent<ScorecardScreen>().m_CanShowScorecard = true;
                }
            }
            break;
        case CharacterState.Defeated:
            break;
        case CharacterState.IntroRun:
            _zoomIn = false;
            moveSpeed = Mathf.Lerp(moveSpeed, walkSpeed, fSpeed);  
            DoubleCheckReach();
            break;
        }

        //FOV LERPING (zoom in control)
        if(_zoomIn)
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 30, fSpeed);
        else
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 55, fSpeed);
    }

    ///*** rain of arrows/ fire arrow *******
     void RainOfArrows()
    {
        // Arrows spawn at world X 0 and Z -30, 10 units above the player.
        Vector3 Distance=new Vector3(0,gameObject.transform.position.y+10,-30);
        // Two modes. Without the particle method, arrow prefabs are spawned one by one. With it,
        // the tagged particle systems emit for a fixed time.
        if(!m_ParticleMethod)
        {
            // After a spawn the timer is set to 0.001, and the next frame's deltaTime takes it
            // below zero, so one arrow spawns every second frame.
            if(m_ElapsedSinceLastArrow_ROA <= 0){
                if(m_CurrentArrowFromRain < m_NumberOfArrows){
                    GameObject rainArrow = Instantiate(m_RainOfArrowsPrefab, Distance, Quaternion.identity) as GameObject;
                    rainArrow.transform.rotation=gameObject.transform.rotation;
                    Vector3 minTarget = new Vector3(-10.0f, transform.position.y, 5.0f);
                    Vector3 minTarget2 = new Vector3(-10.0f, transform.position.y, -5.0f);
                    Vector3 maxTarget = new Vector3(10.0f, transform.position.y, 5.0f);
                    // Each target is random in X between -10 and 10 and in Z between 5 and -5, at
                    // the player's height.
                    Vector3 dest = new Vector3(UnityEngine.Random.Range(minTarget.x, maxTarget.x), transform.position.y, UnityEngine.Random.Range(minTarget.z, minTarget2.z));
                    rainArrow.GetComponent<RainOfArrows_Arrow>().SetDestination(dest);
                    m_CurrentArrowFromRain++;
                    m_ElapsedSinceLastArrow_ROA = 0.001f;
                }
                else{
                    // After m_NumberOfArrows arrows the counter resets for the next use and every
                    // AI unit is sent 100000 damage.
                    m_CurrentArrowFromRain = 0;
                    // Goes through ChangePlayerState, so the HUD and crosshair reset like a normal return to Aim.
                    ChangePlayerState(CharacterState.Aim);
                    m_ElapsedSinceLastArrow_ROA = 0.0f;
                    GameObject[] unit = GameObject.FindGameObjectsWithTag("AIUnit");
                    foreach(GameObject AiUnit in unit)
                    {
                        AiUnit.SendMessage("ReduceHealth", 100000f);
                    }

                }
            }
            else{
                m_ElapsedSinceLastArrow_ROA -= Time.deltaTime;
            }
        }
        else
        {
            // Emission is switched on only once per use; m_ROAEmissionBegun stops this from
            // repeating every frame.
            if(!m_ROAEmissionBegun)
            {
                for(int i=0; i<m_RainOfArrowsParticleObjects.Length; i++)
                {
                       m_RainOfArrowsParticleObjects[i].GetComponent<ParticleSystem>().enableEmission = true;
                }
                m_ROAEmissionBegun = true;
            }
            // Half a second after the kill time, everything is shut down: emission stops, the
            // flags reset, the crosshair and cover button come back and the player returns to Aim.
            if(m_ElapsedSinceLastArrow_ROA > (m_TimeForRainOfArrows+0.5f))
            {

                for(int i=0; i<m_RainOfArrowsParticleObjects.Length; i++)
                {
                    m_RainOfArrowsParticleObjects[i].GetComponent<ParticleSystem>().enableEmission = false;
                }
                m_ROAAnimationComplete = false;
                m_ROAAnimationComplete2 = false;
                m_ROAEmissionBegun = false;
                m_JustOnce = false;
                GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable",true);
                SendMessage("ChangePlayerState", CharacterState.Aim);
                GameObject.FindGameObjectWithTag("UIHealthCam").SendMessage("ResetCoverBtnAfterROA");
                m_ElapsedAfterROAAnimation = 0.0f;
                // The bonus depends on m_CurrentKilledUnit: 4 or more gives MultiKill, 3
                // TripleKill and 2 DoubleKill; 0 or 1 gives none.
                if(m_CurrentKilledUnit > 3)
                {
                    _HUD.GetComponent<StatTracker>().AddBonus(BonusType.eBT_MultiKill);
                }
                else if(m_CurrentKilledUnit > 2)
                {
                    _HUD.GetComponent<StatTracker>().AddBonus(BonusType.eBT_TripleKill);
                }
                else if(m_CurrentKilledUnit > 1)
                {
                    _HUD.GetComponent<StatTracker>().AddBonus(BonusType.eBT_DoubleKill);
                }
                m_ElapsedSinceLastArrow_ROA = 0.0f;
                m_CurrentKilledUnit = 0;
            }
            else
            {
                // m_JustOnce limits the kill to one pass. With m_TimeForRainOfArrows at 3, units
                // are hit at 3 s and the sequence ends after 3.5 s.
                if((m_ElapsedSinceLastArrow_ROA >= m_TimeForRainOfArrows) && !m_JustOnce)
                {   m_JustOnce = true;
                    m_UnitsToKill = GameObject.FindGameObjectsWithTag("AIUnit");
                    foreach(GameObject AiUnit in m_UnitsToKill)
                    {
                        AiUnit.SendMessage("ReduceHealth", 100000f);
                    }
                }
            }
            // The timer advances after the checks, so each threshold is seen on the frame after it
            // is crossed.
            m_ElapsedSinceLastArrow_ROA += Time.deltaTime;
        }
    }

    public void ApplyDamage(Collider hit)
    {
        // The player takes no hits while using a support ability or running between cover points.
        if(GetState() != CharacterState.SupportCatapult && GetState() != CharacterState.SupportRainofArrows
            && _characterState != CharacterState.RunLeft && _characterState != CharacterState.RunRight)
        {
            m_DamageType = DamageType.eDT_Min;
            // Only colliders tagged AIWeapon hurt. The object's name then decides the damage: Axe
            // and Spear rumble the camera, and everything else counts as arrow damage.
            if(hit.gameObject.tag == "AIWeapon")
            {
                if(hit.gameObject.name.Contains("Axe"))
                {
                    m_DamageType = DamageType.eDT_AxeDamage;
                    healthControl.health -= m_DamageFromAxes;
                    _camController.CameraRumble(0.05f, 0.005f);
                    _HUD.GetComponent<HUD>().DisplayDamageHUD(m_DamageType);
                }
                else if(hit.gameObject.name.Contains("Spear"))
                {
                    m_DamageType = DamageType.eDT_SpearDamage;
                    healthControl.health -= m_DamageFromSpears;   
                    _camController.CameraRumble(0.05f, 0.005f);
                    _HUD.GetComponent<HUD>().DisplayDamageHUD(m_DamageType);      
                }
                else
                {
                    m_DamageType = DamageType.eDT_ArrowDamage;
                    healthControl.health -= m_DamageFromArrows;  
                    _HUD.GetComponent<HUD>().DisplayDamageHUD(m_DamageType);        
                }
            }
        }
    }

    public void ApplyDamage(DamageType damageType, Vector3 pos)
    {
        if(GetState() != CharacterState.SupportCatapult && GetState() != CharacterState.SupportRainofArrows
            && _characterState != CharacterState.RunLeft && _characterState != CharacterState.RunRight)
        {
            m_DamageType = damageType;
            // Catapult and bomb hits lower health; any other type only records m_DamageType. A
            // bomb also spawns the arrow prefab's explosion effect at pos.
            switch(damageType)
            {
                case DamageType.eDT_CatapultDamage:
                    healthControl.health -= m_DamageFromCatapults;
                    break;
                case DamageType.eDT_BombDamage:
                    healthControl.health -= m_DamageFromBombs;
                    _camController.CameraRumble(0.03f, 0.001f);
                    Instantiate(Arrow.GetComponent<HL_Arrow>()._explosonPFX, pos, Quaternion.identity);
                    break;
            }
            _HUD.GetComponent<HUD>().DisplayDamageHUD(DamageType.eDT_BombDamage);        
        }
    }

    public CharacterState GetState()
    {
        return _characterState;
    }


    /// <summary>
    /// Opens the gate that ApproveArrowTypeChange checks.
    /// </summary>
    void WaitingForApproval()
    {
        _approval = true;
    }

    /// ******* CHANGE PLAYER STATES ********
    public void ChangePlayerState(CharacterState state)
    {
        // Each target state is accepted only from particular current states, and every other
        // combination is ignored. Several targets call this method again, for example Crouch to
        // GetUp, so the checks after such a call see the new state.
        switch(state)
        {
        case CharacterState.Aim:
            // A plain Aim restores the HUD, crosshair, idle animation and bow; with a request
            // queued, those steps are skipped and the queued transition runs at once from Aim.
            if(_nextStateOnQ==CharacterState.NoState)
            {
                three3dHud.staticInGameUI.SetActive(true);
                GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable",true);
                three3dHud.staticCatapultButon.SetActive(false);
                _characterState = state;
                GetComponent<Animation>().CrossFade("AimIdle");
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Idle);
                if(IsInSlowMotion)
                    IsInSlowMotion=false;
            } 
            else 
            {
                three3dHud.staticInGameUI.SetActive(true);
                three3dHud.staticCatapultButon.SetActive(false);
                _characterState = state;
                // For example, leaving cover to run queues Crouch. On arrival OnReachedCoverPt
                // asks for Aim, this call moves from Aim into Crouch, and the next line clears the
                // queue.
                ChangePlayerState(_nextStateOnQ);
                _nextStateOnQ = CharacterState.NoState;
            }
            break;
        case CharacterState.Shoot:
            // Shooting needs Aim. From Crouch the shot is queued and GetUp starts, and a shot
            // requested during GetUp is queued as well.
            if(_characterState == CharacterState.Aim)
            {
                _characterState = state;
                if(_currArrowType == HL_Arrow.ArrowType.SplitArrow)
                {
                    GetComponent<Animation>().CrossFadeQueued("RajiniSplitShoot", 0.3f, QueueMode.PlayNow);
                } else {

                    // Slow motion follows only a non-split shot fired while the current wave is
                    // down to its last enemy and the player is aiming at an enemy; the arrow's
                    // front and effect children are then shown.
                    bool bCamFollow = CanCameraFollowArrowSlowMotion();
                    if(bCamFollow)
                    {
                        IsInSlowMotion=true;
                        ArrowSpawned.Find("Arrow_front").gameObject.SetActive(true);
                        ArrowSpawned.Find("Fx").gameObject.SetActive(true);
                        
                    }

                    GetComponent<Animation>().CrossFadeQueued("RajiniShoot", 0.3f, QueueMode.PlayNow);
                }           
                
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Shoot);
                
            }
            if(_characterState == CharacterState.Crouch)
            {
                _nextStateOnQ = CharacterState.Shoot;
                ChangePlayerState(CharacterState.GetUp);
            }
            if(_characterState == CharacterState.GetUp)
            {
                _nextStateOnQ = CharacterState.Shoot;
            }
            break;
        case CharacterState.RunLeft:
            // Leaves Aim only when a previous cover point exists. The starting distance seeds
            // DoubleCheckReach.
            if(_characterState == CharacterState.Aim && PlayerMovement(state))
            {
                three3dHud.staticInGameUI.SetActive(false);
                _characterState = state; 

                GetComponent<Animation>().CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, QueueMode.PlayNow);
                _prevCoverPtDist = Vector3.Distance(transform.position, _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position);
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
            }
            // The same run from cover also queues Crouch, so the player crouches again on arrival.
            if(_characterState == CharacterState.Crouch && PlayerMovement(state))
            {
                three3dHud.staticInGameUI.SetActive(false);
                _characterState = state;

                GetComponent<Animation>().CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, QueueMode.PlayNow);
                _nextStateOnQ = CharacterState.Crouch;
                _prevCoverPtDist = Vector3.Distance(transform.position, _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position);
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
            }
            break;
        case CharacterState.RunRight:
            if(_characterState == CharacterState.Aim && PlayerMovement(state))
            {
                three3dHud.staticInGameUI.SetActive(false);
                _characterState = state;

                GetComponent<Animation>().CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, QueueMode.PlayNow);
                _prevCoverPtDist = Vector3.Distance(transform.position, _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position);
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
            }
            if(_characterState == CharacterState.Crouch && PlayerMovement(state))
            {
                three3dHud.staticInGameUI.SetActive(false);
                _characterState = state;

                GetComponent<Animation>().CrossFadeQueued(_currTravesalAnim.ToString(), 0.3f, QueueMode.PlayNow);
                _nextStateOnQ = CharacterState.Crouch;
                _prevCoverPtDist = Vector3.Distance(transform.position, _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position);
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
            }
            break;
        case CharacterState.Crouch:
            // From Aim the cover animation plays unless a swat turn is still running, which lets a
            // crouched traversal finish. From Shoot or RapidFire the crouch is queued.
            if(_characterState == CharacterState.Aim)
            {
                _zoomIn = false;
                _characterState = state;
                if(!GetComponent<Animation>().IsPlaying("RajiniSwatTrunL") && !GetComponent<Animation>().IsPlaying("RajiniSwatTrunR"))
                {
                    GetComponent<Animation>().CrossFade(_currCoverPt.GetComponent<CoverTrigger1>()._coverAnimation.ToString());
                }
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
            }
            if(_characterState == CharacterState.RapidFire)
            {
                _nextStateOnQ = CharacterState.Crouch;
            }
            if(_characterState == CharacterState.Shoot)
            {
                 _nextStateOnQ = CharacterState.Crouch;
            }
            break;
        case CharacterState.GetUp:
            // Getting up is allowed only from Crouch and plays the cover point's uncover
            // animation.
            if(_characterState == CharacterState.Crouch)
            {
                _characterState = state;
                GetComponent<Animation>().CrossFade(_currCoverPt.GetComponent<CoverTrigger1>()._unCoverAnimation.ToString());
            }
            break;
        case CharacterState.RapidFire:
            // Rapid fire starts from Aim with its timer at zero; from Crouch or GetUp it is queued
            // like Shoot.
            if(_characterState==CharacterState.Aim)
            {
                _characterState = state;
                GetComponent<Animation>().CrossFade("RajiniRShoot");
                _tsRapidFireStarted = 0.0f;
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.RapidFire);
            }
            if(_characterState == CharacterState.Crouch)
            {
                 _nextStateOnQ = CharacterState.RapidFire;
                ChangePlayerState(CharacterState.GetUp);
            }
            if(_characterState == CharacterState.GetUp)
            {
                _nextStateOnQ = CharacterState.RapidFire;
            }
            break;
        case CharacterState.GetHit:
            // A hit interrupts only Aim, and it cancels zoom.
            if(_characterState == CharacterState.Aim)
            {
                _zoomIn = false;
                _characterState = state;
            }
            break;
        case CharacterState.SupportCatapult:
            // Both support abilities can start from Aim or Crouch. Both grey out the scene and
            // record their use in StatTracker.
            if(_characterState == CharacterState.Crouch || _characterState == CharacterState.Aim)
            {
                ChangeEnvironmentToGrey.Instance.ChangeSceneLook(true);
                _HUD.GetComponent<StatTracker>().AddCatapultUsed();
                three3dHud.staticInGameUI.SetActive(false);
                three3dHud.staticCatapultButon.SetActive(true);
                three3dHud.staticCatapultButon.transform.localScale = new Vector3(5.3f,5.3f,5.3f);

                _zoomIn = false;
                _characterState = state;
                // A destroyed marker compares equal to null in Unity, so a new one is made on each
                // use after the previous throw.
                if(_areaMarker==null)
                {
                    RaycastHit hit;                         
                    _markerX = 0.0f;     
                    _markerZ = 0.0f;

                    // Used when the downward ray from height 20 at the origin hits nothing.
                    Vector3 defaultPos = new Vector3(0.0f, -2.5f, 0.0f);
                    if(UnityEngine.Physics.Raycast(new Vector3(_markerX, 20.0f, _markerZ), -Vector3.up, out hit))
                    {
                      defaultPos = hit.point;
                    }

                    _areaMarker = Instantiate(_areaMarkerModel, defaultPos, new Quaternion(90, 0, 0, -90)) as Transform;

                }
                // The throw flag resets, so UpdateStates moves the marker and pulses the button
                // again.
                _tsCatapultAimed = 0.0f;
                _boulderThrown = false;
                _HUD.SendMessage("SetCatapultCntText", true);
            }
            break;
        case CharacterState.SupportRainofArrows:
            if(_characterState == CharacterState.Crouch || _characterState == CharacterState.Aim)
            {
                ChangeEnvironmentToGrey.Instance.ChangeSceneLook(true);
                _HUD.GetComponent<StatTracker>().AddRainOfArrowsUsed();
                three3dHud.staticInGameUI.SetActive(false);
                _zoomIn = false;
                _characterState = state;
                _ROAArrowRotation = false;
                _ROABowRotation = false;
                m_ElapsedAfterROAAnimation = 0.0f;
                m_ROAAnimationComplete =false;
                m_ROAAnimationComplete2 = false;
                GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable",false);
                // The animation and bow state follow the cover point's pose; a cover animation not
                // listed here plays neither.
                switch(_currCoverPt.GetComponent<CoverTrigger1>()._coverAnimation)
                {
                    case CoverTrigger1.CPtsCoverAnims.RajiniCrouch:
                        GetComponent<Animation>().CrossFade("ROA_C", 0.5f);
                        BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.ROA_C);
                        break;
                    case CoverTrigger1.CPtsCoverAnims.RajiniLCover:
                        GetComponent<Animation>().CrossFade("ROA_L", 0.5f);
                        BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.ROA_R);
                        break;
                    case CoverTrigger1.CPtsCoverAnims.RajiniRCover:
                        GetComponent<Animation>().CrossFade("ROA_R", 0.5f);
                        BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.ROA_R);
                        break;
                }
                _HUD.SendMessage("SetCatapultCntText", false);
            }
            break;
        case CharacterState.Victory:
            // Victory runs from Aim; from Crouch it is queued behind GetUp.
            if(_characterState == CharacterState.Aim)
            {
                //Play victory audio
                InGameAudioManager.Get().PlayAudioOnGameObject(gameObject,m_VictoryAudio,false);
                ChangeCurrArrowType(HL_Arrow.ArrowType.RegularArrow);
                SetLeaderBoardData();
                _characterState = state;
                _zoomIn = false;
                _tsWinLose = 0.0f;
                three3dHud.staticInGameUI.SetActive(false);
                GetComponent<Animation>().CrossFade("Victory_A", 0.5f);
                // Copies the y quaternion component of the cover point's rotation into the body
                // rotation and keeps the body's other components.
                float fLookAt = _currCoverPt.transform.rotation.y;
                Quaternion vRot = new Quaternion(transform.rotation.x, fLookAt, transform.rotation.z, transform.rotation.w);
                transform.rotation = vRot;
                // Creates the victory camera object at the current camera position, facing along
                // the cover point, and plays its animation clip.
                _victoryCamAnimObject = Instantiate(_victoryCamAnimObjectRef, _camController.CameraTransform.position, _currCoverPt.rotation) as Transform;
                _victoryCamAnimObject.GetComponent<Animation>().Play("Take 001");
                // Hides the held arrow's mesh for the celebration.
                ArrowSpawned.transform.Find("Arrow").GetComponent<SkinnedMeshRenderer>().enabled = false;
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
                GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable",false);
                Dictionary<string,string> _dictN=new Dictionary<string, string>();
                                    // Logs minutes, seconds divided by 60: for example 150 s is
                                    // logged as 2.5.
                                    _dictN.Add(Application.loadedLevelName+"_CompletionTime",Time.timeSinceLevelLoad/60 + "");
                Dictionary<string,string> _dictP=new Dictionary<string, string>();
                                    _dictP.Add(Application.loadedLevelName+"_Collected_coins",EconomyVisual.collectedCoins + "");
                if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)
                MeldeLia.PrivadorAnalytics.GetInstance().LogDict(_dictN);
                if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)
                MeldeLia.PrivadorAnalytics.GetInstance().LogDict(_dictP);
                if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)                      
                MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("Total_Victory_Count");

                // Shot accuracy is read from the HUD's StatTracker and logged under a key for this
                // level.
                float f = GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().GetAccuracy();          
                Dictionary<string,string> _dict=new Dictionary<string, string>();
                        _dict.Add(Application.loadedLevelName+"_Victory_Accuracy",f+"");
                if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)
                MeldeLia.PrivadorAnalytics.GetInstance().LogDict(_dict);

                //TIMEING FOR PARTICULAR LEVEL       
                PlayerPrefs.SetFloat(Application.loadedLevelName+"_CompletionTime",Time.timeSinceLevelLoad);
                // On this level the eleven stored completion times, in seconds, are summed and
                // logged in minutes; a level never finished reads as 0 by GetFloat's default.
                if(Application.loadedLevelName == "PalaceGrounds_Lvl05"){
                    float _totalTime = 
                    PlayerPrefs.GetFloat("CourtRoom_Lvl01_CompletionTime")+
                    PlayerPrefs.GetFloat("CourtRoom_Lvl02_CompletionTime")+
                    PlayerPrefs.GetFloat("CourtRoom_Lvl03_CompletionTime")+
                    PlayerPrefs.GetFloat("CourtRoom_Lvl04_CompletionTime")+
                    PlayerPrefs.GetFloat("CourtRoom_Lvl05_CompletionTime")+
                    PlayerPrefs.GetFloat("PalaceGrounds_Lvl01_CompletionTime")+
                    PlayerPrefs.GetFloat("PalaceGrounds_Lvl02_CompletionTime")+
                    PlayerPrefs.GetFloat("PalaceGrounds_Lvl03_CompletionTime")+
                    PlayerPrefs.GetFloat("PalaceGrounds_Lvl04_CompletionTime")+
                    PlayerPrefs.GetFloat("PalaceGrounds_Lvl05_CompletionTime")+
                    PlayerPrefs.GetFloat("Tutorial_Level_CompletionTime");
                    Dictionary<string,string> _finalDict=new Dictionary<string, string>();
                    _finalDict.Add("Total_Game_Completion_Time",(_totalTime/60 )+"");
                    if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)
                    MeldeLia.PrivadorAnalytics.GetInstance().LogDict(_finalDict);
                }
                
                // The interstitial is requested right at victory, and after defeat only once the
                // defeat animation ends.
                PrivadorIntertitial.GetInstance().ShowInterstitial(true);
            }
             if(_characterState == CharacterState.Crouch)
            {
                 _nextStateOnQ = CharacterState.Victory;
                ChangePlayerState(CharacterState.GetUp);
            }
            break;
        case CharacterState.Defeated:
            // Mirrors Victory: it runs from Aim, is queued behind GetUp from Crouch, and logs
            // defeat counts and accuracy instead of times.
            if(_characterState == CharacterState.Aim)
            {
                ChangeCurrArrowType(HL_Arrow.ArrowType.RegularArrow);
                SetLeaderBoardData();
                _characterState = state;
                _zoomIn = false;
                _tsWinLose = 0.0f;
                three3dHud.staticInGameUI.SetActive(false);
                GetComponent<Animation>().CrossFade("Defeated", 0.5f);
                BowSpawned.SendMessage("ChangeBowState", LL_Bow.BowState.Normal);
                ArrowSpawned.transform.Find("Arrow").GetComponent<SkinnedMeshRenderer>().enabled = false;
                // Creates the defeat camera object at the camera position, facing along the cover
                // point, and plays its clip.
                _defeatedCamAnimObject = Instantiate(_defeatedCamAnimObjectRef, _camController.CameraTransform.position, _currCoverPt.rotation) as Transform;
                _defeatedCamAnimObject.GetComponent<Animation>().Play("Take 001");
                float fLookAt = _currCoverPt.transform.rotation.y;
                Quaternion vRot = new Quaternion(transform.rotation.x, fLookAt, transform.rotation.z, transform.rotation.w);
                transform.rotation = vRot;
                GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable",false);

                if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)
                MeldeLia.PrivadorAnalytics.GetInstance().LogEvent(Application.loadedLevelName+"_Defeated_Count");
                if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)
                MeldeLia.PrivadorAnalytics.GetInstance().LogEvent("Total_Defeats_Count");
                
                float f = GameObject.FindGameObjectWithTag("HUD").GetComponent<StatTracker>().GetAccuracy();            
                Dictionary<string,string> _dict=new Dictionary<string, string>();
                        _dict.Add(Application.loadedLevelName+"_Defeated_Accuracy",f+"");   
                if(MeldeLia.PrivadorAnalytics.GetInstance()!=null)
                MeldeLia.PrivadorAnalytics.GetInstance().LogDict(_dict);
            }
             if(_characterState == CharacterState.Crouch)
            {
                 _nextStateOnQ = CharacterState.Defeated;
                ChangePlayerState(CharacterState.GetUp);
            }
            break;
        case CharacterState.IntroRun:
            // Needs NoState and Cover3. The starting distance seeds DoubleCheckReach for the run.
            if(_characterState == CharacterState.NoState && PlayerMovement(state))
            {
                _characterState = state;
                GetComponent<Animation>().CrossFade("IntroRunDive", 0.3f);
                _prevCoverPtDist = Vector3.Distance(transform.position, Cover3.position);
                GameObject.FindGameObjectWithTag("HUD").SendMessage("CrosshairEnable",false);
            }
            break;
        }
    }

    /// <summary>
    /// Adds the current scorecard value to three PlayerPrefs totals: one keyed by day, month and
    /// year written together, one by month and year, and an all-time one. Then it starts the
    /// upload. It runs on both Victory and Defeated.
    /// </summary>
    void SetLeaderBoardData()
    {
            //setting h/s leader data value for a day
            PlayerPrefs.SetInt("HeadShots"+DateTime.Now.Day+DateTime.Now.Month+DateTime.Now.Year,
                PlayerPrefs.GetInt("HeadShots"+DateTime.Now.Day+DateTime.Now.Month+DateTime.Now.Year)+
                _HUD.GetComponent<ScorecardScreen>().ScorecardData());
            //setting h/s leader data for particular month
            PlayerPrefs.SetInt("HeadShots"+DateTime.Now.Month+DateTime.Now.Year,
                PlayerPrefs.GetInt("HeadShots"+DateTime.Now.Month+DateTime.Now.Year)+
                _HUD.GetComponent<ScorecardScreen>().ScorecardData());
            //setting h/s leader data global value(All time)
            PlayerPrefs.SetInt("HeadShots",PlayerPrefs.GetInt("HeadShots")+_HUD.GetComponent<ScorecardScreen>().ScorecardData());
            // Started by name, so the string has to match the coroutine's method name.
            StartCoroutine("SendDailyData");
    }
    
    IEnumerator SendDailyData()
    {
        // Sends the scorecard value and the URL-escaped token as query parameters of a GET
        // request.
        WWW senddata = new WWW("https://203.0.113.10/GSCommonBoardDev/scoreManager.php?action=update&app_token=YOUR_APP_TOKEN&fid=0&uid="+WWW.EscapeURL(GCManager.gc_token + "")+"&value="+_HUD.GetComponent<ScorecardScreen>().ScorecardData().ToString()+"&time=0&money=0&daily=true&monthly=true&weekly=true");
        // yield until the download is done
        yield return senddata;
 
        // was there an error?
        if (senddata.error!=null) 
        {
            // A failure is only logged; the score is not resent.
            Debug.Log("Sending daily data failed");
        }
    }

    /// <summary>
    /// Sends the same request, with GCManager._fbtoken as the uid.
    /// </summary>
    IEnumerator SendFaceBookDailyData()
    {
        WWW senddata = new WWW("https://203.0.113.10/GSCommonBoardDev/scoreManager.php?action=update&app_token=YOUR_APP_TOKEN&fid=0&uid="+WWW.EscapeURL(GCManager._fbtoken + "")+"&value="+_HUD.GetComponent<ScorecardScreen>().ScorecardData().ToString()+"&time=0&money=0&daily=true&monthly=true&weekly=true");
        // yield until the download is done
        yield return senddata;
 
        // was there an error?
        if (senddata.error!=null) 
        {
            Debug.Log("Sending daily data failed");
        }
    }

    void OnReachedCoverPt(GameObject coverPt)
    {
        _currCoverPt = coverPt.transform;
        // Snaps the player to the cover point's X and Z and keeps the current height.
        transform.position = new Vector3(coverPt.transform.position.x, transform.position.y, coverPt.transform.position.z);
        // Entering Aim here also replays a queued Crouch or other deferred state.
        ChangePlayerState(CharacterState.Aim);
        // Turns the player to face away from the camera.
        PlayerRotToCamRot();
        // The left and right traversal buttons are disabled when this cover point has no neighbour
        // on that side.
        if(_currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint)
        {
            _HUD.SendMessage("DisableTraversalLeft", false);
        } 
        else 
        {
            _HUD.SendMessage("DisableTraversalLeft", true);
        }

        if(_currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint)
        {
            _HUD.SendMessage("DisableTraversalRight", false);
        } 
        else 
        {
            _HUD.SendMessage("DisableTraversalRight", true);
        }
        
    }

    /// <summary>
    /// Detects arrival by overshoot: once the distance to the target stops shrinking, the player
    /// has passed it. For example, readings of 3.0, 1.2 and 0.4 keep running, and a following 0.6
    /// is larger than 0.4, so the player arrives.
    /// </summary>
    void DoubleCheckReach()
    {
        Vector3 _distFrmPt = Vector3.zero;
        if(_characterState == CharacterState.RunLeft)
        {                
            _distFrmPt = _currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.position ;
        }
        if(_characterState == CharacterState.RunRight)
        {
            _distFrmPt = _currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.position  ;
        }

        // Compared against the previous frame's value, which the state change seeded when the run
        // began.
        float _tempCoverPtDist = Vector3.Distance(transform.position, _distFrmPt);
        if(_prevCoverPtDist < _tempCoverPtDist)
        {
            if(_characterState == CharacterState.RunLeft)
            {                
                OnReachedCoverPt(_currCoverPt.GetComponent<CoverTrigger1>()._prevCoverPoint.gameObject);
            }
            if(_characterState == CharacterState.RunRight)
            {
                OnReachedCoverPt(_currCoverPt.GetComponent<CoverTrigger1>()._nextCoverPoint.gameObject);
            }
        }
        // Stored every frame, including the arrival frame.
        _prevCoverPtDist = _tempCoverPtDist;
    }

    /// <summary>
    /// Faces along the flat line from camera to player, so the camera ends up behind the player.
    /// </summary>
    void PlayerRotToCamRot()
    {
        Vector3 distFrmCam = transform.position - _camController.CameraTransform.position;
        Vector3 _playerDir = new Vector3(distFrmCam.x, 0.0f, distFrmCam.z);

        Quaternion vRot = Quaternion.LookRotation(_playerDir);
        transform.rotation = vRot ;
    }

    /// <summary>
    /// Flips zoom and passes the new value to the camera controller.
    /// </summary>
    void ChangeZoomMode()
    {
        _zoomIn = !_zoomIn;
        _camController.SetZoomDist(_zoomIn);
    }

    public bool GetZoomedStatus()
    {
        return _zoomIn;
    }

    /// <summary>
    /// Passes at most one arrow type change to the HUD for each time WaitingForApproval runs.
    /// </summary>
    void ApproveArrowTypeChange()
    {
        if(_approval)
        {
            _HUD.SendMessage("ArrowTypeChange");
            _approval = false;
        }
    }

    //spawns new arrow!!!!!!!!!!!
    void SpawnNewArrow()
    {
        // In RapidFire after 2 s no new arrow is made: a pending type change is sent and the blend
        // animation plays instead.
        bool bAnim = false;
        if(_characterState == CharacterState.RapidFire)
        {
            if(_tsRapidFireStarted >= 2.0f)
            {
                ApproveArrowTypeChange();
                bAnim = true;
                GetComponent<Animation>().Play("RapidShootBlend");
            }
        }

        if(!bAnim)
        {
            // Each new arrow is made at the attach point with its collider off, and the current
            // arrow type is applied to it again.
            ArrowSpawned = Instantiate(Arrow, new Vector3(0.0f, 0.0f, 0.0f), ArrowAttachPt.rotation) as Transform;
            ArrowSpawned.parent = ArrowAttachPt;
            ArrowSpawned.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            ArrowSpawned.localRotation = new Quaternion(180.0f, 0.0f, 0.0f, 0.0f);
            ArrowSpawned.GetComponent<BoxCollider>().enabled = false;
            ChangeCurrArrowType(_currArrowType);
            _arrowInHand = true;
        }
    }

    /// <summary>
    /// Sends the type to whatever arrow ArrowSpawned holds, which may be one already in flight.
    /// </summary>
    public void ChangeCurrArrowType(HL_Arrow.ArrowType type)
    {
        _currArrowType = type;
        ArrowSpawned.SendMessage("SetArrowType",_currArrowType);
    }

    public HL_Arrow.ArrowType GetCurrArrowType()
    {
        return _currArrowType;
    }

    /// <summary>
    /// Plays only when sound is enabled, with 1 as the default, and when the clip is set; it is
    /// skipped while the AudioSource is busy.
    /// </summary>
    public void PlayRapidFireAudio()
    {
        if(PlayerPrefs.GetInt("sound", 1) == 1 && m_RapidFireSound != null)
        {
            if(GetComponent<AudioSource>().isPlaying == false)
                InGameAudioManager.Get().PlayAudioOnGameObject(gameObject, m_RapidFireSound, false);
        }
    }

    /// <summary>
    /// Releases the held arrow. The split arrow gets its id, and only regular arrows count toward
    /// the fired-arrow stat.
    /// </summary>
    void ChangeArrowState(int id)
    {
        if(_currArrowType == HL_Arrow.ArrowType.SplitArrow)
        {
            ArrowSpawned.SendMessage("SetID", id);
        }
        if(_currArrowType == HL_Arrow.ArrowType.RegularArrow)
        {
            _HUD.GetComponent<StatTracker>().AddArrowFired();
        }

        //sound stuffs
        if(PlayerPrefs.GetInt("sound", 1) == 1)
        {
            if(_currArrowType == HL_Arrow.ArrowType.RegularArrow)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(m_ShootSound);
            }
            else if(_currArrowType == HL_Arrow.ArrowType.ExplosiveArrow)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(m_ShootSound);
            }
            else if(_currArrowType == HL_Arrow.ArrowType.SplitArrow)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(m_SplitShotSound);
            }
        }
        // The collider comes on only at release, so the arrow cannot collide while held.
        ArrowSpawned.GetComponent<BoxCollider>().enabled = true;
        ArrowSpawned.SendMessage("SetState", HL_Arrow.ArrowState.FlyFromPlayer);
        // Detaches every child of the attach point so the arrow flies free of the hand.
        ArrowAttachPt.DetachChildren();
        // Clearing this makes Aim spawn a new arrow on its next frame.
        _arrowInHand = false;
    }

    public Transform GetCurrCoverPt()
    {
        return _currCoverPt;
    }

    public Transform GetCrouchCamController()
    {
        return _CrouchCamController;
    }

    /// <summary>
    /// Takes effect only in Crouch; ids 1 to 3 pick the crouch, left cover or right cover idle, and
    /// any other id does nothing.
    /// </summary>
    void CoverIdleAnims(int id)
    {
        if(_characterState == CharacterState.Crouch)
        {
            switch(id)
            {
                case 1:
                    GetComponent<Animation>().CrossFade("CrouchBreath");
                    break;
                case 2:
                    GetComponent<Animation>().CrossFade("LCoverIdle");
                    break;
                case 3:
                    GetComponent<Animation>().CrossFade("RCoverIdle");
                    break;
            }
        }
    }

    public Transform GetAreaMarker()
    {
        return _areaMarker;
    }

    public void SetMarkerXZ(float x, float z)
    {
        _markerX = x;
        _markerZ = z;
    }

    public void SwapToRegularArrow()
    {
        // The paid arrow is still in hand (or its rapid fire goes on), so the swap waits for the next arrow.
        _swapToRegularArrow = true;
    }

    /// <summary>
    /// In SupportCatapult this throws the boulder at the marker. Otherwise the current arrow type
    /// picks Shoot or RapidFire and the HUD arrow count drops.
    /// </summary>
    void FireShootLaunch()
    {
        if(_characterState == CharacterState.SupportCatapult)
        {
            _boulderThrown = true;
            _catapult.SendMessage("SetTargetLoc", _areaMarker.position);
            _catapult.SendMessage("SetBoulderToFly");
            // The marker outlives the throw by one second; the next catapult use makes a new one.
            Destroy(_areaMarker.gameObject, 1.0f);
        }
        else
        {
            switch(_currArrowType)
            {
                case HL_Arrow.ArrowType.RegularArrow:
                    ChangePlayerState(CharacterState.Shoot);
                    GameObject.FindGameObjectWithTag("HUD").SendMessage("ReduceArrowCnt");
                    break;
                case HL_Arrow.ArrowType.ExplosiveArrow:
                    ChangePlayerState(CharacterState.Shoot);
                    GameObject.FindGameObjectWithTag("HUD").SendMessage("ReduceArrowCnt");
                    break;
                case HL_Arrow.ArrowType.SplitArrow:
                    ChangePlayerState(CharacterState.Shoot);
                    GameObject.FindGameObjectWithTag("HUD").SendMessage("ReduceArrowCnt");
                    break;
                case HL_Arrow.ArrowType.RapidArrow:
                    ChangePlayerState(CharacterState.RapidFire);
                    GameObject.FindGameObjectWithTag("HUD").SendMessage("ReduceArrowCnt");
                    break;
            }
        }

    }

    public bool GetBoulderThrown()
    {
        return _boulderThrown;
    }

    public Transform GetCatapult()
    {
        return _catapult;
    }
    public CharacterState GetPrevState()
    {
        return _prevCharState;
    }

    /// <summary>
    /// Restores the scene look and sets the flag that moves UpdateStates out of its first
    /// rain-of-arrows phase.
    /// </summary>
    private void ROAAnimComplete()
    {
        ChangeEnvironmentToGrey.Instance.ChangeSceneLook(false);
        m_ROAAnimationComplete = true;
    }

    public float ElapsedAfterRainOfArrowsAnimation
    {
        get
        {
            return m_ElapsedAfterROAAnimation;
        }
    }

    public float DelayAfterRainOfArrowsAnimation
    {
        get
        {
            return m_DelayAfterROAAnimation;
        }
    }

    public bool RainOfArrowsAnimationComplete
    {
        get
        {
            return m_ROAAnimationComplete;
        }
    }

    public bool RainOfArrowsAnimationComplete2
    {
        get
        {
            return m_ROAAnimationComplete2;
        }
    }

    /// <summary>
    /// Reads health straight from healthControl.
    /// </summary>
    public float Health
    {
    	get
    	{
    		return healthControl.health;
    	}
    }

    public Transform GetArrowPrefab()
    {
        return Arrow;
    }

    /// <summary>
    /// Returns null when no arrow reference exists.
    /// </summary>
    public GameObject GetSpwanedArrow()
    {
        if(ArrowSpawned != null)
        {
            return ArrowSpawned.gameObject;
        }

        return null;
    }

    /// <summary>
    /// In the rain-of-arrows state a launch effect is attached to the arrow's front node.
    /// SetFollowROA is sent to this object in every state.
    /// </summary>
    private void SetCamFollowROA()
    {
        if(GetState() == CharacterState.SupportRainofArrows)
        {
            m_RainOfArrowsLaunchParticle = Instantiate(m_RainOfArrowsLaunchParticlePrefab, ArrowSpawned.position, m_RainOfArrowsLaunchParticlePrefab.transform.rotation) as GameObject;
            m_RainOfArrowsLaunchParticle.transform.parent = ArrowSpawned.Find("Arrow_J").Find("mh_Frntnode");
            m_RainOfArrowsLaunchParticle.transform.localPosition = Vector3.zero;
        }
        gameObject.SendMessage("SetFollowROA");
    }

    public float GetDamageForBombs()
    {
        return m_DamageFromBombs;
    }

    /// <summary>
    /// Attaches a trail effect to the arrow's front node in the rain-of-arrows state, and then
    /// always allows the arrow to turn toward the bow.
    /// </summary>
    private void SetArrowRotation()
    {
        if(GetState() == CharacterState.SupportRainofArrows)
        {
            m_RainOfArrowsLaunchTrailParticle = Instantiate(m_RainOfArrowsLaunchTrailParticlePrefab, ArrowSpawned.position, m_RainOfArrowsLaunchTrailParticlePrefab.transform.rotation) as GameObject;
            m_RainOfArrowsLaunchTrailParticle.transform.parent = ArrowSpawned.Find("Arrow_J").Find("mh_Frntnode");
            m_RainOfArrowsLaunchTrailParticle.transform.localPosition = Vector3.zero;
        }
        _ROAArrowRotation = true;
    }

    private void SetBowRotation()
    {
        _ROABowRotation = true;
    }

    /// <summary>
    /// Marks the second completion flag and queues the idle animation that matches the cover pose.
    /// </summary>
    private void ROAAinmCompletedEvent()
    {
        m_ROAAnimationComplete2 = true;
        switch(_currCoverPt.GetComponent<CoverTrigger1>()._coverAnimation)
        {
            case CoverTrigger1.CPtsCoverAnims.RajiniCrouch:
                GetComponent<Animation>().CrossFadeQueued("CrouchBreath", 0.3f, QueueMode.PlayNow);
                break;
            case CoverTrigger1.CPtsCoverAnims.RajiniLCover:
                GetComponent<Animation>().CrossFadeQueued("LCoverIdle", 0.3f, QueueMode.PlayNow);
                break;
            case CoverTrigger1.CPtsCoverAnims.RajiniRCover:
                GetComponent<Animation>().CrossFadeQueued("RCoverIdle", 0.3f, QueueMode.PlayNow);
                break;
        }
    }

    /// <summary>
    /// 0.1 rather than 0, because UpdateStates counts _tsWinLose only while it is above zero.
    /// </summary>
    private void VictoryAnimationCompleted()
    {
        _tsWinLose = 0.1f;
    }

    /// <summary>
    /// Shows the interstitial and then the defeat screen; this needs the 3D HUD reference that
    /// Start found.
    /// </summary>
    private void DefeatedAnimationCompleted()
    {
        PrivadorIntertitial.GetInstance().ShowInterstitial(true);
        m_three3dHudScriptRef.DeafeatedScreen.SetActive(true);
    }

    public Transform GetVictoryCamObj()
    {
        return _victoryCamAnimObject;
    }

    public Transform GetDefeatedCamObj()
    {
        return _defeatedCamAnimObject;
    }

    //PROPERTIES - PUBLIC VARIABLES

    bool isInSlowMotion = false;
    public GameObject m_RainOfArrowsLaunchParticlePrefab;
    GameObject m_RainOfArrowsLaunchParticle;
    /// <summary>
    /// Chooses the particle mode of RainOfArrows instead of spawning arrow prefabs.
    /// </summary>
    public bool m_ParticleMethod;
    GameObject[] m_RainOfArrowsParticleObjects;
    /// <summary>
    /// Seconds of particle emission before every AI unit is hit; the sequence ends half a second
    /// later.
    /// </summary>
    public float m_TimeForRainOfArrows;
    public float m_DelayAfterROAAnimation;
    public GameObject m_RainOfArrowsPrefab;
    /// <summary>
    /// How many prefab arrows the prefab mode spawns before it ends.
    /// </summary>
    public int m_NumberOfArrows;

    GameObject[] m_UnitsToKill;
    int m_CurrentKilledUnit;
    int m_CurrentArrowFromRain;
    /// <summary>
    /// In the prefab mode this counts down between spawns; in the particle mode it counts up from
    /// the start of emission.
    /// </summary>
    float m_ElapsedSinceLastArrow_ROA;
    bool m_ROAAnimationComplete;
    bool m_ROAAnimationComplete2;
    /// <summary>
    /// Compared with m_DelayAfterROAAnimation in UpdateStates; ROAAnimComplete leads to it being
    /// pushed past the delay.
    /// </summary>
    float m_ElapsedAfterROAAnimation;
    bool m_ROAEmissionBegun;
    public float m_DamageFromArrows;
    public float m_DamageFromAxes;
    public float m_DamageFromSpears;
    public float m_DamageFromBombs;
    public float m_DamageFromCatapults;
    GameObject m_AdMobListener;
    GameObject m_AdMobManager;
    DamageType m_DamageType;
    three3dHud m_three3dHudScriptRef;


    public Transform _victoryCamAnimObjectRef;
    public Transform _defeatedCamAnimObjectRef;

    private Transform _victoryCamAnimObject;
    private Transform _defeatedCamAnimObject;
    private float _splineLookAtRot;



    // sound //
    public AudioClip m_ShootSound;
    public AudioClip m_RapidFireSound;
    public AudioClip m_SplitShotSound;
    /// <summary>
    /// Oscillates between about -0.1 and 1.1 and is added to the catapult button's base scale of
    /// 5.3.
    /// </summary>
    private float _btnTweenVal;
    private float _btnTweenIncrementer = 0.1f;
    /// <summary>
    /// Makes sure the particle mode hits the AI units once per use.
    /// </summary>
    private bool m_JustOnce;
    private GameObject m_RainOfArrowsLaunchTrailParticle;
    public GameObject m_RainOfArrowsLaunchTrailParticlePrefab;

    private GameObject CameraObj_FollowingArrow;

    AISpawnSystem aiSpawnSystem;
    /// <summary>
    /// Slow motion follows a shot only when the wave's last enemy remains and the player is aiming
    /// at an enemy.
    /// </summary>
    private bool CanCameraFollowArrowSlowMotion()
    {
        bool CanCameraFollowArrowSlowMotion = false;
        
        CanCameraFollowArrowSlowMotion = aiSpawnSystem.IsLastAIPlayerInCurrentWave;

        return CanCameraFollowArrowSlowMotion&&this.IsAimingAtEnemy;
    }
}
