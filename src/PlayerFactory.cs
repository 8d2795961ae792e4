/*
 * Keeps one persistent instance that tracks who the local player is (id, team, respawn point), the
 * server's list of connected players, and a cached list of live helicopters, and also drives scene
 * changes and the game's RPC handlers. A scene change runs in two stages: LoadLevel(string) first
 * loads the loading scene, then Update sees it finish and calls LoadLevel(), which starts the real
 * target level. Once that level is loaded, Update calls UpdateGame every frame, which starts the
 * game once through the isNeedToStartGame flags and afterwards refreshes enemy indicators and
 * checks whether the server is still active. Every access to ConnectedPlayers in this class
 * happens inside a lock on that list, and all helicopter queries share one snapshot that is
 * refreshed at most every 0.1 seconds unless a caller asks for a fresh scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;

using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.World.Players;

using UnityEngine;

public class PlayerFactory : UnityBehaviour
{
	#region Constants and Fields

	/// <summary>
	/// Server-side list of joined players. GetFreeUserId and GetTeamCount read it to hand out ids
	/// and balance teams.
	/// </summary>
	private static readonly List<ConnectedPlayer> ConnectedPlayers = new List<ConnectedPlayer>();

	/// <summary>
	/// Last known name for each user id. Unknown ids yield null from GetLastUserName.
	/// </summary>
	private static readonly Dictionary<int, string> UserNames = new Dictionary<int, string>();

	private const float UpdateActiveHelicoptersInterval = 0.1f;

	/// <summary>
	/// Time.time of the last scene scan. GetHelicoptersList compares against it to decide whether
	/// activeHelicopters is stale.
	/// </summary>
	private static float activeHelicoptersUpdateTimeStamp;

	/// <summary>
	/// Snapshot of helicopters that have a Model, shared by every caller of GetHelicoptersList
	/// until the next refresh.
	/// </summary>
	private static List<Helicopter> activeHelicopters = new List<Helicopter>();

	/// <summary>
	/// Paces the enemy indicator refresh at the same 0.1 s interval as the helicopter cache.
	/// </summary>
	private readonly ActionTimer timerEnemyIndicators = new ActionTimer(UpdateActiveHelicoptersInterval);

	/// <summary>
	/// Set by LoadTraining and consumed once by StartGame to choose between the training level and
	/// the network level.
	/// </summary>
	private bool isNeedToLoadTrainingMode;

	/// <summary>
	/// Raised by LoadTraining or RpcLoadLevel and cleared by StartGame, so the game starts only
	/// once per level load.
	/// </summary>
	private bool isNeedToStartGame;

	/// <summary>
	/// Target level waiting for the loading scene to finish. Null or empty means nothing is
	/// pending.
	/// </summary>
	private string levelToLoadAfrterLoadingScene;

	private AsyncOperation loadLoadingLevelAsync;

	/// <summary>
	/// Holds the local team, id and respawn point. They come from RpcSetGameInfo on a client, or
	/// are filled lazily by the properties below; ClearGameData replaces the whole object.
	/// </summary>
	private UserStartDetails userStartDetails = new UserStartDetails();

	private Helicopter updateWaitingForRoundSelectedHelicopter;

	#endregion

	#region Public Properties

	public static PlayerFactory Instance { get; private set; }

	public static bool IsConnected
	{
		// Training counts as not connected even while a client or server flag is still set.
		get { return (Network.isClient || NetworkManager.IsServerStarted) && !IsTrainingLoaded; }
	}

	public static bool IsSkipManageFuelLevelMission
	{
		get
		{
			// These training missions bypass the fuel check in LoadTraining. Instance must already
			// exist.
			return Instance.MissionDescription != null &&
			       (Instance.MissionDescription is MissionDescriptionTutorial ||
			        Instance.MissionDescription is MissionDescriptionTrainingTargets ||
			        Instance.MissionDescription is MissionDescriptionTrainingRings);
		}
	}

	public static bool IsTrainingFreeFlyMission
	{
		get
		{
			return Instance.MissionDescription != null && Instance.MissionDescription is MissionDescriptionTrainingFreeFly;
		}
	}

	public static bool IsTrainingLoaded { get; private set; }

	public AsyncOperation LoadLevelAsync { get; private set; }

	public MissionDescriptionBase MissionDescription { get; private set; }

	public Team PlayerTeam
	{
		get
		{
			// Team.Undefined marks "not computed". In non-team games CalculatePlayerTeam returns
			// Undefined again, so the calculation repeats on every access.
			if (userStartDetails.Team == Team.Undefined)
			{
				userStartDetails.Team = CalculatePlayerTeam();
			}

			return userStartDetails.Team;
		}
	}

	public Vector3 RespawnPoint
	{
		get
		{
			// Vector3.zero marks "unset". A real spawn point at the origin would therefore be
			// fetched again on each read.
			if (userStartDetails.RespawnPoint == Vector3.zero)
			{
				userStartDetails.RespawnPoint = RespawnManager.Instance.GetRespawnPoint(UserId);
			}

			return userStartDetails.RespawnPoint;
		}
	}

	public int UserId
	{
		get
		{
			// An id of 0 or less means unassigned. GetFreeUserId can return 0 when every slot is
			// taken, in which case the next read tries again.
			if (userStartDetails.UserId <= 0)
			{
				userStartDetails.UserId = GetFreeUserId();
			}

			return userStartDetails.UserId;
		}
	}

	private static bool CanContinueToLoadGame
	{
		get { return GameContent.Instance != null; }
	}

	#endregion

	#region Public Methods and Operators

	public static void AddPlayer(ConnectedPlayer connectedPlayer)
	{
		lock (ConnectedPlayers)
		{
			ConnectedPlayers.Add(connectedPlayer);
		}
	}

	public static void DeletePlayer(int userId)
	{
		lock (ConnectedPlayers)
		{
			ConnectedPlayers.RemoveAll(p => p.Id == userId);
		}
	}

	public static void DeletePlayer(string connectedPlayerGuid)
	{
		lock (ConnectedPlayers)
		{
			ConnectedPlayers.RemoveAll(p => p.Guid == connectedPlayerGuid);
		}
	}

	public static int GetFreeUserId()
	{
		lock (ConnectedPlayers)
		{
			// In game, the method returns the smallest id from 1 to RespawnPointsCount+1 that no
			// live helicopter (fresh scan) and no connected player holds. Example: with 4 spawn
			// points and ids 1 and 2 taken it returns 3; with all 5 taken it returns 0. Outside a
			// game it returns Count+1, which does not look for gaps left by removed players.
			if (DialogsHelper.IsInGame)
			{
				int userId = 0;
				var helicopters = GetHelicoptersDictionary(null, true);
				for (int i = 1; i <= RespawnManager.Instance.RespawnPointsCount + 1; i++)
				{
					int id = i;
					if (!helicopters.ContainsKey(id) && ConnectedPlayers.Find(p => p.Id == id) == null)
					{
						userId = i;
						break;
					}
				}

				return userId;
			}

			return ConnectedPlayers.Count + 1;
		}
	}

	public static Helicopter GetHelicopter(int playerId)
	{
		// Scans the scene directly, bypassing the cache. Helicopters without a Model are ignored,
		// and the first match or null is returned.
		var helicopters = (Helicopter[])FindObjectsOfType(typeof(Helicopter));
		var helicoptersList = helicopters.Where(helicopter => helicopter.UserId == playerId && helicopter.Model != null).ToList();
		return helicoptersList.Count > 0 ? helicoptersList.First() : null;
	}

	public static Dictionary<int, Helicopter> GetHelicoptersDictionary(Team? team = null, bool withoutCashing = false)
	{
		// User ids among live helicopters must be unique, because ToDictionary throws on a
		// duplicate key.
		return GetHelicoptersList(team, null, withoutCashing).ToDictionary(helicopter => helicopter.UserId);
	}

	public static List<Helicopter> GetHelicoptersList(Team? team = null, bool? visible = null, bool withoutCashing = false)
	{
		float curTime = Time.time;
		// A rescan happens when more than 0.1 s has passed or the caller forces it. Because
		// Time.time is fixed within a frame, repeated calls in the same frame reuse one scan.
		if (curTime > activeHelicoptersUpdateTimeStamp + UpdateActiveHelicoptersInterval || withoutCashing)
		{
			activeHelicoptersUpdateTimeStamp = curTime;
			var helicopters = (Helicopter[])FindObjectsOfType(typeof(Helicopter));
			activeHelicopters = helicopters.Where(helicopter => helicopter.Model != null).ToList();
		}

		// A null team or visible filter compares the helicopter against its own value, so it
		// matches everything. UserId > 0 drops helicopters that have no id yet.
		return activeHelicopters.Where(helicopter => (team ?? helicopter.PlayerTeam) == helicopter.PlayerTeam && (visible ?? helicopter.Model.Visible) == helicopter.Model.Visible && helicopter.UserId > 0).ToList();
	}

	public static string GetLastUserName(int userId)
	{
		string userName;
		// When the id is absent, TryGetValue leaves userName null, and that null is returned.
		UserNames.TryGetValue(userId, out userName);
		return userName;
	}

	public static Helicopter GetMineHelicopter()
	{
		// Reads the stored id rather than the UserId property, so no id is assigned here. The
		// result is null while the id is still 0.
		return GetHelicopter(Instance.userStartDetails.UserId);
	}

	public static List<Helicopter> GetOpponentHelicopters()
	{
		Team? opositeTeam = null;
		// With no known team (for example, outside team games), the filter stays null and all
		// visible helicopters are returned, including the player's own.
		if (Instance.userStartDetails.Team != Team.Undefined)
		{
			opositeTeam = Instance.userStartDetails.Team == Team.Team1 ? Team.Team2 : Team.Team1;
		}

		return GetHelicoptersList(opositeTeam, true);
	}

	public static bool IsHelicopterVisible(Vector3 ourPosition, Vector3 forward)
	{
		RaycastHit hit;
		// Casts a sphere of radius 5 from the position along the direction. Any hit on a layer
		// other than 4 counts as visible, and no hit returns false.
		if (Physics.SphereCast(ourPosition, 5f, forward, out hit))
		{
			if (hit.collider != null && hit.collider.gameObject.layer != 4)
			{
				return true;
			}
		}

		return false;
	}

	public static bool IsMineHelicopter(int helicopterId)
	{
		// Compares against the stored id without assigning one, so this returns false for every id
		// while the local id is unset.
		return helicopterId == Instance.userStartDetails.UserId;
	}

	public static void SendChatMessage(string message)
	{
		// Uses the UserId property, which can assign an id if none is set yet.
		Instance.RpcCall(RpcFunction.RpcAddChatMessage, Instance.UserId, message);
	}

	public static void SendMenuChatMessage(string message)
	{
		Instance.RpcCall(RpcFunction.RpcSendMenuChatMessage, Profile.Pilot.Name, message);
	}

	public static void SendPing(NetworkPlayer networkPlayer)
	{
		Instance.RpcCall(RpcFunction.RpcSendPing, new object[] { networkPlayer });
	}

	public static void UpdateUserName(int userId, string userName)
	{
		// Remove then Add acts as an upsert. Remove does nothing for a missing key.
		UserNames.Remove(userId);
		UserNames.Add(userId, userName);
	}

	public void AddScore(int playerId, int opponentUserId, int scoreToAdd)
	{
		// When RpcCall reports false, the handler runs locally so the score is still applied.
		if (!RpcCall(RpcFunction.RpcAddScore, playerId, opponentUserId, scoreToAdd))
		{
			RpcAddScore(playerId, opponentUserId, scoreToAdd);
		}
	}

	public void ClearGameData()
	{
		// MissionDescription is left untouched, so LoadTraining can set it first and then call
		// this.
		lock (ConnectedPlayers)
		{
			Options.GameType = GameType.DeathMatch;
			ConnectedPlayers.Clear();
			IsTrainingLoaded = false;
			userStartDetails = new UserStartDetails();
		}
	}

	public void GoToMenu()
	{
		GameContent.ClearGameData();
		GoToMenu(GameDialog.MainMenu);
	}

	public void GoToMenu(GameDialog menuToLoadOnAwake)
	{
		// The loading screen is pointed at the menu before the network is torn down.
		GuiMenuLoadingLevel.LevelToLoad = Level.Menu;
		GuiMenuLoadingLevel.Description = null;

		CommonGameObject.Instance.ActivateGui();

		CommonGameObject.Instance.MenuToLoadOnAwake = menuToLoadOnAwake;
		if (NetworkManager.IsServerStarted)
		{
			// The server broadcasts the menu load before it removes buffered RPCs and stops. A
			// client loads the menu locally and then disconnects. ClearGameData runs last in both
			// cases.
			RpcLoadMenu();
			Network.RemoveRPCsInGroup(NetworkView.group);
			NetworkManager.StopServer();
		}
		else
		{
			LoadMenuLevelForCurrentUser();
			NetworkManager.ClientDisconnect();
		}

		ClearGameData();
		DialogsHelper.CurrentDialog = menuToLoadOnAwake;
	}

	public void LoadGame()
	{
		// Old buffered calls are removed, then a buffered RpcLoadLevel is sent with the level
		// prefix raised by one. Clients that join later replay it, and messages tagged with the
		// previous prefix no longer apply.
		Network.RemoveRPCsInGroup(NetworkView.group);
		AutoLoadedServer.ChangeMap();
		RpcBufferedCall(RpcFunction.RpcLoadLevel, Options.SelectedLevel.ToString(), CommonGameObject.LastLevelPrefix + 1, (int)GameDialog.Game);
	}

	public void LoadTraining(MissionDescriptionBase missionDescription)
	{
		MissionDescription = missionDescription;
		// The fuel level must exceed 60, so exactly 60 is rejected unless the mission skips the
		// fuel check. On success the method disconnects, queues the level through the loading
		// scene and sets the flags StartGame consumes. On failure it clears the mission, shows a
		// notice, and returns to the menu unless already there.
		if (Profile.Pilot.FuelLevel > 60 || IsSkipManageFuelLevelMission)
		{
			ClearGameData();

			GuiMenuLoadingLevel.LevelToLoad = missionDescription.Level;
			GuiMenuLoadingLevel.Description = missionDescription.Description;

			GuiMenuLoadingLevel.DontShowCalibrateAnyway = true;
			CommonGameObject.Instance.IsCalibrated = false;

			NetworkManager.ClientDisconnect(false);
			LoadLevel(missionDescription.Level.ToString());

			DialogsHelper.CurrentDialog = GameDialog.Game;
			isNeedToLoadTrainingMode = true;
			isNeedToStartGame = true;
		}
		else
		{
			MissionDescription = null;
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.LowFuel), false, 0f, true);

			if (DialogsHelper.CurrentDialog != GameDialog.MainMenu)
			{
				GoToMenu();
			}
		}
	}

	#endregion

	#region Methods

	protected override void Awake()
	{
		// Instance is set first so the static helpers work. DontDestroyOnLoad keeps this object
		// alive through the scene changes it drives. When the loading op below completes, Update
		// calls LoadLevel(), which does nothing because no level is pending yet.
		Instance = this;

		DontDestroyOnLoad(this);

		if (!AutoLoadedServer.IsAutoLoadedServer)
		{
			DialogsHelper.CurrentDialog = GameDialog.MainMenu;
			loadLoadingLevelAsync = Application.LoadLevelAsync(Version.CanRunGame ? Level.Menu.ToString() : Level.NotSupportedDevice.ToString());
		}
	}

	protected override void OnApplicationQuit()
	{
		// Quitting still stops the server or disconnects the client through GoToMenu.
		GoToMenu();
	}

	protected override void OnConnectedToServer()
	{
		Chat.ClearMessages();
	}

	protected override void OnFailedToConnect(NetworkConnectionError error)
	{
		if (!IsTrainingLoaded && DialogsHelper.IsInGame && NetworkManager.IsServerStarted)
		{
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.ConnectionLost), true, 5f, true);
			GoToMenu();
		}
	}

	protected override void OnPlayerConnected(NetworkPlayer player)
	{
		// In chat mode nobody is registered. The id and team are computed before AddPlayer, so the
		// new player is not counted against themselves. The respawn point stays zero outside a
		// game, which the client's RespawnPoint property treats as unset. A gameLeftTime of -1
		// tells RpcSetGameInfo there is no running round.
		if (Options.GameType != GameType.Chat)
		{
			int userId = GetFreeUserId();
			var team = CalculatePlayerTeam();

			AddPlayer(new ConnectedPlayer { Id = userId, Team = team, Guid = player.guid });

			Vector3 respawnPoint = DialogsHelper.IsInGame ? RespawnManager.Instance.GetRespawnPoint(userId) : Vector3.zero;
			float gameLeftTime = -1.0f;
			string gameRating = string.Empty;
			if (GameContent.Instance != null && GameContent.Instance.PlayersRating != null)
			{
				// An auto-loaded server starts its round when the first client connects.
				if (AutoLoadedServer.IsAutoLoadedServer && Network.connections.Length == 1)
				{
					GameContent.Instance.StartAutoRound();
				}
				gameLeftTime = GameContent.Instance.PlayersRating.LeftGameTime;
				gameRating = GameContent.Instance.PlayersRating.GetRatingString();
			}

			RpcCall(RpcFunction.RpcSetGameInfo, player, userId, (int)team, gameLeftTime, gameRating, respawnPoint, Options.NewServerName, (int)Options.SelectedLevel, Options.MaxPlayersWithoutServer + 1, Options.RoundStake, (int)Options.GameType, Options.GameTime);
		}
	}
	
	protected override void OnPlayerDisconnected(NetworkPlayer player)
	{
		// Drops the roster entry, that player's buffered RPCs and their network objects.
		DeletePlayer(player.guid);
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);
	}
	
	[RPC]
	// ReSharper disable once InconsistentNaming
	protected void RpcAddChatMessage(int userId, string message)
	{
		// Messages that arrive while no game content exists are dropped.
		if (GameContent.Instance != null)
		{
			GameContent.Instance.AddChatMessage(userId, message);
		}
	}

	[RPC]
	// ReSharper disable once InconsistentNaming
	protected void RpcAddScore(int playerId, int opponentUserId, int scoreToAdd)
	{
		// A positive score counts as a hit on the opponent, and anything else counts as a
		// collision death of playerId. The local profile is then updated from whichever side the
		// local player was on. Example: playerId 3, opponentUserId 5, score 1, received by user 5:
		// the rating records the hit and Deaths goes up by one.
		if (GameContent.Instance != null)
		{
			var opponentHelicopter = GetHelicopter(opponentUserId);

			if (opponentHelicopter != null)
			{
				opponentHelicopter.ShowDeathEffect();
			}

			if (GameContent.Instance.PlayersRating != null)
			{
				if (scoreToAdd > 0)
				{
					GameContent.Instance.PlayersRating.HitOpponent(playerId, opponentUserId);
				}
				else
				{
					GameContent.Instance.PlayersRating.CollisionDeath(playerId);
				}
			}

			if (playerId == UserId)
			{
				if (scoreToAdd > 0)
				{
					if (IsTrainingLoaded)
					{
						Profile.Pilot.FragsOnBots++;
					}
					else
					{
						if (GameContent.Instance != null && GameContent.Instance.MineHelicopterRoundRewards != null)
						{
							GameContent.Instance.MineHelicopterRoundRewards.KillHelicopter(opponentHelicopter);
						}

						Profile.Pilot.FragsOnPlayers++;
					}
				}
				else
				{
					Profile.Pilot.Crashes++;
				}
			}
			else if (opponentUserId == UserId)
			{
				Profile.Pilot.Deaths++;
			}
		}
	}

	// ReSharper disable once InconsistentNaming
	[RPC]
	protected IEnumerator RpcLoadLevel(string level, int levelPrefix, int dlg)
	{
		// Sending and the message queue are paused while the level loads, so RPCs for the new
		// level are not handled before it exists.
		CommonGameObject.LastLevelPrefix = levelPrefix;
		Network.SetSendingEnabled(NetworkView.group, false);
		Network.isMessageQueueRunning = false;
		Network.SetLevelPrefix(levelPrefix);

		LoadLevel(level);
		// LoadLevelAsync stays null during the loading-scene stage, so this loop waits through
		// both stages.
		while (LoadLevelAsync == null || !LoadLevelAsync.isDone)
		{
			yield return 0;
		}

		Network.isMessageQueueRunning = true;
		Network.SetSendingEnabled(NetworkView.group, true);

		var dialog = (GameDialog)dlg;

		// If the game level did not produce GameContent, the player falls back to the main menu.
		if (dialog == GameDialog.Game && !CanContinueToLoadGame)
		{
			dialog = GameDialog.MainMenu;
		}

		DialogsHelper.CurrentDialog = dialog;
		// Tells UpdateGame to start the game only when the final dialog is an in-game one.
		isNeedToStartGame = DialogsHelper.IsInGame;
	}
	
	// ReSharper disable once InconsistentNaming
	[RPC]
	protected void RpcSendMenuChatMessage(string userName, string message)
	{
		NetworkManager.IncomingChatMessage(userName, message);
	}

	// ReSharper disable once InconsistentNaming
	[RPC]
	protected void RpcSendPing(NetworkPlayer networkPlayer)
	{
		if (NetworkManager.IsServerStarted)
		{
			// Only the server answers a ping, sending the pong back to the pinging player.
			RpcCall(RpcFunction.RpcSendPong, networkPlayer);
		}
	}

	// ReSharper disable once InconsistentNaming
	[RPC]
	protected void RpcSendPong()
	{
		// Records activity through NetworkRigidbody, whose IsInactive flag CheckServerAvailability
		// reads.
		NetworkRigidbody.SetNetworkActivity();
	}

	// ReSharper disable once InconsistentNaming
	[RPC]
	// ReSharper disable once TooManyArguments
	protected void RpcSetGameInfo(int id, int playerTeam, float leftGameTime, string startRating, Vector3 startPoint, string gameName, int map, int maxConnectedPlayers, int roundStake, int gameType, int gameTime)
	{
		Options.selectedLevel = (Level)map;
		Options.RoundStake = roundStake;
		Options.GameType = (GameType)gameType;
		Options.GameTime = gameTime;

		userStartDetails.Team = (Team)playerTeam;
		userStartDetails.UserId = id;
		userStartDetails.RespawnPoint = startPoint;

		// More than 30 s left joins the running round. Between 0 and 30 s shows the wait dialog,
		// for example 12.6 rounds to 13 s. A value of -1 does neither.
		if (leftGameTime > 30)
		{
			GameContent.Instance.InitializeRating(leftGameTime, startRating);
		}
		else if (leftGameTime >= 0)
		{
			DrawWaitForRoundMenu(Mathf.RoundToInt(leftGameTime));
		}
	}

	protected override void Update()
	{
		if (LoadLevelAsync != null && LoadLevelAsync.isDone)
		{
			UpdateGame();
		}

		// The op is nulled first, so the second stage starts only once per loading scene.
		if (loadLoadingLevelAsync != null && loadLoadingLevelAsync.isDone)
		{
			loadLoadingLevelAsync = null;
			LoadLevel();
		}
	}

	private static Team CalculatePlayerTeam()
	{
		if (Options.GameType == GameType.TeamGame)
		{
			int team1players = GetTeamCount(Team.Team1);
			int team2players = GetTeamCount(Team.Team2);
			// Team1 is chosen unless it has strictly more players. For example, 2 vs 2 goes to
			// Team1 and 3 vs 2 goes to Team2.
			return team1players > team2players ? Team.Team2 : Team.Team1;
		}

		return Team.Undefined;
	}

	private static void DrawWaitForRoundMenu(int leftGameTime)
	{
		GuiManager.Instance.HideGuiElements();

		// Draw Waiting for round and show time;
		GameContent.Instance.ShowWaitForRoundDialog(leftGameTime);
	}

	private static int GetTeamCount(Team team)
	{
		lock (ConnectedPlayers)
		{
			// A client in game counts live helicopters from a fresh scan. Otherwise the server
			// roster is counted.
			return DialogsHelper.IsInGame && Network.isClient ? GetHelicoptersList(team, null, true).Count : (ConnectedPlayers.Where(p => p.Team == team).ToList()).Count;
		}
	}

	private static List<Helicopter> GetVisibleHelicopters()
	{
		var visible = new List<Helicopter>();
		var helicopters = GetHelicoptersList(null, true);

		foreach (var targetInfo in helicopters)
		{
			if (targetInfo != null && targetInfo.UserId != Instance.UserId)
			{
				var camera = Camera.main.transform;
				var target = targetInfo.Model.Body.position;
				var v = target - camera.position;
				var toPos = camera.position;

				// A target counts only when it lies within 90 degrees of the camera's forward
				// direction and the sphere cast from the camera toward it hits something.
				if (Vector3.Angle(camera.forward, v) < 90 && IsHelicopterVisible(toPos, v))
				{
					visible.Add(targetInfo);
				}
			}
		}

		return visible;
	}

	private void CheckServerAvailability()
	{
		// The player leaves only during a running network round with time left, once
		// NetworkRigidbody reports no activity.
		if (!IsTrainingLoaded && NetworkRigidbody.IsInactive && GameContent.Instance != null && GameContent.Instance.PlayersRating != null && GameContent.Instance.PlayersRating.LeftGameTime > 0)
		{
			AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.ServerIsInactive), true, 5f, true);
			GoToMenu();
		}
	}

	private void HighlightVisibleHelicopters()
	{
		// The indicators refresh only when the timer reports that the interval has elapsed, and
		// the timer is then reset.
		if (timerEnemyIndicators.Tick(Time.deltaTime))
		{
			GuiManager.Instance.UpdateEnemyIndicators(GetVisibleHelicopters());
			timerEnemyIndicators.ResetTimer();
		}
	}

	private void LoadLevel()
	{
		if (!string.IsNullOrEmpty(levelToLoadAfrterLoadingScene))
		{
			CommonGameObject.FreeMemory();
			var freeMemory = StoreKitBinding.GetFreeMemory();
			// The menu bypasses the memory threshold, so the fallback path can always load it. On
			// failure, GoToMenu queues the menu, which then passes this check.
			if (freeMemory >= 15 || levelToLoadAfrterLoadingScene == Level.Menu.ToString())
			{
				LoadLevelAsync = Application.LoadLevelAsync(levelToLoadAfrterLoadingScene);
				levelToLoadAfrterLoadingScene = string.Empty;
			}
			else
			{
				StoreKitBinding.LogEvent("NotEnoughMemory");
				AlertHelper.AddAlertWindow(LocalizationManager.ToLocalizedString(LocalizationKey.Notification), string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.NotEnoughMemory), freeMemory, 15));
				levelToLoadAfrterLoadingScene = string.Empty;
				GoToMenu();
			}
		}
	}

	private void LoadLevel(string levelToLoad)
	{
		CommonGameObject.Instance.ActivateGui();

		// Clearing LoadLevelAsync stops UpdateGame and makes RpcLoadLevel wait until the real
		// level load begins.
		LoadLevelAsync = null;
		levelToLoadAfrterLoadingScene = levelToLoad;
		loadLoadingLevelAsync = Application.LoadLevelAsync(Level.Loading.ToString());
	}

	private void LoadMenuLevelForCurrentUser()
	{
		GuiMenuLoadingLevel.LevelToLoad = Level.Menu;
		GuiMenuLoadingLevel.Description = null;

		DialogsHelper.CurrentDialog = GameDialog.MainMenu;
		LoadLevel(Level.Menu.ToString());
	}

	private void RpcLoadMenu()
	{
		GuiMenuLoadingLevel.LevelToLoad = Level.Menu;
		GuiMenuLoadingLevel.Description = null;

		// If the broadcast reports false, the menu is loaded locally instead.
		if (!RpcCall(RpcFunction.RpcLoadLevel, Level.Menu.ToString(), CommonGameObject.LastLevelPrefix + 1, (int)GameDialog.MainMenu))
		{
			LoadMenuLevelForCurrentUser();
		}
	}

	private void StartGame()
	{
		if (isNeedToStartGame)
		{
			// The flags are cleared before loading, so StartGame acts once per level load.
			isNeedToStartGame = false;

			if (isNeedToLoadTrainingMode)
			{
				isNeedToLoadTrainingMode = false;
				IsTrainingLoaded = true;
				GameContent.Instance.LoadTrainingLevel();
			}
			else
			{
				IsTrainingLoaded = false;
				// MissionDescription is cleared only for network games. Training keeps it.
				Instance.MissionDescription = null;
				GameContent.Instance.LoadNetworkLevel();
			}

			DialogsHelper.CurrentDialog = GameDialog.Game;
		}
	}

	private void UpdateActiveGame()
	{
		// An auto-loaded server skips the indicators and the inactivity check.
		if (!AutoLoadedServer.IsAutoLoadedServer)
		{
			HighlightVisibleHelicopters();
			CheckServerAvailability();
		}
	}

	private void UpdateGame()
	{
		if (GameContent.Instance != null)
		{
			// A client starts only after RpcSetGameInfo has stored its id, which the code checks
			// through the field so that no id is assigned here. Servers and training start right
			// away.
			if (isNeedToStartGame && (NetworkManager.IsServerStarted || isNeedToLoadTrainingMode || userStartDetails.UserId > 0))
			{
				StartGame();
			}
			else if (GameContent.Instance.IsHelicopterInstantiated)
			{
				UpdateActiveGame();
			}
		}
	}
		
	#endregion
}
