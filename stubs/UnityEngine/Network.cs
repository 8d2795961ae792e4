// Part of the plain stand-in for the Unity engine (which can't be had here): the legacy networking
// (Network, NetworkView, RPCs, state sync, MasterServer), carrying real traffic over TCP on the
// loopback between processes of the game.
// - A server listens on 127.0.0.1 at the port InitializeServer names; Connect reaches a server on
//   this machine (whatever address the game names, only the loopback is dialled). The server is
//   player 0, clients are numbered from 1 as they join. Everything goes through the server, which
//   runs what is meant for it and passes the rest on.
// - RPCs go by name with their arguments (NetworkWire.cs) to the NetworkView of the same id on each
//   peer, whose scripts run their [RPC] method of that name. The server keeps the buffered ones and
//   replays them to players who join later, until RemoveRPCs drops them. Network.Instantiate makes
//   the prefab of that name on every peer (a buffered call too), SetSendingEnabled mutes a group,
//   isMessageQueueRunning holds what arrives.
// - Views that a scene builder makes are numbered by their order in the scene and the level
//   prefix, so that each peer building the same scene gives them the same ids; views that
//   Network.Instantiate makes are numbered by their owner.
// - The frame loop (Host.Frame) calls BeginFrame, which takes in what arrived and delivers it, and
//   EndFrame, which sends the state of the views this peer owns (OnSerializeNetworkView of the
//   observed script) and a frame mark with this peer's Network.time; a client's Network.time
//   follows the server's.
// - A run whose frames are not paced to real time waits between frames for a peer's next frame
//   mark, at most a frame's real time (NetworkTraffic.WaitForPeers), so that processes keep step:
//   a client with its server, a server with the first of its clients to go on (alone, it runs at
//   real time).
// - MasterServer talks to the master server stand-in (stubs/GameServer) at the address the
//   MASTER_SERVER setting names (host:port, default 127.0.0.1:23466), never to the ipAddress and
//   port the game sets; its answers arrive as messages at the next frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.Hosting;

namespace UnityEngine
{
    /// <summary>
    /// Keeps one shared state for the whole process: the list of connections, an inbox of deferred
    /// callbacks and received messages, the map from view id to NetworkView, and the server's list
    /// of buffered messages. Every message is an object array whose first element is its kind.
    /// Calls carry sender, view id, group, name, mode and target at indexes 1 to 6, with their
    /// arguments after; spawns share the first four slots, which lets RemoveRPCs and Pass index
    /// buffered calls and spawns alike. Callbacks raised inside InitializeServer, Connect and Poll
    /// wait in the inbox until the next BeginFrame, while Disconnect broadcasts at once.
    /// </summary>
    public static class Network
    {
        #region Message kinds and state

        private const int Join = 1;

        private const int Accept = 2;

        private const int Refuse = 3;

        private const int Call = 4;

        private const int Spawn = 5;

        private const int State = 6;

        private const int Remove = 7;

        private const int DropCalls = 8;

        private const int Mark = 9;

        /// <summary>The mode of an RPC sent to one player.</summary>
        internal const int ToPlayer = -1;

        private const int SceneViewsPerLevel = 1000;

        private static readonly List<Link> links = new List<Link>();

        private static readonly List<Action> inbox = new List<Action>();

        private static readonly Dictionary<NetworkViewID, NetworkView> views = new Dictionary<NetworkViewID, NetworkView>();

        private static readonly List<object[]> buffered = new List<object[]>();

        private static readonly HashSet<int> mutedGroups = new HashSet<int>();

        private static readonly Dictionary<string, MethodInfo> rpcMethods = new Dictionary<string, MethodInfo>();

        private static TcpListener listener;

        private static NetworkPeerType peer = NetworkPeerType.Disconnected;

        private static NetworkPlayer self;

        private static int nextPlayer;

        private static int lastView;

        private static int levelPrefix;

        private static int maxConnections;

        private static double syncedTime;

        private static float syncedAt;

        #endregion

        public static string incomingPassword = string.Empty;

        public static bool isMessageQueueRunning = true;

        public static NetworkPeerType peerType
        {
            get { return peer; }
        }

        public static bool isClient
        {
            get { return peer == NetworkPeerType.Client; }
        }

        public static bool isServer
        {
            get { return peer == NetworkPeerType.Server; }
        }

        public static NetworkPlayer player
        {
            get { return self; }
        }

        /// <summary>On a server the clients that joined; on a client the server.</summary>
        public static NetworkPlayer[] connections
        {
            get { return Joined().Select(l => l.Player).ToArray(); }
        }

        /// <summary>A server's (or a lone game's) own time; a client follows the server's time.</summary>
        public static double time
        {
            get { return peer == NetworkPeerType.Client ? syncedTime + (Time.time - syncedAt) : Time.time; }
        }

        internal static bool UsesNat { get; private set; }

        internal static int MaxConnections
        {
            get { return maxConnections; }
        }

        #region Connections

        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (peer != NetworkPeerType.Disconnected)
            {
                Debug.LogError("Failed to initialize network interface: already connected.");
                return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            }
            try
            {
                listener = new TcpListener(IPAddress.Loopback, listenPort);
                listener.Start();
            }
            catch (SocketException)
            {
                listener = null;
                Debug.LogError("Failed to initialize network interface. Is the listen port already in use?");
                return NetworkConnectionError.CreateSocketOrThreadFailure;
            }
            peer = NetworkPeerType.Server;
            self = new NetworkPlayer(0, listenPort);
            maxConnections = connections;
            // useNat is only stored here, for MasterServer to report when registering, and no NAT
            // punchthrough is attempted, whereas Unity routes a server started with useNat through
            // a NAT facilitator.
            UsesNat = useNat;
            nextPlayer = 1;
            buffered.Clear();
            inbox.Add(delegate { Host.Broadcast("OnServerInitialized", self); });
            return NetworkConnectionError.NoError;
        }

        public static NetworkConnectionError Connect(string IP, int remotePort, string password)
        {
            if (peer != NetworkPeerType.Disconnected)
            {
                Debug.LogError("Failed to connect: already connected.");
                return NetworkConnectionError.AlreadyConnectedToAnotherServer;
            }
            var client = new TcpClient();
            try
            {
                client.Connect(IPAddress.Loopback, remotePort);
            }
            catch (SocketException)
            {
                client.Close();
                inbox.Add(delegate { Host.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed); });
                return NetworkConnectionError.NoError;
            }
            var link = new Link(client);
            link.Player = new NetworkPlayer(0, remotePort);
            links.Add(link);
            peer = NetworkPeerType.Connecting;
            link.Send(Join, password ?? string.Empty);
            return NetworkConnectionError.NoError;
        }

        public static NetworkConnectionError Connect(HostData hostData, string password)
        {
            return Connect(hostData.ip.Length > 0 ? hostData.ip[0] : string.Empty, hostData.port, password);
        }

        /// <summary>
        /// Unity's Disconnect takes an optional timeout in milliseconds, but this stub takes none
        /// and closes every link at once; messages already queued on a link are still written out
        /// by its writer thread before its socket closes.
        /// </summary>
        public static void Disconnect()
        {
            if (peer == NetworkPeerType.Disconnected)
            {
                return;
            }
            foreach (var link in links)
            {
                link.Close();
            }
            links.Clear();
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            peer = NetworkPeerType.Disconnected;
            self = new NetworkPlayer();
            buffered.Clear();
            Host.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }

        public static bool HavePublicAddress()
        {
            // Always false in this stub, whereas Unity reports whether this machine has a public
            // IP address.
            return false;
        }

        private static IEnumerable<Link> Joined()
        {
            return links.Where(l => l.Joined).ToArray();
        }

        /// <summary>A server admits a client that asked to join, or refuses it.</summary>
        private static void Admit(Link link, string password)
        {
            var refusal = NetworkConnectionError.NoError;
            if (!string.IsNullOrEmpty(incomingPassword) && password != incomingPassword)
            {
                refusal = NetworkConnectionError.InvalidPassword;
            }
            else if (Joined().Count() >= maxConnections)
            {
                refusal = NetworkConnectionError.TooManyConnectedPlayers;
            }
            if (refusal != NetworkConnectionError.NoError)
            {
                link.Send(Refuse, (int) refusal);
                link.Close();
                links.Remove(link);
                return;
            }
            link.Player = new NetworkPlayer(nextPlayer++, 0);
            link.Joined = true;
            link.Send(Accept, link.Player.index, time);
            foreach (var message in buffered)
            {
                link.Send(message);
            }
            Host.Broadcast("OnPlayerConnected", link.Player);
            MasterServer.UpdatePlayers();
        }

        /// <summary>A connection ended: its player left the server, or this client lost its server.</summary>
        private static void Ended(Link link)
        {
            if (link.Dropped)
            {
                return;
            }
            link.Close();
            links.Remove(link);
            if (peer == NetworkPeerType.Server)
            {
                if (link.Joined)
                {
                    Host.Broadcast("OnPlayerDisconnected", link.Player);
                    MasterServer.UpdatePlayers();
                }
                return;
            }
            var was = peer;
            peer = NetworkPeerType.Disconnected;
            self = new NetworkPlayer();
            if (was == NetworkPeerType.Connecting)
            {
                Host.Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
            }
            else
            {
                Host.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
            }
        }

        #endregion

        #region Objects and views

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            if (peer != NetworkPeerType.Server && peer != NetworkPeerType.Client)
            {
                return Object.Instantiate(prefab, position, rotation);
            }
            var component = prefab as Component;
            var root = component != null ? component.gameObject : (GameObject) prefab;
            var first = new NetworkViewID(self.index, lastView + 1);
            lastView += root.GetComponentsInChildren<NetworkView>(true).Length;
            var message = new object[] {Spawn, self, first, group, root.name, position, rotation};
            Send(message, true);
            return Make(message, root);
        }

        public static void Destroy(GameObject gameObject)
        {
            var view = gameObject.GetComponent<NetworkView>();
            if (view != null && view.viewID != NetworkViewID.unassigned && (isServer || isClient))
            {
                Send(new object[] {Remove, view.viewID}, false);
            }
            Object.Destroy(gameObject);
        }

        public static void Destroy(NetworkViewID viewID)
        {
            NetworkView view;
            if (views.TryGetValue(viewID, out view) && view != null)
            {
                Destroy(view.gameObject);
            }
        }

        public static void DestroyPlayerObjects(NetworkPlayer playerID)
        {
            foreach (var view in views.Values.ToArray())
            {
                if (view != null && view.viewID.owner == playerID.index && view.viewID.id > 0)
                {
                    Destroy(view.gameObject);
                }
            }
        }

        public static void RemoveRPCs(NetworkPlayer playerID)
        {
            buffered.RemoveAll(m => ((NetworkPlayer) m[1]).index == playerID.index);
        }

        public static void RemoveRPCs(NetworkViewID viewID)
        {
            if (isClient)
            {
                links[0].Send(DropCalls, viewID);
            }
            buffered.RemoveAll(m => (NetworkViewID) m[2] == viewID);
        }

        public static void RemoveRPCsInGroup(int group)
        {
            buffered.RemoveAll(m => (int) m[3] == group);
        }

        public static void SetLevelPrefix(int prefix)
        {
            levelPrefix = prefix;
        }

        public static void SetSendingEnabled(int group, bool enabled)
        {
            if (enabled)
            {
                mutedGroups.Remove(group);
            }
            else
            {
                mutedGroups.Add(group);
            }
        }

        /// <summary>Numbers the views a scene builder made, in the order it made them, with the level prefix.</summary>
        internal static void NumberSceneViews(IEnumerable<GameObject> built)
        {
            int order = 0;
            foreach (var go in built.Where(o => !o.InPrefab))
            {
                foreach (var view in go.components.OfType<NetworkView>())
                {
                    view.viewID = new NetworkViewID(0, -(levelPrefix * SceneViewsPerLevel + ++order));
                    views[view.viewID] = view;
                }
            }
        }

        /// <summary>Makes a network-instantiated object: the prefab copied, its views numbered from the message's id.</summary>
        private static GameObject Make(object[] message, GameObject prefab)
        {
            var first = (NetworkViewID) message[2];
            var made = (GameObject) Cloner.Clone(prefab, (Vector3) message[5], (Quaternion) message[6], delegate(GameObject copy)
                {
                    int id = first.id;
                    foreach (var view in copy.GetComponentsInChildren<NetworkView>(true))
                    {
                        view.viewID = new NetworkViewID(first.owner, id++);
                        view.group = (int) message[3];
                        views[view.viewID] = view;
                    }
                });
            var info = new NetworkMessageInfo {sender = (NetworkPlayer) message[1], networkView = first, timestamp = time};
            foreach (var script in made.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Host.SendMessageTo(script, "OnNetworkInstantiate", info);
            }
            return made;
        }

        #endregion

        #region RPCs and state

        internal static void SendRpc(NetworkView view, string name, int mode, int target, object[] args)
        {
            if (peer != NetworkPeerType.Server && peer != NetworkPeerType.Client)
            {
                Debug.LogError("Can't send RPC function since no connection was started.");
                return;
            }
            var message = new object[7 + args.Length];
            message[0] = Call;
            message[1] = self;
            message[2] = view.viewID;
            message[3] = view.group;
            message[4] = name;
            message[5] = mode;
            message[6] = target;
            args.CopyTo(message, 7);
            if (!mutedGroups.Contains(view.group) && !(mode == ToPlayer && target == self.index))
            {
                Send(message, mode == (int) RPCMode.AllBuffered || mode == (int) RPCMode.OthersBuffered);
            }
            if (RunsHere(message))
            {
                Run(message);
            }
        }

        /// <summary>Whether an RPC is meant for this peer (the server passes on the rest).</summary>
        private static bool RunsHere(object[] message)
        {
            int mode = (int) message[5];
            if (mode == ToPlayer)
            {
                return (int) message[6] == self.index;
            }
            if (mode == (int) RPCMode.Server)
            {
                return isServer;
            }
            if (mode == (int) RPCMode.Others || mode == (int) RPCMode.OthersBuffered)
            {
                return ((NetworkPlayer) message[1]).index != self.index;
            }
            return true;
        }

        /// <summary>Sends what this peer originates: a client to its server, a server to its clients (keeping it if buffered).</summary>
        private static void Send(object[] message, bool keep)
        {
            if (isClient)
            {
                links[0].Send(message);
            }
            else if (isServer)
            {
                Pass(message, null, keep);
            }
        }

        /// <summary>A server passes a message on to the clients it is meant for, but not back to where it came from.</summary>
        private static void Pass(object[] message, Link from, bool keep)
        {
            if (keep)
            {
                buffered.Add(message);
            }
            bool call = (int) message[0] == Call;
            foreach (var link in Joined())
            {
                if (link == from || (call && (int) message[5] == (int) RPCMode.Server))
                {
                    continue;
                }
                if (!call || (int) message[5] != ToPlayer || (int) message[6] == link.Player.index)
                {
                    link.Send(message);
                }
            }
        }

        /// <summary>Runs an RPC here: the [RPC] method of that name on each script of the view's object.</summary>
        private static void Run(object[] message)
        {
            var id = (NetworkViewID) message[2];
            var name = (string) message[4];
            NetworkView view;
            if (!views.TryGetValue(id, out view) || view == null)
            {
                Debug.LogError("Could't invoke RPC function '" + name + "' because the networkView '" + id + "' doesn't exist");
                return;
            }
            var info = new NetworkMessageInfo {sender = (NetworkPlayer) message[1], networkView = id, timestamp = time};
            bool found = false;
            foreach (var script in view.gameObject.GetComponents<MonoBehaviour>())
            {
                var method = FindRpc(script.GetType(), name);
                if (method == null)
                {
                    continue;
                }
                found = true;
                var parameters = method.GetParameters();
                var args = new object[parameters.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    args[i] = 7 + i < message.Length ? message[7 + i] : parameters[i].ParameterType == typeof (NetworkMessageInfo) ? info : parameters[i].DefaultValue;
                }
                Host.Run(script, method, args);
            }
            if (!found)
            {
                Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + view.gameObject.name + "'");
            }
        }

        private static MethodInfo FindRpc(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo method;
            if (!rpcMethods.TryGetValue(key, out method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.IsDefined(typeof (RPC), true));
                }
                rpcMethods[key] = method;
            }
            return method;
        }

        /// <summary>Sends the state of the views this peer owns that observe a script (OnSerializeNetworkView).</summary>
        private static void SendStates()
        {
            foreach (var pair in views.ToArray())
            {
                var view = pair.Value;
                if (view == null)
                {
                    views.Remove(pair.Key);
                    continue;
                }
                var script = view.observed as MonoBehaviour;
                if (script == null || !view.isMine || !view.enabled || !view.gameObject.activeInHierarchy ||
                    view.stateSynchronization == NetworkStateSynchronization.Off || mutedGroups.Contains(view.group))
                {
                    continue;
                }
                var stream = new BitStream();
                var info = new NetworkMessageInfo {sender = self, networkView = view.viewID, timestamp = time};
                Host.SendMessageTo(script, "OnSerializeNetworkView", stream, info);
                var data = stream.ToArray();
                // State goes out at every EndFrame whenever the script wrote anything, for any
                // stateSynchronization other than Off. Unity sends at Network.sendRate, and for
                // ReliableDeltaCompressed it sends only when the state changed.
                if (data.Length > 0)
                {
                    Send(new object[] {State, self, view.viewID, time, data}, false);
                }
            }
        }

        private static void ReadState(object[] message)
        {
            NetworkView view;
            if (views.TryGetValue((NetworkViewID) message[2], out view) && view != null && view.observed is MonoBehaviour)
            {
                var info = new NetworkMessageInfo {sender = (NetworkPlayer) message[1], networkView = view.viewID, timestamp = (double) message[3]};
                Host.SendMessageTo((MonoBehaviour) view.observed, "OnSerializeNetworkView", new BitStream((byte[]) message[4]), info);
            }
        }

        #endregion

        #region Traffic

        /// <summary>Called by the frame loop first: takes in what arrived, then delivers it unless the queue is held.</summary>
        internal static void BeginFrame()
        {
            Poll();
            if (isClient && links[0].Marks > links[0].Synced)
            {
                links[0].Synced = links[0].Marks;
                syncedTime = links[0].MarkTime;
                syncedAt = Time.time;
            }
            MasterServer.Deliver();
            while (inbox.Count > 0 && isMessageQueueRunning)
            {
                var next = inbox[0];
                inbox.RemoveAt(0);
                next();
            }
        }

        /// <summary>Called by the frame loop last: sends the owned views' state and this frame's mark.</summary>
        internal static void EndFrame()
        {
            if (!Joined().Any())
            {
                return;
            }
            SendStates();
            foreach (var link in Joined())
            {
                link.Send(Mark, time);
            }
        }

        /// <summary>Reads what arrived on every connection (and takes new ones on a server) into the inbox.</summary>
        private static void Poll()
        {
            while (listener != null && listener.Pending())
            {
                links.Add(new Link(listener.AcceptTcpClient()));
            }
            foreach (var link in links.ToArray())
            {
                var from = link;
                foreach (var message in link.Read())
                {
                    if ((int) message[0] == Mark)
                    {
                        link.Marks++;
                        link.MarkTime = (double) message[1];
                        continue;
                    }
                    var received = message;
                    inbox.Add(delegate { Receive(from, received); });
                }
                if (link.Closed && !link.EndQueued)
                {
                    link.EndQueued = true;
                    inbox.Add(delegate { Ended(from); });
                }
            }
        }

        private static void Receive(Link link, object[] message)
        {
            if (link.Dropped)
            {
                return;
            }
            switch ((int) message[0])
            {
                case Join:
                    Admit(link, (string) message[1]);
                    break;
                case Accept:
                    self = new NetworkPlayer((int) message[1], 0);
                    syncedTime = (double) message[2];
                    syncedAt = Time.time;
                    link.Joined = true;
                    peer = NetworkPeerType.Client;
                    Host.Broadcast("OnConnectedToServer");
                    break;
                case Refuse:
                    link.Close();
                    links.Remove(link);
                    peer = NetworkPeerType.Disconnected;
                    Host.Broadcast("OnFailedToConnect", (NetworkConnectionError) (int) message[1]);
                    break;
                case Call:
                    if (isServer)
                    {
                        Pass(message, link, (int) message[5] == (int) RPCMode.AllBuffered || (int) message[5] == (int) RPCMode.OthersBuffered);
                    }
                    if (RunsHere(message))
                    {
                        Run(message);
                    }
                    break;
                case Spawn:
                    if (isServer)
                    {
                        Pass(message, link, true);
                    }
                    var prefab = Host.FindPrefab((string) message[4]);
                    if (prefab != null)
                    {
                        Make(message, prefab);
                    }
                    break;
                case State:
                    if (isServer)
                    {
                        Pass(message, link, false);
                    }
                    ReadState(message);
                    break;
                case Remove:
                    if (isServer)
                    {
                        Pass(message, link, false);
                    }
                    NetworkView view;
                    if (views.TryGetValue((NetworkViewID) message[1], out view) && view != null)
                    {
                        Object.Destroy(view.gameObject);
                    }
                    break;
                case DropCalls:
                    RemoveRPCs((NetworkViewID) message[1]);
                    break;
            }
        }

        /// <summary>
        /// Waits until a peer has sent its next frame mark (a server without clients waits the
        /// whole time), or the time given is up.
        /// </summary>
        internal static void WaitForPeers(TimeSpan most)
        {
            if (peer == NetworkPeerType.Disconnected)
            {
                return;
            }
            var until = DateTime.UtcNow + most;
            while (true)
            {
                Poll();
                var joined = Joined().ToList();
                if (peer == NetworkPeerType.Connecting ? inbox.Count > 0 : joined.Any(l => l.Marks > l.Seen))
                {
                    break;
                }
                var left = until - DateTime.UtcNow;
                if (left <= TimeSpan.Zero)
                {
                    break;
                }
                var sockets = links.Where(l => !l.Closed && !l.Dropped).Select(l => l.Socket).ToList();
                if (listener != null)
                {
                    sockets.Add(listener.Server);
                }
                try
                {
                    if (sockets.Count == 0)
                    {
                        Thread.Sleep(left);
                    }
                    else
                    {
                        Socket.Select(sockets, null, null, (int) (left.TotalMilliseconds * 1000));
                    }
                }
                catch (ObjectDisposedException)
                {
                }
            }
            foreach (var link in links)
            {
                link.Seen = link.Marks;
            }
        }

        /// <summary>
        /// One connection to a peer: messages in as they are read between frames, out through a
        /// thread of its own, so that a peer that reads nothing for a while holds up no one.
        /// </summary>
        private sealed class Link
        {
            private readonly TcpClient client;

            private readonly List<byte> received = new List<byte>();

            private readonly byte[] chunk = new byte[65536];

            private readonly BlockingCollection<byte[]> outgoing = new BlockingCollection<byte[]>();

            private volatile bool closed;

            public NetworkPlayer Player;

            public bool Joined;

            public bool Dropped;

            public bool EndQueued;

            public int Marks;

            public int Seen;

            public int Synced;

            public double MarkTime;

            public Link(TcpClient client)
            {
                this.client = client;
                client.NoDelay = true;
                var writer = new Thread(Write);
                writer.IsBackground = true;
                writer.Start();
            }

            public Socket Socket
            {
                get { return client.Client; }
            }

            /// <summary>True once the peer has gone (or the connection broke).</summary>
            public bool Closed
            {
                get { return closed; }
            }

            public void Send(params object[] message)
            {
                if (!Dropped && !closed)
                {
                    outgoing.Add(NetworkWire.Pack(message));
                }
            }

            /// <summary>The whole messages received so far; marks the link closed once its peer has gone.</summary>
            public List<object[]> Read()
            {
                if (Dropped || closed)
                {
                    return new List<object[]>();
                }
                try
                {
                    while (client.Available > 0)
                    {
                        int count = client.GetStream().Read(chunk, 0, chunk.Length);
                        received.AddRange(chunk.Take(count));
                    }
                    if (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0)
                    {
                        closed = true;
                    }
                }
                catch (IOException)
                {
                    closed = true;
                }
                catch (SocketException)
                {
                    closed = true;
                }
                catch (ObjectDisposedException)
                {
                    closed = true;
                }
                catch (InvalidOperationException)
                {
                    // GetStream on a socket whose peer has already gone.
                    closed = true;
                }
                return NetworkWire.Unpack(received);
            }

            /// <summary>Stops reading; what was sent still goes out before the connection closes.</summary>
            public void Close()
            {
                Dropped = true;
                outgoing.CompleteAdding();
            }

            private void Write()
            {
                try
                {
                    foreach (var bytes in outgoing.GetConsumingEnumerable())
                    {
                        client.GetStream().Write(bytes, 0, bytes.Length);
                    }
                }
                catch (Exception)
                {
                    closed = true;
                }
                client.Close();
            }
        }

        #endregion
    }

    public class NetworkView : Behaviour
    {
        public int group;

        public NetworkStateSynchronization stateSynchronization = NetworkStateSynchronization.ReliableDeltaCompressed;

        public Component observed;

        public NetworkViewID viewID;

        public bool isMine
        {
            get { return viewID.isMine; }
        }

        public void RPC(string name, RPCMode mode, params object[] args)
        {
            Network.SendRpc(this, name, (int) mode, 0, args);
        }

        public void RPC(string name, NetworkPlayer target, params object[] args)
        {
            Network.SendRpc(this, name, Network.ToPlayer, target.index, args);
        }
    }

    public struct NetworkViewID
    {
        /// <summary>
        /// An internal player index in this stub, whereas Unity exposes a public owner property
        /// that returns a NetworkPlayer.
        /// </summary>
        internal readonly int owner;

        internal readonly int id;

        internal NetworkViewID(int owner, int id)
        {
            this.owner = owner;
            this.id = id;
        }

        public static NetworkViewID unassigned
        {
            get { return new NetworkViewID(); }
        }

        public bool isMine
        {
            get { return owner == Network.player.index; }
        }

        public static bool operator ==(NetworkViewID a, NetworkViewID b)
        {
            return a.owner == b.owner && a.id == b.id;
        }

        public static bool operator !=(NetworkViewID a, NetworkViewID b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is NetworkViewID && this == (NetworkViewID) other;
        }

        public override int GetHashCode()
        {
            return owner * 7919 + id;
        }

        public override string ToString()
        {
            return id < 0 ? "SceneID: " + -id : "AllocatedID: " + id;
        }
    }

    public struct NetworkPlayer
    {
        internal readonly int index;

        internal readonly int portNumber;

        internal NetworkPlayer(int index, int port)
        {
            this.index = index;
            portNumber = port;
        }

        /// <summary>
        /// The same loopback text for every player in this stub, whereas Unity gives the address
        /// each player is connected from.
        /// </summary>
        public string ipAddress
        {
            get { return "127.0.0.1"; }
        }

        /// <summary>
        /// Also fixed to loopback here, whereas Unity reports the player's external address; Unity
        /// also has an externalPort property, which this stub lacks.
        /// </summary>
        public string externalIP
        {
            get { return "127.0.0.1"; }
        }

        /// <summary>The port a server listens on (for the server's own player).</summary>
        public int port
        {
            // Only the server's own player, made in InitializeServer, carries a port here, and
            // every other player gives 0, whereas Unity gives the port each player uses.
            get { return portNumber; }
        }

        /// <summary>
        /// The player index as text in this stub, whereas Unity's guid is a unique identifier for
        /// the peer, used for NAT punchthrough connections, and is not the index.
        /// </summary>
        public string guid
        {
            get { return index.ToString(CultureInfo.InvariantCulture); }
        }

        public static bool operator ==(NetworkPlayer a, NetworkPlayer b)
        {
            return a.index == b.index;
        }

        public static bool operator !=(NetworkPlayer a, NetworkPlayer b)
        {
            return a.index != b.index;
        }

        public override bool Equals(object other)
        {
            return other is NetworkPlayer && ((NetworkPlayer) other).index == index;
        }

        public override int GetHashCode()
        {
            return index;
        }

        public override string ToString()
        {
            return index.ToString(CultureInfo.InvariantCulture);
        }
    }

    public struct NetworkMessageInfo
    {
        public double timestamp;

        public NetworkPlayer sender;

        public NetworkViewID networkView;
    }

    /// <summary>The state a view's observed script writes (on its owner) or reads (elsewhere).</summary>
    public class BitStream
    {
        private readonly BinaryWriter writer;

        private readonly BinaryReader reader;

        internal BitStream()
        {
            writer = new BinaryWriter(new MemoryStream());
        }

        internal BitStream(byte[] data)
        {
            reader = new BinaryReader(new MemoryStream(data));
        }

        public bool isWriting
        {
            get { return writer != null; }
        }

        /// <summary>
        /// Unity's BitStream also has overloads for char, NetworkPlayer and NetworkViewID, a
        /// maxDelta argument on the float, Vector3 and Quaternion overloads, and an isReading
        /// property, none of which this stub has.
        /// </summary>
        public void Serialize(ref Vector3 value)
        {
            float x = value.x, y = value.y, z = value.z;
            Serialize(ref x);
            Serialize(ref y);
            Serialize(ref z);
            value = new Vector3(x, y, z);
        }

        public void Serialize(ref Quaternion value)
        {
            float x = value.x, y = value.y, z = value.z, w = value.w;
            Serialize(ref x);
            Serialize(ref y);
            Serialize(ref z);
            Serialize(ref w);
            value = new Quaternion(x, y, z, w);
        }

        public void Serialize(ref short value)
        {
            if (isWriting)
            {
                writer.Write(value);
            }
            else
            {
                value = reader.ReadInt16();
            }
        }

        public void Serialize(ref bool value)
        {
            if (isWriting)
            {
                writer.Write(value);
            }
            else
            {
                value = reader.ReadBoolean();
            }
        }

        public void Serialize(ref float value)
        {
            if (isWriting)
            {
                writer.Write(value);
            }
            else
            {
                value = reader.ReadSingle();
            }
        }

        public void Serialize(ref int value)
        {
            if (isWriting)
            {
                writer.Write(value);
            }
            else
            {
                value = reader.ReadInt32();
            }
        }

        internal byte[] ToArray()
        {
            writer.Flush();
            return ((MemoryStream) writer.BaseStream).ToArray();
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

    /// <summary>
    /// Talks to the master server stand-in, a line of tab-separated fields at a time: REGISTER
    /// (kept on its own connection, with PLAYERS updates and UNREGISTER; the master drops the host
    /// when that connection ends) and LIST, answered with HOST lines and END.
    /// </summary>
    public static class MasterServer
    {
        private const string DefaultAddress = "127.0.0.1:23466";

        /// <summary>Set by the game; this stand-in never dials it (see MASTER_SERVER).</summary>
        public static string ipAddress = "127.0.0.1";

        public static int port = 23466;

        public static bool dedicatedServer;

        private static readonly List<Action> events = new List<Action>();

        private static HostData[] hosts = new HostData[0];

        private static TcpClient registration;

        /// <summary>
        /// Blocks the calling frame while it connects and waits for the master's answer line, for
        /// up to the 5000 ms receive timeout Open sets, whereas Unity registers asynchronously;
        /// only the resulting event is deferred to the next frame here.
        /// </summary>
        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            if (!Network.isServer)
            {
                Report(MasterServerEvent.RegistrationFailedNoServer);
                return;
            }
            UnregisterHost();
            try
            {
                registration = Open();
                Say(registration, "REGISTER", gameTypeName, gameName, Network.player.port, Network.MaxConnections, Players(), Network.UsesNat,
                    !string.IsNullOrEmpty(Network.incomingPassword), comment);
                var answer = new StreamReader(registration.GetStream(), Encoding.UTF8).ReadLine();
                Report(answer == "OK" ? MasterServerEvent.RegistrationSucceeded : MasterServerEvent.RegistrationFailedGameName);
            }
            catch (Exception e)
            {
                if (!(e is IOException) && !(e is SocketException))
                {
                    throw;
                }
                registration = null;
                Failed();
            }
        }

        public static void UnregisterHost()
        {
            if (registration != null)
            {
                Say(registration, "UNREGISTER");
                registration.Close();
                registration = null;
            }
        }

        /// <summary>
        /// Blocks the calling frame until the whole list, through END, has been read, whereas Unity
        /// requests the list asynchronously; PollHostList already returns the new list right after
        /// this call, before HostListReceived is broadcast at the next frame.
        /// </summary>
        public static void RequestHostList(string gameTypeName)
        {
            try
            {
                using (var client = Open())
                {
                    Say(client, "LIST", gameTypeName);
                    var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                    var list = new List<HostData>();
                    string line;
                    while ((line = reader.ReadLine()) != null && line != "END")
                    {
                        var f = line.Split('\t');
                        list.Add(new HostData
                            {
                                ip = new[] {f[1]},
                                port = Int(f[2]),
                                gameType = f[3],
                                gameName = f[4],
                                connectedPlayers = Int(f[5]),
                                playerLimit = Int(f[6]),
                                useNat = f[7] == "True",
                                passwordProtected = f[8] == "True",
                                comment = f[9],
                                guid = f[1] + ":" + f[2]
                            });
                    }
                    hosts = list.ToArray();
                }
                Report(MasterServerEvent.HostListReceived);
            }
            catch (Exception e)
            {
                if (!(e is IOException) && !(e is SocketException))
                {
                    throw;
                }
                Failed();
            }
        }

        public static HostData[] PollHostList()
        {
            return hosts;
        }

        public static void ClearHostList()
        {
            hosts = new HostData[0];
        }

        /// <summary>Tells the master server how many players the registered host has now.</summary>
        internal static void UpdatePlayers()
        {
            if (registration != null)
            {
                Say(registration, "PLAYERS", Players());
            }
        }

        /// <summary>Delivers the answers that came since the last frame (called by Network.BeginFrame).</summary>
        internal static void Deliver()
        {
            var due = events.ToArray();
            events.Clear();
            foreach (var each in due)
            {
                each();
            }
        }

        /// <summary>The players a host has, counting itself unless it says it is a dedicated server.</summary>
        private static int Players()
        {
            return Network.connections.Length + (dedicatedServer ? 0 : 1);
        }

        private static TcpClient Open()
        {
            var address = Environment.GetEnvironmentVariable("MASTER_SERVER");
            if (string.IsNullOrEmpty(address))
            {
                address = DefaultAddress;
            }
            int colon = address.LastIndexOf(':');
            var client = new TcpClient(address.Substring(0, colon), Int(address.Substring(colon + 1)));
            client.ReceiveTimeout = 5000;
            return client;
        }

        private static void Say(TcpClient client, params object[] fields)
        {
            try
            {
                var line = string.Join("\t", fields.Select(f => Convert.ToString(f, CultureInfo.InvariantCulture).Replace('\t', ' ').Replace('\n', ' ')).ToArray()) + "\n";
                var bytes = Encoding.UTF8.GetBytes(line);
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
            catch (IOException)
            {
                if (client == registration)
                {
                    registration = null;
                }
            }
        }

        private static void Report(MasterServerEvent masterServerEvent)
        {
            events.Add(delegate { Host.Broadcast("OnMasterServerEvent", masterServerEvent); });
        }

        private static void Failed()
        {
            events.Add(delegate { Host.Broadcast("OnFailedToConnectToMasterServer", NetworkConnectionError.ConnectionFailed); });
        }

        private static int Int(string text)
        {
            return int.Parse(text, CultureInfo.InvariantCulture);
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

namespace UnityEngine.Hosting
{
    /// <summary>The network's side of the frame loop for a run whose frames are not paced to real time.</summary>
    public static class NetworkTraffic
    {
        /// <summary>True while this game is in a network game (a server, or a client of one): it runs frames with its peers even with no action to take.</summary>
        public static bool Connected
        {
            get { return Network.peerType != NetworkPeerType.Disconnected; }
        }

        /// <summary>Waits until a peer has run its next frame, or the time given is up (see Network.WaitForPeers).</summary>
        public static void WaitForPeers(TimeSpan most)
        {
            Network.WaitForPeers(most);
        }
    }
}
