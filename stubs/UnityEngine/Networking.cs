// Stand-in for the Unity engine, written from this project's calls: networking in one process that is
// both server and client, and the virtual buttons of the cross-platform input.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>
        /// The host sets it on its own player.
        /// </summary>
        public bool isLocalPlayer { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    public class NetworkAnimator : Behaviour
    {
        public void SetTrigger(string name) => GetComponent<Animator>().SetTrigger(name);
    }

    public static class NetworkServer
    {
        /// <summary>
        /// Server and client are one process, so there is nothing to send.
        /// </summary>
        public static void Spawn(GameObject obj) { }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// A press or release set between steps is seen during the next step.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
        static HashSet<string> downNext = new HashSet<string>(), upNext = new HashSet<string>();

        public static void SetButtonDown(string name) => downNext.Add(name);
        public static void SetButtonUp(string name) => upNext.Add(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);

        internal static void Advance()
        {
            (down, downNext) = (downNext, new HashSet<string>());
            (up, upNext) = (upNext, new HashSet<string>());
        }

        internal static void Reset()
        {
            down.Clear(); up.Clear(); downNext.Clear(); upNext.Clear();
        }
    }
}
