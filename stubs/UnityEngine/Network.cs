// Part of the plain stand-in for the Unity engine (which can't be had here): the legacy networking
// (Network, NetworkView, RPCs, MasterServer).
// Still plain: no traffic is carried; a server or a connection can't be started, RPCs go nowhere,
// and the master server lists no hosts.
using System;

namespace UnityEngine
{
    public static class Network
    {
        public static string incomingPassword = string.Empty;

        public static bool isMessageQueueRunning = true;

        public static NetworkPeerType peerType
        {
            get { return NetworkPeerType.Disconnected; }
        }

        public static bool isClient
        {
            get { return peerType == NetworkPeerType.Client; }
        }

        public static bool isServer
        {
            get { return peerType == NetworkPeerType.Server; }
        }

        public static NetworkPlayer player
        {
            get { return new NetworkPlayer(); }
        }

        public static NetworkPlayer[] connections
        {
            get { return new NetworkPlayer[0]; }
        }

        public static double time
        {
            get { return Time.time; }
        }

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            return NetworkConnectionError.CreateSocketOrThreadFailure;
        }

        public static NetworkConnectionError Connect(string IP, int remotePort, string password)
        {
            return NetworkConnectionError.ConnectionFailed;
        }

        public static NetworkConnectionError Connect(HostData hostData, string password)
        {
            return NetworkConnectionError.ConnectionFailed;
        }

        public static void Disconnect()
        {
        }

        public static void CloseConnection(NetworkPlayer target, bool sendDisconnectionNotification)
        {
        }

        public static bool HavePublicAddress()
        {
            return false;
        }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            return Object.Instantiate(prefab, position, rotation);
        }

        public static void Destroy(GameObject gameObject)
        {
            Object.Destroy(gameObject);
        }

        public static void DestroyPlayerObjects(NetworkPlayer playerID)
        {
        }

        public static void RemoveRPCs(NetworkPlayer playerID)
        {
        }

        public static void RemoveRPCs(NetworkViewID viewID)
        {
        }

        public static void RemoveRPCsInGroup(int group)
        {
        }

        public static void SetLevelPrefix(int prefix)
        {
        }

        public static void SetSendingEnabled(int group, bool enabled)
        {
        }
    }

    public class NetworkView : Behaviour
    {
        public int group;

        public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;

        public Component observed;

        public NetworkViewID viewID;

        public bool isMine
        {
            get { return true; }
        }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
        }

        public void RPC(string name, NetworkPlayer target, params object[] args)
        {
        }
    }

    public struct NetworkViewID
    {
        internal int id;

        public static NetworkViewID unassigned
        {
            get { return new NetworkViewID(); }
        }

        public override string ToString()
        {
            return "AllocatedID: " + id;
        }
    }

    public struct NetworkPlayer
    {
        internal int index;

        public string ipAddress
        {
            get { return "127.0.0.1"; }
        }

        public string externalIP
        {
            get { return "127.0.0.1"; }
        }

        public int port
        {
            get { return 0; }
        }

        public string guid
        {
            get { return index.ToString(); }
        }

        public override string ToString()
        {
            return index.ToString();
        }
    }

    public struct NetworkMessageInfo
    {
        public double timestamp;

        public NetworkPlayer sender;

        public NetworkViewID networkView;
    }

    public class BitStream
    {
        public bool isWriting;

        public bool isReading
        {
            get { return !isWriting; }
        }

        public void Serialize(ref Vector3 value)
        {
        }

        public void Serialize(ref Quaternion value)
        {
        }

        public void Serialize(ref short value)
        {
        }

        public void Serialize(ref bool value)
        {
        }

        public void Serialize(ref float value)
        {
        }

        public void Serialize(ref int value)
        {
        }
    }

    public class HostData
    {
        public bool useNat;

        public string gameType = string.Empty;

        public string gameName = string.Empty;

        public int connectedPlayers;

        public int playerLimit;

        public string[] ip = new string[0];

        public int port;

        public bool passwordProtected;

        public string comment = string.Empty;

        public string guid = string.Empty;
    }

    public static class MasterServer
    {
        public static string ipAddress = "127.0.0.1";

        public static int port = 23466;

        public static bool dedicatedServer;

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
        }

        public static void UnregisterHost()
        {
        }

        public static void RequestHostList(string gameTypeName)
        {
        }

        public static HostData[] PollHostList()
        {
            return new HostData[0];
        }

        public static void ClearHostList()
        {
        }
    }

    public enum MasterServerEvent
    {
        RegistrationFailedGameName = 0,
        RegistrationFailedGameType = 1,
        RegistrationFailedNoServer = 2,
        RegistrationSucceeded = 3,
        HostListReceived = 4
    }

    public enum NetworkConnectionError
    {
        NoError = 0,
        RSAPublicKeyMismatch = 21,
        InvalidPassword = 23,
        ConnectionFailed = 15,
        TooManyConnectedPlayers = 18,
        ConnectionBanned = 22,
        AlreadyConnectedToServer = 16,
        AlreadyConnectedToAnotherServer = -1,
        CreateSocketOrThreadFailure = -2,
        IncorrectParameters = -3,
        EmptyConnectTarget = -4,
        InternalDirectConnectFailed = -5,
        NATTargetNotConnected = 69,
        NATTargetConnectionLost = 71,
        NATPunchthroughFailed = 73
    }

    public enum NetworkDisconnection
    {
        LostConnection = 20,
        Disconnected = 19
    }

    public enum NetworkPeerType
    {
        Disconnected = 0,
        Server = 1,
        Client = 2,
        Connecting = 3
    }

    public enum NetworkStateSynchronization
    {
        Off = 0,
        ReliableDeltaCompressed = 1,
        Unreliable = 2
    }

    public enum RPCMode
    {
        Server = 0,
        Others = 1,
        OthersBuffered = 5,
        All = 2,
        AllBuffered = 6
    }
}
