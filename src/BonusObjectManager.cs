/*
 * Owns respawning health, bullet and rocket pickups, on the server or in single player; a client
 * destroys the manager in Start. InitBonusObjects maps each assigned prefab to its list of
 * position markers, and InstantiateBonusObjects spawns one pickup per marker with
 * BonusObjectPickedUp as handler. A pickup queues a PickedUpBonusObject timer of RespawnInterval
 * seconds. Update ticks every timer; when one fires, PickedUpBonusObjectRespawn spawns a new
 * pickup at the same place and drops the timer. Rings made through CreateRingBonusObject get the
 * caller's handler and are not respawned here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BonusObjectManager : UnityBehaviour
{
    public List<GameObject> BulletBonusObjectPositions;
    public GameObject BulletObject;
    public List<GameObject> HealthBonusObjectPositions;
    public GameObject HealthObject;
    public GameObject RingObject;
    public List<GameObject> RocketBonusObjectPositions;
    public GameObject RocketObject;
    /// <summary>
    /// In seconds, because each timer is reduced by Time.deltaTime.
    /// </summary>
    public float RespawnInterval = 60; // 1 min

    /// <summary>
    /// Keyed by source prefab; Add throws if one prefab is assigned to two slots.
    /// </summary>
    private readonly Dictionary<GameObject, List<GameObject>> bonusObjects = new Dictionary<GameObject, List<GameObject>>();
    private readonly List<PickedUpBonusObject> objectsToRespawn = new List<PickedUpBonusObject>();

    /// <summary>
    /// Set in Awake, so it is available to other scripts from their Start onward.
    /// </summary>
    public static BonusObjectManager Instance { get; private set; }


    /// <summary>
    /// Destroys every pickup in the scene, rings included, not just those this manager made.
    /// </summary>
    public static void DestroyAllObjects()
    {
        var objects = FindObjectsOfType(typeof(BonusObjectBase)); 
        foreach (BonusObjectBase bonusObject in objects)
        {
            Destroy(bonusObject.gameObject);
        }
    }

    public BonusObjectBase CreateBulletBonusObject(Vector3 position, EventHandler pickedUp)
    {
        return InstantiateBonusObject(BulletObject, position, pickedUp);
    }

    public BonusObjectBase CreateHealthBonusObject(Vector3 position, EventHandler pickedUp)
    {
        return InstantiateBonusObject(HealthObject, position, pickedUp);
    }

    public void CreateRingBonusObject(Vector3 position, EventHandler pickedUp, float rotation)
    {
        InstantiateBonusObject(RingObject, position, pickedUp, rotation);
    }

    public BonusObjectBase CreateRocketBonusObject(Vector3 position, EventHandler pickedUp)
    {
        return InstantiateBonusObject(RocketObject, position, pickedUp);
    }

    protected override void Awake()
    {
        Instance = this;
    }

    protected override void Start()
    {
        if (!Network.isClient)
        {
            InitBonusObjects();
            InstantiateBonusObjects();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    protected override void Update()
    {
        lock (objectsToRespawn)
        {
            // An indexed loop, because a firing timer removes itself from this list inside Tick
            // through the respawn handler. The lock is re-entered on the same thread, which C#
            // lock allows.
            for (var i = 0; i < objectsToRespawn.Count; i++)
            {
                PickedUpBonusObject bonusObject = objectsToRespawn[i];
                bonusObject.Tick(Time.deltaTime);
            }
        }
    }

    private static BonusObjectBase InstantiateBonusObject(GameObject bonusObject, Vector3 position, EventHandler pickedUp, float rotation = 0)
    {
        // Spawned with identity rotation, then turned by the given degrees about the up axis; with
        // identity, local and world up match.
        var instance = InstantiateObject(bonusObject, position, Quaternion.identity, 0);

        var component = instance.GetComponent<BonusObjectBase>();
        instance.transform.Rotate(Vector3.up, rotation);
        component.PickedUp += pickedUp;

        return component;
    }

    /// <summary>
    /// The component's type selects the prefab to respawn. Any other pickup type, such as a ring,
    /// throws.
    /// </summary>
    private void BonusObjectPickedUp(object sender, EventArgs e)
    {
        lock (objectsToRespawn)
        {
            var bonusObject = (BonusObjectBase)sender;
            GameObject bonusObjectSource = null;
            if (bonusObject is HealthBonusObject)
            {
                bonusObjectSource = HealthObject;
            }
            else if (bonusObject is BulletBonusObject)
            {
                bonusObjectSource = BulletObject;
            }
            else if (bonusObject is RocketBonusObject)
            {
                bonusObjectSource = RocketObject;
            }
            else
            {
                throw new Exception(string.Format("BonusObject {0} not supported.", sender.GetType()));
            }

            if (bonusObjectSource != null)
            {
                // Respawns at the picked-up object's position, which for manager-spawned pickups
                // is its marker position.
                var pickedUpBonusObject = new PickedUpBonusObject(bonusObjectSource, bonusObject.Position, RespawnInterval);
                pickedUpBonusObject.Respawn += PickedUpBonusObjectRespawn;
                objectsToRespawn.Add(pickedUpBonusObject);        
            }
        }
    }

    /// <summary>
    /// A prefab left unassigned is skipped, and its position list is ignored.
    /// </summary>
    private void InitBonusObjects()
    {
        if (HealthObject != null)
        {
            bonusObjects.Add(HealthObject, HealthBonusObjectPositions);
        }

        if (BulletObject != null)
        {
            bonusObjects.Add(BulletObject, BulletBonusObjectPositions);
        }

        if (RocketObject != null)
        {
            bonusObjects.Add(RocketObject, RocketBonusObjectPositions);
        }
    }

    private void InstantiateBonusObjects()
    {
        foreach (var bonusObject in bonusObjects)
        {
            var source = bonusObject.Key;
            var positions = bonusObject.Value;

            foreach (var position in positions)
            {
                InstantiateBonusObject(source, position.transform.position, BonusObjectPickedUp);
            }
        }
    }

    private void PickedUpBonusObjectRespawn(object sender, EventArgs e)
    {
        lock (objectsToRespawn)
        {
            var bonusObject = (PickedUpBonusObject)sender;
            // Subscribes BonusObjectPickedUp again, so the respawned pickup also respawns when
            // taken.
            InstantiateBonusObject(bonusObject.BonusObject, bonusObject.Position, BonusObjectPickedUp);
            objectsToRespawn.Remove(bonusObject);
        }
    }
}
