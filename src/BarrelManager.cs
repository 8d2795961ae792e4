/*
 * Spawns explosive barrels at positions laid out under a prefab and keeps them in step over the
 * network. On a server or in single player, Start places one barrel per position marker through
 * PlaceBarrel. On a server, each placed barrel gets a new id and is kept in placedBarrels. When a
 * player connects, the server replays a PlaceBarrel RPC for each kept barrel, so the client builds
 * the same set with the same ids. When a barrel explodes, a server or disconnected peer handles it
 * locally, while a client asks the server by id through the Explode RPC.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(NetworkView))]
public class BarrelManager : UnityBehaviour
{
    public GameObject barrelsPositionPrefab;
    public GameObject barrelPrefab;
    /// <summary>
    /// Static, so every manager parents its barrels under one shared scene object, created by the
    /// first Awake.
    /// </summary>
    private static GameObject BarrelsParent;

    private static int idGenerator;
    /// <summary>
    /// Pre-increments, so ids start at 1 and never reach 0 or the default -1 that PlaceBarrel
    /// ignores.
    /// </summary>
    public static int NewBarrelId
    {
        get
        {
            return ++idGenerator;
        }
    }

    /// <summary>
    /// Filled only on the server, since PlaceBarrel adds barrels only when the peer type is Server.
    /// </summary>
    private List<Barrel> placedBarrels = new List<Barrel>();

    protected override void Awake()
    {
        // A NetworkView is needed for the RPC calls below; state synchronization is switched off
        // because only RPCs go through it.
        if (networkView == null)
        {
            var networkView = gameObject.AddComponent<NetworkView>();
            networkView.stateSynchronization = NetworkStateSynchronization.Off;
        }
        if (BarrelsParent == null)
        {
            BarrelsParent = new GameObject("BarrelsParent");
        }
    }

    protected override void Start()
    {
        InitBarrels();

        // Clients don't place barrels themselves; they get them from the server's PlaceBarrel RPCs
        // in OnPlayerConnected.
        if (!Network.isClient)
        {
            InstantiateBarrels();
        }
    }

    private void InitBarrels()
    {
        // Empty fallbacks: an empty positions object has no children, so InstantiateBarrels places
        // nothing.
        if (barrelsPositionPrefab == null)
        {
            barrelsPositionPrefab = new GameObject();
            Debug.LogWarning("Barrels position prefab wasn't initialized from editor, empty set");
        }
        if (barrelPrefab == null)
        {
            barrelPrefab = new GameObject();
            Debug.LogWarning("Barrel prefab wasn't initialized from editor, empty set");
        }
    }

    private void InstantiateBarrels()
    {
        try
        {
            // A child named "BarrelPrefab" is one barrel; a "barrelsPak4" or "barrelsPak6" child
            // holds barrels one level down, and each of those is placed.
            for (var i = 0; i < barrelsPositionPrefab.transform.childCount; i++)
            {
                var child = barrelsPositionPrefab.transform.GetChild(i).gameObject;
                if (child.name == "BarrelPrefab")
                {
                    PlaceBarrel(child.transform.position, child.transform.localScale, child.transform.rotation);
                }
                else if (child.name == "barrelsPak4" || child.name == "barrelsPak6")
                {
                    for (var j = 0; j < child.transform.childCount; j++)
                    {
                        var barrel = child.transform.GetChild(j).gameObject;
                        PlaceBarrel(barrel.transform.position, barrel.transform.localScale, barrel.transform.rotation);
                    }
                }
                else
                {
                    Debug.Log("Wrong object(name) attached to barrels position prefab. loc = " + child.transform.position);
                    continue;
                }
            }
        }
        catch (Exception e)
        {
            // An exception ends the loop; barrels placed before it stay in the scene.
            Debug.LogError("unknown error during barrel instantiation. details:" + Environment.NewLine + e.Message);
        }
    }

    /// <summary>
    /// Called locally with the default id, or by RPC on clients with the server's id.
    /// </summary>
    [RPC]
    private void PlaceBarrel(Vector3 position, Vector3 localScale, Quaternion rotation, int barrelId = -1)
    {
        var barrelObj = (GameObject)Instantiate(barrelPrefab, position, rotation);
        barrelObj.transform.localScale = localScale;
        barrelObj.transform.parent = BarrelsParent.transform;

        var barrel = barrelObj.GetComponent<Barrel>();
        // Every barrel reports its explosion here, so OnBarrelExplode decides whether to explode
        // locally or forward to the server.
        barrel.Exploded += OnBarrelExplode;

        // Only ids above 0 come from the server; the default -1 leaves the barrel's own id.
        if (barrelId > 0)
        {
            barrel.Id = barrelId;
        }

        // The server always assigns a fresh id, overwriting any passed in, and it alone tracks
        // barrels.
        if (Network.peerType == NetworkPeerType.Server)
        {
            barrel.Id = NewBarrelId;
            placedBarrels.Add(barrel);
        }
    }

    protected override void OnPlayerConnected(NetworkPlayer player)
    {
        if (Network.peerType != NetworkPeerType.Server)
        {
            return;
        }

        lock (placedBarrels)
        {
            foreach (var barrel in placedBarrels)
            {
                // Destroyed Unity objects compare equal to null, so they are logged and not sent.
                if (barrel == null)
                {
                    Debug.Log("Barrel == null Oo wtf");
                }
                else
                {
                    // Goes only to the new player, with arguments in PlaceBarrel's parameter
                    // order, ending with the server's id.
                    networkView.RPC("PlaceBarrel", player, barrel.gameObject.transform.position, barrel.gameObject.transform.localScale,
                    barrel.gameObject.transform.rotation, barrel.Id);
                }
            }
        }
    }

    private void OnBarrelExplode(Barrel sender, int playerId)
    {
        // Server and single player explode and untrack locally; a client only sends the barrel id
        // and the player id to the server.
        if (Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Disconnected)
        {
            lock (placedBarrels)
            {
                InstantiateExplosion(playerId, sender);
                placedBarrels.Remove(sender);
            }
        }
        else
        {
            networkView.RPC("Explode", RPCMode.Server, sender.Id, playerId);
        }
    }

    [RPC]
    public void Explode(int barrelId, int playerId)
    {
        Barrel barrel = null;
        lock (placedBarrels)
        {
            foreach (var barr in placedBarrels)
            {
                if (barr.Id == barrelId)
                {
                    barrel = barr;
                    break;
                }
            }
            if (barrel == null)
            {
                return;
            }
        
            placedBarrels.Remove(barrel);
        }

        InstantiateExplosion(playerId, barrel);
    }

    private void InstantiateExplosion(int playerId, Barrel barrel)
    {
        // Server or Single instantiate explosion
        if (Network.peerType == NetworkPeerType.Server || Network.peerType == NetworkPeerType.Disconnected)
        {
            // The player id is passed to the explosion object as the X Euler angle of its spawn
            // rotation.
            var rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(playerId, 0, 0);
            InstantiateObject(barrel.explosionPrefab, barrel.gameObject.transform.position, rotation, Explosion.NetworkGroupId);
            // Clears buffered RPCs in the explosion's network group right after the spawn.
            Network.RemoveRPCsInGroup(Explosion.NetworkGroupId);
        }
    }
}
