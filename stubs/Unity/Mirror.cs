/*
 * Stand-in for the Mirror networking library, written for this project's scripts. It runs in one
 * process as Mirror's host mode does: [Command], [ClientRpc] and [SyncVar] are markers and the
 * calls run directly, a client connects to the server started in this process, and a message
 * sent on the connection reaches the handler the server registered for its type. Not Mirror's
 * code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mirror
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    public interface NetworkMessage { }

    public sealed class NetworkIdentity : MonoBehaviour { }

    public class NetworkBehaviour : MonoBehaviour { }

    public class NetworkConnection
    {
        public NetworkIdentity identity { get; internal set; }

        public void Send<T>(T message) where T : struct, NetworkMessage { NetworkServer.Deliver(this, message); }
    }

    public static class NetworkServer
    {
        static readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

        public static bool active { get; internal set; }

        public static void RegisterHandler<T>(Action<NetworkConnection, T> handler) where T : struct, NetworkMessage
        {
            handlers[typeof(T)] = handler;
        }

        /// <summary>
        /// The player object becomes the connection's identity.
        /// </summary>
        public static bool AddPlayerForConnection(NetworkConnection conn, GameObject player)
        {
            conn.identity = player.GetComponent<NetworkIdentity>() ?? player.AddComponent<NetworkIdentity>();
            return true;
        }

        internal static void Deliver<T>(NetworkConnection conn, T message)
        {
            if (handlers.TryGetValue(typeof(T), out var handler))
                ((Action<NetworkConnection, T>)handler)(conn, message);
            else
                Debug.Log("Unknown message " + typeof(T).Name);
        }

        internal static void Reset()
        {
            handlers.Clear();
            active = false;
        }
    }

    public static class NetworkClient
    {
        public static NetworkConnection connection { get; internal set; }

        internal static void Reset() { connection = null; }
    }

    public class NetworkManager : MonoBehaviour
    {
        public bool dontDestroyOnLoad = true;
        public string networkAddress = "localhost";
        public GameObject playerPrefab;

        void Awake()
        {
            if (dontDestroyOnLoad)
                DontDestroyOnLoad(gameObject);
        }

        public void StartServer()
        {
            NetworkServer.active = true;
            OnStartServer();
        }

        /// <summary>
        /// Connects to the server of this process; with none running there is no connection.
        /// </summary>
        public void StartClient()
        {
            if (!NetworkServer.active)
            {
                Debug.Log("Client could not connect to " + networkAddress + ": no server is running");
                return;
            }
            NetworkClient.connection = new NetworkConnection();
            OnClientConnect(NetworkClient.connection);
        }

        public virtual void OnStartServer() { }

        public virtual void OnClientConnect(NetworkConnection conn) { }
    }
}
