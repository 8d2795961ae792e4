/*
 * Draws the shop screen and runs its in-app purchase and silver-to-gold exchange flow, with all
 * state held in static fields. OnGui runs each GUI pass and draws the title and back button, then
 * the body while the gold dialog is active. The body is either a scrolling list of store products
 * or a silver exchange slider, chosen by MoneyHelper.CanMakePurchase. Clicking a product starts a
 * purchase and sets IsPurchaseButtonPressed, which hides the buy buttons until a StoreKitManager
 * event clears it. SubscribeForPurchasingEvents and UnsubscribeForPurchasingEvents should be
 * called in pairs.
 */
using System;
using System.Linq;

using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils.StoreKit;

using Irrelevant.Assets.Scripts.GuiMenu;

using UnityEngine;


public static class GuiMenuPurchase
{
    /// <summary>
    /// Starting gold amount that Awake writes into goldToConvert.
    /// </summary>
    private const int GoldStep = 50;

    private const int MaxNumberOfCharsInGoldTextBox = 5;

    private const int SliderLeft = 105;
    private const int SliderTop = 123;
    private static readonly int Left = 120;
    private static readonly int LeftNotScaleFrom = Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowLeftNotScaleFrom;
    /// <summary>
    /// One scroll region shared by every call of DrawProductds; Update forwards per-frame input to
    /// it, and each pass brackets the product content with BeginSlider and EndSlider.
    /// </summary>
    private static readonly GuiMenuSlider Slider = new GuiMenuSlider();

    /// <summary>
    /// Unscaled top of the product area; DrawProductds adds 52 or 62 to it, so the list starts at
    /// 125 while CanBuyUpgradeBonus is false.
    /// </summary>
    private static readonly int Top = 63;
    private static readonly int TopNotScaleFrom = Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowTopNotScaleFrom;

    /// <summary>
    /// Readonly with no initializer, so it holds false: OnGui skips the gold/upgrade tab buttons
    /// and DrawProductds uses the 62-pixel offset.
    /// </summary>
    private static readonly bool CanBuyUpgradeBonus;
    /// <summary>
    /// Selected tab; OnGui draws the shop body only while this is Gold.
    /// </summary>
    private static Dialog dialog = Dialog.Gold;
    private static int goldToConvert;
    /// <summary>
    /// Silver amount chosen on the exchange slider, kept in whole steps of 10000 by
    /// DrawExchangeSliderSilver.
    /// </summary>
    private static int silverToConvert;

    /// <summary>
    /// Gets whether purchase button was pressed outside of this class. This
    /// property becomes false on product purchase event.
    /// </summary>
    /// <value>
    /// The is purchase button pressed.
    /// </value>
    public static bool IsPurchaseButtonPressed { get; private set; }

    #region Enums

    private enum Dialog
    {
        Gold = 0,
        Upgrade = 1
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Restores the screen's opening state: gold tab, buy buttons enabled again, 50 gold and 10000
    /// silver selected. OnGoldClick runs the same reset.
    /// </summary>
    public static void Awake()
    {
        dialog = Dialog.Gold;

        ResetExchangeTextBoxes();
        IsPurchaseButtonPressed = false;

        goldToConvert = GoldStep;
        silverToConvert = 10000;
    }

    public static void Back()
    {
        GuiMenuCommon.Click.OnBackClick(null);
    }

    public static void DrawBackground()
    {
        var backTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
        var fullScreenRect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, 0, 960, 640);

        // The full-screen 960x640 backdrop is drawn at 0.8 opacity, and the opacity is reset
        // before the label so only the backdrop is faded.
        ColorHelper.SetOpacity(0.8f);

        GUI.DrawTexture(
            fullScreenRect,
            backTexture);

        ColorHelper.ResetOpacity();

        string text = LocalizationManager.ToLocalizedString(LocalizationKey.ConnectingToItunes);

        GUIStyle style = StyleHelper.LabelStyle;
        style.normal.textColor = ColorHelper.OrangeColor;
        style.alignment = TextAnchor.MiddleCenter;

        FontHelper.SetFontSize(FontSize.Pt72);
        LabelHelper.GuiLabel(fullScreenRect, text, style);
    }

    public static void OnGoldClick(object[] objects)
    {
        Awake();
    }

    /// <summary>
    /// Draw order sets layering: title and back button first, then the shop body on top.
    /// </summary>
    public static void OnGui()
    {
        DrawDialogName();
        DrawBackButton();

        if (dialog == Dialog.Gold)
        {
            DrawBox();
        }

        if (CanBuyUpgradeBonus)
        {
            DrawGoldUpgradesButtons();
        }
    }

    public static void SubscribeForPurchasingEvents()
    {
        // StoreKitManager events are static, so a second subscription without an unsubscribe would
        // run each handler twice per event.
        StoreKitManager.PurchaseSuccessful += PurchaseSuccessful;
        StoreKitManager.PurchaseCancelled += PurchaseCancelled;
        StoreKitManager.PurchaseFailed += PurchaseFailed;
    }

    public static void UnsubscribeForPurchasingEvents()
    {
        StoreKitManager.PurchaseSuccessful -= PurchaseSuccessful;
        StoreKitManager.PurchaseCancelled -= PurchaseCancelled;
        StoreKitManager.PurchaseFailed -= PurchaseFailed;
    }

    public static void Update()
    {
        Slider.Update();
    }

    #endregion

    #region Private methods

    private static void DrawBackButton()
    {
        string text = LocalizationManager.ToLocalizedString(LocalizationKey.Back);

        GuiMenuCommon.Draw.DrawMainTopButton(text, Back);
    }

    private static void DrawBox()
    {
        // With purchases possible the main window lists store products; otherwise only the silver
        // exchange box is shown.
        if (MoneyHelper.CanMakePurchase)
        {
            GuiMenuCommon.Draw.DrawMainWindow();

            string text = LocalizationManager.ToLocalizedString(LocalizationKey.Shop).ToUpper();
            GuiMenuCommon.Draw.DrawWindowCaption(text);

            FontHelper.SetFontSize(FontSize.Pt30);

            DrawProductds();
        }
        else
        {
            DrawBoxForSilverSlider();
        }
    }

    private static void DrawBoxForSilverSlider()
    {
        Texture backTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
        Rect backRect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, 0, 960, 640);

        ColorHelper.SetOpacity(0.0f);

        GUI.DrawTexture(
            backRect,
            backTexture);

        ColorHelper.ResetOpacity();

        // The window is placed at 130,230; the slider sits 70 right and 20 down in it, and the
        // confirm button 560 right and 100 down.
        int left = 130;
        int top = 230;

        Texture windowTexture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMessageBoxEmpty"];
        Rect windowRect =
            RectHelper.CreateScaledRect(
                ScaleType.ScalePosition,
                left,
                top,
                windowTexture.width,
                windowTexture.height,
                LeftNotScaleFrom,
                TopNotScaleFrom);

        GUI.DrawTexture(windowRect, windowTexture);

        DrawExchangeSliderSilver(left + 70, top + 20);
        DrawExchangeButtonSilver(left + 560, top + 100);
    }

    private static void DrawDialogName()
    {
        string text = LocalizationManager.ToLocalizedString(LocalizationKey.Shop);

        GuiMenuCommon.Draw.DrawTitle(text);
    }

    private static void DrawExchangeButtonSilver(int left, int top)
    {
        // Draw confirm button
        GuiMenuCommon.Draw.DrawRightButtonOnAnyWindow(
            OnExchangeSilverClick,
            null,
            LocalizationManager.ToLocalizedString(LocalizationKey.Confirm),
            left,
            top,
            isEnabled: silverToConvert <= Profile.Pilot.Money);
    }

    private static void DrawExchangeSliderSilver(int left, int top)
    {
        int minValue = 10000;
        int maxValue = 100000;

        const int MinSilver = 10000000;
        // The slider's upper end follows the pilot's money but stays between 100000 and 10000000:
        // money 50000 gives 100000, 2500000 gives 2500000, and 20000000 gives 10000000.
        int maxSilver = Mathf.Clamp(Profile.Pilot.Money, maxValue, MinSilver);

        float value = silverToConvert;

        // Caption shows the selected silver and the gold it converts to.
        string text =
            string.Format(
                LocalizationManager.ToLocalizedString(LocalizationKey.ConvertTo),
                MoneyHelper.GetFormattedMoneyString(silverToConvert, true),
                MoneyHelper.GetFormattedMoneyString(MoneyHelper.SilverToGoldExchange(silverToConvert), false));

        GuiMenuCommon.Draw.DrawSlider(
            left,
            top,
            null,
            text,
            ref value,
            minValue,
            maxSilver,
            true,
            false,
            null,
            silverToConvert > (maxSilver - minValue) / 2,
            true);

        // Snaps the slider result down to a whole 10000: 37500 becomes 3.75, truncates to 3, and
        // is stored as 30000.
        silverToConvert = (int)(value / 10000f) * 10000;
    }
    
    private static void DrawGoldUpgradesButtons()
    {
        string goldButtonText = LocalizationManager.ToLocalizedString(LocalizationKey.Gold);
        string upgradeBonuses = LocalizationManager.ToLocalizedString(LocalizationKey.BuyUpgradeBonuses);

        // Each tab button is disabled and marked while its own dialog is active, so only the other
        // tab can be clicked.
        GuiMenuCommon.Draw.DrawRightLeftButtonOnMainWindow(
            OnGoldClick,
            null,
            goldButtonText,
            isEnabled: dialog != Dialog.Gold,
            isMarked: dialog == Dialog.Gold);

        GuiMenuCommon.Draw.DrawRightButtonOnMainWindow(
            OnUpgradesClick,
            null,
            upgradeBonuses,
            isEnabled: dialog != Dialog.Upgrade,
            isMarked: dialog == Dialog.Upgrade);
    }

    // Draw products on screen
    private static void DrawProductds()
    {
        // Seven rows of 65 pixels give a visible list height of 455.
        const int Step = 65;
        const int NumberOfItemsPerColumn = 7;

        const int ScrollWidth = 715;
        const int ProductLeft = 110;
        int productTop = Top + (CanBuyUpgradeBonus ? 52 : 62);

        int productHeight = Step * NumberOfItemsPerColumn;

        // Both columns are sorted by amount ascending, so the smallest pack is in the top row.
        var goldProducts = StoreKitManager.StoreKitProducts.Where(p => p.IsGold).OrderBy(p => p.MoneyToBuy);
        var silverProducts = StoreKitManager.StoreKitProducts.Where(p => p.IsSilver).OrderBy(p => p.MoneyToBuy);

        Slider.BeginSlider(
            left: ProductLeft,
            top: productTop,
            visibleWidth: ScrollWidth,
            visibleHeight: productHeight,
            visibleLeftFromNotScaleX: LeftNotScaleFrom,
            visibleTopFromNotScaleY: TopNotScaleFrom,
            leftOffset: 0,
            topOffset: 0,
            width: ScrollWidth,
            height: goldProducts.Count() * Step,
            type: GuiMenuSliderType.Vertical,
            scaleTypeOfVisibleRect: ScaleType.ScalePosition,
            scaleTypeOfContentRect: ScaleType.ScalePosition);

        // Draw gold column
        int top = 0;
        foreach (StoreKitProduct product in goldProducts)
        {
            // The row index times Step gives the row's top inside the scroll content: row 2 starts
            // at 130.
            DrawProduct(product, Step * top, top);

            top++;
        }

        // Draw silver column
        top = 0;
        foreach (StoreKitProduct product in silverProducts)
        {
            // Silver products restart at row 0 and are drawn in the right-hand column beside the
            // gold ones.
            DrawProduct(product, Step * top, top, false);

            top++;
        }

        Slider.EndSlider();
        // The scroll bar is placed just right of the visible area, at 110 + 715 = 825.
        Slider.DrawVerticalScrollBar(
            left: ProductLeft + ScrollWidth,
            top: productTop,
            height: productHeight,
            leftNotScaleFrom: LeftNotScaleFrom,
            topNotScaleFrom: TopNotScaleFrom);
    }

    private static void DrawProduct(StoreKitProduct product, int top, int index, bool isGoldColumn = true)
    {
        const int Left = 25;
        const int ProductWidth = 280; // to left from center
        const int ProductHeight = 62;
        const int CreditCardWidth = 110;
        // Off iOS no price box is drawn, so both columns widen by 110 / 2 - 8 = 47 pixels to fill
        // the gap.
        int correctionPixel = Version.IsIOs ? 0 : CreditCardWidth / 2 - 8;
        // Column start: off iOS, gold gives 25 + 47 = 72 and silver 25 + 390 - 47 = 368; on iOS,
        // gold gives 25 and silver 415.
        int shift = Left + (isGoldColumn ? correctionPixel : ProductWidth + CreditCardWidth - correctionPixel);

        // Background texture
        Texture buttonTexture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuPurchaseButton"];
        // The gold background is pulled back by the correction, so off iOS both backgrounds are
        // 327 wide, starting at 25 and at 368.
        Rect buttonRect = RectHelper.CreateScaledRect(
            ScaleType.ScalePosition,
            shift - (isGoldColumn ? correctionPixel : 0),
            top,
            ProductWidth + correctionPixel,
            ProductHeight,
            0,
            0);

        GUI.DrawTexture(buttonRect, buttonTexture);

        // Possibility to press buy button
        if (!IsPurchaseButtonPressed)
        {
            // No buy button exists while a purchase is pending, so a second purchase can't start
            // before an event clears the flag.
            ButtonHelper.Button(buttonRect, OnBuyProductClick, new object[] { product });
        }

        // Text
        Rect textRect = RectHelper.CreateScaledRect(
            ScaleType.ScalePosition,
            shift + (isGoldColumn ? -50 : 55),
            top - 5,
            isGoldColumn
                ? buttonTexture.width - 5  
                : 250 + correctionPixel,
            72,
            0,
            0);

        GUIStyle textStyle = StyleHelper.LabelStyle;
        // Gold text is orange and right-aligned toward its coin icon; silver text is grey and
        // left-aligned after its icon.
        textStyle.normal.textColor = isGoldColumn ? ColorHelper.OrangeColor : ColorHelper.LightGreyColor;
        textStyle.alignment = isGoldColumn ? TextAnchor.MiddleRight : TextAnchor.MiddleLeft;

        string description = LocalizationManager.ToLocalizedString(LocalizationKey.Buy) + " " + GetDescriptionForProduct(product);
        LabelHelper.GuiLabel(textRect, description, textStyle);

        // Money texture
        buttonTexture = isGoldColumn
                            ? CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuGoldBig"]
                            : CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuSilverBig"];
        
        buttonRect = RectHelper.CreateScaledRect(
            ScaleType.ScalePosition,
            shift + (isGoldColumn ? 238 : 10),
            top + 14,
            buttonTexture.width,
            buttonTexture.height,
            0,
            0);

        GUI.DrawTexture(buttonRect, buttonTexture);

        // The price box fills the 110-pixel gap right of the gold background, which exists only on
        // iOS.
        if (isGoldColumn && Version.IsIOs)
        {
            DrawPrice(shift + ProductWidth, top, CreditCardWidth, product);
        }
    }

    private static void DrawPrice(int left, int top, int width, StoreKitProduct product)
    {
        const int ProductHeight = 62;

        var backTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
        var buttonRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, ProductHeight, 0, 0);

        GUI.DrawTexture(buttonRect, backTexture);

        var textStyle = StyleHelper.LabelStyle;
        textStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
        textStyle.alignment = TextAnchor.MiddleCenter;

        // Price and currency symbol come straight from the store product, centred over the
        // backdrop texture.
        LabelHelper.GuiLabel(buttonRect, product.Price + " " + product.CurrencySymbol, textStyle);
    }

    // Gets the description for product.
    private static string GetDescriptionForProduct(StoreKitProduct product)
    {
        // The amount is formatted as silver or gold by the product's own flag.
        int amount = product.MoneyToBuy;
        string description = MoneyHelper.GetFormattedMoneyString(amount, product.IsSilver);

        return description;
    }
    
    #region Binded methods

    private static void OnBuyProductClick(object[] objects)
    {
        // Expects exactly one argument, the product passed by DrawProduct; any other shape is
        // ignored.
        if (objects != null && objects.Length == 1)
        {
            var product = (StoreKitProduct)objects[0];
            // The pending flag is set only when Purchase reports the request was started.
            if (product.Purchase())
            {
                IsPurchaseButtonPressed = true;

                ResetExchangeTextBoxes();
            }
        }
    }

    // Convert gold to silver
    private static void OnExchangeGoldClick(object[] objects)
    {
        // Gold to silver works in steps: a non-positive amount does nothing, a shortfall gives an
        // alert or notice, and enough gold gives a confirmation whose accept runs
        // OnExchangeGoldClickConfirm.
        int goldValue = goldToConvert;

        if (goldValue > 0)
        {
            if (goldValue > Profile.Pilot.Gold)
            {
                // With some gold left the shortfall alert is given, and its callbacks run this
                // method again; with none, a plain notification is shown.
                if (Profile.Pilot.Gold > 0)
                {
                    AlertHelper.AddAlert(
                        LocalizationManager.ToLocalizedString(LocalizationKey.Notification),
                        LocalizationManager.ToLocalizedString(LocalizationKey.NotEnoughGold),
                        false,
                        OnExchangeGoldClick,
                        null,
                        OnExchangeGoldClick);
                }
                else
                {
                    AlertHelper.AddNotification(
                        LocalizationManager.ToLocalizedString(LocalizationKey.NotEnoughGold));
                }
            }
            else
            {
                // The silver figure is computed here only for the confirmation text; the confirm
                // handler recomputes it from goldToConvert.
                int silverValue = MoneyHelper.GoldToSilverExchange(goldValue);

                AlertHelper.AddAlert(
                    LocalizationManager.ToLocalizedString(LocalizationKey.Confirm),
                    string.Format(
                        LocalizationManager.ToLocalizedString(LocalizationKey.ConvertTo),
                        MoneyHelper.GetFormattedMoneyString(goldValue, false),
                        MoneyHelper.GetFormattedMoneyString(silverValue, true)),
                    true,
                    OnExchangeGoldClickConfirm);
            }
        }
    }

    /// <summary>
    /// Moves the balances once the user accepts the gold exchange, taking the amount from
    /// goldToConvert as it stands at that moment.
    /// </summary>
    private static void OnExchangeGoldClickConfirm(object[] objects)
    {
        int goldValue = goldToConvert;
        int silverValue = MoneyHelper.GoldToSilverExchange(goldValue);

        Profile.Pilot.Gold -= goldValue;
        Profile.Pilot.Money += silverValue;

        ResetExchangeTextBoxes();

        goldToConvert = 1;
    }

    // Convert silver to gold
    private static void OnExchangeSilverClick(object[] objects)
    {
        // Mirrors the gold exchange: a non-positive amount does nothing, a shortfall gives a
        // notice, and enough silver asks for confirmation first.
        int silverValue = silverToConvert;

        if (silverValue > 0)
        {
            if (silverValue > Profile.Pilot.Money)
            {
                AlertHelper.AddNotification(
                    LocalizationManager.ToLocalizedString(LocalizationKey.NotEnoughSilver));
            }
            else
            {
                int goldValue = MoneyHelper.SilverToGoldExchange(silverValue);
                AlertHelper.AddAlert(
                    LocalizationManager.ToLocalizedString(LocalizationKey.Confirm),
                    string.Format(
                        LocalizationManager.ToLocalizedString(LocalizationKey.ConvertTo),
                        MoneyHelper.GetFormattedMoneyString(silverValue, true),
                        MoneyHelper.GetFormattedMoneyString(goldValue, false)),
                    true,
                    OnExchangeSilverClickConfirm);
            }
        }
    }

    private static void OnExchangeSilverClickConfirm(object[] objects)
    {
        int silverValue = silverToConvert;

        // The balance is checked again because the alert is accepted later and money may have
        // changed since the click.
        if (silverValue > Profile.Pilot.Money)
        {
            return;
        }

        int goldValue = MoneyHelper.SilverToGoldExchange(silverValue);

        Profile.Pilot.Money -= silverValue;
        Profile.Pilot.Gold += goldValue;

        ResetExchangeTextBoxes();

        // The selection returns to 10000, the slider minimum.
        silverToConvert = 10000;
    }
    
    private static void OnUpgradesClick(object[] objects)
    { 
    }

    // Processed in case any error occured
    private static void PurchaseCancelled(string error)
    {
        // Clearing the flag brings the buy buttons back.
        IsPurchaseButtonPressed = false;
    }

    // Processed in case any error occured
    private static void PurchaseFailed(string error)
    {
        IsPurchaseButtonPressed = false;
    }

    // Return to previous screen
    private static void PurchaseSuccessful(string productidentifier, string receipt, int quantity)
    {
        // After a successful purchase the flag is cleared and the menu goes back one screen.
        IsPurchaseButtonPressed = false;
        Back();
    }

    private static void ResetExchangeTextBoxes()
    {
    }

    #endregion

    #endregion
}
