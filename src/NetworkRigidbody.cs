/*
 * Syncs a helicopter over Unity's built-in network view. The owner writes position, rotation,
 * crosshair, fire flags and visibility on each serialization. Other peers read these into a
 * newest-first buffer of up to ten snapshots. Each frame they steer the helicopter toward the
 * newest position with a smoothed speed and blend rotations between the two newest snapshots.
 * Large jumps, or becoming visible again, count as respawns and teleport it. A static clock of the
 * last received data lets clients detect silence and send pings.
 */
using Irrelevant.Assets.Resources.Objects.Helicopters.Scripts.Network;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

public class NetworkRigidbody : UnityBehaviour
{
    #region Fields

    /// <summary>
    /// Seconds of silence after which a client counts as inactive; pinging starts at half this
    /// value.
    /// </summary>
    public const int InactiveTimeout = 20;
    /// <summary>
    /// Shared by every instance, so data arriving for any helicopter counts as activity.
    /// </summary>
    private static double lastNetworkActivityTime;

    private static readonly ActionTimer<NetworkPlayer> TimerSendPing = new ActionTimer<NetworkPlayer>(PlayerFactory.SendPing, 1);

    private Helicopter h;

    /// <summary>
    /// Index 0 is the newest snapshot, and ClearOldDatas keeps at most ten.
    /// </summary>
    private readonly System.Collections.Generic.List<NetworkData> networkDatas = new System.Collections.Generic.List<NetworkData>();

    #endregion

    #region Properties

    public static bool IsInactive
    {
        get
        {
            // The server never reports itself inactive.
            if (!NetworkManager.IsServerStarted)
            {
                double inactiveTime = Network.time - lastNetworkActivityTime;
                // Integer division gives 10. After 10 s of silence, each read of this property
                // advances the ping timer, and after more than 20 s it returns true.
                if (inactiveTime > InactiveTimeout / 2)
                {
                    TimerSendPing.Tick(Network.player, Time.deltaTime);
                }

                return inactiveTime > InactiveTimeout;
            }

            return false;
        }
    }

    private Helicopter Helicopter
    {
        // Caches the component after the first lookup. Unity's null comparison means a destroyed
        // component is fetched again.
        get { return h != null ? h : (h = GetComponent<Helicopter>()); }
    }

    #endregion

    #region Methods

    public static void SetNetworkActivity()
    {
        lastNetworkActivityTime = Network.time;
    }

    protected void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        if (stream.isWriting)
        {
            if (Helicopter != null)
            {
                SendDataToServer(stream, Helicopter);
            }
        }
        else
        {
            NetworkData data = ReadDataFromRemoteClient(stream, info);

            SetNetworkActivity();

            networkDatas.Insert(0, data);
            ClearOldDatas();
        }
    }

    protected override void Update()
    {
        if (networkDatas.Count >= 2)
        {
            NetworkData endData = networkDatas[0];
            NetworkData fromData = networkDatas[1];

            var toData = new NetworkData(endData);

            double deltaTime = endData.Timestamp - fromData.Timestamp;
            var t = 0f;

            if (deltaTime > 0.0001)
            {
                // t stays 0 until the newest snapshot is older than one full interval. With
                // snapshots at 10.0 and 10.1, t is 0 at time 10.15 and 0.5 at 10.25.
                t = Mathf.Max(0, (float) ((Network.time - endData.Timestamp)/deltaTime - 1));
            }

            bool isHelicopterRespawned = IsHelicopterRespawned(endData.Position - Helicopter.Transform.position);

            if (!isHelicopterRespawned)
            {
                float syncTime = 0.2f;

                var delta = endData.Position - Helicopter.Transform.position;

                // The acceleration needed to cover the remaining distance in 0.2 s from the
                // current speed, using distance = speed times time plus half acceleration times
                // time squared. At 10 units away and speed 0 it is 500, so a 0.02 s frame raises
                // the speed to 10 and moves 0.2 units.
                float acceleration = 2 * (delta.magnitude - Helicopter.ExtrapolationVelocity * syncTime) / (syncTime * syncTime);
                Helicopter.ExtrapolationVelocity += acceleration * Time.deltaTime;
                // The speed is shared through the helicopter and kept within 0 to 1000. A negative
                // acceleration lets it slow down when it is ahead of the estimate.
                Helicopter.ExtrapolationVelocity = Mathf.Clamp(Helicopter.ExtrapolationVelocity, 0, 1000);

                delta = delta.normalized * Helicopter.ExtrapolationVelocity * Time.deltaTime;
                toData.Position = Helicopter.Transform.position + delta;

                SetHelicopterData(fromData, toData, t);
            }
            else
            {
                HelicopterRespawn(endData.Position);
            }
        }
    }

    private static bool IsHelicopterRespawned(Vector3 forward)
    {
        // A gap of 400 units or more is treated as a respawn rather than as travel.
        return forward.magnitude >= 400;
    }

    private static NetworkData ReadDataFromRemoteClient(BitStream stream, NetworkMessageInfo info)
    {
        var position = Vector3.zero;
        var crossHairPoint = Vector3.zero;
        var rotation = Quaternion.identity;
        var bodyRotation = Quaternion.identity;
        bool visible = false;

        short userOrder = 0;
        bool isFireBullet = false;
        bool isFireRocket = false;

        // The field order must match SendDataToServer exactly, because the values are read back in
        // the order they were written.
        stream.Serialize(ref position);
        stream.Serialize(ref crossHairPoint);
        stream.Serialize(ref rotation);
        stream.Serialize(ref bodyRotation);
        stream.Serialize(ref userOrder);
        stream.Serialize(ref isFireBullet);
        stream.Serialize(ref isFireRocket);
        stream.Serialize(ref visible);

        return new NetworkData
        {
            Timestamp = info.timestamp,
            Position = position,
            Rotation = rotation,
            BodyRotation = bodyRotation,
            UserOrder = userOrder,
            IsFireBullet = isFireBullet,
            IsFireRocket = isFireRocket,
            CrossHairPoint = crossHairPoint,
            Visible = visible
        };
    }

    private static void SendDataToServer(BitStream stream, Helicopter helicopter)
    {
        Vector3 position = helicopter.Transform.position;
        Vector3 crossHairPoint = helicopter.Model != null ? helicopter.Model.CrossHairPoint : Vector3.zero;
        Quaternion rotation = helicopter.Transform.rotation;
        Quaternion bodyRotation = helicopter.Model != null ? helicopter.Model.BodyObject.localRotation : Quaternion.identity;
        bool visible = helicopter.Model != null ? helicopter.Model.Visible : false;

        // Cast to short, so ids outside -32768 to 32767 wrap around.
        var userOrder = (short) helicopter.UserId;
        bool isFireBullet = helicopter.IsFireBullet;
        bool isFireRocket = helicopter.IsFireRocket;

        stream.Serialize(ref position);
        stream.Serialize(ref crossHairPoint);
        stream.Serialize(ref rotation);
        stream.Serialize(ref bodyRotation);
        stream.Serialize(ref userOrder);
        stream.Serialize(ref isFireBullet);
        stream.Serialize(ref isFireRocket);
        stream.Serialize(ref visible);
    }

    private void ClearOldDatas()
    {
        // Each read inserts one snapshot, so the count reaches at most 11, and removing index 10
        // brings it back to 10.
        if (networkDatas.Count > 10)
        {
            networkDatas.RemoveAt(10);
        }
    }

    private void HelicopterRespawn(Vector3 position)
    {
        if (Helicopter.Model != null)
        {
            Helicopter.Model.Respawn();
            Helicopter.Model.Visible = false;
        }

        Helicopter.Transform.position = position;
        // Emptying the buffer makes Update wait for two fresh snapshots before moving the
        // helicopter again.
        networkDatas.Clear();
    }

    private void SetHelicopterActivity()
    {
        if (Helicopter != null)
        {
            Helicopter.SetHelicopterActivity();
        }
    }

    private void SetHelicopterData(NetworkData from, NetworkData to, float t)
    {
        SetHelicopterActivity();

        // A change from hidden to visible is handled as a respawn teleport instead of a blend.
        if (!from.Visible && to.Visible)
        {
            HelicopterRespawn(to.Position);
        }
        else
        {
            Helicopter.UserId = to.UserOrder;
            Helicopter.IsFireBullet = to.IsFireBullet;
            Helicopter.IsFireRocket = to.IsFireRocket;

            // The position is the smoothed point from Update; only the rotations, body rotation
            // and crosshair use t.
            Helicopter.Transform.position = to.Position;
            Helicopter.Transform.rotation = Quaternion.Slerp(from.Rotation, to.Rotation, t);

            if (Helicopter.Model != null)
            {
                Helicopter.Model.BodyObject.localRotation = Quaternion.Slerp(from.BodyRotation, to.BodyRotation, t);
                Helicopter.Model.CrossHairPoint = Vector3.Lerp(from.CrossHairPoint, to.CrossHairPoint, t);
                Helicopter.Model.Visible = to.Visible;
            }
        }
    }

    #endregion
}
