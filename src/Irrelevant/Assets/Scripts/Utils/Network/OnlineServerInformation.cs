/*
 * Builds server information from a Unity HostData entry. The descriptive fields come from parsing
 * the host's comment. The player count follows the HostData when one is present. NAT use depends
 * on whether this machine lacks a public address.
 */
namespace Irrelevant.Assets.Scripts.Utils.Network
{
    using UnityEngine;

    public class OnlineServerInformation : ServerInformation
    {
        /// <summary>
        /// In the copying constructor, HostData stays null, so ConnectedPlayers returns the parsed
        /// value.
        /// </summary>
        public OnlineServerInformation(ServerInformation serverInformation) : base(serverInformation)
        {
        }

        public OnlineServerInformation(HostData hostData)
        {
            HostData = hostData;
            ParseAndSetInformation(hostData.comment);
        }

        public override int ConnectedPlayers
        {
            get { return HostData != null ? HostData.connectedPlayers : base.ConnectedPlayers; }
            set { base.ConnectedPlayers = value; }
        }

        public HostData HostData { get; private set; }

        public override bool UseNat
        {
            get { return !Network.HavePublicAddress(); }
        }
    }
}
