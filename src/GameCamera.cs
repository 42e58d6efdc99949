/*
 * Drives the main game camera through a ski jump as a singleton state machine. Other code picks a
 * shot with setState, and every LateUpdate runs the matching per-state update, which places and
 * aims myMainCamera relative to the current jumper, track points or a podium transform. After that
 * placement, LateUpdate adds shared effects in a fixed order: speed-rush particles, jumper and ski
 * rendering toggles, wind roll, device-tilt pitch and shadow distance. Shot timing comes from
 * myStateTime, which setState resets and LateUpdate advances. SetMainCamera must run before
 * setState or LateUpdate touch myMainCamera, and AttachEffects must run before the pause and
 * resume calls use the particle system.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameCamera : MonoBehaviour
{
    /// <summary>
    /// Shots the camera can be in. A state with no case in LateUpdate's switch, such as the
    /// STATE_TEST values and STATE_END, leaves the camera where it was, while the shared effects
    /// after the switch still run.
    /// </summary>
    public enum CameraState
    {
        STATE_NONE = 0,
        STATE_PREVIEW,
        STATE_INTRO,
        STATE_WAIT_TO_LAUNCH,
        STATE_SLIDING,
        STATE_JUMPER1,
        STATE_JUMPER2,
        STATE_JUMPER3,
        STATE_AIR_LAUNCH,
        STATE_FALL,
        STATE_START_POS,
        STATE_REPLAY,
        STATE_JUMP_SUMMARY,

        STATE_REPLAY_SIDE_LEFT,
        STATE_REPLAY_SIDE_RIGHT,
        STATE_REPLAY_BEHIND,
        STATE_REPLAY_END_OF_RAMP,

        STATE_REPLAY_STATIC1,
        STATE_REPLAY_STATIC3,
        STATE_REPLAY_STATIC_HILL_RECORD,

        STATE_REPLAY_STATIC_TRACK_UNIQUE,

        STATE_REPLAY_LAND,

        STATE_VIDEO_ADVERT,

        STATE_PODIUM,

        STATE_TEST_1,
        STATE_TEST_2,
        STATE_TEST_3,
        STATE_TEST_4,
        STATE_TEST_5,

        STATE_END
    };

    /// <summary>
    /// Set in Awake and cleared in OnDestroy. With two instances the last Awake wins, and
    /// destroying either one nulls it.
    /// </summary>
    static GameCamera s_instance = null;

    /// <summary>
    /// Chooses one of three preview shots, 0 to 2. Start randomizes it, and each entry into
    /// STATE_PREVIEW advances it, wrapping from 2 back to 0.
    /// </summary>
    int myPreviewCameraIndex = 0;    

    Camera myMainCamera = null;
    Camera mySkiCamera = null;
    public GameObject myRushParticlePrefab;
    /// <summary>
    /// Receives the rush intensity through its Speed property; found on the root of the instance
    /// spawned by AttachEffects.
    /// </summary>
    EffectRush myRushParticleScript;
    ParticleSystem myRushParticleSystem = null;

    /// <summary>
    /// Rush intensity in the range 0 to 1. RushOn raises it and RushOff lowers it, so it eases in
    /// and out across state changes.
    /// </summary>
    float myRushSpeed = 0;

    Vector3 myShakeOffset = Vector3.zero;

    CameraState myState = CameraState.STATE_NONE;
    /// <summary>
    /// Seconds since the last setState, advanced at the end of each unpaused LateUpdate; all timed
    /// shot moves read it.
    /// </summary>
    float myStateTime = 0;

    CameraState m_CameraStateDebug = CameraState.STATE_NONE;

    /// <summary>
    /// Yaw in degrees about the world up axis. STATE_REPLAY_LAND and LookAtPlayerOrbit both use it,
    /// and setState zeroes it for several states.
    /// </summary>
    float myCameraOrbitAngle = 0;

    /// <summary>
    /// Seconds the preview shots take to finish their move, after which they hold still.
    /// </summary>
    float myPreviewLerpTime = 5;

    GameObject myCameraTargetObject;
    /// <summary>
    /// Transform of an empty object created in Start; LerpCamera eases the camera toward it.
    /// </summary>
    Transform myCameraTarget;

    float myCameraTilt = 0;
    /// <summary>
    /// Degrees of roll set from outside through AddCameraAntiRoll or SetCameraAntiRoll. It is
    /// summed with myCameraWindRoll in LateUpdate.
    /// </summary>
    float myCameraAntiRoll = 0;
    float myCameraWindRoll = 0;
    /// <summary>
    /// The clamped sum of anti-roll and wind roll from the last frame the jumper was exposed to
    /// wind; the roll queries below read it.
    /// </summary>
    float myCameraCombinedRoll = 0;

    /// <summary>
    /// Grows in LookAtPlayerOrbit up to 6 and resets to 1 on entering STATE_FALL. It sets both the
    /// camera height and the orbit radius.
    /// </summary>
    float myCameraOrbitHeight = 1;
    /// <summary>
    /// Base field of view in degrees. setDiffFOV always writes this plus an offset, so offsets
    /// never add up across calls.
    /// </summary>
    float myDefaultFOV = 55;
    /// <summary>
    /// Limit in degrees for each roll source and for their sum.
    /// </summary>
    float myMaxWindCameraRoll = 20;

    Transform myPodiumCamera = null;

    /// <summary>
    /// Dereferences the particle system without a check, so AttachEffects must already have run.
    /// </summary>
    public void onPauseGame()
    {
        myRushParticleSystem.Pause();
    }

    public void onResumeGame()
    {
        myRushParticleSystem.Play();
    }

    /// <summary>
    /// Registers the singleton. The main camera stays null until SetMainCamera, and setState and
    /// LateUpdate need it.
    /// </summary>
    void Awake()
    {
        s_instance = this;
        myMainCamera = null;                
    }

    void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Returns null before any Awake and after the instance is destroyed, so callers that outlive
    /// the scene must check.
    /// </summary>
    public static GameCamera Instance()
    {
        return s_instance;
    }

    public void Disable()
    {
        // Deactivating the object also stops LateUpdate, freezing the camera wherever the last
        // frame left it.
        gameObject.SetActive(false);
    }

    public void SetSkiCamera(Camera aCamera)
    {       
        mySkiCamera = aCamera;
    }

    public void SetMainCamera(Camera aCamera)
    {
        myMainCamera = aCamera;        
    }

    /// <summary>
    /// Parents the rush effect to GameManager's main camera so it moves with the view. The effect
    /// is stopped at once, so it only shows after RushOn plays it.
    /// </summary>
    public void AttachEffects()
    {
        GameObject effect = GameObject.Instantiate(myRushParticlePrefab, GameManager.Instance().GetMainCamera().transform);
        myRushParticleSystem = effect.gameObject.GetComponentInChildren<ParticleSystem>();
        myRushParticleSystem.Stop();
        myRushParticleScript = effect.GetComponent<EffectRush>();
    }

    void Shake(float aIntensity)
    {
        // The jitter radius is 0.03 per unit of intensity, so an intensity of 4 displaces the
        // camera by up to 0.12 units in a random direction.
        float shakeAmount = 0.03f * aIntensity;
        Vector3 offset = Random.insideUnitSphere * shakeAmount;
        // The base position is read from GameManager's main camera, while the result is written to
        // myMainCamera.
        Vector3 pos = GameManager.Instance().GetMainCamera().transform.position;
        pos += offset;

        myMainCamera.transform.position = pos;
    }

    /// <summary>
    /// Increases rush intensity in proportion to speed and reactivates and restarts the particles
    /// if RushOff turned them off.
    /// </summary>
    void RushOn()
    {
        if(!myRushParticleSystem)
        {
            return;
        }

        // Rises by 0.015 × kph per second. At 90 kph that is 1.35 per second, so the cap of 1 is
        // reached in about 0.74 s.
        myRushSpeed += SkiJumperData.Instance().GetActiveSkiJumper().GetVelocityInKph() * 0.015f * Globals.deltaTime();
        myRushSpeed = Mathf.Min(1, myRushSpeed);

        if(!myRushParticleSystem.gameObject.activeSelf)
        {
            myRushParticleSystem.gameObject.SetActive(true);
        }
        if(!myRushParticleSystem.isPlaying)
        {
            myRushParticleSystem.Play();
        }

        myRushParticleScript.Speed = myRushSpeed;
    }

    /// <summary>
    /// Lowers rush intensity by 0.75 per second, so a full rush fades out in about 1.33 s. The
    /// decay happens even with no particle system, unlike RushOn, which returns first.
    /// </summary>
    void RushOff()
    {
        myRushSpeed -= 0.75f * Globals.deltaTime();
        myRushSpeed = Mathf.Max(0, myRushSpeed);

        if(!myRushParticleSystem)
        {
            return;
        }

        // At zero the particle object is hidden rather than stopped; RushOn turns it back on. If
        // it is already hidden, the else branch just writes a speed of 0.
        if(myRushSpeed <= 0 && myRushParticleSystem.gameObject.activeSelf)
        {
            myRushParticleSystem.gameObject.SetActive(false);
        }
        else
        {
            myRushParticleScript.Speed = myRushSpeed;
        }
    }

    /// <summary>
    /// Adds roll at a rate tied to frame time. aValue is doubled and then scaled by 100 degrees per
    /// second. For example, aValue 0.5 at 60 fps adds 1 × 100 / 60 ≈ 1.67 degrees per call, clamped
    /// to ±20.
    /// </summary>
    public void AddCameraAntiRoll(float aValue)
    {
        aValue *= 2 ;
        float maxDegreesPerSec = 100;
        // Uses Time.deltaTime rather than the Globals.deltaTime that the rest of the class uses.
        float degreesPerframe = maxDegreesPerSec * Time.deltaTime;
        myCameraAntiRoll += aValue * degreesPerframe;
        myCameraAntiRoll = Mathf.Clamp(myCameraAntiRoll, -myMaxWindCameraRoll, myMaxWindCameraRoll);
    }

    /// <summary>
    /// Maps aValue linearly from +20 at 0 to −20 at 1, so 0.5 gives no roll. Input outside 0 to 1
    /// is not clamped here, but LateUpdate clamps the sum.
    /// </summary>
    public void SetCameraAntiRoll(float aValue)
    {
        myCameraAntiRoll = myMaxWindCameraRoll + -(myMaxWindCameraRoll * 2) * aValue;
    }

    /// <summary>
    /// The clamp range scales with the size of aValue, so 0.5 allows ±10 degrees, and 0 forces the
    /// wind roll back to 0. The step is not scaled by frame time.
    /// </summary>
    public void AddCameraWindRoll(float aValue, float aStrength)
    {
        float maxRoll = Mathf.Abs(aValue) * myMaxWindCameraRoll;        
        myCameraWindRoll += aValue * aStrength;
        myCameraWindRoll = Mathf.Clamp(myCameraWindRoll, -maxRoll, maxRoll);
    }

    public float getCombinedCameraRoll()
    {
        return myCameraCombinedRoll;
    }

    /// <summary>
    /// Raw accelerometer y; LateUpdate multiplies it by 20 to get a pitch target in degrees.
    /// </summary>
    public float getTilt()
    {
        return Input.acceleration.y;
    }

    /// <summary>
    /// Reports a roll of at least 3 degrees. Between −3 and 3, both this and CameraRollNeedsRight
    /// return false.
    /// </summary>
    public bool CameraRollNeedsLeft()
    {
        if(myCameraCombinedRoll >= 3)
        {
            return true;
        }
        return false;
    }

    public bool CameraRollNeedsRight()
    {
        if (myCameraCombinedRoll <= -3)
        {
            return true;
        }
        return false;
    }

    public CameraState getCameraMode()
    {
        return myState;
    }

    /// <summary>
    /// The transform must stay non-null while STATE_PODIUM is active, because UpdateCameraPodium
    /// reads it every frame.
    /// </summary>
    public void SetPodiumCamera(Transform aCamera)
    {
        myPodiumCamera = aCamera;
        setState(CameraState.STATE_PODIUM);
    }

    /// <summary>
    /// Every call, including one that repeats the current state, zeroes the shot timer and restores
    /// the default field of view before the state-specific setup runs.
    /// </summary>
    public void setState(CameraState aState)
    {
        myState = aState;
        myStateTime = 0;

        setDiffFOV(0);

        switch (aState)
        {
            // Each new entry into preview cycles to the next of the three preview shots.
            case CameraState.STATE_PREVIEW:
                myPreviewCameraIndex++;
                if (myPreviewCameraIndex > 2)
                {
                    myPreviewCameraIndex = 0;
                }
                myMainCamera.fieldOfView = myDefaultFOV;
                break;
            // The fall orbit starts low; LookAtPlayerOrbit raises the height from here.
            case CameraState.STATE_FALL:
                GameManager.Instance().SetSkiCamActive(true);
                myCameraOrbitHeight = 1;
                break;

            case CameraState.STATE_REPLAY_STATIC_TRACK_UNIQUE:
                // TrackData is asked to choose a random camera once, when the state is entered.
                TrackData.Instance().setRandomIntroCamera();
                break;

            case CameraState.STATE_SLIDING:
            case CameraState.STATE_WAIT_TO_LAUNCH:
                GameManager.Instance().SetSkiCamActive(true);
                break;

            case CameraState.STATE_AIR_LAUNCH:
            case CameraState.STATE_JUMP_SUMMARY:
            case CameraState.STATE_REPLAY_BEHIND:
            case CameraState.STATE_REPLAY_END_OF_RAMP:
            case CameraState.STATE_REPLAY_LAND:
                // Zeroing the angle lets the STATE_REPLAY_LAND swing start from the same offset
                // every time.
                myCameraOrbitAngle = 0;
                GameManager.Instance().SetSkiCamActive(true);                
                break;

            // Any state not listed above turns the ski camera off.
            default:
                GameManager.Instance().SetSkiCamActive(false);
                break;
        }
    }

    void Start()
    {
        myCameraTargetObject = new GameObject();
        myCameraTarget = myCameraTargetObject.transform;

        myCameraWindRoll = 0;
        myCameraAntiRoll = 0;
        myCameraCombinedRoll = 0;

        // The integer form of Random.Range excludes its upper bound, giving 0, 1 or 2 to match the
        // three preview shots.
        myPreviewCameraIndex = Random.Range(0, 3);        
    }

    /// <summary>
    /// Runs after the frame's Update calls, so shots track the jumper's position for this frame.
    /// While paused it returns at once, so neither the camera, the effects nor myStateTime advance.
    /// </summary>
    void LateUpdate()
    {
        if(GameManager.Instance().isGamePaused())
        {
            return;
        }

        // Passed to EnableActiveSkiJumperRendering and also decides SkisZWrite. Only the
        // wait-to-launch, sliding and air-launch states clear it.
        bool disableBoardRender = true;
        bool applyRushEffects = false;
        bool applyShake = false;
        // Only the intro shot turns this off, which sets the shadow distance to 0 on quality
        // levels above the lowest.
        bool adjustShadowDist = true;

        switch (myState)
        {
            case CameraState.STATE_INTRO:
                UpdateCameraIntro();
                adjustShadowDist = false;
                break;
            case CameraState.STATE_PREVIEW:                
                switch(myPreviewCameraIndex)
                {
                    // Any index outside 1 and 2 falls back to the first preview shot.
                    case 0:
                    default:
                        UpdateCameraPreview1();
                        break;
                    case 1:                        
                        UpdateCameraPreview2();
                        break;
                    case 2:                       
                        UpdateCameraPreview3();
                        break;
                }                               
                break;

            case CameraState.STATE_WAIT_TO_LAUNCH:
                UpdateCameraWaitToLaunch();
                disableBoardRender = false;
                applyShake = true;
                break;

            case CameraState.STATE_SLIDING:
                applyRushEffects = true;
                disableBoardRender = false;
                UpdateCameraSliding();
                applyShake = true;
                adjustShadowDist = true;
                break;

            case CameraState.STATE_JUMPER1:
                UpdateCameraJumper1();
                break;
            case CameraState.STATE_JUMPER2:
                UpdateCameraJumper2();
                break;
            case CameraState.STATE_JUMPER3:
                UpdateCameraJumper3();
                break;

            case CameraState.STATE_AIR_LAUNCH:
                disableBoardRender = false;
                UpdateCameraJumping();
                applyShake = true;
                // The speed rush shows only while the jumper is still airborne.
                bool hasLanded = SkiJumperData.Instance().GetActiveSkiJumper().HasLanded();
                if(!hasLanded)
                {
                    applyRushEffects = true;
                }
                break;                

            case CameraState.STATE_FALL:
                UpdateCameraFall();
                break;

            case CameraState.STATE_NONE:
                break;
            case CameraState.STATE_START_POS:
                UpdateCameraStartPos();
                break;

            case CameraState.STATE_REPLAY:
                LookAtPlayerFromSide();
                break;

            case CameraState.STATE_JUMP_SUMMARY:
                UpdateCameraJumpSummary();
                break;

            case CameraState.STATE_PODIUM:
                UpdateCameraPodium();
                break;


            case CameraState.STATE_REPLAY_SIDE_LEFT:
                UpdateCameraReplaySideLeft();
                break;

            case CameraState.STATE_REPLAY_SIDE_RIGHT:
                UpdateCameraReplaySideRight();
                break;

            case CameraState.STATE_REPLAY_BEHIND:
                UpdateCameraReplayBehind();
                break;

            case CameraState.STATE_REPLAY_END_OF_RAMP:
                UpdateCameraReplayEndOfRamp();
                break;

            case CameraState.STATE_REPLAY_STATIC1:
                UpdateReplayStatic1();
                break;
            case CameraState.STATE_REPLAY_STATIC3:
                UpdateReplayStatic3();
                break;
            case CameraState.STATE_REPLAY_STATIC_HILL_RECORD:
                UpdateReplayStaticHillRecord();
                break;

            case CameraState.STATE_REPLAY_STATIC_TRACK_UNIQUE:
                UpdateReplayStaticUnique();
                break;

            // Swings around the jumper at 20 degrees per second from 0, stopping at −100 after 5
            // s. The offset (4, 0, 4) keeps the camera about 5.66 units away horizontally.
            case CameraState.STATE_REPLAY_LAND:              
                {                
                    Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();
                    Vector3 cameraPos = player;
                    myCameraOrbitAngle -= Globals.deltaTime() * 20;
                    if(myCameraOrbitAngle < -100)
                    {
                        myCameraOrbitAngle = -100;
                    }
                    Quaternion orbit = Quaternion.Euler(0, myCameraOrbitAngle, 0);
                    Vector3 pOffset = new Vector3(4, 0, 4);
                    Vector3 pOrbitOffset = orbit * pOffset;

                    cameraPos += pOrbitOffset;

                    // Keeps the camera 1 unit above the ramp or landing surface under it.
                    cameraPos = cameraPosAboveGround(cameraPos, 1);

                    myMainCamera.transform.position = cameraPos;

                    // After 3 s the look point rises 0.12 units per second and reaches its 2.5 cap
                    // at about 23.8 s.
                    float heightOffset = 0;
                    if(myStateTime > 3)
                    {
                        heightOffset = (myStateTime - 3) * 0.12f;
                        heightOffset = Mathf.Clamp(heightOffset, 0, 2.5f);
                    }

                    Vector3 lookPos = player + new Vector3(0, heightOffset, 0);
                    myMainCamera.transform.LookAt(lookPos, new Vector3(0, 1, 0));

                    break;
                }

            case CameraState.STATE_VIDEO_ADVERT:
                UpdateStateVideoAdvert();
                break;

            default:
                break;
        }

        // One of the two runs every frame, so rush intensity ramps down smoothly after leaving a
        // rushing state.
        if(applyRushEffects)
        {
            RushOn();
        }
        else
        {
            RushOff();
        }

        if (SkiJumperData.Instance().GetActiveSkiJumper())
        {
            SkiJumperData.Instance().EnableActiveSkiJumperRendering(disableBoardRender);

            if (disableBoardRender)
            {
                SkiJumperData.Instance().SkisZWrite(false);
            }
            else
            {
                SkiJumperData.Instance().SkisZWrite(true);
            }
        }
        
        // Advanced after the shot update, so the first frame after setState sees a time of 0.
        myStateTime += Globals.deltaTime();

        // Roll is applied only while the jumper is exposed to wind. Multiplying on the right rolls
        // about the camera's own view axis, on top of the rotation the shot just set.
        if(SkiJumperData.Instance().GetActiveSkiJumper() && SkiJumperData.Instance().GetActiveSkiJumper().isExposedToWind())
        {
            float finalRoll = myCameraAntiRoll + myCameraWindRoll;
            finalRoll = Mathf.Clamp(finalRoll, -myMaxWindCameraRoll, myMaxWindCameraRoll);

            if(finalRoll != 0)
            {                
                Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, finalRoll));
                myMainCamera.transform.rotation *= rotation;
            }

            // Only refreshed here, so out of the wind the roll queries keep reporting the last
            // windy value.
            myCameraCombinedRoll = finalRoll;
        }

        if(applyShake)
        {
            // Eases the pitch toward 20 degrees per unit of accelerometer y, closing 2 × deltaTime
            // of the gap each frame. For example, y = −0.5 gives a target of −10 degrees. The
            // eased value persists while applyShake is false.
            float tilt = getTilt() * 20;             
            myCameraTilt = Mathf.Lerp(myCameraTilt, tilt, Time.deltaTime * 2);
            if (myCameraTilt != 0)
            {
                Quaternion rotation = Quaternion.Euler(new Vector3(myCameraTilt, 0, 0));
                myMainCamera.transform.rotation *= rotation;
            }
        }
        
        // Shadows are touched only above the lowest quality level. The distance is twice the
        // distance from camera to jumper, capped at 1000, so 30 units away gives 60.
        if(QualitySettings.GetQualityLevel() > 0)
        {
            if (adjustShadowDist && SkiJumperData.Instance().GetActiveSkiJumper() != null)
            {
                float distFromJumper = (myMainCamera.transform.position - SkiJumperData.Instance().GetActiveSkiJumper().getPosition()).magnitude;
                float shadowDist = Mathf.Clamp(distFromJumper * 2, 0, 1000);
                QualitySettings.shadowDistance = shadowDist;
            }
            else
            {
                QualitySettings.shadowDistance = 0;
            }
        }
    }

    /// <summary>
    /// Casts straight down from 20 units above the position over 200 units, so it finds surfaces
    /// from 20 above down to 180 below. Only objects tagged for the ramp or landing count. With no
    /// such hit, the position comes back unchanged.
    /// </summary>
    Vector3 cameraPosAboveGround(Vector3 aCurrentPos, float aDistAboveGround)
    {
        RaycastHit hitInfo;
        if (Physics.Raycast(aCurrentPos + new Vector3(0, 20, 0), new Vector3(0, -1, 0), out hitInfo, 200))
        {
            if (hitInfo.collider.gameObject.tag == "RampCollideMesh" || hitInfo.collider.gameObject.tag == "LandingCollideMesh")
            {
                Vector3 hitPos = hitInfo.point;
                // When this test passes, the position becomes the hit point raised by
                // aDistAboveGround, which can move the camera down as well as up.
                if (Mathf.Abs(hitPos.z - aCurrentPos.z) < aDistAboveGround)
                {
                    aCurrentPos.y = hitPos.y + aDistAboveGround;
                    aCurrentPos = hitPos + new Vector3(0, aDistAboveGround, 0);
                }                        
            }                    
        }
        return aCurrentPos;
    }

    /// <summary>
    /// Closes a quarter of the remaining gap to the target on each call, so the speed of
    /// convergence depends on frame rate.
    /// </summary>
    void LerpCamera()
    {
        myMainCamera.transform.position = Vector3.Lerp(myMainCamera.transform.position, myCameraTarget.position, 0.25f);
        myMainCamera.transform.rotation = Quaternion.Slerp(myMainCamera.transform.rotation, myCameraTarget.rotation, 0.25f);
    }

    /// <summary>
    /// Drifts the camera to its own left at 0.4 units per second without changing where it points.
    /// </summary>
    void UpdateCameraIntro()
    {
        Vector3 newPos = myMainCamera.transform.position;
        newPos += -myMainCamera.transform.right * 0.4f * Globals.deltaTime();

        myMainCamera.transform.position = newPos;
    }

    void UpdateCameraPreview1()
    {        
        // Goes from 0 to 1 over myPreviewLerpTime seconds and then holds. At 2.5 s it is 0.5,
        // putting the camera 4.25 units ahead of the jumper.
        float lerp = Mathf.Min(myStateTime, myPreviewLerpTime) / myPreviewLerpTime;
        Vector3 pos = GameManager.Instance().GetCurrentJumper().getPosition();

        Vector3 camPos = pos + new Vector3(0, 0.5f, 4.5f - (0.5f * lerp));
        myMainCamera.transform.position = camPos;

        Vector3 headPos = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        headPos.y += 0.5f;

        Vector3 leftFootPos = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.LEFT_FOOT);
        leftFootPos.x += 2;

        // The aim slides from a point 2 units along x from the left foot to half a unit above the
        // head.
        Vector3 lookAt = Vector3.Lerp(leftFootPos, headPos, lerp);
        myMainCamera.transform.LookAt(lookAt, new Vector3(0, 1, 0));        
    }

    //left of head
    void UpdateCameraPreview2()
    {
        // Same timing as the first preview, but the camera sits 1 unit to the side and closes from
        // 4.5 to 3 units along z.
        float lerp = Mathf.Min(myStateTime, myPreviewLerpTime) / myPreviewLerpTime;
        Vector3 pos = GameManager.Instance().GetCurrentJumper().getPosition();

        Vector3 camPos = pos + new Vector3(-1, 0.5f, 4.5f - (1.5f * lerp));
        myMainCamera.transform.position = camPos;

        Vector3 headPos = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        headPos.y -= 0.5f;
        myMainCamera.transform.LookAt(headPos, new Vector3(0, 1, 0));
    }

    //right of head
    void UpdateCameraPreview3()
    {
        float lerp = Mathf.Min(myStateTime, myPreviewLerpTime) / myPreviewLerpTime;
        
        Vector3 pos = GameManager.Instance().GetCurrentJumper().getPosition();
        
        // Starts level with the jumper along z and moves out to 2.5 units over the lerp time.
        Vector3 camPos = pos + new Vector3(1, 0.5f, 2.5f * lerp);
        myMainCamera.transform.position = camPos;

        Vector3 headPos = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        headPos.y -= 0.5f;
        myMainCamera.transform.LookAt(headPos, new Vector3(0, 1, 0));
    }

    /// <summary>
    /// Puts the camera just below and ahead of the head, aiming 35 down and 50 forward in world
    /// space. Lower concentration widens the view, so a concentration value of 0.2 gives 15 × 0.8 =
    /// 12, for a field of view of 67.
    /// </summary>
    void UpdateCameraWaitToLaunch()
    {
        Vector3 head = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);

        head += new Vector3(0, -0.4f, 0.2f);

        myMainCamera.transform.position = head;

        Vector3 lookAt = head + new Vector3(0, -35, 50);
        myMainCamera.transform.LookAt(lookAt, new Vector3(0, 0, 0));

        float amount = 1 - GameManager.Instance().GetCurrentJumper().getConcentrationValue();
        setDiffFOV(15 * amount);
    }

    /// <summary>
    /// Uses the jumper's own camera and look points. Shake grows as kph / 100 up to 1, so 70 kph
    /// shakes with an intensity of 0.7, a radius of 0.021.
    /// </summary>
    void UpdateCameraSliding()
    {
        setDiffFOV(0);
        Vector3 pos = SkiJumperData.Instance().GetActiveSkiJumper().getCameraPos();
        myMainCamera.transform.position = pos;

        Vector3 lookAtPos = SkiJumperData.Instance().GetActiveSkiJumper().getLookAtPos();
        myMainCamera.transform.LookAt(lookAtPos);

        float shake = SkiJumperData.Instance().GetActiveSkiJumper().GetVelocityInKph() * 0.01f;
        shake = Mathf.Clamp(shake, 0, 1);
        Shake(shake);
    }

    void UpdateCameraJumping()
    {
        bool hasLanded = SkiJumperData.Instance().GetActiveSkiJumper().HasLanded();

        setDiffFOV(0);
        Vector3 pos = SkiJumperData.Instance().GetActiveSkiJumper().getCameraPos();
        // The camera rises 0.1 units per second of state time. While airborne it also backs off
        // along −z at the same rate, up to 2 units after 20 s.
        pos.y += myStateTime * 0.1f;
        if(!hasLanded)
        {
            float pullBack = Mathf.Clamp(myStateTime * 0.1f, 0, 2);
            pos.z -= pullBack;            
        }
        myMainCamera.transform.position = pos;

        Vector3 lookAtPos = SkiJumperData.Instance().GetActiveSkiJumper().getLookAtPos();
        myMainCamera.transform.LookAt(lookAtPos);

        if(hasLanded)
        {           
            float stateTime = SkiJumperData.Instance().GetActiveSkiJumper().GetStateTime();
            // After landing, shake fades over the first 4.5 s of the jumper's own state time. The
            // input goes from 1 at touchdown to 0.5 at 2.25 s, is eased by Maths.QuadraticOut and
            // then multiplied by 4.
            if(stateTime < 4.5f)
            {
                float shake = (4.5f - stateTime) / 4.5f;
                shake = Maths.QuadraticOut(shake);
                Shake(shake * 4);                                
            }            
        }
        else
        {
            // Airborne sway. The amplitude is (1.5 + 3 × amount) × 0.25 × time in air, with the
            // time in air capped at 4. Four seconds with amount 0 gives ±1.5 degrees, and with
            // amount 1 gives ±4.5 degrees.
            float amount = 1 - SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultJump();
            float timeInAir = SkiJumperData.Instance().GetActiveSkiJumper().GetApproxLandingTime();
            timeInAir = Mathf.Clamp(timeInAir, 0, 4);

            float maxRotation = timeInAir * 0.25f;
            // The sway rate starts at 2 + amount cycles per second, slows by 0.33 each second, and
            // is kept between 0.5 and 3.
            float speed = Mathf.Clamp((2 + (amount*1) - (myStateTime*0.33f)), 0.5f, 3);
            
            float sineIn = Mathf.Repeat(myStateTime * speed, 1);            
            // Folds the 0 to 1 phase into a value that runs 1, 0, 1 across each cycle, so the roll
            // swings from −maxRot through +maxRot and back.
            float quadIn = Mathf.Abs(sineIn - 0.5f);            
            quadIn *= 2;
            quadIn = Maths.Quadratic(quadIn);

            float maxRot = (1.5f + (3 * amount)) * maxRotation;

            float rotation = -maxRot + (quadIn * (maxRot * 2));

            Quaternion quat = Quaternion.Euler(new Vector3(0, 0, rotation));
            Quaternion camRot = myMainCamera.transform.rotation;
            // Replaces only the z component of the camera's quaternion with that of the roll
            // quaternion, keeping x, y and w from LookAt.
            camRot.z = quat.z;
            myMainCamera.transform.rotation = camRot;
        }
    }

    /// <summary>
    /// Still shot from a fixed offset to the jumper's starting position, aimed half a unit below
    /// it. The other jumper shots differ only in offset.
    /// </summary>
    void UpdateCameraJumper1()
    {
        Vector3 pos = SkiJumperData.Instance().GetActiveSkiJumper().GetStartingPos() + new Vector3(2, 2, 4);
        myMainCamera.transform.position = pos;
        pos = SkiJumperData.Instance().GetActiveSkiJumper().GetStartingPos() - new Vector3(0, 0.5f, 0);
        myMainCamera.transform.LookAt(pos);
    }

    void UpdateCameraJumper2()
    {
        Vector3 pos = SkiJumperData.Instance().GetActiveSkiJumper().GetStartingPos() + new Vector3(-1, 1, 4);
        myMainCamera.transform.position = pos;
        pos = SkiJumperData.Instance().GetActiveSkiJumper().GetStartingPos() - new Vector3(0, 0.5f, 0);
        myMainCamera.transform.LookAt(pos);
    }

    void UpdateCameraJumper3()
    {
        Vector3 pos = SkiJumperData.Instance().GetActiveSkiJumper().GetStartingPos() + new Vector3(0, 1, 4);
        myMainCamera.transform.position = pos;
        pos = SkiJumperData.Instance().GetActiveSkiJumper().GetStartingPos() - new Vector3(0, 0.5f, 0);
        myMainCamera.transform.LookAt(pos);
    }

    /// <summary>
    /// Sets no position, so the camera stays wherever the previous state left it and only aims and
    /// zooms. The field of view narrows by 1.6 degrees per unit of distance, down to 6. At 10 units
    /// it is 55 − 16 = 39.
    /// </summary>
    void UpdateReplayStatic1()
    {
        Vector3 trackPos = SkiJumperData.Instance().GetActiveSkiJumper().transform.position;  
           
        myMainCamera.transform.LookAt(trackPos + new Vector3(0, 0.3f, 0.2f));

        float dist = (trackPos - myMainCamera.transform.position).magnitude;

        float fov = -1.6f * dist; 
        if(fov < -49)
        {
            fov = -49;
        }

        setDiffFOV(fov);
    }

    /// <summary>
    /// Also leaves the position as it was. The zoom offset is 0.8 × distance, clamped to between 10
    /// and 49, so the field of view stays between 6 and 45. At 20 units it is 39.
    /// </summary>
    void UpdateReplayStatic3()
    {
        Vector3 trackPos = SkiJumperData.Instance().GetActiveSkiJumper().transform.position;

        myMainCamera.transform.LookAt(trackPos);

        float dist = (trackPos - myMainCamera.transform.position).magnitude;

        float fov = 0.8f * dist;
        if (fov > 49)
        {
            fov= 49;
        }
        else if(fov < 10)
        {
            fov = 10;
        }

        setDiffFOV(-fov);
    }

    /// <summary>
    /// Sits 0.5 units above the hill's K point, looks at the jumper and zooms in the same way as
    /// UpdateReplayStatic3.
    /// </summary>
    void UpdateReplayStaticHillRecord()
    {
        Vector3 trackPos = TrackData.Instance().GetHillKPos();
        trackPos.y += 0.5f;
        myMainCamera.transform.position = trackPos;

        Vector3 jumperPos = SkiJumperData.Instance().GetActiveSkiJumper().transform.position;
        myMainCamera.transform.LookAt(jumperPos);

        float dist = (jumperPos - myMainCamera.transform.position).magnitude;

        float fov = 0.8f * dist;
        if (fov > 49)
        {
            fov = 49;
        }
        else if (fov < 10)
        {
            fov = 10;
        }

        setDiffFOV(-fov);
    }

    void UpdateReplayStaticUnique()
    {
        // Tracks without their own replay cameras fall back to the hill-record shot.
        if(!TrackData.Instance().hasReplayCameras())
        {
            UpdateReplayStaticHillRecord();
            return;
        }
        myMainCamera.transform.position = TrackData.Instance().getRandomReplayCamera().position;
        myMainCamera.transform.rotation = TrackData.Instance().getRandomReplayCamera().rotation;

        Vector3 head = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        myMainCamera.transform.LookAt(head);

        // Zooms in at 20 degrees per second, reaching the 40 cap at 2 s, which leaves a field of
        // view of 15.
        float fov = myStateTime * 20;
        if (fov > 40)
        {
            fov = 40;
        }
        setDiffFOV(-fov);
    }

    void UpdateReplayLand()
    {
        LookAtPlayerFromFront();
    }

    void UpdateEnding()
    {

    }

    /// <summary>
    /// Holds a three-quarter shot of the player. On tracks with an advert screen it then captures
    /// the boards, pans toward the advert and zooms in, on a timeline measured by myStateTime.
    /// </summary>
    void UpdateCameraJumpSummary()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();
        Vector3 pLoft = player + new Vector3(-2.6f, 1.5f, 2.6f);
        Vector3 pLookAt = player + new Vector3(0, 0.75f, 0);
        myMainCamera.transform.position = pLoft;
        myMainCamera.transform.LookAt(pLookAt, new Vector3(0, 1, 0));

        if(TrackData.Instance().HasAdvertScreen())
        {
            // Captures once, after 1 s. The HasCaptutredTexture check stops it repeating every
            // frame.
            if (myStateTime > 1 && !InGameAdBoards.Instance().HasCaptutredTexture())
            {
                InGameAdBoards.Instance().DoCaptutre();
            }

            if(myStateTime > 3.5f)
            {
                // Ramps at 0.08 per second from 3.5 s and reaches 1 at 16 s; both values are eased
                // by Maths.Quadratic.
                float t = myStateTime - 3.5f;
                t *= 0.08f;
                if(t > 1)
                {
                    t = 1;
                }
                float t2 = myStateTime - 3.5f;
                t2 *= 0.08f;
                if (t2 > 1)
                {
                    t2 = 1;
                }

                t = Maths.Quadratic(t);
                t2 = Maths.Quadratic(t2);

                // From 8 s on, ShowAdvert is called every frame.
                if (myStateTime > 8)
                {
                    InGameAdBoards.Instance().ShowAdvert();
                }
                
                Vector3 advertPos = TrackData.Instance().GetAdvertPos();
                advertPos.y++;

                Vector3 toAd = advertPos - player;
                toAd.Normalize();

                // Five units from the player on the side away from the advert, and at least 1.5
                // units above the player.
                Vector3 newCamPos = player - toAd * 5;

                if(newCamPos.y < player.y + 1.5f)
                {
                    newCamPos.y = player.y + 1.5f;
                }

                Vector3 target = TrackData.Instance().GetAdvertPos();
                target.y++;
                target.x -= 20;
                // The position was reset to pLoft earlier this frame, so this is a plain blend
                // from pLoft to newCamPos by t2, not a compounding ease.
                myMainCamera.transform.position = Vector3.Lerp(myMainCamera.transform.position, newCamPos, t2);

                target = TrackData.Instance().GetAdvertPos();
                target.y++;

                Vector3 lookAt = Vector3.Lerp(pLookAt, target, t);
                myMainCamera.transform.LookAt(lookAt, new Vector3(0, 1, 0));                                
            }       
            
            // From 4 s, the field of view narrows by up to 21 degrees over 5 s, ending at 34.
            if(myStateTime > 4)
            {
                float lerp = myStateTime - 4;
                lerp *= 0.2f;
                if(lerp > 1)
                {
                    lerp = 1;
                }
                setDiffFOV(-21 * lerp);
            }
        }        
    }

    /// <summary>
    /// Copies the podium transform's rotation. Over 10 s it eases from a point 2.5 units behind it,
    /// 0.5 up and 1 unit to its left, to a point 1.5 units to its left, through Maths.Sine and then
    /// Maths.Quadratic.
    /// </summary>
    void UpdateCameraPodium()
    {
        myMainCamera.transform.rotation = myPodiumCamera.transform.rotation;
        Vector3 lerpedPos = myPodiumCamera.transform.transform.position;
        lerpedPos -= myPodiumCamera.transform.transform.right * 1.5f;

        Vector3 end = lerpedPos - myPodiumCamera.transform.transform.forward * 2.5f;
        end.y += 0.5f;
        end += myPodiumCamera.transform.transform.right * 0.5f;

        float t = myStateTime * 0.1f;
        if(t > 1)
        {
            t = 1;
        }
        float sine = Maths.Sine(t);
        Vector3 newPos = Vector3.Lerp(end, lerpedPos, Maths.Quadratic(sine));
        myMainCamera.transform.position = newPos;
    }

    /// <summary>
    /// The value is an offset from myDefaultFOV; negative values zoom in.
    /// </summary>
    void setDiffFOV(float aFOV)
    {        
        myMainCamera.fieldOfView = myDefaultFOV + aFOV;
    }

    void UpdateCameraReplaySideLeft()
    {        
        // Reaches 1 after 2.5 s, moving the camera from 1 to 0.5 units behind the player along z.
        float lerp = Mathf.Min(myStateTime * 0.4f, 1);

        Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();

        Vector3 pLeft = player + new Vector3(-1, 2, -1 + (lerp * 0.5f));

        myMainCamera.transform.position = pLeft;
        myMainCamera.transform.LookAt(player, new Vector3(0, 1, 0));
    }

    /// <summary>
    /// Mirror of the left side shot, 1 unit along +x instead of −x.
    /// </summary>
    void UpdateCameraReplaySideRight()
    {        
        float lerp = Mathf.Min(myStateTime * 0.4f, 1);

        Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();

        Vector3 pRight = player + new Vector3(1, 2, -1 + (lerp*0.5f));

        myMainCamera.transform.position = pRight;
        myMainCamera.transform.LookAt(player, new Vector3(0, 1, 0));
    }

    void UpdateCameraReplayBehind()
    {        
        // Over 2.5 s the camera rises from 3 to 3.5 units and backs off from 3 to 5 units behind
        // the player.
        float lerp = Mathf.Min(myStateTime*0.4f, 1);

        Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();

        Vector3 pback= player + new Vector3(0, 3 + (lerp*0.5f), -3 - (lerp*2));

        myMainCamera.transform.position = pback;
        myMainCamera.transform.LookAt(player, new Vector3(0, 1, 0));
    }

    void UpdateCameraReplayEndOfRamp()
    {
        Vector3 bonePos = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);

        Vector3 rampEndPos = TrackData.Instance().GetRampEndPos()  + new Vector3(0, 0.5f, 0);
        float dist = Mathf.Abs(rampEndPos.z - bonePos.z);
        // Keeps the camera at least 2 units from the head along z. If the ramp end is closer, the
        // camera is moved to 2 units ahead of the head.
        if (dist < 2)
        {
            rampEndPos.z = bonePos.z + 2;
        }
        myMainCamera.transform.position = rampEndPos;
        myMainCamera.transform.LookAt(bonePos, new Vector3(0, 1, 0));
    }

    void LookAtPlayerFromSide()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();
        // Fixed offset used by STATE_REPLAY: 6 along x, 4 up and 4 ahead, aimed at the player's
        // origin.
        Vector3 pSide= player + new Vector3(6, 4, 4);
        myMainCamera.transform.position = pSide;
        myMainCamera.transform.LookAt(player, new Vector3(0, 1, 0));
    }

    void LookAtPlayerFromFront()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();
        Vector3 pFront= player + new Vector3(0, 0, 4);
        myMainCamera.transform.position = pFront;
        Vector3 pLookAt = player + new Vector3(0, 0, 0);
        myMainCamera.transform.LookAt(pLookAt, new Vector3(0, 1, 0));
    }

    /// <summary>
    /// Sits 1 above and 2 behind the head and takes the jumper's look rotation.
    /// Quaternion.Euler(Vector3.forward) adds a one-degree roll about z.
    /// </summary>
    void LookAtPlayerFromBehindWithTrackGradient()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);

        Vector3 cameraPos= player + new Vector3(0, 1, -2);
        myMainCamera.transform.position = cameraPos;

        Quaternion playerDir = GameManager.Instance().GetCurrentJumper().getLookRotation();
        playerDir *= Quaternion.Euler(Vector3.forward);
        myMainCamera.transform.rotation = playerDir;
    }

    /// <summary>
    /// Sits just below and ahead of the head, with the same rotation rule as the behind view.
    /// </summary>
    void LookAtPlayerFPV()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);

        Vector3 cameraPos = player + new Vector3(0, -0.5f, 0.5f);
        myMainCamera.transform.position = cameraPos;

        Quaternion playerDir = GameManager.Instance().GetCurrentJumper().getLookRotation();
        playerDir *= Quaternion.Euler(Vector3.forward);
        myMainCamera.transform.rotation = playerDir;
    }

    /// <summary>
    /// Circles a center point, raising the camera and widening its orbit over time. After a fall it
    /// turns at 80 degrees per second around a point 1 up that moves 1 unit forward per second of
    /// state time. Otherwise it turns at 40 degrees per second around a point 1 ahead of the head.
    /// </summary>
    void LookAtPlayerOrbit()
    {
        float angleDelta;
        Vector3 center;
               
        if (SkiJumperData.Instance().GetActiveSkiJumper().HasFallen())
        {
            angleDelta = 80;            
            Vector3 avatarPos = SkiJumperData.Instance().GetActiveSkiJumper().getPosition();
            center = avatarPos + new Vector3(0, 1, 1+myStateTime);                        
        }
        else
        {
            angleDelta = 40;
            center = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD) + new Vector3(0, 0, 1);            
        }
        
        myCameraOrbitAngle += Globals.deltaTime() * angleDelta;
        // Height grows 0.2 per second from its reset value of 1 to 6, which takes 25 s. The orbit
        // radius is 3 plus the height, so it starts at 4 units.
        myCameraOrbitHeight = Mathf.Min(myCameraOrbitHeight + Globals.deltaTime() * 0.2f, 6);
        Quaternion orbit = Quaternion.Euler(0, myCameraOrbitAngle, 0);
        Vector3 offset = new Vector3(0, 0, -3+-myCameraOrbitHeight);
        Vector3 orbitOffset = orbit * offset;

        myMainCamera.transform.position = center + new Vector3(0, myCameraOrbitHeight, 0) + orbitOffset;
        
        Vector3 lookAt = center + new Vector3(0, 0,0);
        // The aim rises at 0.6 of the orbit height, so the camera looks slightly down at the
        // center.
        myMainCamera.transform.LookAt(lookAt + new Vector3(0, myCameraOrbitHeight*0.6f, 0), new Vector3(0, 1, 0));
    }

    /// <summary>
    /// Moves from 1 unit ahead of the player to (3, 1, 0) beside it over 2 s, always looking at the
    /// player.
    /// </summary>
    void UpdateCameraAir()
    {        
        Vector3 player = GameManager.Instance().GetCurrentJumper().getPosition();
        Vector3 pStart= player + new Vector3(0, 0, 1);
        Vector3 pEnd= player + new Vector3(3, 1, 0);
        float lerpTime = 2;
        float lerp = Mathf.Min(myStateTime, lerpTime) / lerpTime;
        Vector3 pos = Vector3.Lerp(pStart, pEnd, lerp);
        myMainCamera.transform.position = pos;
        myMainCamera.transform.LookAt(player);
    }

    void UpdateCameraStartPos()
    {
        // Half a unit above the ramp start, looking down at 45 degrees (50 down, 50 forward).
        Vector3 camPos = TrackData.Instance().GetRampStartPos() + new Vector3(0, 0.5f, 0);
        myMainCamera.transform.position = camPos;
        Vector3 lookAt = camPos + new Vector3(0, -50, 50);
        myMainCamera.transform.LookAt(lookAt, new Vector3(0, 0, 0));
        setDiffFOV(0);
    }

    void UpdateCameraFall()
    {
        // Zeroing the angle before each orbit call means the fall shot's angle is only a single
        // frame's step, for example 80 × 0.016 ≈ 1.3 degrees.
        myCameraOrbitAngle = 0;
        

        LookAtPlayerOrbit();

        // Shake starts at intensity 4 and fades linearly to 0 over the first 2 s of the fall.
        float fracIn = 1 - (myStateTime*0.5f);
        fracIn = Mathf.Clamp(fracIn, 0, 1);

        Shake(fracIn * 4);
    }

    void UpdateStateVideoAdvert()
    {       
        // Only turns the camera toward the advert; the position stays as the previous state left
        // it.
        Vector3 advertPos = TrackData.Instance().GetAdvertPos() + new Vector3(0, 0, 0);
        myMainCamera.transform.LookAt(advertPos);
    }

    /// <summary>
    /// Places the camera 20 units straight above the head, looking down at it. The other test shots
    /// use the same pattern with different fixed offsets from the head.
    /// </summary>
    void UpdateTestCamera1()
    {     
        Vector3 player = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        Vector3 pAbove = player + new Vector3(0, 20, 0);
        myMainCamera.transform.position = pAbove;
        Vector3 pLookAt = player + new Vector3(0, 0, 0);
        myMainCamera.transform.LookAt(pLookAt + new Vector3(0, 0, 0), new Vector3(0, 1, 0));
        
    }

    void UpdateTestCamera2()
    {        
        Vector3 player = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        Vector3 pBack = player + new Vector3(0, 4, -4);
        myMainCamera.transform.position = pBack;
        Vector3 pLookAt = player + new Vector3(0, 0, 0);
        myMainCamera.transform.LookAt(pLookAt + new Vector3(0, 0, 0), new Vector3(0, 1, 0));
    }

    void UpdateTestCamera3()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        Vector3 pFront = player + new Vector3(0, 2, 12);
        myMainCamera.transform.position = pFront;
        Vector3 pLookAt = player + new Vector3(0, 0, 0);
        myMainCamera.transform.LookAt(pLookAt + new Vector3(0, 0, 0), new Vector3(0, 1, 0));
    }

    void UpdateTestCamera4()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        Vector3 pSide = player + new Vector3(-7, 6, 3);
        myMainCamera.transform.position = pSide;
        Vector3 pLookAt = player + new Vector3(0, 0, 0);
        myMainCamera.transform.LookAt(pLookAt + new Vector3(0, 0, 0), new Vector3(0, 1, 0));
    }

    void UpdateTestCamera5()
    {
        Vector3 player = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
        Vector3 pSmall = player + new Vector3(-2, -1, 0);
        myMainCamera.transform.position = pSmall;
        Vector3 pLookAt = player + new Vector3(0, 0, 0);
        myMainCamera.transform.LookAt(pLookAt + new Vector3(0, 0, 0), new Vector3(0, 1, 0));
    }

}
