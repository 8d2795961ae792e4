/*
 * Teaches movement controls in five stages, unlocking only the helicopter axes being taught. On
 * mobile it first waits for the GUI's calibrate event while showing a finger hint; other platforms
 * start calibrated. OnUpdate then requires forward, backward, left-turn and right-turn input in
 * turn, each held past a threshold for a cumulative time, with NextStage swapping the message and
 * the glow texture. OnGUI draws the sliding message and pulses the glow once calibrated. The last
 * stage unlocks every axis, destroys the images and ends the mission.
 */
using System;
using UnityEngine;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Resources.Objects.Helicopters.Scripts;
using Irrelevant.Assets.Scripts.GUI.Elements;

/// <summary>
/// Missions the tutorial calibrate.
/// </summary>
public class MissionTutorialCalibrate : MissionStateBase
{
    private const int MissionStage = 1;
    /// <summary>
    /// Minimum axis magnitude that counts as input in a stage; below it no time accumulates.
    /// </summary>
    private const float AxisTtreshold = 0.3f;
    /// <summary>
    /// Seconds of qualifying input a stage needs before advancing.
    /// </summary>
    private const float TimeTtreshold = 1.5f;

    /// <summary>
    /// Current step: 0 forward, 1 backward, 2 left turn, 3 right turn, 4 finish.
    /// </summary>
    private int stage = 0;
    /// <summary>
    /// Gates both the stage checks in OnUpdate and the glow in OnGUI; on mobile it stays false
    /// until OnCalibrated.
    /// </summary>
    private bool isCalibrated = false;
    private bool isCurrentMission = false;
    /// <summary>
    /// Seconds of qualifying input gathered in the current stage; releasing the input does not
    /// clear it, only NextStage does.
    /// </summary>
    private float dirAmount;

    private GuiImage outerGlow;
    private GuiButton calibrateButton;

    private Rect outerGlowRect = new Rect();
    private Color outerGlowColor = new Color();

    private int sign = 1;
    private float glowSpeed = 1;

    private bool animateLabelSlide = false;
    private Rect labeTextRect = new Rect();
    private GUIContent labelContent = new GUIContent();

    private GuiImage tutorialImage;
    private GuiImage fingerImage;
    private float forceAnimateHeight = 0;

    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        // Every axis starts locked; forward is unlocked once calibrated, and rotation replaces it
        // after the backward stage.
        PlayerFactory.GetMineHelicopter().ControlAxis.LockAllAxes(true);

        if (Version.IsMobileOs)
        {
            this.isCalibrated = false;
            // Mobile waits here; OnCalibrated unsubscribes itself, creates the stage textures and
            // unlocks forward.
            GuiManager.Instance.OnCalibrate += OnCalibrated;

            this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCalibate);
            this.InitCalibrateFinger();
        }
        else
        {
            this.isCalibrated = true;
            this.InitGuiTextures();
            // Forward is unlocked alone for stages 0 and 1, which both read the Z axis.
            PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(HelicopterControlAxis.AxisLock.ForwardAxis);

            this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardForward);
        }
        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

        isCurrentMission = true;

        GuiManager.Instance.ShowLearningGUIElements(MissionStage);
    }

    public override void OnUpdate()
    {
        if (!isCurrentMission)
        {
            return;
        }

        if (this.isCalibrated)
        {
            if (stage == 0)
            {
                // Example: holding Z at 0.5 adds each frame's deltaTime, so at a steady 60 frames
                // per second about 90 frames reach 1.5 seconds; releasing midway keeps the
                // gathered time, and holding again resumes from it.
                if (GuiManager.Instance.GetAxisZ(true) >= AxisTtreshold)
                {
                    dirAmount += Time.deltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    this.NextStage();
                }
            }
            else if (stage == 1)
            {
                if (GuiManager.Instance.GetAxisZ(true) <= -AxisTtreshold)
                {
                    dirAmount += Time.deltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    // NextStage runs first, so stage is 2 and its glow texture is set before the
                    // axes switch from forward to rotation.
                    this.NextStage();

                    //second stage calibrate
                    PlayerFactory.GetMineHelicopter().ControlAxis.LockAllAxes(true);
                    PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(HelicopterControlAxis.AxisLock.RotationAxis);
                }
            }
            else if (stage == 2)
            {
                // Negative rotation counts for stage 2 and positive for stage 3, matching the left
                // and right messages set in NextStage.
                if (GuiManager.Instance.GetAxisRotation() <= -AxisTtreshold)
                {
                    dirAmount += Time.deltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    this.NextStage();
                }
            }
            else if (stage == 3) //last stage calibrate
            {
                if (GuiManager.Instance.GetAxisRotation() >= AxisTtreshold)
                {
                    dirAmount += Time.deltaTime;
                }

                if (dirAmount >= TimeTtreshold)
                {
                    this.NextStage();
                }
            }
            else if (stage == 4)
            {
                // Reached on the frame after stage 3 completes, since the else-if chain handles
                // one stage per call.
                PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAllAxes();

                isCurrentMission = false;
                // outerGlow and tutorialImage exist here because InitGuiTextures runs before
                // isCalibrated can let any stage advance.
                GameObject.Destroy(outerGlow.gameObject);
                GameObject.Destroy(tutorialImage.gameObject);
                OnMissionStateEnded(new System.EventArgs());

                return;
            }
        }
    }

    public override void OnGUI()
    {
        if (!isCurrentMission)
        {
            return;
        }

        if (animateLabelSlide)
        {
            animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(ref labeTextRect, ref labelContent, ref forceAnimateHeight);
        }

        GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);

        // Before calibration on mobile, outerGlow has not been created, so UpdateGlow would have
        // nothing to color.
        if (!isCalibrated)
        {
            return;
        }

        UpdateGlow();
    }

    /// <summary>
    /// Nexts the stage.
    /// </summary>
    private void NextStage()
    {
        stage++;
        // Cleared so the next stage starts from zero seconds.
        dirAmount = 0;

        // Stage 4 has no branch, so the message and glow stay unchanged until OnUpdate ends the
        // mission.
        if (stage == 1)
        {
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

            if (Version.IsMobileOs)
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialAccelerometrBackward);
                outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Objects/Missions/Textures/1 study new glow b");
            }
            else
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardBackward);
                outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_forw_back_left_right_glow_s");
            }
        }
        else if (stage == 2)
        {
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

            if (Version.IsMobileOs)
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialAccelerometrLeft);
                outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Objects/Missions/Textures/1 study new glow l");
            }
            else
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardLeft);
                outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_forw_back_left_right_glow_left");
            }
        }
        else if (stage == 3)
        {
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

            if (Version.IsMobileOs)
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialAccelerometrRight);
                outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Objects/Missions/Textures/1 study new glow r");
            }
            else
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardRight);
                outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_forw_back_left_right_glow_right");
            }
        }
    }

    /// <summary>
    /// Inits the gui textures.
    /// </summary>
    private void InitGuiTextures()
    {
        // Both images pick mobile or desktop textures and are shifted relative to themselves by
        // (-1, -1) through the shared helper.
        string path = string.Empty;
        if (Version.IsMobileOs)
        {
            path = "Objects/Missions/Textures/1 study new";
        }
        else
        {
            path = "Textures/learning_forw_back_left_right";
        }

        GuiManager.Instance.InitGuiElement<GuiImage>(out this.tutorialImage, MissionDescriptionTutorial.InitTutorialImageParams(path));
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref tutorialImage, new Vector2(-1, -1));

        // Starts the glow at 0.75 alpha; UpdateGlow pulses this stored copy and writes it back to
        // the texture on each call.
        outerGlowColor = new Color(1, 1, 0.25f, 0.75f);
        if (Version.IsMobileOs)
        {
            path = "Objects/Missions/Textures/1 study new glow f";
        }
        else
        {
            path = "Textures/learning_forw_back_left_right_glow_w";
        }

        GuiManager.Instance.InitGuiElement<GuiImage>(out outerGlow, MissionDescriptionTutorial.InitTutorialImageParams(path, outerGlowColor));
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref outerGlow, new Vector2(-1, -1));
    }

    /// <summary>
    /// Updates the glow.
    /// </summary>
    private void UpdateGlow()
    {
        // Pulse example: from 0.75 with glowSpeed 1, alpha passes 1 after about 0.25 seconds and
        // turns down, then turns up again once below 0.3 about 0.7 seconds later; the checks let
        // it overshoot by one step before reversing.
        outerGlowColor.a += Time.deltaTime * sign * glowSpeed;

        if (outerGlowColor.a > 1 && sign > 0)
        {
            sign = -1;
        }
        else if (outerGlowColor.a < 0.3 && sign < 0)
        {
            sign = 1;
        }

        outerGlow.guiTexture.color = outerGlowColor;
    }

    /// <summary>
    /// Calibrates the finger.
    /// </summary>
    private void InitCalibrateFinger()
    {
        GuiElementInitParameters args = new GuiElementInitParameters()
        {
            TexturePath = "Textures/learning_motiongesture_finger",
            TextuteColor = Color.white,
            Position = new Vector2(-68, -48.5f),
            Align = new Vector2(1, 1)
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out fingerImage, args);
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref fingerImage, new Vector2(1, -1));
    }

    private void OnCalibrated(object sender, System.EventArgs e)
    {
        this.isCalibrated = true;
        PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(HelicopterControlAxis.AxisLock.ForwardAxis);

        // Unsubscribed so later calibrate events do not rerun the setup or recreate the textures.
        GuiManager.Instance.OnCalibrate -= OnCalibrated;

        this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialAccelerometrForward);
        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

        this.InitGuiTextures();

        if (Version.IsMobileOs)
        {
            // The finger hint is created only on mobile, and the null check covers it being
            // absent.
            if (this.fingerImage != null)
            {
                GameObject.Destroy(fingerImage.gameObject);
            }
        }
    }
}
