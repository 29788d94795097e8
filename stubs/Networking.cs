// Stand-in for UNET (UnityEngine.Networking): a plain stand-in for one local host; nothing is sent over a network, [Command] methods
// run where they are called.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Method)] public class CommandAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class ServerCallbackAttribute : Attribute { }

    public struct NetworkInstanceId
    {
        public uint Value;
        public NetworkInstanceId(uint value) { Value = value; }
        public override string ToString() => Value.ToString();
    }

    public class NetworkIdentity : MonoBehaviour
    {
        internal static uint lastId;
        public NetworkInstanceId netId = new NetworkInstanceId(++lastId);
        public bool isLocalPlayer; // host side: set on the one player object this machine controls
        public bool isServer => NetworkServer.active;
    }

    // Reads its object's NetworkIdentity; the host calls OnStartServer/OnStartClient on objects it creates itself.
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get { var id = GetComponent<NetworkIdentity>(); return id != null && id.isLocalPlayer; } }
        public bool isServer => NetworkServer.active && GetComponent<NetworkIdentity>() != null;
        public virtual void OnStartServer() { }
        public virtual void OnStartClient() { }
    }

    public static class NetworkServer
    {
        public static bool active; // host side: true while this machine hosts the game
        public static readonly List<GameObject> Spawned = new List<GameObject>(); // host read-back

        // As on a host: the spawned object starts as server and as the local client.
        public static void Spawn(GameObject obj)
        {
            if (!active) { Debug.Log("SpawnObject for " + obj.name + ", NetworkServer is not active"); return; }
            Spawned.Add(obj);
            var id = obj.GetComponent<NetworkIdentity>(); // the server gives each spawned object its own id
            if (id != null) id.netId = new NetworkInstanceId(++NetworkIdentity.lastId);
            foreach (var b in obj.GetComponents<NetworkBehaviour>()) b.OnStartServer();
            foreach (var b in obj.GetComponents<NetworkBehaviour>()) b.OnStartClient();
        }

        public static void Destroy(GameObject obj)
        {
            Spawned.Remove(obj);
            Object.Destroy(obj);
        }
    }
}
