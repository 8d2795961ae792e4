/*
 * Holds one snapshot of a helicopter's networked state: pose, aim point, firing flags, visibility,
 * an order value and a timestamp. The copy constructor copies every field, and since all of them
 * are value types, the copy shares nothing with its source.
 */
using UnityEngine;

namespace Irrelevant.Assets.Resources.Objects.Helicopters.Scripts.Network
{
    public class NetworkData
    {
        public Quaternion BodyRotation;
        public Vector3 CrossHairPoint;
        public short UserOrder;
        public bool IsFireBullet;
        public bool IsFireRocket;
        public bool Visible;
        public Vector3 Position;
        public Quaternion Rotation;
        public double Timestamp;

        public NetworkData(NetworkData networkData)
        {
            BodyRotation = networkData.BodyRotation;
            CrossHairPoint = networkData.CrossHairPoint;
            IsFireBullet = networkData.IsFireBullet;
            IsFireRocket = networkData.IsFireRocket;
            Position = networkData.Position;
            Rotation = networkData.Rotation;
            UserOrder = networkData.UserOrder;
            Timestamp = networkData.Timestamp;
            Visible = networkData.Visible;
        }

        public NetworkData()
        {
        }
    }
}
