using System;
using System.Runtime;
using System.Xml.Serialization;
using System.Xml.Schema;
using UnityEngine;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Utils;
using Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.GuiMenu;


public class CommonGameObject : UnityBehaviour
{
	public LazyObjects<Texture> LoadingLevelTextures = new LazyObjects<Texture>(
		"GUI/Textures/Menu3/MenuLevelMenuFull",
		"GUI/Textures/Menu3/MenuLevelGreateIndustryFull",
		"GUI/Textures/Menu3/MenuLevelAirFieldFull",
		"GUI/Textures/Menu3/MenuLevelMexicanGulfFull",
		"GUI/Textures/Menu3/MenuLoadingLogo", 
		"GUI/Textures/Menu3/MenuLoadingBack",
		"GUI/Textures/Menu3/MenuLoadingOn",
		"GUI/Textures/Menu3/MenuLoadingOff"
		);
	
	public LazyObjects<Texture> MenuAndGameTextures = new LazyObjects<Texture>(
		"GUI/Textures/Menu3/MenuIconOptions", 
		"GUI/Textures/Menu3/MenuCorners", 
		"GUI/Textures/Menu3/MenuCornersBold", 
		"GUI/Textures/Menu3/MenuIconBack", 
		"GUI/Textures/Menu3/MenuIconChat", 
		"GUI/Textures/Menu3/MenuBigInput", 
		"GUI/Textures/Menu3/MenuBorder", 
		"GUI/Textures/Menu3/MenuCentralButton", 
		"GUI/Textures/Menu3/MenuCentralButtonPushed", 
		"GUI/Textures/Menu3/MenuConfirmButton", 
		"GUI/Textures/Menu3/MenuConfirmButtonMarked", 
		"GUI/Textures/Menu3/MenuConfirmButtonPushed", 
		"GUI/Textures/Menu3/MenuConfirmLabel", 
		"GUI/Textures/Menu3/MenuDescriptionBack", 
		"GUI/Textures/Menu3/MenuIconsBackLine", 
		"GUI/Textures/Menu3/MenuLeftArrow", 
		"GUI/Textures/Menu3/MenuLeftButton", 
		"GUI/Textures/Menu3/MenuLeftButtonPushed", 
		"GUI/Textures/Menu3/MenuLoading", 
		"GUI/Textures/Menu3/MenuMainWindowSmall", 
		"GUI/Textures/Menu3/MenuMissionBox", 
		"GUI/Textures/Menu3/MenuNewRankBox", 
		"GUI/Textures/Menu3/MenuIconNext", 
		"GUI/Textures/Menu3/MenuPassword", 
		"GUI/Textures/Menu3/MenuProfileItem", 
		"GUI/Textures/Menu3/MenuProfileItemCover", 
		"GUI/Textures/Menu3/MenuRank1", 
		"GUI/Textures/Menu3/MenuRank2", 
		"GUI/Textures/Menu3/MenuRank3", 
		"GUI/Textures/Menu3/MenuRank4", 
		"GUI/Textures/Menu3/MenuRank5", 
		"GUI/Textures/Menu3/MenuRank6", 
		"GUI/Textures/Menu3/MenuRank7", 
		"GUI/Textures/Menu3/MenuRank8", 
		"GUI/Textures/Menu3/MenuRank9", 
		"GUI/Textures/Menu3/MenuRank10", 
		"GUI/Textures/Menu3/MenuRank11", 
		"GUI/Textures/Menu3/MenuIconRestart", 
		"GUI/Textures/Menu3/MenuIconResume", 
		"GUI/Textures/Menu3/MenuRightArrow", 
		"GUI/Textures/Menu3/MenuRightButton", 
		"GUI/Textures/Menu3/MenuRightButtonPushed", 
		"GUI/Textures/Menu3/MenuRightLeftButton", 
		"GUI/Textures/Menu3/MenuRightLeftButtonPushed", 
		"GUI/Textures/Menu3/MenuRightButtonMarked",
		"GUI/Textures/Menu3/MenuRightLeftButtonMarked", 
		"GUI/Textures/Menu3/MenuSliderBack", 
		"GUI/Textures/Menu3/MenuSliderBackBig", 
		"GUI/Textures/Menu3/MenuSliderBigThumb", 
		"GUI/Textures/Menu3/MenuSliderThumb", 
		"GUI/Textures/Menu3/MenuStatisticsBig4Lines", 
		"GUI/Textures/Menu3/MenuIconStatistics", 
		"GUI/Textures/Menu3/MenuStatisticsProgress", 
		"GUI/Textures/Menu3/MenuStatisticsSmall", 
		"GUI/Textures/Menu3/MenuTabBorder", 
		"GUI/Textures/Menu3/MenuTabDark", 
		"GUI/Textures/Menu3/MenuTabLight", 
		"GUI/Textures/Menu3/MenuTitle", 
		"GUI/Textures/Menu3/MenuMainWindowHead", 
		"GUI/Textures/Menu3/MenuWindowHeadComplete", 
		"GUI/Textures/Menu3/MenuZebraLeft", 
		"GUI/Textures/Menu3/MenuZebraRight", 
		"GUI/Textures/Menu3/MenuUpgradeLineBack", 
		"GUI/Textures/Menu3/MenuUpgradeLineFore",
		"GUI/Textures/Menu3/MenuTextBox", 
		"GUI/Textures/Menu3/MenuTeam1", 
		"GUI/Textures/Menu3/MenuTeam2", 
		"GUI/Textures/Menu3/MenuScrollHint", 
		"GUI/Textures/Menu3/MenuRewardTab", 
		"GUI/Textures/Menu3/MenuRewardGoldStarOfHero", 
		"GUI/Textures/Menu3/MenuRewardAirForceCross", 
		"GUI/Textures/Menu3/MenuRewardAirForceMedalOfHonor", 
		"GUI/Textures/Menu3/MenuRewardAirmansMedal", 
		"GUI/Textures/Menu3/MenuRewardAirMedal", 
		"GUI/Textures/Menu3/MenuRewardBronzeStarMedal", 
		"GUI/Textures/Menu3/MenuRewardDistinguishedFlyingCross", 
		"GUI/Textures/Menu3/MenuRewardMedalOfCourage", 
		"GUI/Textures/Menu3/MenuRewardMedalOfHonor", 
		"GUI/Textures/Menu3/MenuRewardMedalOfOrderForServicesToMotherland", 
		"GUI/Textures/Menu3/MenuRewardOrderForSpecialServices",
		"GUI/Textures/Menu3/MenuRewardPurpleHeartMedal", 
		"GUI/Textures/Menu3/MenuRewardGoldStarMedal", 
		"GUI/Textures/Menu3/MenuRewardStGeorgeCrossOf1StDegree", 
		"GUI/Textures/Menu3/MenuRewardStGeorgeCrossOf4ThDegree", 
		"GUI/Textures/Menu3/MenuRewardNesterovMedal", 
		"GUI/Textures/Menu3/MenuRewardSniper1", 
		"GUI/Textures/Menu3/MenuRewardSniper2", 
		"GUI/Textures/Menu3/MenuRewardSniper3", 
		"GUI/Textures/Menu3/MenuRewardSniper4", 
		"GUI/Textures/Menu3/MenuRewardWarrior1", 
		"GUI/Textures/Menu3/MenuRewardWarrior2", 
		"GUI/Textures/Menu3/MenuRewardWarrior3", 
		"GUI/Textures/Menu3/MenuRewardWarrior4", 
		"GUI/Textures/Menu3/MenuRewardExperienced1", 
		"GUI/Textures/Menu3/MenuRewardExperienced2",
		"GUI/Textures/Menu3/MenuRewardExperienced3", 
		"GUI/Textures/Menu3/MenuRewardExperienced4", 
		"GUI/Textures/Menu3/MenuGoldBig", 
		"GUI/Textures/Menu3/MenuGoldSmall", 
		"GUI/Textures/Menu3/MenuSilverBig", 
		"GUI/Textures/Menu3/MenuSilverSmall", 
		"GUI/Textures/Menu3/MenuMoney",
		"GUI/Textures/Menu3/MenuMainWindowMini"
		);

	readonly ActionTimer unloadUnusedAssetsTimer = new ActionTimer(20);
	DateTime startLoadingScreenTime = DateTime.Now;
	float memoryPurgeTimer;
	
	[HideInInspector]
	public GameObject AudioListenerObject;
	
	[HideInInspector]
	public bool HasPlayedGoodGame;
	
	[HideInInspector]
	public GameDialog MenuToLoadOnAwake;
	
	[HideInInspector]
	public Rank NewRank;
	
	[HideInInspector]
	public Rank OldRank;
	
	#region Game objects

	public AudioClip EngineAh1W;
	public AudioClip EngineAh64;
	public AudioClip EngineAs332;
	public AudioClip EngineKa50;
	public AudioClip EngineKa52;
	public AudioClip EngineKa58;
	public AudioClip EngineMd500;
	public AudioClip EngineMi24;
	public AudioClip EngineMi8;
	public AudioClip EnginePah2;
	public AudioClip EngineRah66;
	public AudioClip EngineUh1;
	public AudioClip EngineUh60;

	
	public Font FontArrialNarrow12;
	public Font FontArrialNarrow15;
	public Font FontArrialNarrow18;
	public Font FontArrialNarrow20;
	public Font FontArrialNarrow24;
	public Font FontArrialNarrow30;
	public Font FontArrialNarrow36;
	public Font FontArrialNarrow40;
	public Font FontArrialNarrow48;
	public Font FontArrialNarrow58;
	public Font FontArrialNarrow72;
	public Font FontArrialNarrow8;

	public Font FontGost12;
	public Font FontGost15;
	public Font FontGost18;
	public Font FontGost20;
	public Font FontGost24;
	public Font FontGost30;
	public Font FontGost36;
	public Font FontGost40;
	public Font FontGost48;
	public Font FontGost58;
	public Font FontGost72;
	public Font FontGost8;

	public GUISkin Skin;
	#endregion

	#region Mono
	private const int LoadingTimeout = 15;

	public static int LastLevelPrefix;
	public static CommonGameObject Instance
	{
		get;
		private set;
	}

	public bool IsCalibrated
	{
		get;
		set;
	}

	public static void CheckSystemLanguage()
	{
		if (Profile.NoPilots && Profile.ProfileData.Language == Language.English)
		{
            LanguageHelper.SetDefaultLanguage();
		}
	}

	public static void FreeMemory()
	{
		if (StoreKitBinding.GetFreeMemory() < 45)
		{
#if !UNITY_FLASH && !UNITY_WEBPLAYER
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
#endif
		}
	}

	public void ActivateGui()
	{
		var gui = GetComponent<CommonGuiObject>();
		if (gui != null)
		{
			gui.enabled = true;
		}
		
		GuiMenuCursor.ShowCursor = true;
		this.startLoadingScreenTime = DateTime.Now;
		GuiMenuLoadingLevel.IsLoading = true;
	}
	
	public void DeactivateGui()
	{
		var gui = GetComponent<CommonGuiObject>();
		if (gui != null)
		{
			gui.enabled = false;
		}
		
		GuiMenuCursor.ShowCursor = false;
		GuiMenuLoadingLevel.IsLoading = false;
	}

	protected override void Awake()
	{
		Instance = this;

		Options.SetVersionByBundleIdentifier(StoreKitBinding.GetBundleVersion());
        CheckSystemLanguage();
        
		if (Version.CanRunGame)
		{
			DontDestroyOnLoad(this);

			if (Version.IsAndroid)
			{
				PlayStartMovie();
			}

			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			StoreKitBinding.StartFlurryAnalytics(Options.FlurryAnalyticsKey);

			AutoLoadedServer.Initialize();

			// Run game in background
			Application.runInBackground = true;
			Application.backgroundLoadingPriority = ThreadPriority.High;
			IsCalibrated = true;
			if (Version.IsPc)
			{
				// Set screen resolution to full current res and hide the cursor
				Screen.SetResolution(Screen.width, Screen.height, true);
				Screen.showCursor = false;		
			}
			else
			{
				Application.targetFrameRate = 30;
			}
		}
	}

	protected override void OnApplicationPause()
	{
		if (Profile.SynchronizeWithPlayerPrefsOnDemandOnly)
		{
			Profile.SynchronizeWithPlayerPrefsImmediately();
		}

		if (GuiMenuLoadingLevel.IsShowing && GuiMenuLoadingLevel.LevelToLoad != Level.Menu)
		{
			PlayerFactory.Instance.GoToMenu();
		}
	}

	protected override void OnDisable()
	{
		TapjoyManager.tapPointsReceived -= TapPointsReceived;
	}

	protected override void Start()
	{
		if (Version.CanRunGame)
		{
			TapjoyManager.tapPointsReceived += TapPointsReceived;
			TapjoyBinding.Init(Options.TapJoyApplicationId, Options.TapJoySecretKey, true);

			if (Version.IsIOs)
			{
				PlayStartMovie();
			}
		}
	}

	protected override void Update()
	{
		if (Version.CanRunGame)
		{
			if (Options.ShowErrors && NetworkManager.LastErrors.Count > 0)
			{
				AlertHelper.AddNotification(NetworkManager.LastErrors.Pop(), true, 5.0f);
			}

			var wasEscape = false;

			// Server's logic
			if (AutoLoadedServer.IsAutoLoadedServer)
			{
				AutoLoadedServer.Update();
			}
			else if (Version.IsIOs)
			{
				// Unload all unused assets
				UnloadUnusedAssets();
			}
			else if (Version.IsAndroid)
			{
				CheckAndroidHomeKey();
			}
			else if (!Version.IsMobileOs && (PcLoader.CanLoadGame && !AlertHelper.IsActive))
			{
				wasEscape = CheckPcKeyboard();
			}

			if (!wasEscape)
			{
				AlertHelper.Update();
			}

			Profile.Update();
			
			AudioManager.Update();

			if (GuiMenuLoadingLevel.IsLoading && GuiMenuLoadingLevel.LevelToLoad != Level.Menu)
			{
				if ((DateTime.Now - this.startLoadingScreenTime).TotalSeconds > LoadingTimeout)
				{
					PlayerFactory.Instance.GoToMenu();
				}
			}
		}
	}
	#endregion

	static void PlayStartMovie()
	{
		#if UNITY_IPHONE
		iPhoneUtils.PlayMovie("video_iphone.mp4", Color.black, iPhoneMovieControlMode.CancelOnInput);
		#endif
	}

	void CheckAndroidHomeKey()
	{
		var homePressedDown = Input.GetKeyUp(KeyCode.Escape);
		var menuPressedDown = Input.GetKeyUp(KeyCode.Menu);

		if (homePressedDown && DialogsHelper.CurrentDialog == GameDialog.MainMenu)
		{
			AlertHelper.AddAlert(
				LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation), 
				LocalizationManager.ToLocalizedString(LocalizationKey.WantToExit),
				true, 
				o =>
				{
					Profile.SynchronizeWithPlayerPrefsImmediately();
					Application.Quit();
				});

			return;
		}

		if (menuPressedDown)
		{
			if (DialogsHelper.IsInGame && GameContent.Instance != null)
			{
				GameContent.Instance.OnPauseClick();

				if (PlayerFactory.IsTrainingLoaded && !PlayerFactory.IsTrainingFreeFlyMission)
				{
					GuiMenuInGamePause.OnSingleplayerOptionsClick();
				}
				else
				{
					GuiMenuInGamePause.OnMultiplayerOptionsClick();
				}
			}
			else
			{
				GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Settings, 0f);
			}
		}

		if (homePressedDown && !DialogsHelper.IsInGame && GuiMenuManager.Instance != null)
		{
			GuiMenuManager.Instance.Back();
		}
	}

	bool CheckPcKeyboard()
	{
		var wasEscape = false;
		if (Input.GetKeyUp(KeyCode.Escape) && !DialogsHelper.IsInGame)
		{
			wasEscape = true;
			if (!DialogsHelper.IsInGame)
				{
				if (DialogsHelper.CurrentDialog == GameDialog.MainMenu)
				{
					AlertHelper.AddAlert(
						LocalizationManager.ToLocalizedString(LocalizationKey.Confirmation), 
						LocalizationManager.ToLocalizedString(LocalizationKey.WantToExit),
						true, 
						o =>
						{
							Application.Quit();
						});
				}
				if (GuiMenuManager.Instance != null)
				{
					GuiMenuManager.Instance.Back();
				}
				}
		}

		return wasEscape;
	}

	void TapPointsReceived(int gold)
	{
		print("COMMON TapPointsReceived:" + gold);
		if (gold > 0)
		{
			Profile.Pilot.Gold += gold;
		}
	}

	void UnloadUnusedAssets()
	{
		if (this.unloadUnusedAssetsTimer.Tick(Time.deltaTime))
		{
			FreeMemory();
			this.unloadUnusedAssetsTimer.ResetTimer();
		}
	}
}
