/*
 * Teaches swipes in a fixed order: left, right, up, then down. Each slide handler checks the
 * earlier flags, swaps the label text, points the finger image in the next direction, and refills
 * energy. After the down swipe, the finger traces a two-part combined gesture that repeats after a
 * delay. In that mode the Next button sets `isEnough`, and OnUpdate then destroys the finger and
 * raises the mission-ended event.
 */
#region Usings

using System;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

#endregion

public class MissionTutorialMotionGesture : MissionStateBase
{
	#region Private Fields

	private const int MissionStage = 3;
	private const float initialFingerAnimationSpeed = 100;

	private bool doneUpGesture;
	private bool doneLeftGesture;
	private bool doneRightGesture;
	private bool isEnough;
	private bool isCombineNow;
	private bool isCurrentMission;
	private Rect labeTextRect;
	private GUIContent labelContent = new GUIContent();
	private bool animateLabelSlide;
	private float forceAnimateHeight;
	private Rect initialTexturePosition;
	private Rect animateTexturePosition;
	private GuiImage fingerImage;
	private Vector2 animateDirection;
	private float animationSpeed = initialFingerAnimationSpeed;
	private float combineGestureShowDelay;

	#endregion

	#region Public Methods

	public override void Init(MissionManager manager)
	{
		base.Init(manager);

		labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialMotionGestureLeft);
		MissionDescriptionTutorial.ReinitGUIMessage(
			ref labeTextRect,
			ref animateLabelSlide,
			ref forceAnimateHeight);
		isCurrentMission = true;

		// All four handlers are registered up front. Each one removes itself only once its own
		// preconditions are met.
		GuiManager.Instance.AddSlideEvent(GuiManager.SlideDirection.Down, OnSlideDown);
		GuiManager.Instance.AddSlideEvent(GuiManager.SlideDirection.Up, OnSlideUp);
		GuiManager.Instance.AddSlideEvent(GuiManager.SlideDirection.Left, OnSlideLeft);
		GuiManager.Instance.AddSlideEvent(GuiManager.SlideDirection.Right, OnSlideRight);

		GuiManager.Instance.ShowLearningGUIElements(MissionStage);
		var iparameters = new GuiElementInitParameters
			{
				TexturePath = "Textures/learning_motiongesture_finger",
				TextuteColor = Color.white,
				Position = new Vector2(0, -50),
				Align = new Vector2(0.5f, 0.5f)
			};
		GuiManager.Instance.InitGuiElement(out fingerImage, iparameters);
		// The finger's starting inset is kept as the home position that every animation cycle
		// restarts from.
		initialTexturePosition = animateTexturePosition = fingerImage.guiTexture.pixelInset;
		animateDirection = new Vector2(-1, 0);
	}

	public override void OnUpdate()
	{
		if (!isCurrentMission)
		{
			return;
		}

		if (isEnough)
		{
			isCurrentMission = false;

			if (fingerImage != null)
				GameObject.Destroy(fingerImage.gameObject);

			OnMissionStateEnded(new EventArgs());
		}
	}

	public override void OnGUI()
	{
		if (!isCurrentMission)
		{
			return;
		}

		GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);
		if (animateLabelSlide)
		{
			animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(
				ref labeTextRect,
				ref labelContent,
				ref forceAnimateHeight);
		}

		if (isCombineNow && !animateLabelSlide && MissionDescriptionTutorial.ButtonNext())
			isEnough = true;

		AnimateFinger();
	}

	private void AnimateFinger()
	{
		if (!isCombineNow)
		{
			// animates to sides
			animateTexturePosition.x += Time.deltaTime * animateDirection.x * animationSpeed;
			animateTexturePosition.y += Time.deltaTime * animateDirection.y * animationSpeed;
			fingerImage.guiTexture.pixelInset = animateTexturePosition;
			// The side animation jumps back home after moving more than 200 px along either axis.
			if (Math.Abs(animateTexturePosition.x - initialTexturePosition.x) > 200 ||
				Math.Abs(animateTexturePosition.y - initialTexturePosition.y) > 200)
			{
				animateTexturePosition = initialTexturePosition;
				animationSpeed = initialFingerAnimationSpeed;
			}
			// `used` is the distance covered along the current direction. Speed is 100·(1.3 −
			// used/200): 130 px/s at home, 80 at 100 px, and 30 at 200 px, so the finger slows and
			// then snaps back.
			var used = Math.Abs(
				(Math.Abs(animateTexturePosition.x - initialTexturePosition.x)*animateDirection.x) +
				(Math.Abs(animateTexturePosition.y - initialTexturePosition.y)*animateDirection.y));
			animationSpeed = initialFingerAnimationSpeed*(1.3f - used/200);
		}
		else
		{
			// animates to sides and combine with down gesture 
			if (combineGestureShowDelay < 0)
			{
				// `combineGestureShowDelay` starts at 0, so the first combine frame only
				// decrements it. The finger appears on the next frame.
				if (!fingerImage.Visible) fingerImage.Visible = true;

				// The finger first moves horizontally to 120 px, then down with speed 100·(1.3 −
				// used/120). After 120 px it returns home, hides for 5 s, and reverses direction,
				// so the next cycle runs mirrored, from (-1,-1) to (1,1).
				if (Math.Abs(animateTexturePosition.x - initialTexturePosition.x) > 120)
				{
					animateTexturePosition.y += Time.deltaTime*animateDirection.y*animationSpeed;
					var used = Math.Abs(animateTexturePosition.y - initialTexturePosition.y);
					animationSpeed = initialFingerAnimationSpeed*(1.3f - used/120);
					if (used > 120)
					{
						animateTexturePosition = initialTexturePosition;
						animateDirection *= -1;
						animationSpeed = initialFingerAnimationSpeed;
						combineGestureShowDelay = 5f;
						fingerImage.Visible = false;
					}
				}
				else
				{
					animateTexturePosition.x += Time.deltaTime*animateDirection.x*animationSpeed;
				}
				fingerImage.guiTexture.pixelInset = animateTexturePosition;
			}
			else
			{
				combineGestureShowDelay -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	///     Up, right and left gestures done before, fires, when combine gesture done.
	/// </summary>
	private void OnSlideDown(object sender, EventArgs e)
	{
		// Fires the combine step only after up, right and left. Earlier down swipes are ignored
		// and the handler stays registered.
		if (doneUpGesture && doneRightGesture && doneLeftGesture)
		{
			GuiManager.Instance.RemoveSlideEvent(GuiManager.SlideDirection.Down, OnSlideDown);
			MissionDescriptionTutorial.ReinitGUIMessage(
				ref labeTextRect,
				ref animateLabelSlide,
				ref forceAnimateHeight);
			labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialMotionGestureCombine);
			isCombineNow = true;
			animateDirection = new Vector2(-1, -1);
			animateTexturePosition = initialTexturePosition;
			animationSpeed = initialFingerAnimationSpeed;

			var helicopter = PlayerFactory.GetMineHelicopter();
			helicopter.HelicopterInfo.Energy = helicopter.HelicopterInfo.MaxEnergy;
		}
	}

	private void OnSlideUp(object sender, EventArgs e)
	{
		// Up is accepted only after both side swipes. Otherwise the handler remains and waits.
		if (doneRightGesture && doneLeftGesture)
		{
			doneUpGesture = true;
			GuiManager.Instance.RemoveSlideEvent(GuiManager.SlideDirection.Up, OnSlideUp);
			MissionDescriptionTutorial.ReinitGUIMessage(
				ref labeTextRect,
				ref animateLabelSlide,
				ref forceAnimateHeight);
			labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialMotionGestureDown);

			animateDirection = new Vector2(0, -1);
			animateTexturePosition = initialTexturePosition;

			var helicopter = PlayerFactory.GetMineHelicopter();
			helicopter.HelicopterInfo.Energy = helicopter.HelicopterInfo.MaxEnergy;
		}
	}

	private void OnSlideRight(object sender, EventArgs e)
	{
		// A right swipe before left only sets the flag and keeps the handler. The flow advances on
		// a right swipe made after left.
		doneRightGesture = true;
		if (doneLeftGesture) // if left was performed first
		{
			GuiManager.Instance.RemoveSlideEvent(GuiManager.SlideDirection.Right, OnSlideRight);
			MissionDescriptionTutorial.ReinitGUIMessage(
				ref labeTextRect,
				ref animateLabelSlide,
				ref forceAnimateHeight);
			labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialMotionGestureUp);
			animateDirection = new Vector2(0, 1);
			animateTexturePosition = initialTexturePosition;

			var helicopter = PlayerFactory.GetMineHelicopter();
			helicopter.HelicopterInfo.Energy = helicopter.HelicopterInfo.MaxEnergy;
		}
	}

	private void OnSlideLeft(object sender, EventArgs e)
	{
		doneLeftGesture = true;
		// Left is unconditional. It removes its own handler, so it runs once and always asks for
		// right next.
		GuiManager.Instance.RemoveSlideEvent(GuiManager.SlideDirection.Left, OnSlideLeft);
		MissionDescriptionTutorial.ReinitGUIMessage(
			ref labeTextRect,
			ref animateLabelSlide,
			ref forceAnimateHeight);
		labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialMotionGestureRight);
		animateDirection = new Vector2(1, 0);
		animateTexturePosition = initialTexturePosition;

		var helicopter = PlayerFactory.GetMineHelicopter();
		helicopter.HelicopterInfo.Energy = helicopter.HelicopterInfo.MaxEnergy;
	}

	#endregion
}
