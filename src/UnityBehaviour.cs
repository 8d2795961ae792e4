/*
 * Base class for game behaviours that work both online and offline: creation, destruction and RPC
 * helpers check PlayerFactory.IsConnected and use either Unity's Network calls or local ones.
 * Component shortcuts are cached lazily in private fields. While an instance is enabled, Unity's
 * log callback points at the static HandleLog. HandleLog sends errors through IgnoredErrors and
 * ProcessException to an optional notification and WriteToLog. The empty virtual hooks let
 * subclasses override Unity messages.
 */
using System;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using UnityEngine;

public abstract class UnityBehaviour : MonoBehaviour
{
    #region Static and Constants

        /// <summary>
        /// Substrings of Unity network messages that ProcessException drops; a case-sensitive match
        /// anywhere in the log text is enough.
        /// </summary>
        private static readonly string[] IgnoredErrors = new [] {
            "Received state update for view",
            "Strange behaviour may occur",
            "Could't invoke RPC function",
            "Couldn't send RPC function",
            "A packet has been tampered with in transit",
            "Already connected to the master server",
            "Is the listen port already in use",
            "A client which was not in the connected player list disconnected",
            "Couldn't send buffered RPCs to client",
        };
        
        private static readonly object WriteToLogSynkObject = new object();

        /// <summary>
        /// Clones original, which must be a GameObject or the cast throws, and returns the clone's
        /// T component, or null if it has none. The clone is only local, never networked.
        /// </summary>
        public static T InstantiateComponent<T>(UnityEngine.Object original) where T : Component
        {
            var gameObject = (GameObject) Instantiate(original);

            return gameObject.GetComponent<T>();
        }

        public static GameObject InstantiateObject(UnityEngine.Object original, Vector3 position, Quaternion rotation, int groupId = 0)
        {
            // When connected, Network.Instantiate creates the object on every peer and groupId
            // applies; offline, groupId is ignored and only a local copy is made.
            var obj = PlayerFactory.IsConnected ? Network.Instantiate(original, position, rotation, groupId) : Instantiate(original, position, rotation);
          
            var instantiatedObject = (GameObject) obj;
            return instantiatedObject;
        }

        public static void LogIsNull(object o, string objName)
        {
            if (o == null)
            {
                WriteToLog(string.Format("!!!!!!!!!!!!! '{0}' IS NULL", objName));
            }
        }

        public static void WriteToLog(string logString, string stackTrace = null)
        {
        }

        /// <summary>
        /// Error and Exception go through the ignore filter in ProcessException; Assert and Warning
        /// are passed on with the type name as a prefix, for example "Warning: text"; plain Log
        /// messages are dropped.
        /// </summary>
        private static void HandleLog(string logString, string stackTrace, LogType logType)
        {
            switch (logType)
            {
                case LogType.Error:
                case LogType.Exception:
                    ProcessException(logString, stackTrace);
                    break;
                case LogType.Assert:
                case LogType.Warning:
                    WriteToLog(logType.ToString() + ": " + logString);
                    break;
                case LogType.Log:
                    break;
                default:
                    break;
            }
        }

        private static bool IsIgnored(string error)
        {
            // True when any entry occurs in error, so a message containing "Strange behaviour may
            // occur" is ignored.
            return IgnoredErrors.Any(error.Contains);
        }

    #endregion

    #region Fields

        private Animation _animation;

        private AudioSource _audio;

        private Camera _camera;

        private Collider _collider;

        private Light _light;

        private NetworkView _networkView;

        private Rigidbody _rigidbody;

        private Transform _transform;

    #endregion

    #region Properties

        /// <summary>
        /// Each of these getters caches the component on first use; Unity's == reports a destroyed
        /// component as null, so a destroyed cache entry is fetched again.
        /// </summary>
        public Animation Animation {
            get { return _animation == null ? _animation = animation : _animation; }
        }

        public AudioSource Audio {
            get { return _audio == null ? _audio = audio : _audio; }
        }

        public Camera Camera {
            get { return _camera == null ? _camera = camera : _camera; }
            // A value set here replaces the attached camera for this instance; setting null makes
            // the next get fall back to the attached one.
            set { _camera = value; }
        }

        public Collider Collider {
            get { return _collider == null ? _collider = collider : _collider; }
        }

        public bool Enabled {
            get { return enabled; }
            set { enabled = value; }
        }

        public Light Light {
            get { return _light == null ? _light = light : _light; }
        }

        public NetworkView NetworkView {
            get { return _networkView == null ? _networkView = networkView : _networkView; }
        }

        public Rigidbody Rigidbody {
            get { return _rigidbody == null ? _rigidbody = rigidbody : _rigidbody; }
        }

        public Transform Transform {
            get { return _transform == null ? _transform = transform : _transform; }
        }

    #endregion

    #region Public members

        /// <summary>
        /// Sends methodName with value to every active GameObject found; DontRequireReceiver stops
        /// objects without that method from raising errors. The search covers all objects on each
        /// call, so the cost grows with the scene.
        /// </summary>
        public void Call(string methodName, object value)
        {
            var gameObjects = FindObjectsOfType(typeof (GameObject));

            foreach (var o in gameObjects)
            {
                var gameObject = (GameObject) o;
                gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        public void DestroyObject(GameObject gameObjectToDestroy)
        {
            if (PlayerFactory.IsConnected)
            {
                // The view's buffered RPCs are removed first so peers joining later don't replay
                // them for a destroyed object; Network.Destroy then removes it on every peer.
                if (gameObjectToDestroy.networkView != null)
                {
                    Network.RemoveRPCs(gameObjectToDestroy.networkView.viewID);
                }

                Network.Destroy(gameObjectToDestroy);
            }
            else
            {
                Destroy(gameObjectToDestroy);
            }
        }

    #endregion

    #region Protected members

        protected virtual void Awake()
        {
        }

        protected virtual void FixedUpdate()
        {
        }

        protected virtual void OnApplicationFocus()
        {
        }

        protected virtual void OnApplicationPause()
        {
        }

        protected virtual void OnApplicationQuit()
        {
        }

        protected virtual void OnBecameInvisible()
        {
        }

        protected virtual void OnBecameVisible()
        {
        }

        protected virtual void OnCollisionEnter(Collision collisionInfo)
        {
        }

        protected virtual void OnCollisionExit(Collision collisionInfo)
        {
        }

        protected virtual void OnCollisionStay(Collision collisionInfo)
        {
        }

        protected virtual void OnConnectedToServer()
        {
        }

        protected virtual void OnControllerColliderHit(ControllerColliderHit hit)
        {
        }

        protected virtual void OnDisable()
        {
            // The log callback slot is application-wide, so disabling any instance clears it for
            // all of them until some instance is enabled again.
            Application.RegisterLogCallback(null);
        }

        protected virtual void OnDisconnectedFromServer(NetworkDisconnection networkDisconnection)
        {
        }

        /// <summary>
        /// Subclasses overriding this or OnDisable should call the base version, or the log
        /// callback is not set or cleared.
        /// </summary>
        protected virtual void OnEnable()
        {
            Application.RegisterLogCallback(HandleLog);
        }

        protected virtual void OnFailedToConnect(NetworkConnectionError error)
        {
        }

        protected virtual void OnFailedToConnectToMasterServer(NetworkConnectionError info)
        {
        }

        protected virtual void OnJointBreak(float breakForce)
        {
        }

        protected virtual void OnLevelWasLoaded(int level)
        {
        }

        protected virtual void OnMasterServerEvent(MasterServerEvent masterServerEvent)
        {
        }

        protected virtual void OnMouseEnter()
        {
        }

        protected virtual void OnMouseExit()
        {
        }

        protected virtual void OnMouseOver()
        {
        }

        protected virtual void OnNetworkInstantiate(NetworkMessageInfo msg)
        {
        }

        protected virtual void OnPlayerConnected(NetworkPlayer player)
        {
        }

        protected virtual void OnPlayerDisconnected(NetworkPlayer player)
        {
        }

        protected virtual void OnServerInitialized(NetworkPlayer player)
        {
        }

        protected virtual void OnTriggerEnter(Collider c)
        {
        }

        protected virtual void OnTriggerExit(Collider c)
        {
        }

        protected virtual void OnTriggerStay(Collider c)
        {
        }

        protected virtual void OnWillRenderObject()
        {
        }

        /// <summary>
        /// Buffered sends are replayed by the server to clients that connect later; offline, the
        /// call is skipped silently, local run included. The RpcFunction value's ToString must
        /// match the receiving method's name.
        /// </summary>
        protected void RpcBufferedCall(RpcFunction rpcFunction, params object[] args)
        {
            if (PlayerFactory.IsConnected)
            {
                NetworkView.RPC(rpcFunction.ToString(), RPCMode.AllBuffered, args);
            }
        }

        /// <summary>
        /// Returns true only when the RPC went to all peers, this one included. Offline, on a
        /// server with no connections, or when RPC throws, it returns false and the method doesn't
        /// run locally either, so callers needing the local effect must handle false.
        /// </summary>
        protected bool RpcCall(RpcFunction rpcFunction, params object[] args)
        {
            if (PlayerFactory.IsConnected)
            {
                // A server without connected clients sends no RPCs
                if (Network.isClient || Network.connections.Length > 0)
                {
                    try
                    {
                        NetworkView.RPC(rpcFunction.ToString(), RPCMode.All, args);
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Targets one player; true only means the call was issued. There is no connection-count
        /// check, and exceptions from RPC propagate.
        /// </summary>
        protected bool RpcCall(RpcFunction rpcFunction, NetworkPlayer networkPlayer, params object[] args)
        {
            if (PlayerFactory.IsConnected)
            {
                NetworkView.RPC(rpcFunction.ToString(), networkPlayer, args);
                return true;
            }

            return false;
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
        }

    #endregion

    #region Private members
        protected static void ProcessException(string logString, string stackTrace)
        {
            // Ignored messages stop here, before both the notification and WriteToLog.
            if (IsIgnored(logString))
            {
                return;
            }

            // The notification is optional, but WriteToLog below still receives the message; the
            // text starts with the localized Error string.
            if (Options.ShowErrors)
            {
                AlertHelper.AddNotification(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.Error) + ": {0}", logString), true, hideAfter: 10);
            }

            WriteToLog(logString, stackTrace);
        }

    #endregion
}
