/*
 * Runs a match scene as a singleton MonoBehaviour. Awake registers Instance, loads the map's water
 * and resets pause state. A round starts when StartRound broadcasts the network time through
 * RpcStartRound; LoadRound then respawns helicopters and calls InitializeRating, which creates
 * PlayersRating and subscribes OnRoundFinished, so the end of the round reaches RpcRoundFinished
 * on every peer. Update advances the rating clock, refreshes the player list every second and, on
 * the server, sends the rating every 15 seconds. Pause and resume switch the GUI, the helicopters
 * and, in training, missions and air-defence rockets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Utils;
using Assets.Scripts.World;
using Assets.Scripts.World.Players.Rewards;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.Menu;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.Utils.Network;
using Irrelevant.Assets.Scripts.World.Players;
using UnityEngine;

public class GameContent : UnityBehaviour
{
	/// <summary>
	/// Interval passed to the ActionTimer that UpdateRatingOnTimer ticks with Time.deltaTime.
	/// </summary>
	public const float UpdateRatingTimer = 1;

	public GameObject AutoAimingRocket;
	public GameObject AutoAimingRocketSimple;
	public GameObject BaseExplosion;
	public GameObject Bullet;
	public GameObject BulletExplosion;
	public GameObject Explosion;
	public GameObject ExplosionWater;
	public GameObject GuiObject;
	public GameObject HelicopterAiBasePrefab;
	public GameObject HelicopterBasePrefab;
	public GameObject HelicopterExplosion;
	public GameObject HelicopterExplosionWater;
	public Level Map;
	/// <summary>
	/// Inclusive bounds used by OutWorld and copied into each bot's position limits.
	/// </summary>
	public Vector3 MapLimitMax;
	public Vector3 MapLimitMin;
	public GameObject PvoExplosion;
	public Camera Render2TextureCamera;
	public GameObject Rocket;
	public GameObject RocketExplosion;

	[HideInInspector]
	public bool ShowSettingsMenu;

	public GameObject TutorialGuiObject;
	/// <summary>
	/// Ticked only while isNeedToResumeGame is set. It resumes through Instance, so it does nothing
	/// once ClearGameData has cleared Instance.
	/// </summary>
	private readonly ActionTimer<object> resumeRoundTimer = new ActionTimer<object>(o =>
	{
		if (Instance != null)
			Instance.ResumeGame();
	}, 0.5f, 0.5f);
	/// <summary>
	/// Ticked only on the server, by SynkRatingOnTimer.
	/// </summary>
	private readonly ActionTimer synkRatingTimer = new ActionTimer(15);
	private readonly ActionTimer updatePlayerRatingTimer = new ActionTimer(UpdateRatingTimer);

	/// <summary>
	/// Seeded from the clock ticks cast to int. It chooses bot names, ranks and model types.
	/// </summary>
	private static readonly System.Random Random = new System.Random((int)DateTime.Now.Ticks);

    private bool canLoadHelicopter;
    private bool isNeedToResumeGame;
    private bool paused;
    private bool showMissionCompleteDialog;
	/// <summary>
	/// Holds the absolute Profile.Pilot.Crashes value read in Awake, not a count of crashes in this
	/// round.
	/// </summary>
	private int myCrashesByThisRound;

	[HideInInspector]
	public static ServerInformation ActiveServer { get; set; }

	[HideInInspector]
	public static GameContent Instance { get; private set; }

	[HideInInspector]
	public bool CanLoadRound { get; private set; }
	[HideInInspector]
	public bool IsHelicopterInstantiated { get; private set; }
	public bool IsPaused
	{
		get { return paused; }
	}
	public int MyCrashesByThisRound
	{
		get { return myCrashesByThisRound; }
	}
	public bool IsWaitingForRound
	{
		// The waiting state is read from the pause menu's current dialog.
		get { return GuiMenuInGamePause.Dialog == GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound; }
	}
	public readonly List<ChatMessage> ChatMessages = new List<ChatMessage>();
    [HideInInspector]
    public MineHelicopterRoundRewards MineHelicopterRoundRewards { get; private set; }
	public PlayersRating PlayersRating { get; private set; }
	[HideInInspector]
	private float StartRoundNetworkTime { get; set; }

	/// <summary>
	/// Flushes the profile, then counts a left game for the current game type while a rating still
	/// exists. RpcRoundFinished clears PlayersRating, so a finished round is not counted as left.
	/// Instance is cleared afterwards.
	/// </summary>
	public static void ClearGameData()
	{
		Profile.SynchronizeWithPlayerPrefsImmediately();

		if (Instance != null)
		{
			Instance.IsHelicopterInstantiated = false;

			if (Instance.PlayersRating != null && !PlayerFactory.IsTrainingFreeFlyMission)
			{
				switch (Options.GameType)
				{
					case GameType.DeathMatch:
						Profile.Pilot.DeathMatchLeft++;
						break;
					case GameType.TeamGame:
						Profile.Pilot.TeamLeft++;
						break;
					case GameType.Victim:
						Profile.Pilot.VictimLeft++;
						break;
				}
			}
		}

		Instance = null;
	}

	public static Quaternion GetRandomRotation()
	{
        // Only the y component varies, so the rotation is about the vertical axis.
        return new Quaternion(0, UnityEngine.Random.Range(-Mathf.PI, Mathf.PI), 0, 1);
	}

    /// <summary>
    /// Inclusive box test on all three axes. It returns false when no Instance exists.
    /// </summary>
    public static bool OutWorld(Vector3 pos)
    {
        if (Instance != null)
        {
            if (pos.x < Instance.MapLimitMin.x || pos.x > Instance.MapLimitMax.x ||
                pos.y < Instance.MapLimitMin.y || pos.y > Instance.MapLimitMax.y ||
                pos.z < Instance.MapLimitMin.z || pos.z > Instance.MapLimitMax.z)
            {
                return true;
            }
        }

        return false;
    }

	public static void PauseAllHelicopters(bool hide = true)
	{
        var helicopters = FindObjectsOfType(typeof(Helicopter));
        foreach (Helicopter h in helicopters)
            h.Pause(h.IsLocal & hide);
	}

    public static void ResumeAllHelicopters()
    {
        var helicopters = FindObjectsOfType(typeof(Helicopter));
        foreach (Helicopter h in helicopters)
            h.Resume();
    }

	public static void SetCameraView(Helicopter helicopter)
	{
		var camera = Camera.main.GetComponent<CameraThirdPerson>();
		camera.Init(helicopter);
	}

	public void AddChatMessage(int userId, string message)
	{
		ChatMessages.Add(new ChatMessage
		{
			UserId = userId,
			Message = message
		});

		// Each user's messages show in a colour derived from their id.
		GuiManager.Instance.AddMessage(message, GuiColorManager.GetColorById(userId));
	}

	public HelicopterAI CreateBot(HelicopterModelType modelType, Vector3 position, Team botTeam, ComplexityDegree complexityDegree, Rank rank = Rank.SecondLieutenant)
	{
	    // Locking on Instance makes the free-id lookup and AddPlayer run as one step for each
	    // caller.
	    lock (Instance)
	    {
			// In performance testing the bot reuses the local player's id.
			var userId = Options.PerformanceTesting ? PlayerFactory.Instance.UserId : PlayerFactory.GetFreeUserId();

			// Vector3.zero means no position was given, so a respawn point is requested for the
			// bot's id.
			if (position == Vector3.zero)
				position = RespawnManager.Instance.GetRespawnPoint(userId);

	        PlayerFactory.AddPlayer(new ConnectedPlayer { Id = userId, Team = botTeam });

			var playerObject = InstantiateObject(HelicopterAiBasePrefab, position, GetRandomRotation());
	        var helicopterAI = playerObject.GetComponent<HelicopterAI>();

			// Next's upper bound is exclusive, so any entry of BotNames can be chosen.
			helicopterAI.Init(modelType, Skin.Default, userId, HelicopterAI.BotNames[Random.Next(0, HelicopterAI.BotNames.Count)], botTeam, rank, true);
	        helicopterAI.ComplexityDegree = complexityDegree;

	        return helicopterAI;
	    }
	}

	public void DeactivateGui()
	{
		GuiMenuCursor.ShowCursor = false;
		GuiObject.active = false;
	}

	public void DoGui()
	{
		// An auto-loaded server draws no GUI at all.
		if (!AutoLoadedServer.IsAutoLoadedServer)
		{
			if (GUI.skin != CommonGameObject.Instance.Skin)
			{
				GUI.skin = CommonGameObject.Instance.Skin;
			}

			// The calibration screen takes precedence over the pause menu, and neither is drawn
			// while a level is loading.
			if (GuiMenuLoadingLevel.NeedToCalibrate)
			{
				GuiMenuLoadingLevel.OnGui();
			}
			else if (!GuiMenuLoadingLevel.IsLoading)
			{
				GuiMenuInGamePause.OnGui();
			}

			AlertHelper.OnGui();
		}
	}

	public void HidePausedDialog()
	{
		OnResumeClick();
	}

	/// <summary>
	/// Counts a joined game for the game type, spawns the player's helicopter if none exists yet,
	/// and builds the rating from the remaining gameTime. The new rewards tracker snapshots the
	/// death counters at this moment.
	/// </summary>
	public void InitializeRating(float gameTime, string startRating = null)
	{
        if (!PlayerFactory.IsTrainingFreeFlyMission)
        {
            switch (Options.GameType)
            {
                case GameType.DeathMatch:
                    Profile.Pilot.DeathMatchJoined++;
                    break;
                case GameType.TeamGame:
                    Profile.Pilot.TeamJoined++;
                    break;
                case GameType.Victim:
                    Profile.Pilot.VictimJoined++;
                    break;
            }
        }

		// InstantiateHelicopter clears this flag again whenever it actually spawns.
		canLoadHelicopter = true;
        InstantiateHelicopter();

		GuiManager.Instance.SetShowTeamColors(Options.GameType == GameType.TeamGame);

		PlayersRating = new PlayersRating(PlayerFactory.GetHelicoptersList(), gameTime, startRating);
		PlayersRating.RoundFinished += OnRoundFinished;
        MineHelicopterRoundRewards = new MineHelicopterRoundRewards();
	}

    /// <summary>
    /// A normal client registers the local player, then spawns its helicopter in training or when a
    /// spawn is pending; otherwise a started server begins the round. An auto-loaded server always
    /// starts the round.
    /// </summary>
    public void LoadNetworkLevel()
	{
		MissionManager.Instance.Enabled = false;

        if (!AutoLoadedServer.IsAutoLoadedServer)
		{
			PlayerFactory.AddPlayer(new ConnectedPlayer { Id = PlayerFactory.Instance.UserId, Team = PlayerFactory.Instance.PlayerTeam });

			if (PlayerFactory.IsTrainingLoaded || canLoadHelicopter)
			{
                InstantiateHelicopter();
			}
			else if (NetworkManager.IsServerStarted)
			{
				StartRound();
			}
		}
		else
		{
			StartRound();
		}
	}

	public void LoadTrainingLevel()
	{
		LoadNetworkLevel();
	}

	public void OnPauseClick()
	{
		// Pausing is refused while the completion or round-result dialog is open; in that case the
		// paused flag is cleared.
		if (GuiMenuInGamePause.Dialog != GuiMenuInGamePauseDialog.SingleplayerComplete && GuiMenuInGamePause.Dialog != GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult)
		{
			ActivateGui();

			if (PlayerFactory.IsTrainingLoaded)
			{
				MissionManager.Instance.Enabled = false;
				PausePvoObjects();
			}

            var helicopters = FindObjectsOfType(typeof(Helicopter));
            foreach (Helicopter h in helicopters)
            {
                if (h.IsLocal)
                    h.Pause(false);
            }

			GuiManager.Instance.HideGuiElements();
			paused = true;
		}
		else
		{
			paused = false;
		}
	}

	public void ShowMissionCompleteDialog()
	{
		GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.SingleplayerComplete;
		ActivateGui();
		PauseAllHelicopters();
	}

	public void ShowWaitForRoundDialog(int leftGameTime)
	{
		GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound;
		GuiMenuInGameMultiplayerWaitForRound.Initialize(leftGameTime);
		ActivateGui();
	}

	/// <summary>
	/// Loads the round locally without broadcasting it.
	/// </summary>
	public void StartAutoRound()
	{
		StartRoundNetworkTime = (float)Network.time;
		LoadRound();
	}

	public void StartBot()
	{
		// Random.Next(0, 8) gives 0 to 7, which is cast to Rank.
		var bot = CreateBot(GetHelicopterModelType(), Vector3.zero, Team.Undefined, ComplexityDegree.Hard, (Rank) Random.Next(0, 8));
		bot.MinPositions = MapLimitMin;
		bot.MaxPositions = MapLimitMax;
	}

	// is executed on server
	public void StartRound()
	{
		// The server or a free-fly mission broadcasts the start time. When RpcCall returns false
		// the call runs locally, so the round still starts. A client that RpcStartRound has marked
		// with CanLoadRound loads the round itself.
		if (NetworkManager.IsServerStarted || PlayerFactory.IsTrainingFreeFlyMission)
		{
			var time = (float)Network.time;

			if (!RpcCall(RpcFunction.RpcStartRound, new object[] { time }))
				RpcStartRound(time);
		}
		else if (CanLoadRound)
		{
			LoadRound();
		}
	}

	protected override void Awake()
	{
		NetworkManager.LeaveChat();
		// Set first, because the calls below and other code reach this object through Instance.
		Instance = this;

		PlayerFactory.Instance.ClearGameData();

		LoadWater();

		paused = false;
		myCrashesByThisRound = Profile.Pilot.Crashes;

		CommonGameObject.Instance.MenuAndGameTextures.Clear();
		CommonGameObject.Instance.LoadingLevelTextures.Clear();

		if (GuiMenuManager.Instance != null)
		{
			GuiMenuManager.Instance.MainMenuTextures.Clear();
		}

		SetCameraDepth();

		// The component is added only if it is missing, so at most one is attached this way.
		if (gameObject.GetComponent<IRCMManager>() == null)
		{
			gameObject.AddComponent<IRCMManager>();
		}
	}

	protected override void OnApplicationPause()
	{
		OnPauseClick();
	}

	// is executed on all clients and servers
	[RPC]
	protected void RpcRoundFinished(string ratingString)
	{
		// With no rating there is no round to finish. A client still waiting for a round goes back
		// to the menu instead.
		if (PlayersRating != null)
		{
			paused = false;

			GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseRoundResult;
            if (MineHelicopterRoundRewards != null)
            {
                MineHelicopterRoundRewards.CheckRewards();
                // Checked once and dropped, so the next round builds a new tracker in
                // InitializeRating.
                MineHelicopterRoundRewards = null;
            }

	        Team team;
			GuiMenuInGameMultiplayerRoundResult.Initialize(PlayersRating.CalculateExperience(ratingString, out team));

			// Clearing the rating stops the clock in Update and keeps ClearGameData from counting
			// the game as left.
			PlayersRating = null;
			PauseAllHelicopters();
			ProjectileFactory.RemoveProjectiles();

			if (AutoLoadedServer.IsAutoLoadedServer)
			{
				// An auto-loaded server reloads after resumeRoundTimer elapses; clients disconnect
				// instead.
				isNeedToResumeGame = true;
			}
			else
			{
				NetworkManager.ClientDisconnect();
			}

			GuiManager.Instance.HideGuiElements();
			CommonGameObject.FreeMemory();
			ActivateGui();
		}
		else if (IsWaitingForRound)
		{
			PlayerFactory.Instance.GoToMenu();
		}
	}

	// is executed on all clients and servers
	[RPC]
	protected void RpcStartRound(float time)
	{
		StartRoundNetworkTime = time;

		// The server, clients without a helicopter yet, and free-fly missions load at once. A
		// client that already flies only sets CanLoadRound and loads when StartRound is next
		// called.
		if (NetworkManager.IsServerStarted || !IsHelicopterInstantiated || PlayerFactory.IsTrainingFreeFlyMission)
		{
			LoadRound();
		}
		else
		{
			CanLoadRound = true;
		}
	}

	// is executed on all clients
	[RPC]
	protected void RpcSynkRating(string ratingString, float leftTime)
	{
		NetworkRigidbody.SetNetworkActivity();

		if (PlayersRating != null)
		{
			PlayersRating.SynkRating(ratingString, leftTime);
		}
	}

	protected override void Start()
	{
		Profile.SynchronizeWithPlayerPrefsOnDemandOnly = true;

		// Multiplayer and free-fly missions open on the statistics dialog.
		if (!PlayerFactory.IsTrainingLoaded || PlayerFactory.IsTrainingFreeFlyMission)
		{
			GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;
		}

		CommonGameObject.Instance.DeactivateGui();

		// The GUI stays visible for calibration or for the wait-for-round dialog; otherwise it is
		// hidden.
		if (GuiMenuLoadingLevel.NeedToCalibrate)
		{
			ActivateGui();
		}
		else if (GuiMenuInGamePause.Dialog != GuiMenuInGamePauseDialog.MultiplayerPauseWaitForRound)
		{
			DeactivateGui();
		}
	}

    protected override void Update()
	{
		if (Instance != null)
		{
			if (GuiObject.active)
			{
				GuiMenuInGamePause.Update();
			}

			GuiMenuInGameMultiplayerChat.UpdateChatSendMessageTimer();

			if (GuiManager.Instance != null && GuiManager.Instance.IsPauseMenuPressed && !paused)
				OnPauseClick();

			// The clock only advances while time remains.
			if (PlayersRating != null && PlayersRating.LeftGameTime > 0)
			{
				UpdateRatingOnTimer();
				SynkRatingOnTimer();

				if (NetworkManager.IsServerStarted)
				{
					// Left time is taken from the network clock: with GameTime 600, a start at 100
					// and now at 250, it is 450.
					PlayersRating.SetLeftTime((float)(Options.GameTime - (Network.time - StartRoundNetworkTime)));
				}
				else if (!paused || !PlayerFactory.IsTrainingFreeFlyMission)
				{
					// Clients count down locally between syncs. This stops only when the game is
					// paused in a free-fly mission.
					PlayersRating.Tick(Time.deltaTime);
				}
			}

			if (isNeedToResumeGame)
			{
				resumeRoundTimer.Tick(null, Time.deltaTime);
			}

		    CheckEscapeKey();
		}
	}

	private static HelicopterModelType GetHelicopterModelType()
	{
		// Next(0, 8) gives 0 to 7, which is cast to a model type.
		return (HelicopterModelType)Random.Next(0, 8);
	}

	private static string GetWaterPrefab(Level map)
	{
		// Only these maps get visible water, with the pro variant on HD-capable devices; every
		// other map gets an invisible water prefab.
		if (map == Level.MexicanGulf || map == Level.HongKong)
		{
			var waterPrefab = "Prefabs/water simple";

			if (Version.IsHdCapable)
				waterPrefab = "Prefabs/water pro";

			return waterPrefab;
		}

        if (map == Level.GreatIndustry)
        {
            var waterPrefab = "Prefabs/water gi simple";

            if (Version.IsHdCapable)
                waterPrefab = "Prefabs/water pro";

            return waterPrefab;
        }

		return "Prefabs/water invisible";
	}

	// is executed on clients
	private static void PausePvoObjects()
	{
        var objects = FindObjectsOfType(typeof(PvoRocketObject));
        foreach (PvoRocketObject r in objects)
            r.Enabled = false;
	}

	/// <summary>
	/// Every helicopter is resumed, but only local ones are respawned.
	/// </summary>
	private static void RespawnAllHelicopters()
	{
        var helicopters = FindObjectsOfType(typeof(Helicopter));
        foreach (Helicopter h in helicopters)
		{
			h.Resume();
			
			if (h.IsLocal)
			{
				h.Respawn();
			}
		}
	}

	// is executed on clients
	private static void ResumePvoObjects()
	{
		var objects = FindObjectsOfType(typeof(PvoRocketObject));
		foreach (PvoRocketObject r in objects)
			r.Enabled = true;
	}

	private void ActivateGui()
	{
		GuiMenuCursor.ShowCursor = true;
		GuiObject.active = true;
		GuiMenuInGamePause.Initialize();
	}

    private void CheckEscapeKey()
	{
        // Escape is handled only on PC and not while the loading screen shows; it toggles between
        // pause and resume.
        if (Version.IsPc && !GuiMenuLoadingLevel.IsShowing && Input.GetKeyDown(KeyCode.Escape))
		{
			if (paused)
			{
				if (PlayerFactory.IsTrainingLoaded)
				{
					GuiMenuInGamePause.OnSingleplayerResumeClick();
				}
				else
				{
					GuiMenuInGamePause.OnMultiplayerResumeClick();
				}
			}
			else
			{
				OnPauseClick();
			}
		}
	}

    /// <summary>
    /// Spawns at most once until IsHelicopterInstantiated is reset. A normal client gets its
    /// pilot's helicopter. An auto-loaded server or a performance test gets a bot in the player's
    /// slot instead, with a rank from 0 up to and including the server rank.
    /// </summary>
    private void InstantiateHelicopter()
    {
        if (!IsHelicopterInstantiated)
        {
            canLoadHelicopter = false;
            IsHelicopterInstantiated = true;

            if (!AutoLoadedServer.IsAutoLoadedServer && !Options.PerformanceTesting)
            {
                var playerObject = InstantiateObject(HelicopterBasePrefab, PlayerFactory.Instance.RespawnPoint, GetRandomRotation());
                var helicopter = playerObject.GetComponent<Helicopter>();
                // Training always places the player on Team1.
                helicopter.Init(HelicopterInfoHelper.GetHelicopterModelForCurrentPilot(), Profile.Pilot.Helicopter.SelectedSkin, PlayerFactory.Instance.UserId, Profile.Pilot.Name, PlayerFactory.IsTrainingLoaded ? Team.Team1 : PlayerFactory.Instance.PlayerTeam, Profile.Pilot.Rank, true);
                helicopter.StoreHelicopterOptions();
                SetCameraView(helicopter);

                // The audio listener sits at the origin of the helicopter body's parent, so sound
                // is heard from the helicopter's position.
                CommonGameObject.Instance.AudioListenerObject = (GameObject)Instantiate(Resources.Load("Objects/AudioObjects/Prefabs/AudioListenerObject"));
                CommonGameObject.Instance.AudioListenerObject.transform.parent = helicopter.Model.Body.parent;
                CommonGameObject.Instance.AudioListenerObject.transform.localPosition = new Vector3(0, 0, 0);
            }
            else
            {
                var bot = CreateBot(GetHelicopterModelType(), PlayerFactory.Instance.RespawnPoint, PlayerFactory.Instance.PlayerTeam, AutoLoadedServer.BotComplexityDegree, (Rank)Random.Next(0, (int)AutoLoadedServer.ServerRank + 1));
                bot.MinPositions = MapLimitMin;
                bot.MaxPositions = MapLimitMax;
                bot.StoreHelicopterOptions();
                SetCameraView(bot);
            }
        }
    }
    
	private void LoadRound()
	{
		ChatMessages.Clear();
		CanLoadRound = false;

		GuiMenuInGamePause.Dialog = GuiMenuInGamePauseDialog.MultiplayerPauseStatistics;

		RespawnAllHelicopters();

		float gameTime = Options.GameTime;

		if (StartRoundNetworkTime <= 0)
			StartRoundNetworkTime = (float)Network.time;
		// For example, GameTime 600, a start at 100 and now at 130 leave 570. An unset start is
		// replaced by the current time, which gives the full GameTime.
		gameTime -= (float)(Network.time - StartRoundNetworkTime);

		InitializeRating(gameTime);
		GuiManager.Instance.ShowGuiElements();
	}

	private void LoadWater()
	{
		var waterPrefab = GetWaterPrefab(Map);
		Instantiate(Resources.Load(waterPrefab));
	}

	private void OnResumeClick()
	{
		DeactivateGui();

		CommonGameObject.Instance.MenuAndGameTextures.Clear();
		
		if (PlayerFactory.IsTrainingLoaded)
		{
			MissionManager.Instance.Enabled = true;
			ResumePvoObjects();
		}

        var helicopters = FindObjectsOfType(typeof(Helicopter));
        foreach (Helicopter h in helicopters)
            h.Resume();

		GuiManager.Instance.ShowGuiElements();

		paused = false;
	}

	// is executed on all clients and servers
	private void OnRoundFinished(object sender, EventArgs e)
	{
		// Only the server or a free-fly mission broadcasts the result. When RpcCall returns false
		// it runs locally.
		if (NetworkManager.IsServerStarted || PlayerFactory.IsTrainingFreeFlyMission)
		{
			var ratingString = PlayersRating.GetRatingString();

			if (!RpcCall(RpcFunction.RpcRoundFinished, new object[] { ratingString }))
				RpcRoundFinished(ratingString);
		}
	}

	private void ResumeGame()
	{
		// The timer is reset before reloading so the next round-end wait starts from zero.
		resumeRoundTimer.ResetTimer();
		isNeedToResumeGame = false;
        
		PlayerFactory.Instance.LoadGame();
	}

	private void SetCameraDepth()
	{
		Camera.main.nearClipPlane = 10;
		Camera.main.farClipPlane = 4000;
	}

	// is executed on all servers
	private void SynkRating()
	{
		if (PlayersRating != null && NetworkManager.IsServerStarted)
		{
			var ratingString = PlayersRating.GetRatingString();
			var leftTime = PlayersRating.LeftGameTime;

			if (!RpcCall(RpcFunction.RpcSynkRating, new object[] { ratingString, leftTime }))
				RpcSynkRating(ratingString, leftTime);
		}
	}

	private void SynkRatingOnTimer()
	{
		// Runs on the server only; the timer is reset after each send.
		if (NetworkManager.IsServerStarted && synkRatingTimer.Tick(Time.deltaTime))
		{
			SynkRating();
			synkRatingTimer.ResetTimer();
		}
	}

	private void UpdateRatingOnTimer()
	{
		// Refreshes the rating's player list each interval, so helicopters that joined or left are
		// picked up.
		if (updatePlayerRatingTimer.Tick(Time.deltaTime))
		{
			PlayersRating.UpdatePlayers(PlayerFactory.GetHelicoptersList());
			updatePlayerRatingTimer.ResetTimer();
		}
	}
}
