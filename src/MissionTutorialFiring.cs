/*
 * Teaches the two fire buttons. Two arrow images, each with a pulsing glow overlay, point at the
 * controls. Holding the bullet or rocket button for a total of 0.5 s hides the matching arrow.
 * Once both totals reach the threshold, OnUpdate destroys every arrow and raises the mission-ended
 * event. OnGUI draws the sliding label and drives the glow pulse.
 */
#region Usings

using System;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

#endregion

public class MissionTutorialFiring : MissionStateBase
{
	#region Private Fields

	private const float TimeTtreshold = 0.5f;
	/// <summary>
	/// Despite the names, `isBullet` and `isRocket` are accumulated seconds of holding. They add up
	/// over separate presses and are never reset.
	/// </summary>
	private float isBullet;
	private bool isCurrentMission;
	private float isRocket;
	private Rect labeTextRect;
	private bool animateLabelSlide;
	private float forceAnimateHeight;
	private GuiImage[] images;
	private GuiImage[] imagesGlow;
	private GUIContent labelContent = new GUIContent();
	private Color outerGlowColor;
	private int sign = -1;

	#endregion

	#region Public Methods

	public override void Init(MissionManager manager)
	{
		base.Init(manager);

		MissionDescriptionTutorial.ReinitGUIMessage(
			ref labeTextRect,
			ref animateLabelSlide,
			ref forceAnimateHeight);
		labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.LearningFireButton);
		isCurrentMission = true;

		InitArrows();
	}

	public override void OnUpdate()
	{
		if (isCurrentMission)
		{
			if (GuiManager.Instance.IsFireBulletPressed)
			{
				isBullet += Time.deltaTime;
				// Index 1 is the arrow at (-190,180), hidden by the bullet button. Index 0 is the
				// arrow at (-85,305), hidden by the rocket button.
				if (isBullet >= TimeTtreshold && images.Length > 1 && imagesGlow.Length > 1)
				{
					images[1].Visible = false;
					imagesGlow[1].Visible = false;
				}
			}
			if (GuiManager.Instance.IsFireRocketPressed)
			{
				isRocket += Time.deltaTime;
				if (isRocket >= TimeTtreshold && images.Length > 0 && imagesGlow.Length > 0)
				{
					images[0].Visible = false;
					imagesGlow[0].Visible = false;
				}
			}

			// Clearing `isCurrentMission` first stops later frames from destroying the images
			// again or re-raising the event.
			if (isBullet >= TimeTtreshold && isRocket >= TimeTtreshold)
			{
				isCurrentMission = false;

				foreach (var image in images)
					GameObject.Destroy(image.gameObject);

				foreach (var image in imagesGlow)
					GameObject.Destroy(image.gameObject);

				OnMissionStateEnded(new EventArgs());
			}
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

		AnimateArrows();
	}

	private void AnimateArrows()
	{
		const float Speed = 1f;
		const float MaxAlphaLvel = 1f;
		const double MinAlphaLvel = 0.3;

		// Alpha moves by deltaTime × sign per frame. A swing between 0.3 and 1 takes about 0.7 s.
		// It starts at 0.75 fading down, and it can overshoot a bound by one frame's step before
		// `sign` flips.
		outerGlowColor.a = outerGlowColor.a + Time.deltaTime * sign * Speed;
		if (outerGlowColor.a > MaxAlphaLvel && sign > 0)
		{
			sign = -1;
		}
		else
		{
			if (outerGlowColor.a < MinAlphaLvel && sign < 0)
			{
				sign = 1;
			}
		}

		foreach (var image in imagesGlow)
		{
			image.guiTexture.color = outerGlowColor;
		}
	}

	private void InitArrows()
	{
		// Each glow overlay uses the same position and alignment as its arrow, so the two stack.
		images = new GuiImage[2];
		GuiImage image;
		var iparameters = new GuiElementInitParameters
		{
			TexturePath = "Objects/Missions/Textures/4 study",
			TextuteColor = new Color(1, 1, 1, 1),
			Position = new Vector2(-85, 305),
			Align = new Vector2(1, 0)
		};
		GuiManager.Instance.InitGuiElement(out image, iparameters);
		images[0] = image;

		iparameters = new GuiElementInitParameters
		{
			TexturePath = "Objects/Missions/Textures/4 study",
			TextuteColor = new Color(1, 1, 1, 1),
			Position = new Vector2(-190, 180),
			Align = new Vector2(1, 0)
		};
		GuiManager.Instance.InitGuiElement(out image, iparameters);
		images[1] = image;

		imagesGlow = new GuiImage[2];
		outerGlowColor = new Color(1, 1, 0.25f, 0.75f);
		iparameters = new GuiElementInitParameters
		{
			TexturePath = "Objects/Missions/Textures/4 study glow",
			TextuteColor = outerGlowColor,
			Position = new Vector2(-85, 305),
			Align = new Vector2(1, 0)
		};
		GuiManager.Instance.InitGuiElement(out image, iparameters);
		imagesGlow[0] = image;

		iparameters = new GuiElementInitParameters
		{
			TexturePath = "Objects/Missions/Textures/4 study glow",
			TextuteColor = outerGlowColor,
			Position = new Vector2(-190, 180),
			Align = new Vector2(1, 0)
		};
		GuiManager.Instance.InitGuiElement(out image, iparameters);
		imagesGlow[1] = image;
	}

	#endregion
}
