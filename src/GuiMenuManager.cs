/*
 * Drives the menu scene. Awake chooses the starting dialog from the profile, then AwakeDialog
 * frees textures and wakes that dialog. On every frame, Update and OnGUI pass control to the
 * static class for whichever GameDialog DialogsHelper holds as current. Update also starts system
 * messages once, checks internet access and ticks a fuel refill timer. OnGUI applies the skin and
 * draws the bars, the dialog, animations, alerts and the cursor. The daily bonus streak and fuel
 * regeneration are computed here from timestamps kept on the pilot profile, and Awake sets the
 * static Instance so other code can reach this component.
 */
using System;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;
using Object = UnityEngine.Object;

public class GuiMenuManager : UnityBehaviour, IGui
{
    #region Fields

    // Текстуры. Удаляются (в GuiMenuManager.AwakeDialog) при выходе из Мэйн Меню. 
    public LazyObjects<Texture> MainMenuTextures = new LazyObjects<Texture>
        (
        "GUI/Textures/Menu3/MenuIconCompaign",
        "GUI/Textures/Menu3/MenuIconHangar",
        "GUI/Textures/Menu3/MenuIconInstructions",
        "GUI/Textures/Menu3/MenuIconExit",
        "GUI/Textures/Menu3/MenuIconMultiplayer",
        "GUI/Textures/Menu3/MenuIconProfile",
        "GUI/Textures/Menu3/MenuIconHighlight",

        "GUI/Textures/Menu3/MenuLogo",
        "GUI/Textures/Menu3/MenuLogoLite",
        "GUI/Textures/Menu3/MenuLogoHd",
        "GUI/Textures/Menu3/MenuGetFullVersion",
        "GUI/Textures/Menu3/MenuPlayerName",

        "GUI/Textures/Menu3/MenuMissionAttackIcon",
        "GUI/Textures/Menu3/MenuMissionAttackPicture",
        "GUI/Textures/Menu3/MenuMissionDefenceIcon",
        "GUI/Textures/Menu3/MenuMissionDefencePicture",
        "GUI/Textures/Menu3/MenuMissionFreeFlyIcon",
        "GUI/Textures/Menu3/MenuMissionFreeFlyPicture",
        "GUI/Textures/Menu3/MenuMissionLearningIcon",
        "GUI/Textures/Menu3/MenuMissionLearningPicture",
        "GUI/Textures/Menu3/MenuMissionShipIcon",
        "GUI/Textures/Menu3/MenuMissionShipPicture",
        "GUI/Textures/Menu3/MenuMissionSurvivalIcon",
        "GUI/Textures/Menu3/MenuMissionSurvivalPicture",
        "GUI/Textures/Menu3/MenuMissionDeathMatchIcon",
        "GUI/Textures/Menu3/MenuMissionDeathMatchPicture",
        "GUI/Textures/Menu3/MenuMissionRingsIcon",
        "GUI/Textures/Menu3/MenuMissionRingsPicture",
        "GUI/Textures/Menu3/MenuMissionTargetsIcon",
        "GUI/Textures/Menu3/MenuMissionTargetsPicture",
        "GUI/Textures/Menu3/MenuMissionSosIcon",
        "GUI/Textures/Menu3/MenuMissionSosPicture",

        "GUI/Textures/Menu3/MenuMissionLock",
        "GUI/Textures/Menu3/MenuComplete",
        "GUI/Textures/Menu3/MenuComplexityBorder",
        "GUI/Textures/Menu3/MenuEasy",
        "GUI/Textures/Menu3/MenuHard",
        "GUI/Textures/Menu3/MenuNormal",
        "GUI/Textures/Menu3/MenuMexicanGulfSmall",
        "GUI/Textures/Menu3/MenuGreateIndustrySmall",
        "GUI/Textures/Menu3/MenuAirFieldSmall",

        "GUI/Textures/Menu3/MenuHelicopterAh1W",
        "GUI/Textures/Menu3/MenuHelicopterAh64",
        "GUI/Textures/Menu3/MenuHelicopterAs332",
        "GUI/Textures/Menu3/MenuHelicopterKa50",
        "GUI/Textures/Menu3/MenuHelicopterKa52",
        "GUI/Textures/Menu3/MenuHelicopterKa58",
        "GUI/Textures/Menu3/MenuHelicopterMd500",
        "GUI/Textures/Menu3/MenuHelicopterMi24",
        "GUI/Textures/Menu3/MenuHelicopterMi28",
        "GUI/Textures/Menu3/MenuHelicopterMi8",
        "GUI/Textures/Menu3/MenuHelicopterName",
        "GUI/Textures/Menu3/MenuHelicopterPah2",
        "GUI/Textures/Menu3/MenuHelicopterRah66",
        "GUI/Textures/Menu3/MenuHelicopterUh1",
        "GUI/Textures/Menu3/MenuHelicopterUh60",
        "GUI/Textures/Menu3/MenuHelicopterAt99",
        "GUI/Textures/Menu3/MenuHelicopterX2",

        "GUI/Textures/Menu3/MenuBigLock",
        "GUI/Textures/Menu3/MenuDropUpButtonCenter",
        "GUI/Textures/Menu3/MenuDropUpButtonNo",
        "GUI/Textures/Menu3/MenuDropUpButtonRight",
        "GUI/Textures/Menu3/MenuDropUpButtonNoOn",
        "GUI/Textures/Menu3/MenuDropUpButtonRightOn",
        "GUI/Textures/Menu3/MenuOnline",
        "GUI/Textures/Menu3/MenuLocal",

        "GUI/Textures/Menu3/MenuRepair",
        "GUI/Textures/Menu3/MenuUpgradeArmor",
        "GUI/Textures/Menu3/MenuUpgradeAutoLock",
        "GUI/Textures/Menu3/MenuUpgradeAutoLockSmall",
        "GUI/Textures/Menu3/MenuUpgradeControl",
        "GUI/Textures/Menu3/MenuUpgradeGun",
        "GUI/Textures/Menu3/MenuUpgradeGunSmall",
        "GUI/Textures/Menu3/MenuUpgradeRocket",
        "GUI/Textures/Menu3/MenuUpgradeRocketSmall",

        "GUI/Textures/Menu3/MenuSilverStarOff",
        "GUI/Textures/Menu3/MenuSilverStarOn",
        "GUI/Textures/Menu3/MenuFuelStarOn",
        "GUI/Textures/Menu3/MenuFuelStarOff",
        "GUI/Textures/Menu3/MenuGoldStarOff",
        "GUI/Textures/Menu3/MenuGoldStarOn",

        "Textures/ggui rocket v2 unsel",
        "Textures/ggui alarm",
        "Textures/ggui accelerometer",
        "Textures/ggui camera",
        "Textures/ggui gun",
        "Textures/ggui health",
        "Textures/ggui movie button inner",
        "Textures/ggui movie button outer",
        "Textures/ggui max height",
        "Textures/ggui parktronic",
        "Textures/ggui menu",
        "Textures/ggui player name on",
        "Textures/ggui player name",
        "Textures/ggui player name 1",
        "Textures/ggui rocket v1 unsel",
        "Objects/Missions/Textures/1 study",
        "Textures/ggui shar",
        "Textures/ggui timer",

        "GUI/Textures/Menu3/MenuMainWindow",
        "GUI/Textures/Menu3/MenuMainWindowBig",
        "GUI/Textures/Menu3/MenuSortDown",
        "GUI/Textures/Menu3/MenuSortUp",
        "GUI/Textures/Menu3/MenuButtonSite",
        "GUI/Textures/Menu3/MenuButtonFacebook",
        "GUI/Textures/Menu3/MenuBuyGold1",
        "GUI/Textures/Menu3/MenuBuyGold2",
        "GUI/Textures/Menu3/MenuBuyGold3",
        "GUI/Textures/Menu3/MenuFuelOuter",
        "GUI/Textures/Menu3/MenuFuelInner",
        "GUI/Textures/Menu3/MenuTextBoxSmall",
        "GUI/Textures/Menu3/MenuPilotInfo",
        "GUI/Textures/Menu3/MenuPurchaseButton",
        "GUI/Textures/Menu3/MenuUpgradeIconXp",
        "GUI/Textures/Menu3/MenuUpgradeIconRepair",
        "GUI/Textures/Menu3/MenuUpgradeIconShield",
        "GUI/Textures/Menu3/MenuUpgradeIconGesture",
        "GUI/Textures/Menu3/MenuUpgradeIconSilver",
        "GUI/Textures/Menu3/MenuUpgradeLabelBox",
        "GUI/Textures/Menu3/MenuUpgradeLabelPointer",
        "GUI/Textures/Menu3/MenuMessageBoxEmpty",

        "GUI/Textures/Menu3/MenuStatisticsPositionDark",
        "GUI/Textures/Menu3/MenuStatisticsPositionLight",
        "GUI/Textures/Menu3/MenuStatisticsPositionMy",
        "GUI/Textures/Menu3/MenuTopScoresBack",
        "GUI/Textures/Menu3/MenuStatisticsCellDark",
        "GUI/Textures/Menu3/MenuStatisticsCellLight",

        "GUI/Textures/Menu3/MenuCategoryCaption",
        "GUI/Textures/Menu3/MenuCategoryBig",
        "GUI/Textures/Menu3/MenuCategorySmall",
        "GUI/Textures/Menu3/MenuIconSkin",
        "GUI/Textures/Menu3/MenuSkinCamouflage",
        "GUI/Textures/Menu3/MenuSkinChaos",
        "GUI/Textures/Menu3/MenuSkinIndividuality",
        "GUI/Textures/Menu3/MenuSkinStock",
        "GUI/Textures/Menu3/MenuSkinLineOn",
        "GUI/Textures/Menu3/MenuSkinLineOff",

        "GUI/Textures/Menu3/MenuIconAndroid",
        "GUI/Textures/Menu3/MenuIconIos",
        "GUI/Textures/Menu3/MenuButtonFaq"
        );

    public GameObject CameraObject;

    /// <summary>
    /// Ticked from Update with Time.deltaTime. FillFuelLevel ignores its argument, so it is ticked
    /// with null. FillFuelAutomatically runs the same refill directly.
    /// </summary>
    private readonly ActionTimer<object> fillFuelLevelTimer = new ActionTimer<object>(FillFuelLevel, 30f);
    /// <summary>
    /// Static, so StartSysMes is called at most once per run, even if this component is created
    /// again.
    /// </summary>
    private static bool isSysMesStarted = false;

    /// <summary>
    /// new GUIStyle("label") reads the current GUI skin, which Unity allows only inside OnGUI, so
    /// the style is built on the first OnGUI pass rather than in Awake.
    /// </summary>
    private bool initialized;
    private GUIStyle labelStyle;

    #endregion

    #region Properties

    public static GuiMenuManager Instance { get; private set; }

    /// <summary>
    /// Every read resets alignment, text colour and padding on the one shared instance, so a change
    /// made by one caller does not carry over to the next. It must not be read before the first
    /// OnGUI pass, because labelStyle is created there.
    /// </summary>
    public GUIStyle LabelStyle
    {
        get
        {
            ResetLabelStyle();

            return labelStyle;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Keeps a streak of consecutive launch days on the pilot profile. A launch on the calendar day
    /// after the stored time, within two days of it, adds to the streak and pays a bonus. A launch
    /// on the same day only moves the stored time forward. Other launches reset the streak.
    /// Example: last start Monday 10:00, now Tuesday 09:00 with 100 flight seconds today, so
    /// BonusesCount goes from 2 to 3 and a bonus for 3 is paid.
    /// </summary>
    public static void CheckBonusesForDays()
    {
        var daysFromLastApplicationStart = System.DateTime.Now - Profile.Pilot.LastApplicationStartedTime;

        // Count of bonuses is increased only if this is a next day
        if (daysFromLastApplicationStart <= System.TimeSpan.FromDays(2) &&
            Profile.Pilot.LastApplicationStartedTime.Date.AddDays(1) == System.DateTime.Now.Date)
        {
            // If TodayFlightSeconds is 60 or less, nothing changes and LastApplicationStartedTime
            // stays on the earlier day. A later launch on this same day can still earn the bonus
            // once the seconds pass 60.
            if (Profile.Pilot.TodayFlightSeconds > 60)
            {
                Profile.Pilot.BonusesCount++;

                // Passes the already incremented count, so the first paid day uses a count of 1.
                SetBonus(Profile.Pilot.BonusesCount);

                Profile.Pilot.LastApplicationStartedTime = System.DateTime.Now;
            }
        }
        else
        {
            // Reset count of bonuses if this is not a next day
            if ((Profile.Pilot.LastApplicationStartedTime.Date.AddDays(1) != System.DateTime.Now.Date &&
                 daysFromLastApplicationStart > System.TimeSpan.FromDays(1)) ||
                daysFromLastApplicationStart > System.TimeSpan.FromDays(2))
            {
                // Example: last start Monday 23:00, now Wednesday 01:00. That is 26 hours, which
                // is more than one day, and Monday + 1 is not Wednesday, so the streak drops to 0.
                // Any gap over two days also resets it.
                Profile.Pilot.BonusesCount = 0;
            }

            // Runs for every launch outside the next-day case, so two launches on the same day
            // keep the count but move the reference time to now.
            Profile.Pilot.LastApplicationStartedTime = System.DateTime.Now;
        }
    }

    /// <summary>
    /// Runs one refill right away, apart from the timer ticked in Update.
    /// </summary>
    public static void FillFuelAutomatically()
    {
        FillFuelLevel(null);
    }

    /// <summary>
    /// Awake calls this once the starting dialog is chosen. It logs the dialog, unloads the main
    /// menu and shared menu and game textures and frees memory, then calls the current dialog's own
    /// Awake. A dialog with no case here, such as LocalOnline, gets only the cleanup.
    /// </summary>
    public void AwakeDialog()
    {
        StoreKitBinding.LogEvent(string.Format("Awake{0}", DialogsHelper.CurrentDialog));

        // Textures are cleared before the dialog's Awake runs, so whatever that dialog loads is
        // not thrown away right after.
        MainMenuTextures.Clear();

		CommonGameObject.Instance.MenuAndGameTextures.Clear();
		CommonGameObject.FreeMemory();

        switch (DialogsHelper.CurrentDialog)
        {
            case GameDialog.MainMenu:
                {
                    GuiMenuMain.Awake();
                    break;
                }
            case GameDialog.Helicopter:
                {
                    GuiMenuHangar.Awake();
                    break;
                }
            case GameDialog.Shop:
                {
                    GuiMenuShop.Awake();
                    break;
                }
            case GameDialog.Profile:
                {
                    GuiMenuProfile.Awake();
                    break;
                }
            case GameDialog.Map:
                {
                    GuiMenuMap.Awake();
                    break;
                }
            case GameDialog.Settings:
                {
                    GuiMenuSettings.Awake();
                    break;
                }
            case GameDialog.Multiplayer:
                {
                    GuiMenuMultiplayer.Awake();
                    break;
                }
            case GameDialog.NewServer:
                {
                    GuiMenuNewServer.Awake();
                    break;
                }
            case GameDialog.AboutMenu:
                {
                    GuiMenuInstructions.Awake();
                    break;
                }
            case GameDialog.TopScores:
                {
                    GuiMenuTopScores.Awake();
                    break;
                }
            case GameDialog.UpgradeBonus:
                {
                    GuiMenuUpgradeBonus.Awake();
                    break;
                }
            case GameDialog.ChooseMission:
                {
                    GuiMenuChooseMission.Awake();
                    break;
                }
            case GameDialog.Chat:
                {
                    GuiMenuChat.Awake();
                    break;
                }
            case GameDialog.Purchase:
                {
                    // The purchase dialog opens when the internet is available or the platform is
                    // not iOS. On iOS while offline it goes back and shows a notification instead.
                    if (NetworkManager.IsInternetAvailable || !Version.IsIOs)
                    {
                        GuiMenuPurchase.Awake();
                    }
                    else
                    {                        
                        GuiMenuCommon.Click.OnBackClick(null);
                        AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.YouNeedToBeConnectedToInternet));
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Forwards a back action to the current dialog's Back and returns true. MainMenu and any
    /// dialog without a case return false and call nothing.
    /// </summary>
    public bool Back()
    {
        bool show = true;

        switch (DialogsHelper.CurrentDialog)
        {
            case GameDialog.Helicopter:
                {
                    GuiMenuHangar.Back();
                    break;
                }
            case GameDialog.Shop:
                {
                    GuiMenuShop.Back();
                    break;
                }
            case GameDialog.Profile:
                {
                    GuiMenuProfile.Back();
                    break;
                }
            case GameDialog.Map:
                {
                    GuiMenuMap.Back();
                    break;
                }
            case GameDialog.Settings:
                {
                    GuiMenuSettings.Back();
                    break;
                }
            case GameDialog.Multiplayer:
                {
                    GuiMenuMultiplayer.Back();
                    break;
                }
            case GameDialog.NewServer:
                {
                    GuiMenuNewServer.Back();
                    break;
                }
            case GameDialog.AboutMenu:
                {
                    GuiMenuInstructions.Back();
                    break;
                }
            case GameDialog.TopScores:
                {
                    GuiMenuTopScores.Back();
                    break;
                }
            case GameDialog.UpgradeBonus:
                {
                    GuiMenuUpgradeBonus.Back();
                    break;
                }
            case GameDialog.ChooseMission:
                {
                    GuiMenuChooseMission.Back();
                    break;
                }
            case GameDialog.Chat:
                {
                    GuiMenuChat.Back();
                    break;
                }
            case GameDialog.Purchase:
                {
                    GuiMenuPurchase.Back();
                    break;
                }
            default:
                {
                    show = false;
                    break;
                }
        }

        return show;
    }

    /// <summary>
    /// Skipped entirely on an auto-loaded server or while PcLoader.CanLoadGame is false. If
    /// CommonGameObject.Instance is null, only the cursor is drawn.
    /// </summary>
    public void OnGUI()
    {
        if (!AutoLoadedServer.IsAutoLoadedServer && PcLoader.CanLoadGame)
        {
            if (!initialized)
            {
                InitializeGUI();
            }

            if (CommonGameObject.Instance != null)
            {
                GuiMenuCursor.ShowCursor = true;

                // The skin is assigned only when it differs from the current one.
                if (GUI.skin != CommonGameObject.Instance.Skin)
                {
                    GUI.skin = CommonGameObject.Instance.Skin;
                }

                // While a level is loading, no bars, dialog, animations or alerts are drawn; only
                // the cursor below.
                if (!GuiMenuLoadingLevel.IsLoading)
                {
                    if (!Profile.NoPilots)
                    {
                        // DrawBars reads Profile.Pilot, so it is skipped when there are no pilots.
                        DrawBars();
                    }

                    // Immediate mode GUI draws later calls over earlier ones, so animations and
                    // alerts appear above the dialog.
                    OnGuiDialog();

                    AnimationManager.OnGui();
                    AlertHelper.OnGui();
                }
            }

            // Drawn last, so the cursor sits above everything else drawn in this pass.
            GuiMenuCursor.OnGui();
        }
    }

    /// <summary>
    /// Sets Instance first. Then, only when Version.CanRunGame holds, it prepares chat and the
    /// profile and chooses the start dialog. That dialog is the one CommonGameObject asks for, or
    /// Profile when there are no pilots, or Shop when the pilot has no helicopters. A pilot with
    /// helicopters also gets helicopter setup, the daily bonus check and a profile store.
    /// </summary>
    protected override void Awake()
    {
        Initialization();

        if (Version.CanRunGame)
        {
            CommonGameObject.Instance.DeactivateGui();

            NetworkManager.JoinChat();

            // The profile is synchronised and migrated before anything below reads
            // Profile.NoPilots or Profile.Pilot.
            Profile.SynchronizeWithPlayerPrefsImmediately();

            PlayerProfileHelper.MigrateFromOldProfile();

            if (!AutoLoadedServer.IsAutoLoadedServer)
            {
                SetSoundVolume();
            }

            CommonGameObject.Instance.LoadingLevelTextures.Clear();

            // MainMenu is the fallback when CommonGameObject.Instance is null; otherwise the menu
            // it asks for replaces it.
            DialogsHelper.CurrentDialog = GameDialog.MainMenu;

            if (CommonGameObject.Instance != null)
            {
                DialogsHelper.CurrentDialog = CommonGameObject.Instance.MenuToLoadOnAwake;
            }

            if (Profile.NoPilots)
            {
                // Set before AwakeDialog, so the Profile dialog wakes with this flag already on.
                GuiMenuProfile.DontShowKeyboard = true;

                DialogsHelper.CurrentDialog = GameDialog.MainMenu;
                DialogsHelper.CurrentDialog = GameDialog.Profile;
            }
            else if (Profile.Pilot.HelicoptersCount > 0)
            {
                GuiMenuCommon.Helicopter.InitializeHelicopter();
                // Only pilots who own helicopters get the daily bonus check and the profile store
                // at launch.
                CheckBonusesForDays();
                PlayerProfileHelper.AutoStoreProfile();
            }
            else
            {
                DialogsHelper.CurrentDialog = GameDialog.MainMenu;
                DialogsHelper.CurrentDialog = GameDialog.Shop;
            }

            // Runs after the start dialog is final, so the dialog that gets woken is the one that
            // will be drawn.
            AwakeDialog();
            // Paired with the unsubscribe in OnDisable.
            GuiMenuPurchase.SubscribeForPurchasingEvents();
        }
    }

    protected override void OnDisable()
    {
        GuiMenuPurchase.UnsubscribeForPurchasingEvents();
    }

    /// <summary>
    /// Runs every frame whatever dialog is open, in this order: system messages start once, delayed
    /// actions, the internet check, the fuel timer, the current dialog's Update, then the shared
    /// menu and camera helpers.
    /// </summary>
    protected override void Update()
    {
        // Waits for the first frame on which the internet is available; the static flag then keeps
        // it from starting again.
        if (!isSysMesStarted && NetworkManager.IsInternetAvailable)
        {
            isSysMesStarted = true;

            StoreKitBinding.StartSysMes(Options.SysMesKey);
        }

        DelayHelper.Update();

        NetworkManager.CheckInternetAvailability(NetworkManager.IsInternetAvailable ? 120 : 20);

        fillFuelLevelTimer.Tick(null, Time.deltaTime);

        UpdateDialog();

        GuiMenuCommon.Update();
        GuiMenuCameraHelper.Update();

        // On Android the method returns here, so AnimationManager.Update is skipped, while
        // AnimationManager.OnGui in OnGUI still runs.
        if (Version.IsAndroid)
        {
            return;
        }

        AnimationManager.Update();
    }

    /// <summary>
    /// Without a pilot nothing happens and no timestamp moves. Otherwise the fraction of
    /// MaxFuelLevel regained grows with time since LastFuelUpdateTime and reaches 1, a full tank,
    /// at 7200 seconds or more. Both timestamps use UTC.
    /// </summary>
    private static void FillFuelLevel(object obj)
    {
        if (!Profile.NoPilots)
        {
            float fuelTimeSeconds = (float)(System.DateTime.UtcNow - Profile.Pilot.LastFuelUpdateTime).TotalSeconds;
            // Example with MaxFuelLevel 100: 1800 s gives 0.25, so 25 units. A single 30 s gap
            // gives 0.4167, which rounds to 0. A 60 s gap gives 0.833, which rounds to 1, and the
            // timestamp then resets.
            float fuel = fuelTimeSeconds / 7200;

            if (fuel > 1)
            {
                fuel = 1;
            }

            // Rounded per tick; a gap that rounds to 0 leaves LastFuelUpdateTime alone, so its
            // time counts toward the next tick.
            int fuelGain = Mathf.RoundToInt(fuel * Profile.Pilot.MaxFuelLevel);
            Profile.Pilot.FuelLevel += fuelGain;

            if (fuelGain > 0)
            {
                Profile.Pilot.LastFuelUpdateTime = System.DateTime.UtcNow;
            }
        }
    }

    /// <summary>
    /// isGold is true for every fourth streak day (4, 8, 12 and so on). The amount is 1.1^(rank+1)
    /// × 70000 × a random factor from 0.9 to 1.1 × (1 − 1.1^−count) − 2000. At rank 0, count 1 and
    /// factor 1.0 that is 77000 × 0.0909 − 2000 = 5000. At count 4 it is 77000 × 0.317 − 2000 ≈
    /// 22408, which becomes 2 gold after integer division by 10000.
    /// </summary>
    private static int GetDayBonus(int bonusesCount, out bool isGold)
    {
        isGold = bonusesCount >= 4 && bonusesCount % 4 == 0;
        int retValue = Mathf.RoundToInt(Mathf.Pow(1.1f, (int)Profile.Pilot.Rank + 1) * 70000 * UnityEngine.Random.Range(0.9f, 1.1f) * (1 - Mathf.Pow(1.1f, -bonusesCount)) - 2000);

        return isGold ? retValue / 10000 : retValue;
    }

    /// <summary>
    /// A count of zero or less pays nothing. Gold is added directly to Gold, with the plain
    /// GetBonusTitle string as the alert title. Silver goes through AddMoneyWithBoost, and its
    /// title is formatted with the amount and currency. Both alerts format moneyBonus as computed
    /// here.
    /// </summary>
    private static void SetBonus(int bonusesCount)
    {
        if (bonusesCount > 0)
        {
            bool isGold;
            int moneyBonus = GetDayBonus(bonusesCount, out isGold);

            if (isGold)
            {
                Profile.Pilot.Gold += moneyBonus;

                AlertHelper.AddAlert(LocalizationManager.ToLocalizedString(LocalizationKey.GetBonusTitle),
                    string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.GetBonusMessage),
                        MoneyHelper.GetFormattedMoneyString(moneyBonus),
                        LocalizationManager.ToLocalizedString(LocalizationKey.Gold).ToLower()));
            }
            else
            {
                Profile.Pilot.AddMoneyWithBoost(moneyBonus);

                AlertHelper.AddAlert(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.GetBonusTitle),
                    MoneyHelper.GetFormattedMoneyString(moneyBonus),
                    LocalizationManager.ToLocalizedString(LocalizationKey.Silver).ToLower()),
                 string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.GetBonusMessage),
                    MoneyHelper.GetFormattedMoneyString(moneyBonus),
                    LocalizationManager.ToLocalizedString(LocalizationKey.Silver).ToLower()));
            }
        }
    }

    /// <summary>
    /// Called only when pilots exist. The border line is always drawn. Navigation line and zebra
    /// appear only on the listed dialogs, and the status bar only when the pilot has a name.
    /// </summary>
    private void DrawBars()
    {
        GuiMenuCommon.Draw.DrawBorderLine();

        if (DialogsHelper.CurrentDialog == GameDialog.MainMenu ||
            DialogsHelper.CurrentDialog == GameDialog.Helicopter ||
            DialogsHelper.CurrentDialog == GameDialog.Shop ||
            DialogsHelper.CurrentDialog == GameDialog.LocalOnline ||
            DialogsHelper.CurrentDialog == GameDialog.Map ||
            DialogsHelper.CurrentDialog == GameDialog.ChooseMission ||
            DialogsHelper.CurrentDialog == GameDialog.NewServer ||
            DialogsHelper.CurrentDialog == GameDialog.UpgradeBonus)
        {
            GuiMenuCommon.Draw.DrawNavigationLine();
            GuiMenuCommon.Draw.DrawZebra();
        }

        if (Profile.Pilot.Name != string.Empty)
        {
            GuiMenuCommon.Draw.DrawPlayerStatusBarInfo();
        }
    }

    /// <summary>
    /// Sets the static Instance before anything else in Awake, so code reached from Awake can
    /// already use it.
    /// </summary>
    private void Initialization()
    {
        Instance = this;

        GuiMenuCursor.ShowCursor = true;

        // Writing the stored volume back to itself runs the MusicVolume setter with that value;
        // any effect comes from that setter.
        Profile.ProfileData.MusicVolume = Profile.ProfileData.MusicVolume;
    }

    private void InitializeGUI()
    {
        labelStyle = new GUIStyle("label");

        initialized = true;
    }

    /// <summary>
    /// Before dispatching, it forces Profile when there are no pilots and Shop when the pilot has
    /// no helicopters. Because this runs on every GUI pass, those states hold whatever dialog was
    /// set elsewhere. Dialogs without a case draw nothing here.
    /// </summary>
    private void OnGuiDialog()
    {
        if (Profile.NoPilots)
        {
            DialogsHelper.CurrentDialog = GameDialog.Profile;
        }
        else if (Profile.Pilot.NoHelicopters)
        {
            DialogsHelper.CurrentDialog = GameDialog.Shop;
        }

        switch (DialogsHelper.CurrentDialog)
        {
            case GameDialog.MainMenu:
                {
                    GuiMenuMain.OnGui();
                    break;
                }
            case GameDialog.Helicopter:
                {
                    GuiMenuHangar.OnGui();
                    break;
                }
            case GameDialog.Shop:
                {
                    GuiMenuShop.OnGui();
                    break;
                }
            case GameDialog.Profile:
                {
                    GuiMenuProfile.OnGui();
                    break;
                }
            case GameDialog.Map:
                {
                    GuiMenuMap.OnGui();
                    break;
                }
            case GameDialog.Settings:
                {
                    GuiMenuSettings.OnGui();
                    break;
                }
            case GameDialog.Multiplayer:
                {
                    GuiMenuMultiplayer.OnGui();
                    break;
                }
            case GameDialog.NewServer:
                {
                    GuiMenuNewServer.OnGui();
                    break;
                }
            case GameDialog.AboutMenu:
                {
                    GuiMenuInstructions.OnGui();
                    break;
                }
            case GameDialog.TopScores:
                {
                    GuiMenuTopScores.OnGui();
                    break;
                }
            case GameDialog.UpgradeBonus:
                {
                    GuiMenuUpgradeBonus.OnGui();
                    break;
                }
            case GameDialog.ChooseMission:
                {
                    GuiMenuChooseMission.OnGui();
                    break;
                }
            case GameDialog.Chat:
                {
                    GuiMenuChat.OnGui();
                    break;
                }
            case GameDialog.Purchase:
                {
                    GuiMenuPurchase.OnGui();
                    break;
                }
        }

        // Drawn after the dialog, so the purchase background lies on top of it while the purchase
        // button is pressed.
        if (GuiMenuPurchase.IsPurchaseButtonPressed)
        {
            GuiMenuPurchase.DrawBackground();
        }
    }

    /// <summary>
    /// Used by LabelStyle on each read to undo changes callers made to the shared style.
    /// </summary>
    private void ResetLabelStyle()
    {
        labelStyle.alignment = TextAnchor.UpperLeft;
        labelStyle.normal.textColor = ColorHelper.DarkBlueColor;
        labelStyle.padding.left = labelStyle.padding.top = labelStyle.padding.right = labelStyle.padding.bottom = 0;
    }

    /// <summary>
    /// Sets the global listener volume. Awake skips it on an auto-loaded server.
    /// </summary>
    private void SetSoundVolume()
    {
        AudioListener.volume = Profile.ProfileData.SoundVolume;
    }

    /// <summary>
    /// Per-frame counterpart of the OnGuiDialog dispatch. A dialog without a case, such as
    /// LocalOnline, gets no Update call.
    /// </summary>
    private void UpdateDialog()
    {
        switch (DialogsHelper.CurrentDialog)
        {
            case GameDialog.MainMenu:
                {
                    GuiMenuMain.Update();
                    break;
                }
            case GameDialog.Helicopter:
                {
                    GuiMenuHangar.Update();
                    break;
                }
            case GameDialog.Shop:
                {
                    GuiMenuShop.Update();
                    break;
                }
            case GameDialog.Profile:
                {
                    GuiMenuProfile.Update();
                    break;
                }
            case GameDialog.Map:
                {
                    GuiMenuMap.Update();
                    break;
                }
            case GameDialog.Settings:
                {
                    GuiMenuSettings.Update();
                    break;
                }
            case GameDialog.Multiplayer:
                {
                    GuiMenuMultiplayer.Update();
                    break;
                }
            case GameDialog.NewServer:
                {
                    GuiMenuNewServer.Update();
                    break;
                }
            case GameDialog.AboutMenu:
                {
                    GuiMenuInstructions.Update();
                    break;
                }
            case GameDialog.UpgradeBonus:
                {
                    GuiMenuUpgradeBonus.Update();
                    break;
                }
            case GameDialog.TopScores:
                {
                    GuiMenuTopScores.Update();
                    break;
                }
            case GameDialog.ChooseMission:
                {
                    GuiMenuChooseMission.Update();
                    break;
                }
            case GameDialog.Chat:
                {
                    GuiMenuChat.Update();
                    break;
                }
            case GameDialog.Purchase:
                {
                    GuiMenuPurchase.Update();
                    break;
                }
        }
    }

    #endregion
}
