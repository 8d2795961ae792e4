/*
 * Runs one networked helicopter: it stores the pilot's identity, team, rank and model type, flies
 * the local copy from player input, and applies hits, collisions, deaths and respawns. Model is
 * built lazily the first time it is read, either from Init or from options that arrived through
 * RpcSetHelicopterOptions, so Update does nothing until a model exists. Each frame, Update reads
 * input into ControlAxis, adds PhysicsControlAxis (collision bounce, death spin) and turns the sum
 * into movement in CalculateForce before clamping to the map. Speed, audio pitch, health
 * regeneration and flight time are sampled on a 0.1 s timer. Damage goes from Hit to the RpcHit
 * RPC, and explosions come from collisions once hit points reach zero.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Utils;
using Irrelevant.Assets.Resources.Objects.Helicopters.Scripts;
using Irrelevant.Assets.Scripts;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.Utils.CollisionUtils;
using Irrelevant.Assets.Scripts.World.Projectile;
using UnityEngine;

public class Helicopter : UnityBehaviour
{
    #region PublicMembers

    /// <summary>
    /// Raised only from ExplodeHelicopter, and only when the model goes from visible to hidden, so
    /// each death raises it once.
    /// </summary>
    public event EventHandler HelicopterDied;
    /// <summary>
    /// Raised by FireIrcm before IRCMManager.LaunchIRCM runs.
    /// </summary>
    public event EventHandler HelicopterFireIrcm;
    /// <summary>
    /// Raised from Hit after the damage has been sent or applied, on the machine that called Hit.
    /// </summary>
    public event EventHandler<HitEventArgs> HelicopterHit;

    public float ExtrapolationVelocity;
    /// <summary>
    /// Created with a 0.1 s interval in InitializeTimers. UpdateSpeed uses its Interval for the
    /// speed average, health regeneration and flight time.
    /// </summary>
    public ActionTimer UpdateSpeedTimer;

    [HideInInspector]
    public HelicopterControlAxis ControlAxis { get; private set; }

    [HideInInspector]
    public HelicopterInfo HelicopterInfo { get; private set; }

    public Skin? HelicopterModelSkin { get; private set; }

    public HelicopterModelType? HelicopterModelType { get; private set; }

    [HideInInspector]
    public HelicopterModelTypeDataBase HelicopterModelTypeData { get; private set; }

    [HideInInspector]
    public bool IsActive
    {
        // Reading Model here can trigger lazy model creation.
        get { return Model != null && Model.Visible && HelicopterInfo.HitPoints > 0; }
    }

    [HideInInspector]
    public virtual bool IsAi { get { return false; } }

    public bool IsDrivingBack
    {
        // bodyRotationCurrent.z eases toward ForwardAngle * force.z / MaxSpeed, so it goes
        // negative only under backward thrust. Example: MaxSpeed 100 and force.z -1 give a target
        // of -0.7, which passes -0.2 once the smoothing catches up.
        get { return bodyRotationCurrent.z < -0.2; }
    }

    [HideInInspector]
    public bool IsFireBullet
    {
        // Reports true only while the model is visible, so a hidden helicopter never counts as
        // firing. The setter stores the raw request.
        get { return isFireBullet && Model != null && Model.Visible; }
        set { isFireBullet = value; }
    }

    [HideInInspector]
    public bool IsFireIrcm
    {
        get { return isFireIrcm && Model != null && Model.Visible; }
        set { isFireIrcm = value; }
    }

    [HideInInspector]
    public bool IsFireRocket
    {
        get { return isFireRocket && Model != null && Model.Visible; }
        set { isFireRocket = value; }
    }

    public bool IsGod { get; set; }

    [HideInInspector]
    public bool IsLocal { get; private set; }

    [HideInInspector]
    public bool IsMine
    {
        get { return PlayerFactory.IsMineHelicopter(UserId); }
    }

    public bool IsRemoteHelicopterInactive
    {
        // LastActivityTime is set when the model is built and by SetHelicopterActivity. A remote
        // copy that is not refreshed within 20 s is destroyed by Update.
        get { return !IsLocal && (DateTime.Now - LastActivityTime).TotalSeconds > 20; }
    }

    [HideInInspector]
    public HelicopterModel Model
    {
        get
        {
            // Returns null until the model type is known from Init or from options buffered for
            // this UserId, so callers must check for null.
            if (model == null)
            {
                if (HelicopterModelType.HasValue || usersToInitialize.ContainsKey(UserId))
                {
                    if (model == null)
                    {
                        // No local Init has run, so the parameters from the RPC supply the
                        // identity, and this copy is set up as non-local.
                        if (!HelicopterModelType.HasValue)
                        {
                            Init(usersToInitialize[UserId]);
                        }

                        InitHelicopter();
                    }
                }
            }

            return model;
        }
    }

    [HideInInspector]
    public HelicopterControlAxis PhysicsControlAxis { get; private set; }

    [HideInInspector]
    public Team PlayerTeam { get; private set; }

    [HideInInspector]
    public Rank Rank { get; private set; }

    [HideInInspector]
    public float Speed { get; private set; }

    [HideInInspector]
    public int UserId { get; set; }

    [HideInInspector]
    public string UserName { get; private set; }

    /// <summary>
    /// Vector3.zero means no sample yet; UpdateSpeed seeds it from the current position.
    /// </summary>
    public Vector3 PreviousPosition = Vector3.zero;

    #endregion

    #region Fields

    /// <summary>
    /// Set by Pause and cleared by Resume. While set, UpdateAxises zeroes input and Update skips
    /// auto-aiming and parking.
    /// </summary>
    protected bool IsPaused;

    /// <summary>
    /// Seconds between QueueRespawn and Respawn. ExplodeHelicopter shortens the remaining wait to 1
    /// s.
    /// </summary>
    private const float RespawnInterval = 15f;

    /// <summary>
    /// Scale factors for body and camera tilt in UpdateArcadeControl; each is multiplied by a ratio
    /// or an axis value.
    /// </summary>
    private const int ForwardAngle = 70;

    private const int ForwardCameraAngle = 60;

    private const int StrafeAngle = 30;

    /// <summary>
    /// Limits the checks in OnCollisionStay to one every 0.5 s.
    /// </summary>
    private readonly ActionTimer collisionStayTimer = new ActionTimer(0.5f);

    /// <summary>
    /// Filled by RpcSetHelicopterOptions with one entry per user id. The Model getter reads only
    /// the entry for this UserId and removes it after use.
    /// </summary>
    private readonly Dictionary<int, HelicopterInitialParameters> usersToInitialize =
        new Dictionary<int, HelicopterInitialParameters>();

    private ActionTimer autoAimingRocketTimer;

    /// <summary>
    /// Smoothed body tilt: x from strafing, y from yaw input, z from forward force.
    /// </summary>
    private Vector3 bodyRotationCurrent = Vector3.zero;

    private Vector3 cameraRotationCurrent = Vector3.zero;

    /// <summary>
    /// Position at the last collision entry. OnCollisionStay moves the local player's helicopter
    /// back here, and zero means no entry has been recorded.
    /// </summary>
    private Vector3 collisionEnterPoint = Vector3.zero;

    /// <summary>
    /// Persistent movement state. x is recomputed every frame, while y and z build up from input
    /// and decay.
    /// </summary>
    private Vector3 force = Vector3.zero;

    /// <summary>
    /// Collects flight time until it reaches 10 s, when it is added to the profile.
    /// </summary>
    private float flightSeconds;

    private bool isFireBullet;

    private bool isFireIrcm;

    private bool isFireRocket;

    /// <summary>
    /// Passed by ref to the model so that it can pick the left or right muzzle for each shot.
    /// </summary>
    private bool isLeftBullet = true;

    private bool isLeftRocket = true;

    private AudioSource machineGunAudioSource;

    private ActionTimer machineGunTimer;

    private Vector3 mapLimitMax;

    private Vector3 mapLimitMin;

    private HelicopterModel model;

    private ActionTimer<Helicopter> parkingTimer;

    /// <summary>
    /// Counts down in ProcessRespawn while IsNeedToRespawn is set.
    /// </summary>
    private float respawnTimer;

    private AudioSource rocketGunAudioSource;

    private ActionTimer rocketTimer;

    /// <summary>
    /// Yaw angle for this frame, set by CalculateForce and applied by Transform.Rotate in
    /// UpdateArcadeControl.
    /// </summary>
    private float rotation;

    private float trainingLevelChangeTimer;

    #endregion

    #region Properties

    /// <summary>
    /// True from QueueRespawn until Respawn. While set, UpdateAxises forces a falling spin, and
    /// CalculateForce drops the vertical speed limit.
    /// </summary>
    private bool IsNeedToRespawn { get; set; }

    private System.DateTime LastActivityTime { get; set; }

    #endregion

    #region PublicMethods

    /// <summary>
    /// Written every frame by the local player's helicopter in UpdateArcadeControl.
    /// </summary>
    public static Vector3 MinePosition = Vector3.zero;

    /// <summary>
    /// Sends this player's options through RpcCall. Receivers store them in usersToInitialize and
    /// build the model from them.
    /// </summary>
    public static void SendMineOptions()
    {
        Helicopter mineHelicopter = PlayerFactory.GetMineHelicopter();
        
        if (mineHelicopter != null)
        {
            mineHelicopter.RpcCall(RpcFunction.RpcSetHelicopterOptions, 
                mineHelicopter.UserId,
                mineHelicopter.UserName,
                (int)mineHelicopter.Model.Type,
                (int)mineHelicopter.Model.Skin,
                (int)mineHelicopter.PlayerTeam,
                (int)mineHelicopter.Rank);
        }
    }

    public void FireAutoAimingRocket(Helicopter target)
    {
        // Only the local copy fires these rockets, and only while any remain. A null target is
        // sent as user id 0.
        if (IsLocal && HelicopterInfo.AutoAimingRockets > 0)
        {
            HelicopterInfo.AutoAimingRockets--;
            Vector3 startRocketPosition;
            Vector3 startRocketForward;
            Model.CalculateStartAndForwardForRocket(ref isLeftRocket, out startRocketPosition, out startRocketForward);
            ProjectileFactory.FireRocketWithAutoAiming(ProjectileType.RocketWithAutoAiming, startRocketPosition, startRocketForward, UserId, HelicopterInfo.AutoAimingRocketDamage, HelicopterInfo.AutoAimingRocketSpeed, target != null ? target.UserId : 0);
        }
    }

    public void FireBullet()
    {
        // A non-local copy fires whenever this is called, without checking ammunition. The local
        // copy needs at least one bullet.
        if (HelicopterInfo.Bullets > 0 || !IsLocal)
        {
            HelicopterInfo.Bullets--;
            Vector3 startShotPosition;
            Vector3 startShotForward;
            Model.CalculateStartAndForwardForBullet(ref isLeftBullet, out startShotPosition, out startShotForward);
            ProjectileFactory.FireBullet(startShotPosition, startShotForward, UserId, HelicopterInfo.BulletDamage, HelicopterInfo.BulletSpeed);
        }
    }

    public void FireIrcm()
    {
        if (HelicopterFireIrcm != null)
        {
            HelicopterFireIrcm(this, new EventArgs());
        }

        IRCMManager.LaunchIRCM(this);
    }

    public void FireRocket()
    {
        if (HelicopterInfo.Rockets > 0 || !IsLocal)
        {
            HelicopterInfo.Rockets--;
            Vector3 startRocketPosition;
            Vector3 startRocketForward;
            Model.CalculateStartAndForwardForRocket(ref isLeftRocket, out startRocketPosition, out startRocketForward);
            ProjectileFactory.FireRocket(startRocketPosition, startRocketForward, UserId, HelicopterInfo.RocketDamage, HelicopterInfo.RocketSpeed);
        }
    }

    public void HideDeathEffect()
    {
        Model.EffectDeathSmoke.emit = false;
    }

    /// <summary>
    /// When RpcCall returns false, RpcHit runs directly so the damage still lands. The hit event
    /// fires here either way.
    /// </summary>
    public virtual void Hit(int playerId, int damage, ProjectileType projectileType)
    {
        if (!RpcCall(RpcFunction.RpcHit, playerId, damage, (int)projectileType))
        {
            RpcHit(playerId, damage, (int)projectileType);
        }

        this.InvokeHelicopterHit(new HitEventArgs(projectileType));
    }

    /// <summary>
    /// Must run before Model can be built, because the Model getter needs HelicopterModelType.
    /// </summary>
    public void Init(HelicopterModelType helicopterModelType, Skin skin, int userId, string userName, Team team,
        Rank rank, bool isLocal)
    {
        IsLocal = isLocal;

        UserId = userId;
        UserName = userName;
        Rank = rank;
        PlayerTeam = team;

        HelicopterModelType = helicopterModelType;
        HelicopterModelSkin = skin;
        HelicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);

        // Must come before InitializeTimers, which reads the fire rates from HelicopterInfo.
        // GetHelicopterInfo is virtual, so subclasses can supply their own stats.
        this.HelicopterInfo = this.GetHelicopterInfo();

        this.mapLimitMin = GameContent.Instance.MapLimitMin;
        this.mapLimitMax = GameContent.Instance.MapLimitMax;

        this.InitializeTimers();
    }

    public void InvokeHelicopterHit(HitEventArgs e)
    {
        var handler = HelicopterHit;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    /// <summary>
    /// Clears the fire requests and stops every sound, and hides the model only when asked. Enabled
    /// is not changed here.
    /// </summary>
    public void Pause(bool hide = false)
    {
        IsPaused = true;
        IsFireBullet = IsFireRocket = false;
        if (hide && Model != null)
        {
            Model.Pause();
        }

        this.StopAllSounds();
    }

    /// <summary>
    /// Only starts the countdown. ProcessRespawn calls Respawn once respawnTimer drops below zero.
    /// </summary>
    public void QueueRespawn()
    {
        IsNeedToRespawn = true;
        respawnTimer = RespawnInterval;
    }

    /// <summary>
    /// Resets stats, position, speed, tilt and force. New control axes drop any leftover bounce or
    /// death spin.
    /// </summary>
    public virtual void Respawn()
    {
        IsNeedToRespawn = false;
        HelicopterInfo.ResetHelicopterInfo();
        Transform.position = RespawnManager.Instance.GetRespawnPoint(UserId);
        Transform.rotation = GameContent.GetRandomRotation();
        Speed = 0;
        PreviousPosition = Transform.position;

        if (IsMine)
        {
            cameraRotationCurrent = Vector3.zero;
            GuiManager.Instance.ClearAllHoles();
        }

        force = Vector3.zero;
        rotation = 0f;
        bodyRotationCurrent = Vector3.zero;

        ControlAxis = new HelicopterControlAxis();
        PhysicsControlAxis = new HelicopterControlAxis();

        Model.Respawn();
    }

    public void Resume()
    {
        // Plays the engine sound again. The gun loops restart through UpdateGunAudioSources when
        // firing resumes.
        IsPaused = false;
        Enabled = true;
        Audio.Play();
    }

    public void SetHelicopterActivity()
    {
        LastActivityTime = System.DateTime.Now;
    }

    public void ShowDeathEffect()
    {
        Model.EffectDeathSmoke.emit = true;
    }

    /// <summary>
    /// Sent only by the local copy. It uses RpcBufferedCall, whereas SendMineOptions uses RpcCall.
    /// </summary>
    public void StoreHelicopterOptions()
    {
        if (this.IsLocal)
        {
            this.RpcBufferedCall(
                RpcFunction.RpcSetHelicopterOptions,
                this.UserId,
                this.UserName,
                (int)this.Model.Type,
                (int)this.Model.Skin,
                (int)this.PlayerTeam,
                (int)this.Rank);
        }
    }

    #endregion

    #region ProtectedMethods

    protected virtual HelicopterInfo GetHelicopterInfo()
    {
        return HelicopterInfoHelper.GetHelicopterInfoForCurrentPilot(this);
    }

    /// <summary>
    /// Only the local copy reacts. A live helicopter takes collision damage, shakes, bounces and
    /// records where contact began. A dying helicopter that is still visible explodes on impact.
    /// </summary>
    protected override void OnCollisionEnter(Collision collision)
    {
        if (IsLocal)
        {
            if (IsActive)
            {
                CollisionManager.CheckCollisions(this, collision);

                Model.ShakeCamera();
                CheckHitPointsLevelToDestroy(collision.collider);
                BounceHelicopter();

                collisionEnterPoint = Transform.position;
            }
            else if (IsNeedToRespawn && Model.Visible)
            {
                ExplodeHelicopter(collision.collider);
            }
        }
    }

    protected override void OnCollisionStay(Collision collision)
    {
        if (IsLocal)
        {
            // A dying helicopter explodes on any contact. A live one is checked at most every 0.5
            // s, as set by collisionStayTimer.
            if (HelicopterInfo.HitPoints <= 0 && IsNeedToRespawn)
            {
                ExplodeHelicopter(collision.collider);
            }
            else if (HelicopterInfo.HitPoints > 0 && collisionStayTimer.Tick(Time.deltaTime))
            {
                CollisionManager.CheckCollisions(this, collision);
                CheckHitPointsLevelToDestroy(collision.collider);

                if (IsMine && collisionEnterPoint != Vector3.zero)
                {
                    // Adding the difference places the helicopter exactly at collisionEnterPoint,
                    // which stops it sinking into the obstacle.
                    Transform.position += (collisionEnterPoint - Transform.position);
                }

                collisionStayTimer.ResetTimer();
            }
        }
    }

    /// <summary>
    /// On the server or in the free-flight training mission, the attacker's rating is credited
    /// unless the attacker hit itself.
    /// </summary>
    [RPC]
    protected void RpcHit(int playerId, int damage, int projectileType)
    {
        if (NetworkManager.IsServerStarted || PlayerFactory.IsTrainingFreeFlyMission)
        {
            if (GameContent.Instance != null && GameContent.Instance.PlayersRating != null && playerId != UserId)
            {
                GameContent.Instance.PlayersRating.Hit(playerId, damage);
            }
        }

        if (IsActive && playerId != this.UserId)
        {
            var attackHelicopter = PlayerFactory.GetHelicopter(playerId);
            // Damage counts in DeathMatch and Victim modes, or when the attacker is a known
            // helicopter on another team.
            if (Options.GameType == GameType.DeathMatch || Options.GameType == GameType.Victim
                || (attackHelicopter != null && attackHelicopter.PlayerTeam != this.PlayerTeam))
            {
                // Hit statistics go to the local profile only when the local player fired the
                // shot.
                if (PlayerFactory.IsMineHelicopter(playerId))
                {
                    switch ((ProjectileType)projectileType)
                    {
                        case ProjectileType.Bullet:
                            Profile.Pilot.BulletHitCount++;
                            break;
                        case ProjectileType.Rocket:
                            Profile.Pilot.RocketHitCount++;
                            break;
                        case ProjectileType.RocketWithAutoAiming:
                            Profile.Pilot.AutoRocketHitCount++;
                            break;
                    }
                }

                AudioManager.Play(projectileType == (int)ProjectileType.Bullet ? AudioEvent.HitVehicleWithBullet : AudioEvent.HitVehicleWithRocket, Transform.position);
                Model.ShakeCamera();
                if (IsMine)
                {
                    GuiManager.Instance.AddBulletHole((ProjectileType)projectileType);
                }

                // A god-mode helicopter still plays hit effects but takes no damage from players.
                if (!this.IsGod)
                {
                    HelicopterInfo.SetDamage(damage);
                }

                // The owning side re-enables the component and gives the attacker one point when
                // hit points reach zero.
                if (this.HelicopterInfo.HitPoints <= 0 && IsLocal)
                {
                    Enabled = true;
                    PlayerFactory.Instance.AddScore(playerId, UserId, 1);
                }
            }

            // Negative ids belong to mission objects. Their damage is applied without the IsGod
            // check, and only when the object is on another team.
            if (playerId < 0 && MissionManager.Instance != null)
            {
                MissionObject missionObject = MissionManager.Instance.GetMissionObjectById(playerId);
                if (missionObject != null && missionObject.PlayerTeam != this.PlayerTeam)
                {
                    AudioManager.Play(projectileType == (int)ProjectileType.Bullet ? AudioEvent.HitVehicleWithBullet : AudioEvent.HitVehicleWithRocket, Transform.position);
                    Model.ShakeCamera();
                    if (IsMine)
                    {
                        GuiManager.Instance.AddBulletHole((ProjectileType)projectileType);
                    }

                    HelicopterInfo.SetDamage(damage);
                }
            }
        }
    }

    [RPC]
    protected void RpcSetHelicopterOptions(int userId, string userName, int helicopterModel,
        int helicopterSkin, int playerTeam, int rank)
    {
        // The Remove before Add replaces an earlier entry for the same user. Dictionary.Add alone
        // would throw on a duplicate key.
        usersToInitialize.Remove(userId);
        usersToInitialize.Add(userId, new HelicopterInitialParameters
        {
            ModelType = (HelicopterModelType)helicopterModel,
            ModelSkin = (Skin)helicopterSkin,
            Team = (Team)playerTeam,
            UserId = userId,
            UserName = userName,
            Rank = (Rank)rank,
        });
    }

    protected override void Update()
    {
        // Nothing runs until the model exists and a round, training or rating context is loaded.
        if (Model != null && GameContent.Instance != null)
        {
            if (GameContent.Instance.PlayersRating != null || PlayerFactory.IsTrainingLoaded
                || GameContent.Instance.IsWaitingForRound)
            {
                if (IsRemoteHelicopterInactive)
                {
                    // The return stops the rest of the frame from touching a helicopter that is
                    // being destroyed.
                    UnityEngine.Object.Destroy(gameObject);
                    return;
                }

                // Order matters: input must reach ControlAxis before UpdateArcadeControl reads it,
                // and movement runs before the speed sample.
                UpdateAxises();
                UpdateArcadeControl();
                ProcessRespawn();
                UpdateSpeed();

                UpdateGunAudioSources();
                UpdateEnergy();

                Model.Update();
                GunUtils.UpdateGuns(this, machineGunTimer, rocketTimer, autoAimingRocketTimer);

                if (IsMine && !IsPaused)
                {
                    AutoAimingManager.Update(this, Time.deltaTime);
                    parkingTimer.Tick(this, Time.deltaTime);
                }

                StoreLastPosition();
            }
        }
    }

    #endregion

    #region PrivateMethods

    /// <summary>
    /// Adds two looping sources that stay silent until UpdateGunAudioSources starts them.
    /// </summary>
    private void AddGunAudioSources()
    {
        machineGunAudioSource = gameObject.AddComponent<AudioSource>();
        machineGunAudioSource.playOnAwake = false;
        machineGunAudioSource.clip = AudioManager.GetAudioClipForFireMachineGun();
        machineGunAudioSource.volume = 1;
        machineGunAudioSource.loop = true;

        rocketGunAudioSource = gameObject.AddComponent<AudioSource>();
        rocketGunAudioSource.playOnAwake = false;
        rocketGunAudioSource.clip = AudioManager.GetAudioClipForFireRocketGun();
        rocketGunAudioSource.volume = 1;
        rocketGunAudioSource.loop = true;
    }

    private void BounceHelicopter()
    {
        // Pushes the local player's helicopter against its input. Example: ControlAxis.Forward 1
        // and PhysicsControlAxis.Forward 0 give -5, so the summed forward axis becomes -4.
        // PhysicsControlAxis.Calm is called each frame with CalmSpeed 5.
        if (IsMine)
        {
            PhysicsControlAxis.CalmSpeed = 5;
            PhysicsControlAxis.Forward = -5f * (ControlAxis.Forward) - PhysicsControlAxis.Forward;
            PhysicsControlAxis.Vertical = -5f * ControlAxis.Vertical - PhysicsControlAxis.Vertical;
            PhysicsControlAxis.Horizontal = -5f * ControlAxis.Horizontal - PhysicsControlAxis.Horizontal;
        }
    }

    private Vector3 CalculateForce(float dx, float dy, float dz, float ry)
    {
        if (IsMine)
        {
            // Near the ceiling, the local player's input is scaled down first.
            LimitMaxHeight(ref dx, ref dy, ref dz, ref ry);
        }
        // (MaxSpeed + 100) / 400 scales lateral and yaw response. Example: MaxSpeed 300 gives 1,
        // so dx 1 at dt 0.02 moves 1.2 units this frame. x is not multiplied by deltaTime again on
        // return, but y and z are.
        force.x = 60 * dx * Time.deltaTime
            * (HelicopterInfo.MaxSpeed + 400 - 300) / 400; //Lateral shift
        force.y += 50 * dy * Time.deltaTime; //Vertical shift
        force.z += 75 * dz * Time.deltaTime; //Forward shift

        rotation = 50 * ry * Time.deltaTime
            * (HelicopterInfo.MaxSpeed + 400 - 300) / 400; //Rotation around its axis

        //Killing force
        force.y = force.y * (1 - 1 * Time.deltaTime);
        force.z = force.z * (1 - 0.5f * Time.deltaTime);

        //Account of limits
        if (Mathf.Abs(force.y) > HelicopterInfo.MaxVerticalSpeed && !IsNeedToRespawn)
        {
            force.y = Mathf.Sign(force.y) * HelicopterInfo.MaxVerticalSpeed;
        }

        // Forward force is capped at half of MaxSpeed in either direction.
        if (Mathf.Abs(force.z) > 0.5 * HelicopterInfo.MaxSpeed)
        {
            force.z = Mathf.Sign(force.z) * HelicopterInfo.MaxSpeed * 0.5f;
        }

        // The result is a local-space displacement, because Transform.Translate uses self space by
        // default.
        return new Vector3(force.x, force.y * Time.deltaTime, force.z * Time.deltaTime);
    }

    private void CheckHitPointsLevelToDestroy(Collider collisionCollider)
    {
        // Runs on the local copy at zero hit points. The helicopter explodes, and its own score
        // drops by 1 unless the collider is an Explosion owned by another player.
        if (IsLocal && HelicopterInfo.HitPoints <= 0)
        {
            ExplodeHelicopter(collisionCollider);
            var explosion = collisionCollider.gameObject.GetComponent<Explosion>();
            if (explosion != null)
            {
                if (this.UserId == explosion.PlayerId)
                {
                    PlayerFactory.Instance.AddScore(this.UserId, 0, -1);
                }
            }
            else
            {
                PlayerFactory.Instance.AddScore(this.UserId, 0, -1);
            }
        }
    }

    private void ExplodeHelicopter(Collider collisionCollider)
    {
        // The Visible check means repeated collisions explode the helicopter only once. If a
        // respawn is queued, it now happens after 1 s.
        if (Model.Visible)
        {
            Model.Visible = false;
            respawnTimer = 1f;
            ProjectileFactory.Instance.ShowHelicopterExplosion(collisionCollider, this.UserId);
            this.OnHelicopterDied(new System.EventArgs());
        }
    }

    private void Init(HelicopterInitialParameters parameters)
    {
        // Parameters from the RPC always build a non-local copy. Its entry is then removed so that
        // it cannot be applied twice.
        Init(parameters.ModelType, parameters.ModelSkin, parameters.UserId, parameters.UserName, parameters.Team,  parameters.Rank, false);
        usersToInitialize.Remove(UserId);
    }

    private void InitHelicopter()
    {
        // The model must be assigned before InitializeSound, which reads Model.Type. Because the
        // field is already set, that read does not re-enter the lazy getter.
        if (model == null)
        {
            if (HelicopterModelType.HasValue)
            {
                model = new HelicopterModel(this, HelicopterModelType.Value,
                    HelicopterModelSkin ?? Skin.Default);

                InitializeSound();

                ControlAxis = new HelicopterControlAxis();
                PhysicsControlAxis = new HelicopterControlAxis();

                SetHelicopterActivity();
                PlayerFactory.UpdateUserName(UserId, UserName);
            }
        }
    }

    private void InitializeSound()
    {
        Audio.clip = AudioManager.GetHelicopterEngineSound(Model.Type);
        this.Audio.volume = 1;
        this.Audio.pitch = 0.4f;
        this.Audio.rolloffMode = AudioRolloffMode.Linear;
        this.Audio.Play();
        this.AddGunAudioSources();
    }

    private void InitializeTimers()
    {
        this.machineGunTimer = new ActionTimer(HelicopterInfo.MaxBulletsFrequency);
        this.rocketTimer = new ActionTimer(HelicopterInfo.MaxRocketsFrequency);
        this.autoAimingRocketTimer = new ActionTimer(HelicopterInfo.MaxAutoAimingRocketsFrequency);
        // ParkingManager.Update runs every 0.1 s through this timer, which Update ticks only for
        // the local player's helicopter while not paused.
        this.parkingTimer = new ActionTimer<Helicopter>(ParkingManager.Update, 0.1f);
        this.UpdateSpeedTimer = new ActionTimer(0.1f);
    }

    private void LimitMapBounds()
    {
        // Clamps each coordinate on its own, so the helicopter slides along the map boundary.
        Vector3 position = Transform.position;
        position.x = Mathf.Max(position.x, mapLimitMin.x);
        position.x = Mathf.Min(position.x, mapLimitMax.x);
        position.y = Mathf.Max(position.y, mapLimitMin.y);
        position.y = Mathf.Min(position.y, mapLimitMax.y);
        position.z = Mathf.Max(position.z, mapLimitMin.z);
        position.z = Mathf.Min(position.z, mapLimitMax.z);

        Transform.position = position;
    }

    private void LimitMaxHeight(ref float dx, ref float dy, ref float dz, ref float ry) 
    {
        // In the top 30% of MaxHeight, inputs are scaled by the remaining distance. Example:
        // MaxHeight 100 and y 85 give a distance of 15 and a factor of 0.5, so the GUI gets 0.5
        // and dx, dz, ry and upward dy are halved. Above MaxHeight the factor turns negative, so
        // climb input pushes down.
        float distanceFromMaxHeight = HelicopterInfo.MaxHeight - Transform.position.y;
        if (distanceFromMaxHeight < HelicopterInfo.MaxHeight * 0.3)
        {
            GuiManager.Instance.SetMaxHeightDistance(1 - distanceFromMaxHeight / (HelicopterInfo.MaxHeight * 0.3f));
            // Downward input is left untouched, so the player can always leave the ceiling.
            if (dy > 0)
            {
                dy = dy * distanceFromMaxHeight / (HelicopterInfo.MaxHeight * 0.3f);
            }

            dx = dx * distanceFromMaxHeight / (HelicopterInfo.MaxHeight * 0.3f);
            dz = dz * distanceFromMaxHeight / (HelicopterInfo.MaxHeight * 0.3f);
            ry = ry * distanceFromMaxHeight / (HelicopterInfo.MaxHeight * 0.3f);
        }
        else
        {
            GuiManager.Instance.ShowMaxHeight(false);
        }
    }

    private void OnHelicopterDied(System.EventArgs e)
    {
        var handler = HelicopterDied;
        if (handler != null)
        {
            handler(this, e);
        }
    }

    private void ProcessRespawn()
    {
        // respawnTimer counts down from 15 s, or from 1 s after an explosion.
        if (IsNeedToRespawn)
        {
            respawnTimer -= Time.deltaTime;

            if (respawnTimer < 0)
            {
                Respawn();
            }
        }
    }

    private void StopAllSounds()
    {
        // Also stops the LowHealth loop in AudioManager.
        if (this.machineGunAudioSource != null)
        {
            this.machineGunAudioSource.Stop();
        }

        if (this.rocketGunAudioSource != null)
        {
            this.rocketGunAudioSource.Stop();
        }

        this.Audio.Stop();

        AudioManager.StopPlayLoop(AudioEvent.LowHealth);
    }

    private void StoreHelicopterFlightSeconds(float interval)
    {
        // Credits the profile in 10 s steps and resets to zero rather than subtracting, so any
        // excess above 10 is dropped.
        flightSeconds += interval;
        if (flightSeconds >= 10)
        {
            Profile.Pilot.Helicopter.FlightSeconds += 10;
            flightSeconds = 0;
        }
    }
    
    private void StoreLastPosition()
    {
        if (GameContent.Instance.PlayersRating != null)
        {
            GameContent.Instance.PlayersRating.SetLastPosition(this.UserId, Transform.position);
        }
    }

    private void UpdateArcadeControl()
    {
        // Only the visible local copy moves itself. The player's input and the physics axes are
        // added per axis.
        if (IsLocal && Model.Visible && HelicopterInfo != null)
        {
            var dx = ControlAxis.Horizontal + PhysicsControlAxis.Horizontal;
            var dy = ControlAxis.Vertical + PhysicsControlAxis.Vertical;
            var dz = ControlAxis.Forward + PhysicsControlAxis.Forward;
            var dryaw = ControlAxis.Rotation + PhysicsControlAxis.Rotation;

            Vector3 forceInternal = CalculateForce(dx, dy, dz, dryaw);

            Transform.Translate(forceInternal);
            Transform.Rotate(Vector3.up, rotation);

            // Tilt eases toward its target at rates of 2 and 4 per second, which gives lag rather
            // than snapping.
            bodyRotationCurrent.z += (ForwardAngle * (force.z / HelicopterInfo.MaxSpeed)
                            - bodyRotationCurrent.z) * 2 * Time.deltaTime;

            bodyRotationCurrent.x += (StrafeAngle * dx - bodyRotationCurrent.x) * 4 * Time.deltaTime;
            bodyRotationCurrent.y += (dryaw - bodyRotationCurrent.y) * 4 * Time.deltaTime;
            Model.RotateBody(bodyRotationCurrent, IsNeedToRespawn);

            if (IsMine)
            {
                // On mobile, camera pitch follows forward force. Elsewhere, VerticalCamera input
                // builds up and is clamped to the range -20 to ForwardCameraAngle.
                if (Version.IsMobileOs)
                {
                    cameraRotationCurrent.z += (ForwardCameraAngle * (force.z / HelicopterInfo.MaxSpeed) -
                                                cameraRotationCurrent.z) * 0.75f * Time.deltaTime;
                }
                else
                {
                    cameraRotationCurrent.z += ForwardCameraAngle * ControlAxis.VerticalCamera;
                    cameraRotationCurrent.z = Mathf.Clamp(cameraRotationCurrent.z, -20, ForwardCameraAngle);
                }
                
                cameraRotationCurrent.x += (StrafeAngle*dx - cameraRotationCurrent.x)*1.5f*Time.deltaTime;
                cameraRotationCurrent.y += (dryaw - cameraRotationCurrent.y) * 1.5f * Time.deltaTime;
                Model.RotateCamera(cameraRotationCurrent);
            }

            // The map clamp comes after translation, so movement cannot leave the map bounds.
            LimitMapBounds();
            if (IsMine)
            {
                MinePosition = Transform.position;
            }

            // Eases the physics axes toward rest after they have been used for this frame.
            PhysicsControlAxis.Calm(Time.deltaTime);
        }
    }

    private void UpdateAudioPitch()
    {
        if (IsMine && Audio != null)
        {
            // Mathf.Lerp clamps its t to 0..1, so pitch is at its top once Speed reaches a third
            // of MaxSpeed. Example: MaxHeight 100 at y 50 gives a heightFactor of 0.06 and pitch
            // from 0.94 to 1.06. The distance floor of MaxHeight / 10 caps heightFactor at 0.3,
            // where pitch ranges from 0.7 to 0.1.
            float relativeSpeed = 3 * Speed / HelicopterInfo.MaxSpeed;

            float heightDistance = HelicopterInfo.MaxHeight - Transform.position.y;
            
            if (10 * heightDistance < HelicopterInfo.MaxHeight)
            {
                heightDistance = HelicopterInfo.MaxHeight / 10;
            }

            float heightFactor = 0.03f * HelicopterInfo.MaxHeight / heightDistance;

            Audio.pitch = Mathf.Lerp(1 - heightFactor, 1.3f - 4*heightFactor, relativeSpeed);
        }
    }

    private void UpdateAxises()
    {
        if (IsLocal)
        {
            // Reads input on the local copy unless it is AI, but also for a dying AI helicopter
            // that is still visible.
            if ((IsNeedToRespawn && Model.Visible || !IsAi))
            {
                if (!IsPaused)
                {
                    ControlAxis.Forward = GuiManager.Instance.GetAxisZ(true);
                    ControlAxis.Horizontal = GuiManager.Instance.GetAxisX();
                    ControlAxis.Vertical = GuiManager.Instance.GetAxisY(true);
                    ControlAxis.VerticalCamera = GuiManager.Instance.GetAxisVerticalCamera();
                    ControlAxis.Rotation = GuiManager.Instance.GetAxisRotation();
                    ControlAxis.IsFireBullet = GuiManager.Instance.IsFireBulletPressed;
                    ControlAxis.IsFireRocket = GuiManager.Instance.IsFireRocketPressed;
                    ControlAxis.IsFireAutoAimingRocket = GuiManager.Instance.IsFireAutoAimingRocketPressed;
                    ControlAxis.IsFireIRCM = GuiManager.Instance.IsFireIRCMPressed;
                }
                else
                {
                    // While paused, input and fire are zeroed. VerticalCamera keeps its last
                    // value.
                    ControlAxis.Forward = ControlAxis.Horizontal = ControlAxis.Vertical = ControlAxis.Rotation = 0;
                    ControlAxis.IsFireBullet = ControlAxis.IsFireRocket = ControlAxis.IsFireAutoAimingRocket = ControlAxis.IsFireIRCM = false;
                }

                // A dying helicopter is driven down, spinning and drifting left, on top of any
                // input.
                if (IsNeedToRespawn)
                {
                    PhysicsControlAxis.CalmSpeed = 1;
                    PhysicsControlAxis.Vertical = -8; //Down
                    PhysicsControlAxis.Rotation = 4;
                    PhysicsControlAxis.Horizontal = -2; //Left
                }
            }
        }
    }

    private void UpdateEnergy()
    {
        if (IsMine)
        {
            // Energy rises by the boost multiplier per second, with no cap applied here. The GUI
            // gets the ratio to MaxEnergy.
            HelicopterInfo.Energy += Time.deltaTime * 1f
                                     * HelicopterBoosts.GetEnergyMultiplier();

            var relativeEnergy = HelicopterInfo.Energy / HelicopterInfo.MaxEnergy;

            GuiManager.Instance.UpdateEnergyIndicator(relativeEnergy);
        }
    }

    private void UpdateGunAudioSources()
    {
        // The gun loops follow the visibility-gated fire flags and remaining ammunition, and start
        // or stop only on a change.
        if (IsFireBullet && HelicopterInfo.Bullets > 0)
        {
            if (!machineGunAudioSource.isPlaying)
            {
                machineGunAudioSource.Play();

            }
        }
        else
        {
            if (machineGunAudioSource.isPlaying)
            {
                machineGunAudioSource.Stop();
            }
        }

        if (IsFireRocket && HelicopterInfo.Rockets > 0)
        {
            if (!rocketGunAudioSource.isPlaying)
            {
                rocketGunAudioSource.Play();
            }
        }
        else
        {
            if (rocketGunAudioSource.isPlaying)
            {
                rocketGunAudioSource.Stop();
            }
        }
    }

    private void UpdateSpeed()
    {
        if (UpdateSpeedTimer.Tick(Time.deltaTime))
        {
            // The first sample uses the current position, so it measures zero distance instead of
            // the distance from the origin.
            if (PreviousPosition == Vector3.zero)
            {
                PreviousPosition = Transform.position;
            }

            // Exponential average with weight 0.1. Example: 5 units moved in 0.1 s is 50 units/s,
            // which lifts Speed from 0 to 5 on this tick.
            Speed = Speed * 0.9f + 0.1f*Vector3.Distance(PreviousPosition, Transform.position)/UpdateSpeedTimer.Interval;
            
            if (IsMine)
            {
                GuiManager.Instance.UpdateCrossHairIndicators(
                    Mathf.Clamp01(Speed*1.5f/HelicopterInfo.MaxSpeed),
                    Mathf.Clamp01(Model.Body.position.y/HelicopterInfo.MaxHeight), Model.Body.position.y, Speed);
            }

            if (IsMine)
            {
                if (HelicopterInfo.HitPoints > 0)
                {
                    // Regeneration is applied only to a live helicopter, so a dead one cannot
                    // regain hit points here.
                    HelicopterInfo.HitPoints += HelicopterBoosts.GetRegenarationSpeed() * UpdateSpeedTimer.Interval;
                }

                StoreHelicopterFlightSeconds(UpdateSpeedTimer.Interval);
            }

            UpdateAudioPitch();
            // Stored after the sample so that the next tick measures the movement made during its
            // own interval.
            PreviousPosition = Transform.position;
            UpdateSpeedTimer.ResetTimer();
        }
    }

    #endregion
}
