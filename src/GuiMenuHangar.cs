/*
 * Runs the hangar menu screen: it shows the selected helicopter's stats, buys upgrades and skins,
 * repairs, sells and switches between owned helicopters. All state is static fields that click
 * handlers set and the next OnGui pass reads. isIconButtonSelected and
 * currentHelicopterUpgradeType pick the upgrade whose gain is previewed. isSellButtonPressed swaps
 * the screen for a sell confirmation. isAlertRepairShowed previews a repair on the bars. The skin
 * fields track the skin panel. Awake clears the per-visit flags. ResetSkinIcon rebuilds the skin
 * list and must run whenever the helicopter model changes.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.GuiMenu;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData.Skins;
using UnityEngine;

public static class GuiMenuHangar
{
    #region Constants

    private const bool CanBuySkin = true;
    private const int FuelTop = 120;

    #endregion Constants

    #region Static Fields

    /// <summary>
    /// Skin panel slider; Update moves it only while the skin panel is open.
    /// </summary>
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();

    /// <summary>
    /// Flags kept between GUI passes; each handler below sets or clears them, and the draw methods
    /// only read them.
    /// </summary>
    private static bool isAlertRepairShowed;
    private static bool isIconButtonSelected;
    private static bool isPrevNextClicked;
    private static bool isSellButtonPressed;
    private static bool isSkinIconSelected;

    /// <summary>
    /// Upgrade type whose icon was clicked last; it counts as selected only while
    /// isIconButtonSelected is true.
    /// </summary>
    private static HelicopterUpgradeType currentHelicopterUpgradeType = HelicopterUpgradeType.Speed;
    /// <summary>
    /// Skins that the current model can take, including the default one; rebuilt by ResetSkinIcon
    /// for each model.
    /// </summary>
    private static List<Skin> possibleSkinListIncludingDefaultSkin;
    /// <summary>
    /// Index in possibleSkinListIncludingDefaultSkin of the skin being previewed; List.IndexOf
    /// gives -1 when the selected skin isn't in the list.
    /// </summary>
    private static int selectedSkinIndex;
    /// <summary>
    /// Set by the first click on an already previewed skin that isn't owned; the next click on that
    /// skin attempts the purchase.
    /// </summary>
    private static bool isBuyingSkin;

    #endregion Static Fields

    #region Static Methods

    public static void Awake()
    {
        // A pilot with no helicopter has nothing to show here, so the screen moves straight to the
        // shop.
        if (Profile.Pilot.HelicoptersCount == 0) DialogsHelper.CurrentDialog = GameDialog.Shop;

        isIconButtonSelected = false;
        isPrevNextClicked = false;
        isAlertRepairShowed = false;

        ResetSkinIcon();
    }

    public static void Back()
    {
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.MainMenu);
        // A skin previewed in the open panel is dropped by rebuilding the helicopter before
        // leaving.
        if (isSkinIconSelected)
        {
            GuiMenuCommon.Helicopter.InitializeHelicopter();
        }
        ResetSkinIcon();
    }

    public static void OnGui()
    {
        // The helicopter name and the dialog title with Back are drawn on every pass, even while
        // the sell confirmation is up.
        DrawHelicopterInHangar();

        DrawDialogName();

        if (isSellButtonPressed)
        {
            // Refund is the cost of all upgrades plus the model price, times MoneyBackPercentage,
            // truncated to int. With upgrades 1000, price 500 and a percentage of 0.5, the alert
            // offers 750.
            int totalCostForSell = MoneyHelper.GetCostOfAllUpgradesForCurrentPilot() + HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).Cost;
            string helicopterName = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).FullName;
            bool isCostInGold = !HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).IsGold;

            // The Sell button's first click only set isSellButtonPressed. Confirming calls
            // OnSellClick again, which now sells, and cancelling clears the flag. No other
            // controls are drawn until one of them runs.
            AlertHelper.AddAlert  (
                    LocalizationManager.ToLocalizedString(LocalizationKey.AreYouSure),
                    LocalizationManager.ToLocalizedString(LocalizationKey.Sell) + " " + helicopterName + " " + LocalizationManager.ToLocalizedString(LocalizationKey.ForInSell) + " " + MoneyHelper.GetFormattedMoneyString((int)(totalCostForSell * MoneyHelper.MoneyBackPercentage), isCostInGold) + "?",
                    true,
                    new Delegates.DelegateWithManyParameters(OnSellClick),
                    new object[] { Profile.Pilot.HelicopterModelType },
                    new Delegates.DelegateWithManyParameters(OnSellCancelClick)
                    );
        }
        else
        {
            DrawTopButtons();

            DrawRepairButton();

            DrawSellButton();

            DrawHelicopterParameters();

            DrawIcons();

            DrawArrows();
        }
    }

    public static void Update()
    {
        // Touch rotation of the helicopter model runs every frame, whatever panel is open.
        GuiMenuCommon.RotateHelicopterTouch.UpdateTouchForRotation();
        if (isSkinIconSelected)
        {
            slider.Update();
        }
    }

    #endregion Static Methods

    #region Methods

    private static void ChangeHelicopter()
    {
        // The skin list depends on the model type, so it is rebuilt before the new helicopter is
        // set up.
        ResetSkinIcon();
        GuiMenuCommon.Helicopter.InitializeHelicopter();

        CommonGameObject.FreeMemory();
    }

    private static void DrawArrows()
    {
        // Arrows exist only when there is another helicopter to switch to.
        if (Profile.Pilot.HelicoptersCount > 1)
        {
            bool isFirstHelicopter = ProfileHelicopterHelper.IsHelicopterFirstInCollection;
            bool isLastHelicopter = ProfileHelicopterHelper.IsHelicopterLastInCollection;
            const float nonAvailableOpacity = 0.3f;
            const int top = 250;
            const int leftArrowLeft = 280;
            const int rightArrowLeft = 880;
            Texture arrowTexture;
            Rect arrowRect;

            arrowTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuLeftArrow"];
            arrowRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftArrowLeft, top, arrowTexture.width, arrowTexture.height, -1, 514);
            // The arrow is dimmed to 0.3 at the end of the collection. Opacity goes back to 1
            // right after the draw so later GUI elements aren't dimmed.
            ColorHelper.SetOpacity(isFirstHelicopter || isPrevNextClicked ? nonAvailableOpacity : 1f);
            GUI.DrawTexture(arrowRect, arrowTexture);
            ColorHelper.SetOpacity(1f);
            // An empty-text button over the arrow texture makes it clickable. Because of
            // short-circuiting, no button is created when there is nothing further left.
            if (!isFirstHelicopter && !isPrevNextClicked && GUI.Button(arrowRect, string.Empty))
            {
                isPrevNextClicked = true;
                SelectPrevHelicopterModel();
                GuiMenuCommon.Audio.OnClick();
                isPrevNextClicked = false;
            }

            arrowTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRightArrow"];
            arrowRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, rightArrowLeft, top, arrowTexture.width, arrowTexture.height, -1, 514);
            ColorHelper.SetOpacity(isLastHelicopter || isPrevNextClicked ? nonAvailableOpacity : 1f);
            GUI.DrawTexture(arrowRect, arrowTexture);
            ColorHelper.SetOpacity(1f);
            if (!isLastHelicopter && !isPrevNextClicked && GUI.Button(arrowRect, string.Empty))
            {
                isPrevNextClicked = true;
                SelectNextHelicopterModel();

                GuiMenuCommon.Audio.OnClick();
                isPrevNextClicked = false;
            }
        }
    }

    private static void DrawDamageParameter(int index)
    {
        // The casts to float keep the ratios from being cut to zero by integer division. Bar fill
        // is the weighted damage over the weighted maximum, with the selected upgrade's gain as
        // the extra segment.
        GuiMenuCommon.Draw.DrawHelicopterParameter
            (
                index,
                LocalizationManager.ToLocalizedString(LocalizationKey.Damage),
                string.Empty,
                (float)GetDamageValue()/GetMaxDamageValue(),
                (float)GetAdditionalDamageValue()/GetMaxDamageValue(),
                null,
                true,
                GetDamageString(HelicopterUpgradeType.Bullet),
                GetDamageString(HelicopterUpgradeType.Rocket),
                GetDamageString(HelicopterUpgradeType.AutoAimingRocket)
            );
    }

    private static void DrawDialogName()
    {
        string backString = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
        // Back is passed as the callback of the main top button.
        GuiMenuCommon.Draw.DrawMainTopButton(backString, Back);

        string hangarString = LocalizationManager.ToLocalizedString(LocalizationKey.Hangar);
        string selectHelicopterString = "<" + LocalizationManager.ToLocalizedString(LocalizationKey.SelectHelicopter) + ">";
        GuiMenuCommon.Draw.DrawTitle(hangarString, selectHelicopterString);
    }

    private static void DrawHelicopterInHangar()
    {
        if (Profile.Pilot.HelicoptersCount != 0)
        {
            GuiMenuCommon.Draw.DrawHelicopterName(Profile.Pilot.HelicopterModelType);
        }
    }

    /// <summary>
    /// Fills the stat rows in order. The loop draws only Strength. Then come damage, the
    /// bullet/rocket/auto counts and wear, each one row further down.
    /// </summary>
    private static void DrawHelicopterParameters()
    {
        float wear = Profile.Pilot.Helicopter.Wear;

        int drawPosition = 0;
        foreach (HelicopterUpgradeType type in System.Enum.GetValues(typeof(HelicopterUpgradeType)))
        {
            float parameterMultiplier = 1f;
            bool contains = false;
            bool isCanDraw = false;
            // Only Strength is drawn here, and it is scaled by wear.
            if (type == HelicopterUpgradeType.Strength)
            {
                contains = true;
                isCanDraw = true;
            }
            
            if (isCanDraw)
            {
                if (contains)
                {
                    parameterMultiplier = wear;
                }

                HelicopterUpgradeLevel upgradeLevel = UpgradeHelper.GetUpgradeLevel(type);
                int value = UpgradeHelper.GetParameterValueForCurrentHelicopter(type);
                int maxValue = UpgradeHelper.GetParameterMaxValue(type);
                int additionalValue = 0;
                // The gain is previewed only for the selected upgrade icon, and not once it is at
                // Level3, since nothing more can be bought.
                if (upgradeLevel != HelicopterUpgradeLevel.Level3 && currentHelicopterUpgradeType == type && isIconButtonSelected)
                {
                    additionalValue = UpgradeHelper.GetParameterAdditionlaValue(type);
                }

                // While the repair alert is open, the extra segment shows what repair restores
                // instead of any upgrade gain. With value 200 and wear 0.875 it is Ceil(25) = 25,
                // and the bar shows 175 plus 25.
                if (isAlertRepairShowed && contains)
                {
                    additionalValue = Mathf.CeilToInt(value * (1f - parameterMultiplier));
                }
                else
                {
                    additionalValue = (int)(additionalValue * parameterMultiplier);
                }

                // The shown value is scaled by wear after the extra segment has been computed from
                // the unscaled value.
                value = (int)(value * parameterMultiplier);

                GuiMenuCommon.Draw.DrawHelicopterParameter(drawPosition, UpgradeHelper.GetNameForUpgradeTypeParameter(type), value.ToString(), (float)value / maxValue, (float)additionalValue / maxValue, additionalValue.ToString(), false);
                drawPosition++;
            }
        }

        HelicopterModelTypeDataBase helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType);

        // Draw Damage.
        DrawDamageParameter(drawPosition);
        drawPosition++;

        // Draw Bullet, Rocket, Auto Rocket counts.
        string barValuesString = string.Format("{0}/{1}/{2}", helicopterModelTypeData.MaxBulletCount, helicopterModelTypeData.MaxRocketCount, helicopterModelTypeData.MaxAutoAimingRocketCount);
        // The bar fill uses only the rocket count, measured against the largest rocket count among
        // all helicopters. The three counts go in as separate strings.
        GuiMenuCommon.Draw.DrawHelicopterParameter(drawPosition,
                                                   LocalizationManager.ToLocalizedString(LocalizationKey.BulletsRocketsAutoLocks),
                                                   barValuesString,
                                                   (float)helicopterModelTypeData.MaxRocketCount / ProfileHelicopterHelper.MaxRocketCountOfAllHelicopter,
                                                   0f,
                                                   null,
                                                   true,
                                                   helicopterModelTypeData.MaxBulletCount.ToString(),
                                                   helicopterModelTypeData.MaxRocketCount.ToString(),
                                                   helicopterModelTypeData.MaxAutoAimingRocketCount.ToString()
                                                   );

        // Draw Wear.
        string wearLocalized = wear == 1f ? "100%" : string.Format("{0}.{1}%", (int)(wear * 100f), (int)(wear * 1000f) % 10);
        // The counts row did not advance drawPosition, so wear goes one row below it. With the
        // repair alert open, the extra segment is the missing 1 - wear: 0.125 gives Ceil(125) =
        // 125, so "12.5%".
        GuiMenuCommon.Draw.DrawHelicopterParameter(drawPosition + 1,
                                                   LocalizationManager.ToLocalizedString(LocalizationKey.Wear),
                                                   wearLocalized,
                                                   wear,
                                                   isAlertRepairShowed ? 1f - wear : 0,
                                                   isAlertRepairShowed ? string.Format("{0}.{1}%", (Mathf.CeilToInt((1f - wear) * 1000f) / 10), Mathf.CeilToInt((1f - wear) * 1000f) % 10) : null,
                                                   false);
    }

    private static void DrawIcons()
    {
        int drawPosition = 0;
        // A sixth slot is reserved for the skin icon only when the model has a skin besides the
        // default one.
        int totalIconsDraw = possibleSkinListIncludingDefaultSkin.Count > 1 ? 6 : 5;

        foreach (HelicopterUpgradeType type in System.Enum.GetValues(typeof(HelicopterUpgradeType)))
        {
            GuiMenuCommon.Draw.DrawIcon(UpgradeHelper.GetTextureForUpgradeType(type), UpgradeHelper.GetNameForUpgradeType(type), SelectUpgradeType, new object[] { type }, drawPosition, totalIconsDraw,
                isSelected: currentHelicopterUpgradeType == type && isIconButtonSelected,
                isDrawingStars: true, starsCount: UpgradeHelper.GetNumberOfStarsForUpgradeLevel(UpgradeHelper.GetUpgradeLevel(type)));

            // A buy drop-up opens under the selected icon unless the upgrade is already at Level3.
            // isMaxLevelUpgrade marks a purchase that would reach Level3.
            if (type == currentHelicopterUpgradeType && isIconButtonSelected && UpgradeHelper.GetUpgradeLevel(type) != HelicopterUpgradeLevel.Level3)
            {
                HelicopterUpgradeLevel nextUpgradeLevel = UpgradeHelper.GetNextUpgradeLevel(UpgradeHelper.GetUpgradeLevel(type));

                bool isMaxLevelUpgrade = nextUpgradeLevel == HelicopterUpgradeLevel.Level3;

                GuiMenuCommon.Draw.DrawDropUpBuySellUpgrade(OnBuyUpgradeClick,
                                                            type,
                                                            nextUpgradeLevel,
                                                            LocalizationManager.ToLocalizedString(LocalizationKey.Buy),
                                                            MoneyHelper.GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, type, nextUpgradeLevel, true),
                                                            isMaxLevelUpgrade,
                                                            drawPosition,
                                                            totalIconsDraw,
                                                            UpgradeHelper.IsEnoughMoneyToBuyUpgrade(type, nextUpgradeLevel));
            }
            drawPosition++;
        }

        if (possibleSkinListIncludingDefaultSkin.Count > 1)
        {
            DrawSkinIcon();
        }
    }

    private static void DrawTopButtons()
    {
        const int BUTTON_WIDTH = 180;
        const int BUTTON_HEIGHT = 70;

        // While the pilot owns fewer helicopters than the shop offers, the shop button takes the
        // left slot and Armament sits in the centre with no callback, as the current screen.
        if (Profile.Pilot.HelicoptersCount < GuiMenuShop.HelicoptersForShopCount)
        {
            GuiMenuCommon.Draw.DrawTopLeftButton(
                BUTTON_WIDTH,
                BUTTON_HEIGHT,
                LocalizationManager.ToLocalizedString(LocalizationKey.HeliShop),
                OnShopClick,
                Profile.Pilot.HelicoptersCount < GuiMenuShop.HelicoptersForShopCount);

            GuiMenuCommon.Draw.DrawTopCentralButton(
                BUTTON_WIDTH,
                BUTTON_HEIGHT,
                LocalizationManager.ToLocalizedString(LocalizationKey.Armament),
                null,
                true,
                true);
        }
        else
        {
            // With the shop hidden, the Armament button is widened by the gap between the right
            // and centre button offsets so that it covers the space the two buttons used.
            int leftPart = BUTTON_WIDTH + (Consts.MainWindowRightButtonLeftOffset - Consts.MainWindowRightLeftCentralButtonLeftOffset);
            GuiMenuCommon.Draw.DrawTopLeftButton(
                leftPart,
                BUTTON_HEIGHT,
                LocalizationManager.ToLocalizedString(LocalizationKey.Armament),
                null,
                true,
                true);
        }

        GuiMenuCommon.Draw.DrawTopRightButton(
            BUTTON_WIDTH,
            BUTTON_HEIGHT,
            LocalizationManager.ToLocalizedString(LocalizationKey.Boosts),
            OnImprovementsClick);
    }

    private static void OnImprovementsClick(object[] objects)
    {
        // The Boosts button opens the UpgradeBonus dialog.
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.UpgradeBonus);
    }

    private static void DrawRepairButton()
    {
        // The Repair button appears only when the helicopter needs repair.
        if (Profile.Pilot.Helicopter.NeedToRepair)
        {
            GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Repair), OnRepairClick, 690, 121, 960, 70, Profile.Pilot.Helicopter.NeedToRepair);
        }
    }

    /// <summary>
    /// Gives OnSellClick its first click, which opens the confirmation; nothing else started a sale.
    /// The last helicopter can't be sold, so the button shows only while there are more.
    /// </summary>
    private static void DrawSellButton()
    {
        if (Profile.Pilot.HelicoptersCount > 1)
        {
            GuiMenuCommon.Draw.DrawBottomCentralButton(LocalizationManager.ToLocalizedString(LocalizationKey.Sell), OnSellClick, 690, 191, 960, 70);
        }
    }

    private static void DrawSkinIcon()
    {
        // Stars show owned skins as a share of three over the non-default skins. With 2 of 4
        // owned, 3 × 2 / 4 = 1.5. The divisor is never zero because this runs only when the list
        // has more than one entry.
        GuiMenuCommon.Draw.DrawIcon(GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconSkin"], LocalizationManager.ToLocalizedString(LocalizationKey.Skin), OnSkinIconClick, null, 5, 6, isSelected: isSkinIconSelected, isDrawingStars: true, starsCount: 3f * Profile.Pilot.Helicopter.Skins.Count / (possibleSkinListIncludingDefaultSkin.Count - 1));
        
        if (isSkinIconSelected)
        {
            // The skin drop-ups are drawn only while the skin icon is selected.
            DrawSkinDrawUps();
        }
    }

    private static void DrawSkinDrawUps()
    {
        foreach (Skin skin in possibleSkinListIncludingDefaultSkin)
        {
            SkinType skinType = SkinHelper.GetSkinType(skin);
            bool isSelected = selectedSkinIndex == possibleSkinListIncludingDefaultSkin.IndexOf(skin);
            // This flag is false only for the previewed skin that isn't owned, once buy mode is
            // on. Every other skin gets true.
            bool isEnoughMoneyToBuySkin = !isBuyingSkin || !isSelected || SkinHelper.HasPilotSkin(skin);
            // Skins that are not owned get the extra money display.
            bool isAdditionalMoneyDraw = !SkinHelper.HasPilotSkin(skin);
            bool isSelectedSkin = skin == Profile.Pilot.Helicopter.SelectedSkin;
            GuiMenuCommon.Draw.DrawDropUpBuySkin(OnSkinClick,
                                                 skin,
                                                 SkinHelper.GetIconForSkinType(skinType),
                                                 SkinHelper.GetNameForSkinType(skinType),
                                                 SkinHelper.GetPriceForSkin(skin),
                                                 SkinHelper.GetIndexForSkinType(skinType),
                                                 6,
                                                 isEnoughMoneyToBuySkin,
                                                 isAdditionalMoneyDraw,
                                                 isSelectedSkin);
        }
    }

    /// <summary>
    /// Returns the gain that buying the next level would add: the additional value at the next
    /// level minus the one at the current level. With 15 and 10 it is 5. It stays 0 unless this
    /// type is the selected icon.
    /// </summary>
    private static int GetAddidionalValueForDamage(HelicopterUpgradeType helicopterUpgradeType)
    {
        int additionalValue = 0;
        if (helicopterUpgradeType == currentHelicopterUpgradeType && isIconButtonSelected)
        {
            HelicopterModelType helicopterModelType = Profile.Pilot.HelicopterModelType;
            HelicopterUpgradeLevel currentUpgradeLevel = UpgradeHelper.GetUpgradeLevel(helicopterUpgradeType);
            additionalValue = UpgradeHelper.GetParameterAdditionalValue(helicopterModelType, helicopterUpgradeType, UpgradeHelper.GetNextUpgradeLevel(currentUpgradeLevel)) - UpgradeHelper.GetParameterAdditionalValue(helicopterModelType, helicopterUpgradeType, currentUpgradeLevel);
        }
        return additionalValue;
    }

    private static int GetAdditionalDamageValue()
    {
        // Each flag is 1 only when its own weapon icon is selected, so at most one term of the sum
        // is non-zero.
        int isUpgradingBullet = (currentHelicopterUpgradeType == HelicopterUpgradeType.Bullet) && isIconButtonSelected ? 1 : 0;
        int isUpgradingRocket = (currentHelicopterUpgradeType == HelicopterUpgradeType.Rocket) && isIconButtonSelected ? 1 : 0;
        int isUpgradingAutoAimingRocket = (currentHelicopterUpgradeType == HelicopterUpgradeType.AutoAimingRocket) && isIconButtonSelected ? 1 : 0;
        // Uses the same weights as GetDamageValue (bullet × 6, rocket × 2, auto-aiming × 1), so
        // the extra segment is on the same scale as the bar.
        return UpgradeHelper.GetParameterAdditionlaValue(HelicopterUpgradeType.Bullet) * 6 * isUpgradingBullet
               + UpgradeHelper.GetParameterAdditionlaValue(HelicopterUpgradeType.Rocket) * 2 * isUpgradingRocket
               + UpgradeHelper.GetParameterAdditionlaValue(HelicopterUpgradeType.AutoAimingRocket) * isUpgradingAutoAimingRocket;
    }

    private static string GetDamageString(HelicopterUpgradeType helicopterUpgradeType)
    {
        // The selected weapon shows as "current+gain", for example "10+5". The other weapons show
        // their value only.
        return currentHelicopterUpgradeType == helicopterUpgradeType && isIconButtonSelected ? string.Format("{0}+{1}", UpgradeHelper.GetParameterValueForCurrentHelicopter(helicopterUpgradeType), GetAddidionalValueForDamage(helicopterUpgradeType)) : UpgradeHelper.GetParameterValueForCurrentHelicopter(helicopterUpgradeType).ToString();
    }

    private static int GetDamageValue()
    {
        // Weighted damage total: bullet 10, rocket 20 and auto-aiming 30 give 60 + 40 + 30 = 130.
        return UpgradeHelper.GetParameterValueForCurrentHelicopter(HelicopterUpgradeType.Bullet) * 6
               + UpgradeHelper.GetParameterValueForCurrentHelicopter(HelicopterUpgradeType.Rocket) * 2
               + UpgradeHelper.GetParameterValueForCurrentHelicopter(HelicopterUpgradeType.AutoAimingRocket);
    }

    private static int GetMaxDamageValue()
    {
        return UpgradeHelper.GetParameterMaxValue(HelicopterUpgradeType.Bullet) * 6
               + UpgradeHelper.GetParameterMaxValue(HelicopterUpgradeType.Rocket) * 2
               + UpgradeHelper.GetParameterMaxValue(HelicopterUpgradeType.AutoAimingRocket);
    }

    private static void OnBuySkinClick(object[] skinParam)
    {
        // The skin arrives boxed in the first element and is unboxed through int.
        var skin = (Skin)(int)skinParam[0];
        int skinPrice = SkinHelper.GetPriceForSkin(skin);
        // Skins are paid for in Gold, checked against the skin's price.
        if (Profile.Pilot.Gold >= skinPrice)
        {
            OnBuySkinClickConfirm(skinParam);
        }
        else
        {
            // Without enough gold the skin panel is closed first, then the shortfall message is
            // shown with its first flag set to true.
            OnSkinIconClick(null);
            GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { true, SkinHelper.GetPriceForSkin(skin) });
        }
    }

    private static void OnBuySkinClickConfirm(object[] skinParam)
    {
        var skin = (Skin) (int) skinParam[0];
        // After the purchase the panel is closed and the skin list is rebuilt through
        // ResetSkinIcon.
        SkinHelper.BuySkin(skin);
        ResetSkinIcon();
    }

    private static void OnBuyUpgradeClick(object[] parameters)
    {
        // [0] holds the upgrade type and [1] the level to buy, both unboxed through int.
        var helicopterUpgradeType = (HelicopterUpgradeType) (int) parameters[0];
        var upgradeLevel = (HelicopterUpgradeLevel) (int) parameters[1];

        UpgradeHelper.BuyUpgrade(helicopterUpgradeType, upgradeLevel);
        // Closing the selection also removes the gain preview from the bars.
        isIconButtonSelected = false;
    }

    private static void OnRepairClick(object[] objects)
    {
        isIconButtonSelected = false;

        // The confirmation opens only if the pilot has enough Money. isAlertRepairShowed turns on
        // the repair preview on the Strength and Wear bars, and Repair or RepairRefuse turns it
        // off.
        if (Profile.Pilot.Money >= MoneyHelper.GetCostOfRepair())
        {
            isAlertRepairShowed = true;
            AlertHelper.AddAlert(
                    LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation),
                    string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.RepairConfirm),
                                  MoneyHelper.GetFormattedMoneyString(MoneyHelper.GetCostOfRepair(), true)),
                    true,
                    Repair,
                    null,
                    RepairRefuse);
        }
        else
        {
            // Too little money shows the shortfall message with its first flag set to false.
            GuiMenuCommon.Draw.ShowNotEnoughMoneyMessage(new object[] { false, MoneyHelper.GetCostOfRepair() });
        }
    }

    private static void OnSellCancelClick(object[] parameters)
    {
        // Cancelling returns OnGui to drawing the normal controls.
        isSellButtonPressed = false;
        isIconButtonSelected = false;
    }

    private static void OnSellClick(object[] objects)
    {
        // Called twice per sale: first by the Sell button to open the confirmation, then by the
        // alert's confirm with the flag already set, which sells the helicopter and rebuilds the
        // one now shown.
        if (isSellButtonPressed)
        {
            isSellButtonPressed = false;
            ProfileHelicopterHelper.SellHelicopter();
            GuiMenuCommon.Helicopter.InitializeHelicopter();
        }
        else
        {
            isSellButtonPressed = true;
        }
        isIconButtonSelected = false;
    }

    private static void OnShopClick(object[] objects)
    {
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Shop);
    }

    private static void OnSkinClick(object[] skinParam)
    {
        var skin = (Skin) (int) skinParam[0];

        // A click on a different skin previews it. A click on the skin already previewed goes to
        // the buying steps.
        bool isAlreadyPreviewed = selectedSkinIndex == possibleSkinListIncludingDefaultSkin.IndexOf(skin);

        if (isAlreadyPreviewed)
        {
            // An owned skin that is already previewed needs nothing more. An unowned one turns on
            // buy mode on the first click and tries the purchase on the next.
            if (!SkinHelper.HasPilotSkin(skin))
            {
                if (isBuyingSkin)
                    OnBuySkinClick(skinParam);
                else
                    isBuyingSkin = !isBuyingSkin;
            }
        }
        else
        {
            // Owned skins become the helicopter's selected skin at once. Unowned ones are only
            // previewed, and any pending buy mode is cleared.
            if (SkinHelper.HasPilotSkin(skin))
            {
                Profile.Pilot.Helicopter.SelectedSkin = skin;
            }
            else
            {
                isBuyingSkin = false;
            }

            selectedSkinIndex = possibleSkinListIncludingDefaultSkin.IndexOf(skin);
            GuiMenuCommon.Helicopter.ChangeTexture(skin);
        }
    }

    private static void OnSkinIconClick(object[] objects)
    {
        // The helicopter is rebuilt when the panel was open or a non-default skin is set, the
        // cases where a skin texture may be applied to the model.
        if (isSkinIconSelected || Profile.Pilot.Helicopter.SelectedSkin != Skin.Default)
        {
            GuiMenuCommon.Helicopter.InitializeHelicopter();
        }

        // The old state is saved before ResetSkinIcon clears isSkinIconSelected, so the final line
        // can still toggle the panel.
        bool wasSkinIconSelected = isSkinIconSelected;
        isIconButtonSelected = false;
        isBuyingSkin = false;
        ResetSkinIcon();

        if (isSkinIconSelected)
        {
            slider.Reset();
        }

        isSkinIconSelected = !wasSkinIconSelected;
    }

    private static void Repair(object[] objects)
    {
        // Repair happens only from the alert's confirm callback. Both outcomes clear the repair
        // preview flag.
        Profile.Pilot.Helicopter.Repair();
        isAlertRepairShowed = false;
    }

    private static void RepairRefuse(object[] objects)
    {
        isAlertRepairShowed = false;
    }

    private static void ResetSkinIcon()
    {
        isSkinIconSelected = false;
        possibleSkinListIncludingDefaultSkin = SkinHelper.GetPossibleSkinList(Profile.Pilot.HelicopterModelType);
        // Points the preview index back at the skin the helicopter actually uses.
        selectedSkinIndex = possibleSkinListIncludingDefaultSkin.IndexOf(Profile.Pilot.Helicopter.SelectedSkin);
    }

    private static void SelectNextHelicopterModel()
    {
        // ChangeHelicopter must follow the selection so the skin list and the model match the
        // newly selected helicopter.
        ProfileHelicopterHelper.SelectNextHelicopter();
        ChangeHelicopter();
    }

    private static void SelectPrevHelicopterModel()
    {
        ProfileHelicopterHelper.SelectPrevHelicopter();
        ChangeHelicopter();
    }

    private static void SelectUpgradeType(object[] objects)
    {
        // Choosing an upgrade icon ends the repair preview and closes the skin panel, restoring
        // the helicopter if a skin was shown.
        isAlertRepairShowed = false;
        if (isSkinIconSelected || Profile.Pilot.Helicopter.SelectedSkin != Skin.Default)
        {
            GuiMenuCommon.Helicopter.InitializeHelicopter();
        }
        ResetSkinIcon();

        var helicopterUpgradeType = (HelicopterUpgradeType) (int) objects[0];
        // Clicking the icon that is already selected deselects it. Any other click selects the new
        // type.
        if (isIconButtonSelected && currentHelicopterUpgradeType == helicopterUpgradeType)
        {
            isIconButtonSelected = false;
        }
        else
        {
            isIconButtonSelected = true;
            
        }
        currentHelicopterUpgradeType = helicopterUpgradeType;

        // An upgrade at Level3 can't stay selected, since there is no next level to preview or
        // buy.
        if (UpgradeHelper.GetUpgradeLevel(currentHelicopterUpgradeType) == HelicopterUpgradeLevel.Level3)
        {
            isIconButtonSelected = false;
        }
    }

    #endregion Methods
}
