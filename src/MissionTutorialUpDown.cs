/*
 * Runs a four-step flight tutorial. The player must hold the vertical axis up, then down, then the
 * horizontal axis right, then left, each for over a second, while control axes are unlocked step
 * by step. Init locks every axis except vertical and builds either a moving thumb texture on
 * mobile or a glowing keyboard image on PC. OnUpdate measures the input and advances the stage
 * through NextStage, which swaps the prompt text and glow image. OnGUI draws the prompt and
 * animates the hint. After the last step the hint objects are destroyed and the mission state
 * reports its end.
 */
using UnityEngine;
using System;
using Irrelevant.Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Localization;

public class MissionTutorialUpDown : MissionStateBase
{
    private bool isCurrentMission = false;
    private const int MissionStage = 0;
	/// <summary>
	/// Direction (+1 or -1) shared by the mobile color pulse and the PC glow pulse.
	/// </summary>
	private int sign = -1;
    /// <summary>
    /// Seconds the current direction has been held past the threshold. Only NextStage clears it, so
    /// time is not lost when the input is released.
    /// </summary>
    private float dirAmount = 0;
	/// <summary>
	/// Axis value needed: at least 0.7 for up or right, at most -0.7 for down or left.
	/// </summary>
	private const float AxisTtreshold = 0.7f;
	/// <summary>
	/// Held seconds needed; the total must exceed this, not just reach it.
	/// </summary>
	private const float TimeTtreshold = 1.0f;
	private float animateColorSpeed = 0.4f;
	/// <summary>
	/// The thumb snaps back to its start after moving more than this many pixels; at offsetSpeed 30
	/// that takes 2.5 s.
	/// </summary>
	private float maxOffset = 75.0f;
	private float offsetSpeed = 30.0f;
    /// <summary>
    /// Stages are 0 up, 1 down, 2 right, 3 left, and 4 finish.
    /// </summary>
    private int stage = 0;
    private Vector2 offsetDirection = Vector2.zero;
    private GUITexture thumb = null;
    private float scale = 0;
    private Color mainColor;
	private Rect currentRect;
	private Rect initialRect;
	//-----------------------------PC specific vars-----------------------------
	GUIContent labelContent = new GUIContent();
	Rect labeTextRect;
	GuiImage tutorialImage;
	//-------------
	Rect outerGlowRect;
	Color outerGlowColor;
	GuiImage outerGlow;
	float glowSpeed = 1.0f;
	bool animateLabelSlide = false;
	float forceAnimateHeight = 0;

    public MissionTutorialUpDown()
	{

    }

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
		isCurrentMission = true;
        // Lock every axis first, then open only the vertical axis for the first two steps.
        PlayerFactory.GetMineHelicopter().ControlAxis.LockAllAxes(true);
        PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(HelicopterControlAxis.AxisLock.VerticalAxis);

		if (Version.IsMobileOs) {
			labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialJoystickAltitudeUp);
			InitThumbTexture();
		} else {
			labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardAltitudeUp);
			InitGuiTextures();
		}
        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
        GuiManager.Instance.ShowLearningGUIElements(MissionStage);
    }
    
    public override void OnUpdate()
    {
		if(isCurrentMission)
		{
			if(stage == 0)//up
			{
				if(GuiManager.Instance.GetAxisY(true) >= AxisTtreshold)
				{
					// Time accumulates only while the axis is past the threshold, so several short
					// presses add up.
					dirAmount += Time.deltaTime;
				}
				
				if(dirAmount > TimeTtreshold)
				{
                    NextStage();
				}
			}
            else if(stage == 1)//down
            {
                if (GuiManager.Instance.GetAxisY(true) <= -AxisTtreshold)
				{
					dirAmount += Time.deltaTime;
				}

                if (dirAmount > TimeTtreshold)
                {
                    NextStage();
                    // Horizontal control is unlocked only after the down step, ready for the
                    // strafe steps.
                    PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAxis(HelicopterControlAxis.AxisLock.HorizontalAxis);
                }
            }
            else if (stage == 2)//right
            {
                if (GuiManager.Instance.GetAxisX() >= AxisTtreshold)
                {
                    dirAmount += Time.deltaTime;
                }

                if (dirAmount > TimeTtreshold)
                {
                    NextStage();
                }
            }
            else if (stage == 3)//left
            {
                if (GuiManager.Instance.GetAxisX() <= -AxisTtreshold)
                {
                    dirAmount += Time.deltaTime;
                }

                if (dirAmount > TimeTtreshold)
                {
                    NextStage();
                }
            }
            else if (stage == 4)
            {
                // Stage 4 runs once. Clearing isCurrentMission stops further work in OnUpdate and
                // OnGUI, then the platform's hint objects are destroyed before the end is
                // reported.
                PlayerFactory.GetMineHelicopter().ControlAxis.UnLockAllAxes();
                isCurrentMission = false;

			if (Version.IsMobileOs)
				UnityEngine.Object.Destroy(thumb.gameObject);
			else {
				UnityEngine.Object.Destroy(outerGlow.gameObject);
				UnityEngine.Object.Destroy(tutorialImage.gameObject);
			}
                OnMissionStateEnded(new EventArgs());
            }
		}
    }
	
   	public override void OnGUI() {
		if(!isCurrentMission)
			return;
		if (Version.IsMobileOs)
			UpdateThumb();
		else
        UpdatePCGUI();

		GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);
		// The slide animation keeps running until AnimateGUIMessageSlide returns false.
		if(animateLabelSlide)
		{
			animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(ref labeTextRect, ref labelContent, ref forceAnimateHeight);
		}
	}
		
	void InitThumbTexture()
	{
		thumb = ((GameObject)(GameObject.Instantiate(AssetsHolder.GetObject(AssetsObjectType.MainMenu, "GuiTexturePrefab"), Vector3.zero, Quaternion.identity))).GetComponent<GUITexture>();
		thumb.texture = (Texture2D)AssetsHolder.GetObject(AssetsObjectType.MainMenu, "ggui movie button inner");
		
		// Scale is 1 when either screen side is 960 px, 0.5 when either side is 480 px, and
		// otherwise 960/900 (about 1.07).
		if(Screen.width == 960 || Screen.height == 960)
			scale = 1.0f;
		else if(Screen.width == 480 || Screen.height ==  480)
			scale = 0.5f;
		else
			scale = 960f/900f;
		
		// At scale 0.5 this is a 52.5 px square placed at (54, 50).
		thumb.pixelInset = new Rect(108f * scale, 100f * scale, 105f * scale, 105f * scale);
		thumb.color = mainColor = new Color(1.0f, 1.0f, 0.25f, 0.75f);
		// The start rect is kept so UpdateThumb and NextStage can snap the thumb back to it.
		currentRect = initialRect = thumb.pixelInset;
		offsetDirection = new Vector2(0, 1);
	}

	void InitGuiTextures()
	{
		string textName = string.Empty;
		textName = "Textures/learning_strafe_alt";
		GuiManager.Instance.InitGuiElement(out tutorialImage, MissionDescriptionTutorial.InitTutorialImageParams(textName));
		MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref tutorialImage, new Vector2(-1, -1));

		outerGlowColor = new Color(1.0f, 1.0f, 0.25f, 0.75f);
		textName = "Textures/learning_strafe_alt_glow_scrollup";
		GuiManager.Instance.InitGuiElement(out outerGlow, MissionDescriptionTutorial.InitTutorialImageParams(textName, outerGlowColor));
		MissionDescriptionTutorial.MoveGUITextureRealativeItself(ref outerGlow, new Vector2(-1, -1));
	}
		
	void UpdateThumb()
	{
		// Red and green fall together at 0.4 per second until red drops below 0.5, then rise until
		// red passes 1, so the yellow tint pulses. Blue and alpha stay fixed.
		mainColor.r += Time.deltaTime * animateColorSpeed * sign;
		mainColor.g += Time.deltaTime * animateColorSpeed * sign;
		if(mainColor.r < 0.5 && sign < 0)
		{
			sign = 1;
		}
		else if(mainColor.r > 1 && sign > 0)
		{
			sign = -1;
		}
		thumb.color = mainColor;
		
		// Moves along offsetDirection at 30 px/s. The checks below reset the thumb once it strays
		// more than maxOffset on any side, which gives a repeating swipe hint.
		currentRect.x += Time.deltaTime * offsetSpeed * offsetDirection.x;
		currentRect.y += Time.deltaTime * offsetSpeed * offsetDirection.y;
		
		thumb.pixelInset = currentRect;
		
		if(currentRect.y > initialRect.y + maxOffset)
			currentRect = initialRect;
		if(currentRect.y < initialRect.y - maxOffset)
			currentRect = initialRect;
		if(currentRect.x > initialRect.x + maxOffset)
			currentRect = initialRect;
		if(currentRect.x < initialRect.x - maxOffset)
			currentRect = initialRect;
	}
	
	/// <summary>
	/// Resets the held time and the thumb position. For stages 1 to 3 it points the thumb the new
	/// way, restarts the message slide, and swaps the text and, on PC, the glow image. Stage 4
	/// needs no setup here.
	/// </summary>
	void NextStage()
	{
		dirAmount = 0;
            stage++;
            currentRect = initialRect;
		
            if(stage == 1)
            {
                offsetDirection = new Vector2(0, -1);
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
			if (Version.IsMobileOs)
                labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialJoystickAltitudeDown);
			else {
                labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardAltitudeDown);
				outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_strafe_alt_glow_scrolldown");
			}
            }
            else if(stage == 2)
            {
                offsetDirection = new Vector2(1, 0);
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
			if (Version.IsMobileOs)
                labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialJoystickStrafeRight);
			else {
                labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardStrafeRight);
				outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_strafe_alt_glow_d");
			}
            }
            else if(stage == 3)
            {
                offsetDirection = new Vector2(-1, 0);
            MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
			if (Version.IsMobileOs)
                labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialJoystickStrafeLeft);
			else {
                labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardStrafeLeft);
				outerGlow.guiTexture.texture = (Texture2D)Resources.Load("Textures/learning_strafe_alt_glow_a");
			}
            }
	}

	void UpdatePCGUI()
	{
		// Glow alpha rises and falls at 1 per second between 0.3 and 1. Each bound can be overshot
		// by at most one frame's step before sign flips.
		outerGlowColor.a += Time.deltaTime * sign * glowSpeed;
		if(outerGlowColor.a > 1 && sign > 0)
		{
			sign = -1;
		}
		else if(outerGlowColor.a < 0.3 && sign < 0)
		{
			sign = 1;
		}
		outerGlow.guiTexture.color = outerGlowColor;
	}
}
