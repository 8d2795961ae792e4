/*
 * Tracks IRCM objects launched by helicopters so that rockets can be matched against them.
 * LaunchIRCM sends an RPC, or runs the handler locally when RpcCall returns false. The handler
 * spawns two prefab instances per launch and gives each an id from a counter that is also bumped
 * on other peers. It records each IRCM in two static maps: id to object, and parent helicopter id
 * to that helicopter's ids. GetBestMatchIRCM takes the first of a target's IRCMs whose squared
 * distance to a rocket lies inside a band and unregisters it, so this lookup returns each IRCM at
 * most once; destruction also unregisters it.
 */
using System.Collections.Generic;
using UnityEngine;

public class IRCMManager : UnityBehaviour
{
    /// <summary>
    /// Both bounds are squared distances, because GetBestMatchIRCM compares them with
    /// GetSquaredDistanceTo: 2500 is 50 units and 4000000 is 2000 units.
    /// </summary>
    public const float MinimumRocketDistance = 2500f;
    public const float MaximumRocketDistance = 4000000f;

    private const int MaxIRCM = 6;

    private static string IRCMPrefabPath = "Objects/Weapons/IRCMPrefab";

    /// <summary>
    /// RemoveIRCM and GetIRCMsByParentId take this lock around their dictionary access.
    /// </summary>
    private static Object syncObject = new Object();
    /// <summary>
    /// Holds the last id handed out. It starts at 0 and is incremented before use, so the first
    /// IRCM gets id 1.
    /// </summary>
    private static int uidGenerator = 0;
    private static IRCMManager _instance = null;

    public static IRCMManager Instance
    {
        get
        {
            return _instance;
        }
        private set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// Both maps are static, so they belong to the class rather than to any one manager instance.
    /// </summary>
    private static Dictionary<int, IRCM> allLaunchedIRCM = new Dictionary<int, IRCM>(); // id IRCM to IRCM
    private static Dictionary<int, List<int>> launchedIRCMbyParent = new Dictionary<int, List<int>>(); // id parent to ids IRCM

    /// <summary>
    /// Does nothing without a manager instance. When RpcCall returns false the handler is invoked
    /// directly, so the IRCMs are still spawned here. Either way the parent's energy is then set to
    /// 0.
    /// </summary>
    public static void LaunchIRCM(Helicopter parent)
    {
        if (Instance == null)
        {
            return;
        }

        bool isRpc = Instance.RpcCall(Assets.Scripts.Utils.RpcFunction.RPCInstantiateIRCM, new object[] { parent.UserId, parent.Transform.position, parent.Transform.up, parent.Transform.forward, parent.ExtrapolationVelocity });
        if (!isRpc)
        {
            Instance.RPCInstantiateIRCM(parent.UserId, parent.Transform.position, parent.Transform.up, parent.Transform.forward, parent.ExtrapolationVelocity);
        }

        parent.HelicopterInfo.Energy = 0;
    }

    public static void OnIRCMDestroy(IRCM sender)
    {
        RemoveIRCM(sender);
    }

    /// <summary>
    /// Removing an absent id leaves both maps unchanged, because Dictionary.Remove and List.Remove
    /// just return false. Deleting the parent key once its list empties is what makes
    /// IsHelicopterLaunchedIRCM return false.
    /// </summary>
    public static void RemoveIRCM(IRCM ircm)
    {
        lock (syncObject)
        {
            allLaunchedIRCM.Remove(ircm.UniqueId);

            if (launchedIRCMbyParent.ContainsKey(ircm.ParentId))
            {
                launchedIRCMbyParent[ircm.ParentId].Remove(ircm.UniqueId);

                if (launchedIRCMbyParent[ircm.ParentId].Count == 0)
                {
                    launchedIRCMbyParent.Remove(ircm.ParentId);
                }
            }
        }
    }

    /// <summary>
    /// Returns a new list, which is empty when the helicopter has none. Ids that are no longer in
    /// allLaunchedIRCM are skipped.
    /// </summary>
    public static List<IRCM> GetIRCMsByParentId(int helicopterId)
    {
        List<IRCM> ircmsFound = new List<IRCM>();

        lock (syncObject)
        {
            if (launchedIRCMbyParent.ContainsKey(helicopterId))
            {
                foreach (int ircmUniqueId in launchedIRCMbyParent[helicopterId])
                {
                    if (allLaunchedIRCM.ContainsKey(ircmUniqueId))
                    {
                        ircmsFound.Add(allLaunchedIRCM[ircmUniqueId]);
                    }
                }
            }
        }

        return ircmsFound;
    }

    public static IRCM GetBestMatchIRCM(Vector3 autoRocketPosition, Helicopter target )
    {
        return GetBestMatchIRCM( autoRocketPosition, target.UserId );
    }

    public static IRCM GetBestMatchIRCM( Vector3 autoRocketPosition, int target )
    {
        List<IRCM> ircms = GetIRCMsByParentId(target);

        // RemoveIRCM inside the loop changes the maps, not this copied list, and the method
        // returns right after it.
        foreach (IRCM ircm in ircms)
        {
            float distance = ircm.GetSquaredDistanceTo(autoRocketPosition);

            // Both bounds are exclusive. For example, an IRCM 30 units away (900) or 2500 units
            // away (6250000) is rejected, while one 100 units away (10000) matches. The first
            // match in list order wins, not the nearest.
            if(distance > MinimumRocketDistance && distance < MaximumRocketDistance)
            {
                RemoveIRCM(ircm);
                return ircm;
            }
        }
        return null;
    }
	
	/// <summary>
	/// Returns true while at least one IRCM from this helicopter is still registered, because empty
	/// parent lists are deleted.
	/// </summary>
	public static bool IsHelicopterLaunchedIRCM( int heliId )
	{
		return launchedIRCMbyParent.ContainsKey( heliId );
	}

    /// <summary>
    /// Each new instance replaces the static Instance, which LaunchIRCM and NextUniqueId use.
    /// </summary>
    protected override void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Spawns two IRCMs at the helicopter's position that differ only in the last Init argument,
    /// false then true. Each takes its own NextUniqueId. An instance without an IRCM component is
    /// not registered.
    /// </summary>
    [RPC]
    void RPCInstantiateIRCM(int helicopterId, Vector3 position, Vector3 vectorUp, Vector3 heliForward, float heliSpeed)
    {
        GameObject ircmObject = (GameObject)Instantiate(Resources.Load(IRCMPrefabPath), position, Quaternion.identity);
        if (ircmObject != null)
        {
            IRCM ircm = ircmObject.GetComponent<IRCM>();
            if (ircm != null)
            {
                ircm.Init(helicopterId, position, vectorUp, heliForward, heliSpeed, NextUniqueId, false);
                AddToDictionaries(ircm);
            }
        }

        ircmObject = (GameObject)Instantiate(Resources.Load(IRCMPrefabPath), position, Quaternion.identity);
        if (ircmObject != null)
        {
            IRCM ircm = ircmObject.GetComponent<IRCM>();
            if (ircm != null)
            {
                ircm.Init(helicopterId, position, vectorUp, heliForward, heliSpeed, NextUniqueId, true);
                AddToDictionaries(ircm);
            }
        }
    }

    /// <summary>
    /// Called locally and as an RPC, so receiving peers advance their counters as well.
    /// </summary>
    [RPC]
    void UpdateUniqueId()
    {
        uidGenerator++;
    }

    /// <summary>
    /// When connected, tells the other peers to increment, then increments locally and returns the
    /// new value. For example, a counter at 4 yields id 5, and one launch, which needs two ids,
    /// advances the counter by two.
    /// </summary>
    private static int NextUniqueId
    {
        get 
        {
            if (Network.peerType != NetworkPeerType.Disconnected)
            {
                Instance.NetworkView.RPC("UpdateUniqueId", RPCMode.Others);
            }
            
            Instance.UpdateUniqueId();

            return uidGenerator;
        }
    }

    /// <summary>
    /// Dictionary.Add throws if the unique id is already registered. A parent's list is created
    /// with its first IRCM.
    /// </summary>
    private void AddToDictionaries(IRCM theIrcm)
    {
        allLaunchedIRCM.Add(theIrcm.UniqueId, theIrcm);
        if (launchedIRCMbyParent.ContainsKey(theIrcm.ParentId))
        {
            launchedIRCMbyParent[theIrcm.ParentId].Add(theIrcm.UniqueId);
        }
        else
        {
            launchedIRCMbyParent.Add(theIrcm.ParentId, new List<int>() { theIrcm.UniqueId });
        }
    }
}
