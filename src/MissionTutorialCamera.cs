/*
 * Steps through camera messages each time the GUI raises its camera event, then ends once the back
 * camera has been active for more than a second in total. OnCamera counts events, updates the
 * message and, after the second, unsubscribes and on mobile adds a pulsing back-camera area.
 * OnUpdate accumulates back-camera time and, when the limit passes, unsubscribes, destroys the
 * hint images and ends the mission.
 */
using System;
using UnityEngine;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;

/// <summary>
/// Missions the tutorial camera.
/// </summary>
public class MissionTutorialCamera : MissionStateBase
{
    private const int MissionStage = 2;
    private float backCameraPressedTime;
    /// <summary>
    /// Cumulative seconds of back-camera use needed; compared with backCameraPressedTime, which is
    /// never reset while the mission runs.
    /// </summary>
    private float backCameraTime = 1f;
    private bool isCurrentMission = false;

    private Rect labeTextRect = new Rect();
    private bool animateLabelSlide = false;
    private GUIContent labelContent = new GUIContent();
    private float forceAnimateHeight = 0;
    /// <summary>
    /// Number of camera events seen; the first switches the message to the third-person text, the
    /// second to the back-camera text.
    /// </summary>
    private int cameraCountClick = 0;
    private GuiImage backCameraArea;
    private Color backCameraAreaColor;
    /// <summary>
    /// Direction of the area's alpha pulse, +1 rising and -1 falling.
    /// </summary>
    private int sign = 1;
    private GuiImage fingerImage;

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
            
        if (Version.IsMobileOs)
        {
            this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCameraFirstPerson);
        }
        else
        {
            this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCameraFirstPersonPC);
        }

        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);

        isCurrentMission = true;

        // Subscribed on every platform; the finger hint below is only for mobile.
        GuiManager.Instance.OnCamera += OnCamera;
        GuiManager.Instance.ShowLearningGUIElements(MissionStage);

        if (Version.IsMobileOs)
        {
            this.InitCameraFinger();
        }
    }

    /// <summary>
    /// Ons the camera.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event arguments.</param>
    private void OnCamera(object sender, System.EventArgs e)
    {
        cameraCountClick += 1;

        if (Version.IsMobileOs)
        {
            this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCameraThirdPerson);
        }
        else
        {
            this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCameraThirdPersonPC);
        }

        // On the second event the message is overwritten again, so the third-person text set above
        // is replaced in the same call.
        if (cameraCountClick > 1)
        {
            if (Version.IsMobileOs)
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCameraBack);
                // Grey at 0.75 alpha; OnGUI pulses this stored color and writes it back to the
                // image.
                this.backCameraAreaColor = new Color(0.6f, 0.6f, 0.6f, 0.75f);

                GuiElementInitParameters args = new GuiElementInitParameters()
                {
                    TexturePath = "Textures/learning_back_camera_area",
                    TextuteColor = this.backCameraAreaColor,
                    Position = new Vector2(0, 0),
                    Align = new Vector2(0.5f, 0)
                };

                GuiManager.Instance.InitGuiElement<GuiImage>(out backCameraArea, args);
                MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref backCameraArea, new Vector2(0, 1));
            }
            else
            {
                this.labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialCameraBackPC);
            }

            if (this.fingerImage != null)
            {
                GameObject.Destroy(fingerImage.gameObject);
            }

            // Unsubscribed after the second event so further camera presses leave the message
            // alone.
            GuiManager.Instance.OnCamera -= OnCamera;
        }
        // Runs for every event, restarting the slide animation for whichever message was chosen.
        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
    }

    public override void OnUpdate()
    {
        if (!isCurrentMission)
        {
            return;
        }

        if (GuiManager.Instance.IsBackCamera)
        {
            // Example: back camera active for 0.4 seconds, released, then active 0.7 seconds gives
            // 1.1, which exceeds backCameraTime of 1 and ends the mission; the time need not be
            // continuous.
            backCameraPressedTime += Time.deltaTime;
        }

        if (backCameraPressedTime > backCameraTime)
        {
            isCurrentMission = false;
            // Unsubscribed here too, since this end condition does not depend on cameraCountClick
            // and the handler may still be attached.
            GuiManager.Instance.OnCamera -= OnCamera;
            if (this.fingerImage != null)
            {
                GameObject.Destroy(fingerImage.gameObject);
            }

            if (this.backCameraArea != null)
            {
                GameObject.Destroy(backCameraArea.gameObject);
            }

            OnMissionStateEnded(new System.EventArgs());
        }
    }

    public override void OnGUI()
    {
        if (!isCurrentMission)
        {
            return;
        }

        GUI.Label(labeTextRect, this.labelContent, MissionDescriptionTutorial.textAreaStyle);
        if (animateLabelSlide)
        {
            animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(ref labeTextRect, ref labelContent, ref forceAnimateHeight);
        }

        if (Version.IsMobileOs)
        {
            if (backCameraArea != null)
            {
                // Alpha moves by deltaTime per call, so from 0.75 it passes 1 after about 0.25
                // seconds and then falls until it drops below 0.3.
                backCameraAreaColor.a += Time.deltaTime * sign;

                if (backCameraAreaColor.a > 1 && sign > 0)
                {
                    sign = -1;
                }
                else if (backCameraAreaColor.a < 0.3 && sign < 0)
                {
                    sign = 1;
                }

                backCameraArea.guiTexture.color = backCameraAreaColor;
            }
        }
    }

    /// <summary>
    /// Inits the camera finger.
    /// </summary>
    private void InitCameraFinger()
    {
        GuiElementInitParameters args = new GuiElementInitParameters()
        {
            TexturePath = "Textures/learning_motiongesture_finger",
            TextuteColor = Color.white,
            Position = new Vector2(-160, -48.5f),
            Align = new Vector2(1, 1)
        };

        GuiManager.Instance.InitGuiElement<GuiImage>(out fingerImage, args);
        MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref fingerImage, new Vector2(1, -1));
    }
}
