/*
 * Rotates the menu camera using static state that the caller advances by calling Update once per
 * frame. An AnimateCameraRotation overload stores a start rotation, an end rotation, a delay and a
 * duration, resets both timers and sets the animation flag. While that flag is set, Update runs
 * the delay timer and then the animation timer, and slerps the camera object between the two
 * rotations. After completion the flag clears, and Update spins the camera about world Y at the
 * speed set by StartRotation until StopRotation sets it to zero. Separate helpers zoom the main
 * camera toward the camera object and tilt the camera object within a fixed range.
 */
using Assets.Scripts.Device;
using UnityEngine;

public static class GuiMenuCameraHelper
{
    #region Fields

    /// <summary>
    /// Seconds elapsed since the delay ended; UpdateTime clamps it to animationTime so the slerp
    /// fraction never exceeds 1.
    /// </summary>
    private static float animationProgress;
    private static float animationTime;
    private static float delay;
    private static float delayProgress;
    private static bool needToRotateAnimation;
    private static Quaternion quaternionFrom;
    private static Quaternion quaternionTo;
    private static float rotationSpeed;

    #endregion

    #region Properties

    /// <summary>
    /// With zero delay and zero duration this is already true on the first Update, so the camera is
    /// set straight to the target and the flag is cleared in that same frame.
    /// </summary>
    public static bool IsCompleted { get { return IsDelayCompleted && animationProgress >= animationTime; } }
    /// <summary>
    /// A zero duration returns 1 to avoid division by zero and land on the target; for example,
    /// with a duration of 2 and progress of 0.5 the result is 0.25.
    /// </summary>
    private static float AnimationPercentage { get { return animationTime == 0 ? 1 : animationProgress / animationTime; } }
    private static bool IsDelayCompleted { get { return delayProgress >= delay; } }

    #endregion

    #region Methods

    /// <summary>
    /// Calling this mid-animation restarts from the new start rotation. rotationSpeed is left as it
    /// is, so any continuous spin resumes once this animation finishes.
    /// </summary>
    public static void AnimateCameraRotation(Quaternion quaternionFromParameter, Quaternion quaternionToParameter, float delayParameter, float animationTimeParameter)
    {
        quaternionFrom = quaternionFromParameter;
        quaternionTo = quaternionToParameter;
        delay = delayParameter;
        animationTime = animationTimeParameter;
        delayProgress = 0f;
        animationProgress = 0f;
        needToRotateAnimation = true;
    }

    public static void AnimateCameraRotation(float angleInDegreesFromParameter, Quaternion quaternionToParameter, float delayParameter, float animationTimeParameter)
    {
        Quaternion quaternionFromParameter = Quaternion.Euler(0, angleInDegreesFromParameter, 0);
        AnimateCameraRotation(quaternionFromParameter, quaternionToParameter, delayParameter, animationTimeParameter);
    }

    public static void AnimateCameraRotation(float angleInDegreesFromParameter, float angleInDegreesToParameter, float delayParameter, float animationTimeParameter)
    {
        Quaternion quaternionFromParameter = Quaternion.Euler(0, angleInDegreesFromParameter, 0);
        Quaternion quaternionToParameter = Quaternion.Euler(0, angleInDegreesToParameter, 0);
        AnimateCameraRotation(quaternionFromParameter, quaternionToParameter, delayParameter, animationTimeParameter);
    }

    public static void AnimateCameraRotationTo(float angleInDegreesToParameter, float duration, float delayParameter = 0)
    {
        // Starts from the camera's current rotation so there is no jump. Unlike the GameDialog
        // overload, this one does not null-check the manager or the camera object.
        Quaternion quaternionFromParameter = GuiMenuManager.Instance.CameraObject.transform.rotation;
        Quaternion quaternionToParameter = Quaternion.Euler(0, angleInDegreesToParameter, 0);

        AnimateCameraRotation(quaternionFromParameter, quaternionToParameter, delayParameter, duration);
    }

    public static void AnimateCameraRotationTo(GameDialog nextDialog, float duration, float delayParameter = 0)
    {
        // If the manager or the camera is missing, no animation starts and any earlier animation
        // state is kept.
        if (GuiMenuManager.Instance != null &&
            GuiMenuManager.Instance.CameraObject != null)
        {
            Quaternion quaternionFromParameter = GuiMenuManager.Instance.CameraObject.transform.rotation;
            Quaternion quaternionToParameter = Quaternion.Euler(0, GetInitialCameraRotationInDegreesForMenu(nextDialog), 0);

            AnimateCameraRotation(quaternionFromParameter, quaternionToParameter, delayParameter, duration);
        }
    }

    public static float GetInitialCameraRotationInDegreesForMenu(GameDialog gameDialog)
    {
        // Yaw used for any dialog that is not listed below.
        float result = -30;

        switch (gameDialog)
        {
            case GameDialog.MainMenu:
                {
                    result = 0;
                }
                break;
            case GameDialog.Helicopter:
                {
                    result = -50;
                }
                break;
            case GameDialog.Shop:
                {
                    result = -20;
                }
                break;
            case GameDialog.Profile:
                {
                    result = -20;
                }
                break;
            case GameDialog.Multiplayer:
                {
                    result = -50;
                }
                break;
        }

        return result;
    }

    public static float GetRotationSpeed(GameDialog gameDialog)
    {
        // Degrees per second, because Update multiplies it by Time.deltaTime before rotating;
        // dialogs that are not listed get 0.5.
        float result = 0.5f;

        switch (gameDialog)
        {
            case GameDialog.MainMenu:
                {
                    result = 0.5f;
                }
                break;
            case GameDialog.Helicopter:
                {
                    result = 2;
                }
                break;
            case GameDialog.Shop:
                {
                    result = 5;
                }
                break;
        }

        return result;
    }

    public static void MoveCameraCloser(float delta)
    {
        float forceModifier=0.02f;

        // Points from the main camera to the camera object, so a positive delta moves closer and a
        // negative one moves away. The step grows with distance: at 40 units with delta 1, the
        // camera moves 0.8.
        Vector3 moveVector = GuiMenuManager.Instance.CameraObject.transform.position - Camera.main.gameObject.transform.position;
          
        float deltaModifier = 1;
        float minDistance = Profile.ProfileData.EffectiveVersionType == VersionType.Hd ? 20 : 30;
        float maxDistance = 60;

        // Movement is allowed inside the range, or from outside it only toward the range. A single
        // step can overshoot a bound, after which only moves back toward the range pass.
        if ((Vector3.Distance(GuiMenuManager.Instance.CameraObject.transform.position, Camera.main.gameObject.transform.position) <= maxDistance && 
            Vector3.Distance(GuiMenuManager.Instance.CameraObject.transform.position, Camera.main.gameObject.transform.position) >= minDistance) ||
            (Vector3.Distance(GuiMenuManager.Instance.CameraObject.transform.position, Camera.main.gameObject.transform.position) > maxDistance && delta > 0) ||
            (Vector3.Distance(GuiMenuManager.Instance.CameraObject.transform.position, Camera.main.gameObject.transform.position) < minDistance && delta < 0))
        {
            Camera.main.gameObject.transform.position += moveVector * delta * deltaModifier * forceModifier;
        }
    }

    public static void MoveCameraHigher(float delta)
    {
        float localXRotationAngle = GuiMenuManager.Instance.CameraObject.transform.localRotation.eulerAngles.x;
        // eulerAngles.x is reported in 0 to 360; this maps it to a signed angle, so 350 becomes
        // -10.
        if (localXRotationAngle > 180)
        {
            localXRotationAngle -= 360;
        }

        // Keeps the tilt between -30 and 0 and clips delta so the result lands exactly on a bound;
        // for example, at -5 with delta 10, delta becomes 5 and the tilt ends at 0.
        if ((delta > 0f && localXRotationAngle < 0) ||        
            (delta < 0f && localXRotationAngle > -30))
        {
            if (localXRotationAngle + delta > 0)
            {
                delta = -localXRotationAngle;
            }
            if (localXRotationAngle + delta < -30)
            {
                delta = -30 - localXRotationAngle;
            }

            GuiMenuManager.Instance.CameraObject.transform.Rotate(new Vector3(delta, 0, 0));
        }
    }


    public static void RotateCamera(float angleInDegreesDeltaParameter)
    {
        // World space keeps the spin about the world up axis whatever the current tilt is.
        GuiMenuManager.Instance.CameraObject.transform.Rotate(new Vector3(0, angleInDegreesDeltaParameter, 0), Space.World);
    }

    public static void StartRotation(float speed)
    {
        rotationSpeed = speed;
    }

    public static void StartRotation(GameDialog dialog)
    {
        StartRotation(GetRotationSpeed(dialog));
    }

    public static void StopRotation()
    {
        rotationSpeed = 0;
    }

    /// <summary>
    /// A running animation takes priority; continuous rotation applies only when no animation flag
    /// is set.
    /// </summary>
    public static void Update()
    {
        if (needToRotateAnimation)
        {
            UpdateTime();
            UpdateCamera();
        }
        else if (GuiMenuManager.Instance != null && 
            rotationSpeed != 0 &&
            GuiMenuManager.Instance.CameraObject != null)
        {
            RotateCamera(rotationSpeed * Time.deltaTime);
        }
    }

    private static void UpdateCamera()
    {
        // During the delay the camera is left untouched, so it holds its current rotation rather
        // than snapping to quaternionFrom.
        if (IsDelayCompleted && GuiMenuManager.Instance.CameraObject != null)
        {
            GuiMenuManager.Instance.CameraObject.transform.rotation =
                Quaternion.Slerp(quaternionFrom, quaternionTo, AnimationPercentage);
        }
    }

    /// <summary>
    /// Each frame advances either the delay or the animation, never both, so time left over from
    /// the frame that ends the delay is dropped.
    /// </summary>
    private static void UpdateTime()
    {
        if (!IsCompleted)
        {
            if (IsDelayCompleted)
            {
                animationProgress += Time.deltaTime;
                if (animationProgress > animationTime)
                {
                    animationProgress = animationTime;
                }
            }
            else
            {
                delayProgress += Time.deltaTime;
            }
        }
        else
        {
            // The flag clears only on a call made after completion; UpdateCamera in that same
            // frame still applies the final rotation.
            needToRotateAnimation = false;
        }
    }

    #endregion
}
