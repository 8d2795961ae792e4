/*
 * Runs the helicopter shop screen as static state shared by every call. The static constructor
 * builds the fixed sale list and picks its first model the pilot does not own, and Awake repeats
 * that pick each time the screen opens. OnGui draws the hangar carousel, title and tab buttons,
 * then either the description window or the name, lock and stats of the selected model. The
 * carousel reports picks through SelectHelicopterModel. Leaving the shop through Back or the tabs
 * works only once the pilot owns at least one helicopter; otherwise a notification asks them to
 * buy one.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

public static class GuiMenuShop
{
	public static bool IsShowingAdditionalInfo;

	private static HelicopterModelType helicopterModelType;

	private static HelicopterModelType[] helicopterModelTypesForShop;

	/// <summary>
	/// Number of models offered for sale, or 0 while the list has not been built.
	/// </summary>
	public static int HelicoptersForShopCount
	{
		get
		{
			return ((helicopterModelTypesForShop != null) ? helicopterModelTypesForShop.Length : 0);
		}
	}

	/// <summary>
	/// If the pilot already owns every listed model, the loop finds nothing and helicopterModelType
	/// keeps the enum's default value.
	/// </summary>
	static GuiMenuShop()
	{
		SelectHelicoptersAvailableForSale();
		HelicopterModelType[] array = helicopterModelTypesForShop;
		foreach (HelicopterModelType helicopterModelType2 in array)
		{
			if (!ProfileHelicopterHelper.HasHelicopter(helicopterModelType2))
			{
				helicopterModelType = helicopterModelType2;
				break;
			}
		}
	}

	public static void Awake()
	{
		IsShowingAdditionalInfo = false;
		GuiMenuCommon.Hangar.IsBuyingHelicopter = false;
		// Shows the last selected model first; if the loop below finds an unowned model, that
		// model replaces it and is shown by the second call.
		GuiMenuCommon.Helicopter.InitializeHelicopter(helicopterModelType);
		GuiMenuCommon.SliderForIcons.IsNeedingToCheckTouch = true;
		GuiMenuCommon.SliderForIcons.ScrollPositionX = 0;
		HelicopterModelType[] array = helicopterModelTypesForShop;
		foreach (HelicopterModelType helicopterModelType2 in array)
		{
			if (!ProfileHelicopterHelper.HasHelicopter(helicopterModelType2))
			{
				helicopterModelType = helicopterModelType2;
				break;
			}
		}
		GuiMenuCommon.Helicopter.InitializeHelicopter(helicopterModelType);
	}

	public static void Back()
	{
		// Leaving is refused while the pilot owns no helicopter, so the shop cannot be closed with
		// nothing to fly.
		if (Profile.Pilot.HelicoptersCount != 0)
		{
			if (Profile.Pilot.HelicoptersCount > 0)
			{
				// The overload without an argument is used here, unlike the shop preview, which
				// passes the model being browsed.
				GuiMenuCommon.Helicopter.InitializeHelicopter();
			}
			else
			{
				GuiMenuCommon.Helicopter.DestroyHelicopter();
			}
			GoBack();
		}
		else
		{
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.YouShouldBuyHelicopter), true, 5f, true);
		}
	}

	public static void OnGui()
	{
		// Immediate-mode GUI paints in call order, so the hangar goes first and the title and tabs
		// are drawn over it.
		DrawHelicopterInHangar();
		DrawDialogName();
		DrawTopButtons();
		// While the description window is open, the method returns early and the name, lock and
		// stats are not drawn.
		if (IsShowingAdditionalInfo)
		{
			ShowAdditionalInfo();
			return;
		}
		GuiMenuCommon.Draw.DrawHelicopterName(helicopterModelType);
		DrawLock();
		if (!GuiMenuCommon.Hangar.IsBuyingHelicopter)
		{
			DrawHelicopterParameters();
		}
	}

	public static void Update()
	{
		GuiMenuCommon.RotateHelicopterTouch.UpdateTouchForRotation();
		GuiMenuCommon.Draw.UpdateDescriptionSlider();
	}

	private static void DrawDialogName()
	{
		string text = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
		GuiMenuCommon.Draw.DrawMainTopButton(text, Back, true);
		string text2 = LocalizationManager.ToLocalizedString(LocalizationKey.Shop);
		string text3 = "<" + LocalizationManager.ToLocalizedString(LocalizationKey.BuyHelicopter) + ">";
		GuiMenuCommon.Draw.DrawTitle(text2, text3);
	}

	private static void DrawHelicopterInHangar()
	{
		// Passes the selected model's base stats to the hangar along with SelectHelicopterModel as
		// the carousel's selection callback.
		HelicopterModelTypeDataBase helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
		int maxSpeed = helicopterModelTypeData.MaxSpeed;
		int maxHitPoints = helicopterModelTypeData.MaxHitPoints;
		int bulletDamage = helicopterModelTypeData.BulletDamage;
		int rocketDamage = helicopterModelTypeData.RocketDamage;
		int autoAimingRocketDamage = helicopterModelTypeData.AutoAimingRocketDamage;
		GuiMenuCommon.Hangar.OnGUI(helicopterModelTypesForShop, helicopterModelType, helicopterModelTypesForShop.Length, SelectHelicopterModel, null, null, maxSpeed, maxHitPoints, bulletDamage, rocketDamage, autoAimingRocketDamage);
	}

	private static void DrawHelicopterParameters()
	{
		// Draws one row for each HelicopterUpgradeType value, in enum order. The bar fill is the
		// base value divided by that stat's maximum (for example 60 of 120 gives 0.5). A second
		// value shows what the stat reaches at Level3.
		int parameterIndex = 0;
		foreach (HelicopterUpgradeType value in Enum.GetValues(typeof(HelicopterUpgradeType)))
		{
			HelicopterUpgradeLevel helicopterUpgradeLevel = HelicopterUpgradeLevel.WithoutUpgrade;
			int parameterValue = UpgradeHelper.GetParameterValue(helicopterModelType, value, helicopterUpgradeLevel);
			int parameterMaxValue = UpgradeHelper.GetParameterMaxValue(value);
			int parameterAdditionalValue = UpgradeHelper.GetParameterAdditionalValue(helicopterModelType, value, HelicopterUpgradeLevel.Level3);
			GuiMenuCommon.Draw.DrawHelicopterParameter(parameterIndex, UpgradeHelper.GetNameForUpgradeTypeParameter(value), parameterValue.ToString(), (float)parameterValue / (float)parameterMaxValue, (float)parameterAdditionalValue / (float)parameterMaxValue, parameterAdditionalValue.ToString(), false, null, null, null, false, true);
			parameterIndex++;
		}
		// The last row sits at index N, where N is the number of upgrade types, just below the
		// upgrade rows. Its text is "bullets/rockets/auto-aim rockets". Its bar is the rocket
		// count against the largest rocket count of any helicopter (for example 8 of 16 gives
		// 0.5).
		HelicopterModelTypeDataBase helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
		string text = string.Format("{0}/{1}/{2}", helicopterModelTypeData.MaxBulletCount, helicopterModelTypeData.MaxRocketCount, helicopterModelTypeData.MaxAutoAimingRocketCount);
		GuiMenuCommon.Draw.DrawHelicopterParameter(parameterIndex, LocalizationManager.ToLocalizedString(LocalizationKey.BulletsRocketsAutoLocks), text, (float)helicopterModelTypeData.MaxRocketCount / (float)ProfileHelicopterHelper.MaxRocketCountOfAllHelicopter, 0f, null, true, helicopterModelTypeData.MaxBulletCount.ToString(), helicopterModelTypeData.MaxRocketCount.ToString(), helicopterModelTypeData.MaxAutoAimingRocketCount.ToString(), false, true);
	}

	private static void DrawLock()
	{
		// The lock icon is drawn at unscaled position (500, 200) over any model CanBuyHelicopter
		// rejects.
		if (!ProfileHelicopterHelper.CanBuyHelicopter(helicopterModelType, false))
		{
			Texture texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuBigLock"];
			Rect position = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 500, 200, texture.width, texture.height, -1, -1);
			GUI.DrawTexture(position, texture);
		}
	}

	private static void DrawTopButtons()
	{
		int left = 180;
		int top = 70;
		// The left tab is the current screen, so it has no callback. The other two tabs also check
		// the helicopter count in their click handlers.
		GuiMenuCommon.Draw.DrawTopLeftButton(left, top, LocalizationManager.ToLocalizedString(LocalizationKey.HeliShop), null, true, true, false, false, 0, true);
		GuiMenuCommon.Draw.DrawTopCentralButton(left, top, LocalizationManager.ToLocalizedString(LocalizationKey.Armament), OnHangarClick, true, Profile.Pilot.HelicoptersCount == 0, false, false, 0, true);
		GuiMenuCommon.Draw.DrawTopRightButton(left, top, LocalizationManager.ToLocalizedString(LocalizationKey.Boosts), OnImprovementsClick, true, Profile.Pilot.HelicoptersCount == 0, false, false, 0, true);
	}

	private static void OnImprovementsClick(object[] objects)
	{
		if (Profile.Pilot.HelicoptersCount != 0)
		{
			// The shop dialog is removed before the next one opens, so the shop is replaced rather
			// than stacked under it. The helicopter is then re-initialized with the argument-free
			// overload.
			DialogsHelper.PopLastDialog();
			GuiMenuCommon.Click.OnNextDialogClick(GameDialog.UpgradeBonus, 0f);
			GuiMenuCommon.Helicopter.InitializeHelicopter();
		}
		else
		{
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.YouShouldBuyHelicopter), true, 5f, true);
		}
	}

	private static void GoBack()
	{
		// Turns off the icon slider's touch checks that Awake turned on, then opens the main menu
		// with a 0.3f argument.
		GuiMenuCommon.SliderForIcons.IsNeedingToCheckTouch = false;
		GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu, 0.3f);
	}

	private static void OnAdditionalInfoClick(object[] objects)
	{
		// Bound to the Close button of the description window, so pressing it hides the window
		// again.
		IsShowingAdditionalInfo = !IsShowingAdditionalInfo;
	}

	private static void OnHangarClick(object[] objects)
	{
		if (Profile.Pilot.HelicoptersCount != 0)
		{
			DialogsHelper.PopLastDialog();
			GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Helicopter, 0f);
			GuiMenuCommon.Helicopter.InitializeHelicopter();
		}
		else
		{
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.YouShouldBuyHelicopter), true, 5f, true);
		}
	}

	private static void SelectHelicopterModel(object[] objects)
	{
		// The carousel must pass the model as objects[0], and it is unboxed as an int.
		helicopterModelType = (HelicopterModelType)(int)objects[0];
		// An owned model also becomes the pilot's selected helicopter; an unowned one is only
		// previewed.
		if (ProfileHelicopterHelper.HasHelicopter(helicopterModelType))
		{
			ProfileHelicopterHelper.SelectHelicopter(helicopterModelType);
		}
		GuiMenuCommon.Helicopter.InitializeHelicopter(helicopterModelType);
		IsShowingAdditionalInfo = false;
		// Runs after the preview model is swapped, once the old one is no longer shown.
		CommonGameObject.FreeMemory();
	}

	private static void SelectHelicoptersAvailableForSale()
	{
		// This order is the carousel order and the order searched for the first unowned model.
		helicopterModelTypesForShop = new HelicopterModelType[]
		{
			HelicopterModelType.Md500,
			HelicopterModelType.Uh1,
			HelicopterModelType.As332,
			HelicopterModelType.Mi8,
			HelicopterModelType.Ah1W,
			HelicopterModelType.Mi24,
			HelicopterModelType.Ka50,
			HelicopterModelType.Pah2,
			HelicopterModelType.Ah64,
			HelicopterModelType.Ka52,
			HelicopterModelType.Uh60,
			HelicopterModelType.Mi28,
			HelicopterModelType.Rah66,
			HelicopterModelType.Ka58,
			HelicopterModelType.X2
		};
	}

	private static void ShowAdditionalInfo()
	{
		HelicopterModelTypeDataBase helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
		string fullName = helicopterModelTypeData.FullName;
		GuiMenuCommon.Draw.DrawMainWindowSmall(fullName, false);
		// The description and the attribution line are separated by a blank line.
		string message = string.Format("{0}\n\n{1}", helicopterModelTypeData.Description, LocalizationManager.ToLocalizedString(LocalizationKey.DescriptionTakenFrom));
		GuiMenuCommon.Draw.DrawDescriptionAtWindowSmall(message, false);
		GuiMenuCommon.Draw.DrawRightButtonOnMainWindowSmall(OnAdditionalInfoClick, null, LocalizationManager.ToLocalizedString(LocalizationKey.Close), true, false);
	}
}
