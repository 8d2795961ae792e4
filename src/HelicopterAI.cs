/*
 * Drives a computer-controlled helicopter by writing the inherited ControlAxis inputs instead of
 * reading a player. Crosshair and firing update every frame. Steering runs through CalculateAxises
 * only when a throttling timer fires, and it dispatches on botState: Find flies between waypoints
 * and scans for enemies, Attack circles and strafes a target, Death spirals down, and Wait circles
 * in place. Hits can switch the bot to Attack against the shooter. Obstacle points found on layer
 * 4 go into a static list shared by all bots, and waypoint scoring avoids them. Both the target
 * search and the waypoint search go through replaceable delegates.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts.Info;

using Irrelevant.Assets.Scripts.Menu;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.World.Projectile;

using UnityEngine;

using Random = UnityEngine.Random;

public class HelicopterAI : Helicopter
{
    #region Public Fields

    /// <summary>
    /// Static readonly fixes only the reference; the list contents can still be changed by any
    /// caller.
    /// </summary>
    public static readonly List<string> BotNames = new List<string>
                                                       {
                                                           "Dylan",
                                                           "Anarki",
                                                           "Abraham",
                                                           "Rex",
                                                           "Rocky",
                                                           "Ryan",
                                                           "Noob",
                                                           "Barack",
                                                           "Luke",
                                                           "Shos",
                                                           "Eric",
                                                           "Emiko",
                                                           "Bill",
                                                           "Steve",
                                                           "Hiromi",
                                                           "Cibor",
                                                           "Marik",
                                                           "Lew",
                                                           "Borys",
                                                           "Aldo",
                                                           "Azza",
                                                           "Bonifaz",
                                                           "Didi",
                                                           "Emeric",
                                                           "Mathis",
                                                           "Raf",
                                                           "Gang",
                                                           "Akoko",
                                                           "Akello",
                                                           "Alonzo",
                                                           "Michael",
                                                           "Luka",
                                                           "Gleban",
                                                           "Marta",
                                                           "Adda",
                                                           "Lavnik",
                                                           "Mile",
                                                           "Gualtiero",
                                                           "Ludde",
                                                           "Tinek",
                                                           "Narayana",
                                                           "Evert",
                                                           "Severus",
                                                           "Lockie",
                                                           "David",
                                                           "Orel",
                                                           "Helge",
                                                           "Lino",
                                                           "Anand",
                                                           "Ethelred",
                                                           "Ceferino",
                                                           "Stephen",
                                                           "Fion",
                                                           "Tarasios",
                                                           "Saturn",
                                                           "Johan",
                                                           "Ted",
                                                           "Myung",
                                                           "Ambakoum",
                                                           "Ortwin",
                                                           "Hildefons",
                                                           "Warin",
                                                           "Wilmer",
                                                           "Nojus",
                                                           "Jeremias",
                                                           "Halvor",
                                                           "Anson",
                                                           "Balder",
                                                           "Hopkin",
                                                           "Tufayl",
                                                           "Celino",
                                                           "Uzzi",
                                                           "Guiomar",
                                                           "Marcial",
                                                           "Haidar",
                                                           "Spyridon",
                                                           "Petter",
                                                           "Ermenrich",
                                                           "Osmund",
                                                           "Ioram",
                                                           "Teodor"
                                                       };

    /// <summary>
    /// Read by ApplyComplexityDegree as an integer percentage, so its enum value scales search
    /// range, steering rate, aim spread, speed and turn rate.
    /// </summary>
    public ComplexityDegree ComplexityDegree = ComplexityDegree.Normal;

    /// <summary>
    /// Bounds that DefaultSearchNextPoint2 mirrors waypoints back inside. Awake overwrites both
    /// with -2000..2000 horizontally and 5..500 in height, so values set before Awake are lost.
    /// </summary>
    public Vector3 MaxPositions;

    public Vector3 MinPositions;

    #endregion

    #region Static Fields

    /// <summary>
    /// Obstacle hit points shared by every HelicopterAI instance, so an obstacle found by one bot
    /// also repels the others. AddToSpheresList keeps entries at least 75 units apart, and this
    /// class only ever adds to the list.
    /// </summary>
    private static readonly List<Vector3> Spheres = new List<Vector3>();

    #endregion

    #region Fields

    /// <summary>
    /// Current behaviour mode. CalculateAxises dispatches on it and downgrades Attack to Find
    /// whenever targetEnemy is null.
    /// </summary>
    private HelicopterBotState botState;

    /// <summary>
    /// Counts down every frame. Once it is at or below zero, UpdateFire releases both triggers, so
    /// each burst lasts about 0.5 s.
    /// </summary>
    private float fireOffTimer;

    /// <summary>
    /// Counts down only while attacking a live target. When it runs out, UpdateFire decides whether
    /// to fire and rearms it for 0.75 to 1.5 s.
    /// </summary>
    private float fireOnTimer;

    /// <summary>
    /// Enemy position from the previous UpdateAttack call; when the target is lost, Find flies to
    /// this point first. The flag tells whether it has been written at least once.
    /// </summary>
    private Vector3 lastEnemyPos;

    private bool lastEnemyPosSetted;

    /// <summary>
    /// World point being steered toward: the current waypoint in Find, the enemy position in
    /// Attack. UpdateControl treats a near-zero value as no waypoint yet.
    /// </summary>
    private Vector3 pointTarget;

    /// <summary>
    /// Replaceable search strategies. Awake installs the defaults, and the setters ignore null.
    /// </summary>
    private SearchTargetHandler searchNearestTargetHandler;

    private SearchNextPointHandler searchNextPointHandler;

    /// <summary>
    /// Transform being attacked. Unity's null check makes a destroyed target read as null, which
    /// sends the bot back to Find.
    /// </summary>
    private Transform targetEnemy;

    /// <summary>
    /// Priority of targetEnemy: helicopters get 3, mission objects their own Priority. Hit replaces
    /// a target only with a higher-priority attacker, or with any attacker when there is no target.
    /// </summary>
    private int targetPriority;

    /// <summary>
    /// Throttles CalculateAxises; the interval set in Awake shrinks as ComplexityDegree grows.
    /// </summary>
    private ActionTimer timerUpdateAxises;

    /// <summary>
    /// Random attack offsets refreshed by UpdateVectorAttack: x is the strafe input, y the height
    /// offset above the target, z the distance to keep from it.
    /// </summary>
    private Vector3 vectorAttack;

    private float vectorAttackTimer;

    #endregion

    #region Delegates

    /// <summary>
    /// Returns the next world waypoint for Find; it is swapped in through
    /// SetSearchNextPointHandler.
    /// </summary>
    public delegate Vector3 SearchNextPointHandler();

    /// <summary>
    /// Returns the transform to attack, or null when none qualifies.
    /// </summary>
    public delegate Transform SearchTargetHandler();

    #endregion

    #region Public Properties

    public override bool IsAi
    {
        get { return true; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// After the base damage handling, retargets on whoever fired. An id with no helicopter is
    /// looked up as a mission object, which is taken if it is on another team and outranks the
    /// current target's priority. A helicopter attacker is taken when the current priority is below
    /// 3 or there is no target, and only if it is on another team or the mode is DeathMatch or
    /// Victim, where teammates count as enemies. A bot in Wait keeps its state; otherwise any
    /// target switches it to Attack.
    /// </summary>
    public override void Hit(int playerId, int damage, ProjectileType projectileType)
    {
        base.Hit(playerId, damage, projectileType);

        if (PlayerFactory.GetHelicopter(playerId) == null)
        {
            var obj = MissionManager.Instance.GetMissionObjectById(playerId);
            if (obj != null)
            {
                if ((obj.Priority > targetPriority) || (targetEnemy == null))
                {
                    if (obj.PlayerTeam != PlayerTeam)
                    {
                        targetEnemy = obj.Transform;
                        targetPriority = obj.Priority;
                    }
                }
            }
        }
        else
        {
            // Example: while chasing a mission object of priority 2, a hit from an enemy
            // helicopter wins because 3 > 2. At priority 3 or more the current target is kept.
            if (3 > targetPriority || (targetEnemy == null))
            {
                if (PlayerFactory.GetHelicopter(playerId).PlayerTeam != PlayerTeam
                    || ((Options.GameType == GameType.DeathMatch) || Options.GameType == GameType.Victim))
                {
                    // Locks onto the attacker's body transform rather than the helicopter root.
                    targetEnemy = PlayerFactory.GetHelicopter(playerId).Model.Body.transform;
                    targetPriority = 3;
                }
            }
        }

        if (targetEnemy != null && botState != HelicopterBotState.Wait)
        {
            botState = HelicopterBotState.Attack;
        }
    }

    /// <summary>
    /// Bots respawn only on an auto-loaded server, in the training free-fly mission, or during
    /// performance testing. Elsewhere the bot is removed from PlayerFactory, its UserId is cleared
    /// and its GameObject is destroyed.
    /// </summary>
    public override void Respawn()
    {
        if (!AutoLoadedServer.IsAutoLoadedServer && !PlayerFactory.IsTrainingFreeFlyMission && !Options.PerformanceTesting)
        {
            PlayerFactory.DeletePlayer(UserId);
            UserId = 0;
            Destroy(gameObject);
        }
        else
        {
            base.Respawn();
        }
    }

    /// <summary>
    /// Sets the mode directly with no checks. A bot set to Attack without a target drops back to
    /// Find on the next steering tick.
    /// </summary>
    public void SetBotState(HelicopterBotState newState)
    {
        botState = newState;
    }

    /// <summary>
    /// A null handler is ignored, leaving the previous one in place (SearchNearestTarget by
    /// default).
    /// </summary>
    public void SetSearchNearestTargetHandler(SearchTargetHandler searchTargetHandler)
    {
        if (searchTargetHandler != null)
        {
            searchNearestTargetHandler = searchTargetHandler;
        }
    }

    /// <summary>
    /// Null is ignored, so DefaultSearchNextPoint stays unless another handler was set.
    /// </summary>
    public void SetSearchNextPointHandler(SearchNextPointHandler searchNextPointHandler)
    {
        if (searchNextPointHandler != null)
        {
            this.searchNextPointHandler = searchNextPointHandler;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sets the bounds and the default handlers. The steering interval is 0.1 s divided by the
    /// complexity factor: a ComplexityDegree worth 100 gives 0.1 s, one worth 200 gives 0.05 s.
    /// </summary>
    protected override void Awake()
    {
        MinPositions = new Vector3(-2000, 5, -2000);
        MaxPositions = new Vector3(2000, 500, 2000);

        searchNearestTargetHandler = SearchNearestTarget;
        searchNextPointHandler = DefaultSearchNextPoint;
        timerUpdateAxises = new ActionTimer(0.1f / ApplyComplexityDegree(1));
    }

    protected override HelicopterInfo GetHelicopterInfo()
    {
        // Passes half the complexity percentage, truncated to int: a ComplexityDegree worth 150
        // gives 75.
        return HelicopterInfoHelper.GetHelicopterInfoForBot(this, (int)ApplyComplexityDegree(50));
    }

    protected override void Update()
    {
        // With no model nothing runs, not even base.Update.
        if (Model != null)
        {
            // The AI keeps running unless the game is paused while a training is loaded; in that
            // case every input is zeroed instead. Outside training, a pause still lets the
            // crosshair and firing update, but the extra IsPaused check below skips steering.
            if (!IsPaused || PlayerFactory.IsTrainingLoaded == false)
            {
                UpdageCrossHair();

                if (timerUpdateAxises.Tick(Time.deltaTime) && !IsPaused)
                {
                    CalculateAxises();
                    // Reset after the steering pass, so the next interval starts from here.
                    timerUpdateAxises.ResetTimer();
                }
                UpdateFire();
            }
            else
            {
                ControlAxis.IsFireBullet = ControlAxis.IsFireRocket = false;
                ControlAxis.Forward = 0;
                ControlAxis.Horizontal = 0;
                ControlAxis.Vertical = 0;
                ControlAxis.Rotation = 0;
            }
            
            // Runs after this frame's inputs have been written.
            base.Update();
        }
    }


    #endregion

    #region Other Methods

    /// <summary>
    /// Records an obstacle point unless one is already within 75 units, so repeated hits on the
    /// same wall keep the shared list small.
    /// </summary>
    private void AddToSpheresList(Vector3 point)
    {
        bool isNearSphere = false;
        foreach (Vector3 sphere in Spheres)
        {
            if (Vector3.Distance(point, sphere) < 75)
            {
                isNearSphere = true;
                break;
            }
        }
        if (isNearSphere == false)
        {
            Spheres.Add(point);
        }
    }

    /// <summary>
    /// Scales f by the ComplexityDegree's integer value as a percentage. With a value of 150,
    /// ApplyComplexityDegree(300) is 450 and ApplyComplexityDegree(1) is 1.5.
    /// </summary>
    private float ApplyComplexityDegree(float f)
    {
        return (f * (int)ComplexityDegree) / 100;
    }

    /// <summary>
    /// Scores a candidate point; DefaultSearchNextPoint prefers the lowest score. The base term
    /// grows with distance from (0, 200, 0) and passes zero 500 units out, which pulls bots toward
    /// the map centre at height 200.
    /// </summary>
    private float CalcPoint(Vector3 point)
    {
        float val = (0.001f * Vector3.Distance(point, new Vector3(0, 200, 0)) - 0.5f);			

        foreach (Vector3 sphere in Spheres)
        {
            float d = Vector3.Distance(point, sphere);
            // Only the first stored obstacle within 250 units adds a penalty, 1.02 to the power
            // -d: about 1 at contact, 0.5 at 35 units, 0.14 at 100. It is the first one in list
            // order, not the nearest.
            if (d < 250)
            {
                val += Mathf.Pow(1.02f, -d);
                break;
            }
        }

        // Each listed helicopter adds a term that grows with its distance from the point, so
        // points nearer other helicopters score lower and are preferred.
        List<Helicopter> list = PlayerFactory.GetHelicoptersList(null, true, false);
        foreach (Helicopter helicopter in list)
        {
            if ((helicopter != null) && (helicopter.Transform != null))
            {
                val += 0.001f * Vector3.Distance(point, helicopter.Model.Body.position) - 0.5f;
            }
        }

        return val;
    }

    private void CalculateAxises()
    {
        // A lost target falls back to Find before dispatch, so UpdateAttack can rely on
        // targetEnemy being non-null.
        if ((botState == HelicopterBotState.Attack) && (targetEnemy == null))
        {
            botState = HelicopterBotState.Find;
        }
        // States not listed here leave the inputs as they were.
        switch (botState)
        {
            case HelicopterBotState.Find:
                {
                    UpdateControl();
                    break;
                }
            case HelicopterBotState.Attack:
                {
                    UpdateAttack();
                    break;
                }
            case HelicopterBotState.Death:
                {
                    UpdateDeath();
                    break;
                }
            case HelicopterBotState.Wait:
                {
                    UpdateWait();
                    break;
                }
        }
    }

    /// <summary>
    /// Picks the next waypoint 100 units away. Within 50 units of a stored obstacle, it flies
    /// straight away from the first one found. Otherwise it scores five probe points 25 units out,
    /// along forward, forward±right and forward±up, with CalcPoint and heads 100 units along the
    /// lowest. On ties the earlier direction wins because the comparison is strict.
    /// </summary>
    private Vector3 DefaultSearchNextPoint()
    {
        float minWeight = float.MaxValue;

        Vector3 point = Vector3.zero;
        bool isNearSphere = false;
        foreach (Vector3 sphere in Spheres)
        {
            float d = Vector3.Distance(Model.Body.position, sphere);
            if (d < 50)
            {
                isNearSphere = true;
                // Example: a body at (0,100,0) and an obstacle at (30,100,0) give a waypoint at
                // (-100,100,0).
                point = Model.Body.position + ((Model.Body.position - sphere).normalized * 100);
                break;
            }
        }
        if (isNearSphere == false)
        {
            Vector3 point2 = Model.Body.position + (Transform.forward.normalized * 25f);
            float val = CalcPoint(point2);
            if (val < minWeight)
            {
                minWeight = val;
                point = Model.Body.position + (Transform.forward.normalized * 100f);
            }
            point2 = Model.Body.position + ((Transform.forward + Transform.right).normalized * 25f);
            val = CalcPoint(point2);
            if (val < minWeight)
            {
                minWeight = val;
                point = Model.Body.position + ((Transform.forward + Transform.right).normalized * 100f);
            }
            point2 = Model.Body.position + ((Transform.forward - Transform.right).normalized * 25f);
            val = CalcPoint(point2);
            if (val < minWeight)
            {
                minWeight = val;
                point = Model.Body.position + ((Transform.forward - Transform.right).normalized * 100f);
            }
            point2 = Model.Body.position + ((Transform.forward + Transform.up).normalized * 25f);
            val = CalcPoint(point2);
            if (val < minWeight)
            {
                minWeight = val;
                point = Model.Body.position + ((Transform.forward + Transform.up).normalized * 100f);
            }
            point2 = Model.Body.position + ((Transform.forward - Transform.up).normalized * 25f);
            val = CalcPoint(point2);
            if (val < minWeight)
            {
                point = Model.Body.position + ((Transform.forward - Transform.up).normalized * 100f);
            }
        }
        return point;
    }

    /// <summary>
    /// Waypoint search using raycasts instead of scores. If something lies within 100 units ahead
    /// (the ray starts 10 units out) or a 20% roll succeeds, it picks at random among clear gentle
    /// turns (twice forward, plus or minus right or up) and goes 200 units. Failing that, it picks
    /// among clear sharp turns, straight up or straight down, and goes 100 units. With nothing
    /// clear it reverses 100 units. With a clear path ahead it goes 100 units straight on.
    /// </summary>
    private Vector3 DefaultSearchNextPoint2()
    {
        Vector3 vector = Vector3.zero;
        Vector3 forward = Transform.forward;
        if (Physics.Raycast(Model.Body.position + (forward * 10), forward, 100) || Random.value < 0.2f)
        {
            float minWeight = float.MaxValue;
            List<Vector3> list = new List<Vector3>();

            forward = ((Transform.forward * 2) + Transform.right).normalized;
            if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
            {
                list.Add(forward);
            }
            forward = ((Transform.forward * 2) - Transform.right).normalized;
            if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
            {
                list.Add(forward);
            }
            forward = ((Transform.forward * 2) + Transform.up).normalized;
            if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
            {
                list.Add(forward);
            }
            forward = ((Transform.forward * 2) - Transform.up).normalized;
            if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
            {
                list.Add(forward);
            }
            if (list.Count > 0)
            {
                forward = list[Random.Range(0, list.Count)];
                vector = Model.Body.position + (forward * 200f);
            }
            else
            {
                forward = (Transform.forward + (Transform.right * 2)).normalized;
                if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
                {
                    list.Add(forward);
                }
                forward = (Transform.forward - (Transform.right * 2)).normalized;
                if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
                {
                    list.Add(forward);
                }
                forward = Transform.up.normalized;
                if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
                {
                    list.Add(forward);
                }
                forward = (-Transform.up).normalized;
                if (!Physics.Raycast(Model.Body.position + (forward * 10), forward, 100))
                {
                    list.Add(forward);
                }
                if (list.Count > 0)
                {
                    forward = list[Random.Range(0, list.Count)];
                    vector = Model.Body.position + (forward * 100f);
                }
                else
                {
                    vector = Model.Body.position + (-Transform.forward * 100f);
                }
            }
        }
        else
        {
            vector = Model.Body.position + (Transform.forward * 100f);
        }
        // Each coordinate outside MinPositions..MaxPositions is mirrored about the current
        // position: body x 1950 and target x 2050 give 1850.
        if ((vector.x < MinPositions.x) || (vector.x > MaxPositions.x))
        {
            vector.x = Model.Body.position.x + (Model.Body.position.x - vector.x);
        }
        if ((vector.y < MinPositions.y) || (vector.y > MaxPositions.y))
        {
            vector.y = Model.Body.position.y + (Model.Body.position.y - vector.y);
        }
        if ((vector.z < MinPositions.z) || (vector.z > MaxPositions.z))
        {
            vector.z = Model.Body.position.z + (Model.Body.position.z - vector.z);
        }
        return vector;
    }

    /// <summary>
    /// Returns the helicopter that is within ApplyComplexityDegree(300) units and 90 degrees of the
    /// nose with the smallest angle off the nose, not the smallest distance. It must be on another
    /// team, or on any team in DeathMatch and Victim. Enemy mission objects are tried the same way
    /// only when no helicopter qualifies and a training is loaded. It also sets targetPriority (3
    /// for helicopters, else the object's Priority), though the caller receives only the transform.
    /// </summary>
    private Transform SearchNearestTarget()
    {
        float maxAngle = 90;
        float maxDistance = ApplyComplexityDegree(300);
        Helicopter helicopter = null;
        Transform transform = null;
        List<Helicopter> list = PlayerFactory.GetHelicoptersList(null, true, false);
        float minAngle = float.MaxValue;
        foreach (Helicopter candidate in list)
        {
            if ((candidate != null) && (candidate.Transform != null))
            {
                if (candidate.PlayerTeam != PlayerTeam
                    || ((Options.GameType == GameType.DeathMatch) || Options.GameType == GameType.Victim))
                {
                    Vector3 direction = candidate.Transform.position - Transform.position;
                    float angle = Vector3.Angle(direction, Transform.forward);
                    if ((direction.magnitude < maxDistance) && (angle < maxAngle) && (angle < minAngle))
                    {
                        minAngle = angle;
                        helicopter = candidate;
                    }
                }
            }
        }
        if (helicopter != null)
        {

            // A chosen helicopter with no body yields null without trying mission objects.
            if (helicopter.Model.Body != null)
            {
                transform = helicopter.Model.Body.transform;
                targetPriority = 3;
            }
        }
        else if (PlayerFactory.IsTrainingLoaded)
        {
            Dictionary<int, MissionObject> dictionary = MissionManager.Instance.GetMissionObjects();
            minAngle = float.MaxValue;
            foreach (KeyValuePair<int, MissionObject> pair in dictionary)
            {
                MissionObject missionObject = pair.Value;
                if (missionObject.PlayerTeam != PlayerTeam)
                {
                    Vector3 direction = missionObject.Transform.position - Transform.position;
                    float angle = Vector3.Angle(direction, Transform.forward);
                    if ((direction.magnitude < maxDistance) && (angle < maxAngle) && (angle < minAngle))
                    {
                        minAngle = angle;
                        transform = missionObject.Transform;
                        targetPriority = missionObject.Priority;
                    }
                }
            }
        }
        return transform;
    }

    /// <summary>
    /// Runs only for an active local bot. With a target, it aims at the target plus random jitter
    /// whose radius grows with distance and shrinks with complexity: at 400 units with a
    /// ComplexityDegree worth 100, n is 2 and the jitter reaches up to 20 units. Without a target,
    /// it aims 500 units straight ahead.
    /// </summary>
    private void UpdageCrossHair()
    {
        if (IsActive && IsLocal)
        {
            if (targetEnemy != null)
            {
                float n = (targetEnemy.position - Model.Body.position).magnitude / 200;
                Model.SetCrossHairPoint(targetEnemy.position + n * Random.insideUnitSphere * (10 / ApplyComplexityDegree(1)));
            }
            else
            {
                Model.SetCrossHairPoint(Model.BodyObject.transform.position + Model.BodyObject.transform.forward.normalized * 500);
            }
        }
    }

    /// <summary>
    /// Steers around targetEnemy using the vectorAttack offsets, then checks whether the target is
    /// still usable. Angles are measured in the horizontal plane after y is zeroed.
    /// </summary>
    private void UpdateAttack()
    {
        pointTarget = targetEnemy.position;
        Vector3 position = Model.Body.position;
        Vector3 forward = base.transform.forward.normalized;
        Vector3 right = base.transform.right.normalized;
        Vector3 normalized = pointTarget - position;

        UpdateVectorAttack();
        // Holds height at the target's height plus vectorAttack.y, using a fixed climb or sink
        // input of 0.2.
        if ((pointTarget.y + vectorAttack.y) > position.y)
        {
            ControlAxis.Vertical = 0.2f;
        }
        else
        {
            ControlAxis.Vertical = -0.2f;
        }
        forward.y = 0;
        right.y = 0;
        normalized.y = 0;
        float num = Vector3.Angle(forward, normalized);
        float num2 = Vector3.Angle(right, normalized);
        // Beyond the preferred distance vectorAttack.z it closes in; inside it, it backs off. The
        // factor 1 - angle/90 turns negative when the target is behind, which reverses the push.
        // Example: facing the target directly with a ComplexityDegree worth 100 gives Forward 0.5
        // outside the range and -0.5 inside.
        if ((pointTarget - position).magnitude > vectorAttack.z)
        {
            ControlAxis.Forward = (1f - (num / 90f)) * ApplyComplexityDegree(0.5f);
        }
        else
        {
            ControlAxis.Forward = -(1f - (num / 90f)) * ApplyComplexityDegree(0.5f);
        }
        // The angle to the right vector decides the turn side: above 90 degrees the target is on
        // the left. At 90 degrees off the nose with a ComplexityDegree worth 100, the rotation is
        // 2.5.
        if (num2 > 90)
        {
            ControlAxis.Rotation = -(3 + ApplyComplexityDegree(2)) * num / 180;
        }
        else
        {
            ControlAxis.Rotation = (3 + ApplyComplexityDegree(2)) * num / 180;
        }
        ControlAxis.Horizontal = vectorAttack.x;
        // Give-up limits: the target is dropped beyond 1000 times the halved complexity factor in
        // distance (500 units for a value of 100), or beyond 100 plus scaled 50 degrees off
        // forward (150 degrees).
        float num3 = 100 + ApplyComplexityDegree(50);
        float num4 = 1000 * ApplyComplexityDegree(0.5f);
        Vector3 vector3 = pointTarget - transform.position;
        if ((vector3.magnitude > num4) || (Vector3.Angle(vector3, transform.forward) > num3))
        {
            // Falls back to where the enemy was on the previous call, so Find flies there first.
            if (lastEnemyPosSetted)
            {
                pointTarget = lastEnemyPos;
            }
            targetEnemy = null;
            botState = HelicopterBotState.Find;
        }
        else
        {
            vector3 = pointTarget - Model.Body.position;
            Ray ray = new Ray(Model.Body.position, vector3);
            // A 2.5-unit sphere cast along the line of sight; any layer-4 collider in the way
            // breaks contact the same way.
            RaycastHit[] hits = Physics.SphereCastAll(ray, 2.5f, vector3.magnitude);
            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.gameObject.layer == 4)
                {
                    if (lastEnemyPosSetted)
                    {
                        pointTarget = lastEnemyPos;
                        
                    }
                    targetEnemy = null;
                    botState = HelicopterBotState.Find;
                }
            }
        }
        // While tracking, this leaves lastEnemyPos one steering tick behind the enemy.
        lastEnemyPos = pointTarget;
        lastEnemyPosSetted = true;
    }

    /// <summary>
    /// Find mode: flies toward pointTarget, replaces it when it is reached, blocked or unset, and
    /// looks for an enemy every tick.
    /// </summary>
    private void UpdateControl()
    {
        float magnitude = (pointTarget - Transform.position).magnitude;
        // A new waypoint is requested within 50 units, or while pointTarget is still about zero,
        // as it is after construction.
        if ((magnitude < 50) || (pointTarget.magnitude < 0.1f))
        {
            UpdateTarget();
        }
        Vector3 this_position = Transform.position;
        Vector3 this_forward = Transform.forward.normalized;
        Vector3 this_right = Transform.right.normalized;
        Vector3 point = (pointTarget - this_position);
        // The climb or sink input is 0.005 per unit of height difference, capped at ±0.5: 60 units
        // above gives 0.3, 200 above gives 0.5.
        if (pointTarget.y > this_position.y)
        {
            ControlAxis.Vertical = Mathf.Min(0.5f, (pointTarget.y - this_position.y) * 0.005f);
        }
        else
        {
            ControlAxis.Vertical = Mathf.Max(-0.5f, (pointTarget.y - this_position.y) * 0.005f);
        }
        this_forward.y = 0;
        this_right.y = 0;
        point.y = 0;
        float angle1 = Vector3.Angle(this_forward, point);
        float angle2 = Vector3.Angle(this_right, point);
        // Forward and sideways inputs both use 1 - angle/90, so the bot moves and strafes toward
        // the waypoint at once. Complexity raises the scale (0.75 for a value of 100).
        ControlAxis.Forward = (1 - (angle1 / 90)) * (ApplyComplexityDegree(0.25f) + 0.5f);
        ControlAxis.Horizontal = (1 - (angle2 / 90)) * (ApplyComplexityDegree(0.25f) + 0.5f);
        if (angle2 > 90)
        {
            ControlAxis.Rotation = -(0.5f + ApplyComplexityDegree(0.25f)) * angle1 / 180;
        }
        else
        {
            ControlAxis.Rotation = (0.5f + ApplyComplexityDegree(0.25f)) * angle1 / 180;
        }

        Vector3 dir = (pointTarget - Model.Body.position).normalized;
        Ray ray = new Ray(Model.Body.position, dir);

        // A 5-unit sphere cast 50 units toward the waypoint. The first layer-4 hit in the results
        // is stored as an obstacle and the waypoint is replaced, which affects steering from the
        // next tick.
        RaycastHit[] hits = Physics.SphereCastAll(ray, 5f, 50);
        foreach (RaycastHit hit in hits)
        {
            if (hit.collider.gameObject.layer == 4)
            {
                AddToSpheresList(hit.point);
                UpdateTarget();
                break;
            }
        }

        // Overwrites targetEnemy each tick. A found target switches to Attack, with its current
        // position as the first fallback point.
        targetEnemy = searchNearestTargetHandler();
        if (targetEnemy != null)
        {
            botState = HelicopterBotState.Attack;
            lastEnemyPos = targetEnemy.position;
            lastEnemyPosSetted = true;
        }
    }

    /// <summary>
    /// Fixed spiral: a descent input of -1.5 with a rotation of 5 and no forward or sideways input.
    /// </summary>
    private void UpdateDeath()
    {
        ControlAxis.Forward = 0;
        ControlAxis.Horizontal = 0;
        ControlAxis.Vertical = -1.5f;
        ControlAxis.Rotation = 5;
    }

    /// <summary>
    /// Drives the triggers with two timers: fireOnTimer spaces decisions 0.75 to 1.5 s apart, and
    /// fireOffTimer releases the trigger 0.5 s after each decision, giving short bursts.
    /// </summary>
    private void UpdateFire()
    {
        // Triggers are cleared at once when the target is lost or the bot is waiting.
        if (((botState == HelicopterBotState.Attack) && (targetEnemy == null))
            || (botState == HelicopterBotState.Wait))
        {
            ControlAxis.IsFireBullet = false;
            ControlAxis.IsFireRocket = false;
        }

        fireOffTimer -= Time.deltaTime;
        if (fireOffTimer <= 0)
        {
            if (((ControlAxis.IsFireBullet == true) || (ControlAxis.IsFireRocket == true)))
            {
                ControlAxis.IsFireBullet = false;
                ControlAxis.IsFireRocket = false;
            }
        }

        if ((botState == HelicopterBotState.Attack) && (targetEnemy != null))
        {
            fireOnTimer -= Time.deltaTime;
            if (fireOnTimer <= 0)
            {
                Vector3 direction = targetEnemy.position - Model.Body.position;
                float angle = Vector3.Angle(Model.BodyObject.forward, direction);
                // Fires only within 10 degrees of the body's forward: bullets beyond 500 units,
                // rockets closer.
                if (angle < 10)
                {
                    if (direction.magnitude > 500)
                    {
                        ControlAxis.IsFireBullet = true;
                    }
                    else
                    {
                        ControlAxis.IsFireRocket = true;
                    }
                    // Refills ammunition to Int32.MaxValue on each shot decision, so the bot never
                    // runs dry.
                    HelicopterInfo.Bullets = Int32.MaxValue;
                    HelicopterInfo.Rockets = Int32.MaxValue;
                }
                else
                {
                    ControlAxis.IsFireBullet = false;
                    ControlAxis.IsFireRocket = false;
                }
                fireOnTimer = Random.value * 0.75f + 0.75f;
                fireOffTimer = 0.5f;
            }
        }
    }

    /// <summary>
    /// Gets the next waypoint from the current handler, which is DefaultSearchNextPoint unless
    /// replaced.
    /// </summary>
    private void UpdateTarget()
    {
        pointTarget = searchNextPointHandler();
    }

    /// <summary>
    /// Tries the eight world-axis diagonals (each of x, y and z being ±1) in order from (-1,-1,-1)
    /// to (1,1,1). It takes the first whose 5-unit sphere cast over 100 units meets no layer-4
    /// collider and places the target 100 units along it. If every diagonal is blocked, the vector
    /// keeps the last one tried, so the target lands 100 units along normalized (1,1,1).
    /// </summary>
    private void UpdateTarget2()
    {
        Vector3 vector = Vector3.zero;
        bool sphereCast = false;
        for (int i = -1; i <= 1 && !sphereCast; i++)
        {
            for (int j = -1; j <= 1 && !sphereCast; j++)
            {
                for (int k = -1; k <= 1; k++)
                {
                    vector = new Vector3(i, j, k);
                    // Combinations with any zero component are skipped, leaving only the eight
                    // diagonals.
                    if (i != 0 && j != 0 && k != 0)
                    {
                        vector.Normalize();
                        Ray ray1 = new Ray(Model.Body.position, vector);
                        bool hasHit = false;
                        RaycastHit[] hits1 = Physics.SphereCastAll(ray1, 5, 100);
                        foreach (RaycastHit hit1 in hits1)
                        {
                            if (hit1.collider.gameObject.layer == 4)
                            {
                                hasHit = true;
                                break;
                            }
                        }
                        if (!hasHit)
                        {
                            sphereCast = true;
                            break;
                        }
                    }
                }
            }
        }
        pointTarget = Model.Body.position + vector * 100;
    }

    /// <summary>
    /// Draws a new strafe input in -0.45..0.45, height offset in -20..20 and keep-away distance in
    /// 200..400. Each call subtracts one frame's deltaTime, and calls come only on steering ticks,
    /// so the 2 to 5 countdown is measured in summed frame times rather than wall time.
    /// </summary>
    private void UpdateVectorAttack()
    {
        vectorAttackTimer -= Time.deltaTime;
        if (vectorAttackTimer <= 0)
        {
            vectorAttackTimer = Random.value * 3 + 2;
            vectorAttack.x = Random.value * 0.9f - 0.45f;
            vectorAttack.y = Random.value * 40 - 20;
            vectorAttack.z = Random.value * 200 + 200;
        }
    }

    /// <summary>
    /// Slow forward drift with a constant turn, so the bot circles until its state changes.
    /// </summary>
    private void UpdateWait()
    {
        ControlAxis.Forward = 0.2f;
        ControlAxis.Horizontal = 0;
        ControlAxis.Vertical = 0;
        ControlAxis.Rotation = 0.75f;
    }

    #endregion
}
