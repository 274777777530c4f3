// Stand-in for Rewired's ReInput: the input manager with its players (one, "Player0"), the shared
// keyboard and mouse, the joysticks that joined (none until one connects), the controller
// connect/disconnect events, and the per-frame update that a hidden manager object drives.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        internal const float ButtonDeadZone = 0.5f;
        internal const float ButtonRepeatInterval = 0.25f;

        private static PlayerHelper sPlayers;
        private static ControllerHelper sControllers;
        private static GameObject sManager;

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        /// <summary>
        /// Always true in this stub; in Rewired it stays false until the Rewired Input Manager has
        /// initialized.
        /// </summary>
        public static bool isReady { get { return true; } }

        public static PlayerHelper players { get { EnsureStarted(); return sPlayers; } }
        public static ControllerHelper controllers { get { EnsureStarted(); return sControllers; } }

        /// <summary>
        /// Rewired needs an Input Manager placed in the scene, while this stub builds its own
        /// players, controllers and updater object the first time players or controllers is read.
        /// </summary>
        private static void EnsureStarted()
        {
            if (sPlayers == null)
            {
                sControllers = new ControllerHelper();
                sPlayers = new PlayerHelper(new[] { new Player(0, "Player0") });
            }
            if (sManager == null)
            {
                sManager = new GameObject("Rewired Input Manager");
                sManager.AddComponent<ReInputUpdater>();
                UnityEngine.Object.DontDestroyOnLoad(sManager);
            }
        }

        internal static void Update(UpdateLoopType loop)
        {
            foreach (Player p in sPlayers.AllPlayers)
                p.Update(loop);
        }

        internal static void RaiseConnected(Controller c)
        {
            var handler = ControllerConnectedEvent;
            if (handler != null) handler(new ControllerStatusChangedEventArgs(c.name, c.id, c.type));
        }

        internal static void RaiseDisconnected(Controller c)
        {
            var handler = ControllerDisconnectedEvent;
            if (handler != null) handler(new ControllerStatusChangedEventArgs(c.name, c.id, c.type));
        }

        public class PlayerHelper
        {
            private readonly List<Player> mPlayers;

            internal PlayerHelper(IEnumerable<Player> players) { mPlayers = players.ToList(); }

            public int playerCount { get { return mPlayers.Count; } }
            public IList<Player> AllPlayers { get { return mPlayers.AsReadOnly(); } }
            public IList<Player> Players { get { return mPlayers.AsReadOnly(); } }

            /// <summary>The player of that id, or null.</summary>
            public Player GetPlayer(int playerId)
            {
                return mPlayers.FirstOrDefault(p => p.id == playerId);
            }

            public Player GetPlayer(string name)
            {
                return mPlayers.FirstOrDefault(p => p.name == name);
            }
        }

        public class ControllerHelper
        {
            private readonly List<Joystick> mJoysticks = new List<Joystick>();

            internal ControllerHelper()
            {
                Keyboard = new Keyboard();
                Mouse = new Mouse();
            }

            public Keyboard Keyboard { get; private set; }
            public Mouse Mouse { get; private set; }
            public IList<Joystick> Joysticks { get { return mJoysticks.AsReadOnly(); } }
            public int joystickCount { get { return mJoysticks.Count; } }

            /// <summary>The type of the controller that gave input last (the keyboard until any did).</summary>
            public ControllerType GetLastActiveControllerType()
            {
                foreach (Player p in ReInput.players.AllPlayers)
                    if (p.lastActiveControllerType.HasValue)
                        return p.lastActiveControllerType.Value;
                return ControllerType.Keyboard;
            }

            /// <summary>A joystick joins: it goes to the first player and the connect event fires.</summary>
            public void AddJoystick(Joystick joystick)
            {
                if (mJoysticks.Contains(joystick)) return;
                mJoysticks.Add(joystick);
                joystick.isConnected = true;
                var first = ReInput.players.AllPlayers.FirstOrDefault();
                if (first != null) first.controllers.AddController(joystick, true);
                RaiseConnected(joystick);
            }

            public void RemoveJoystick(Joystick joystick)
            {
                if (!mJoysticks.Remove(joystick)) return;
                joystick.isConnected = false;
                foreach (Player p in ReInput.players.AllPlayers) p.controllers.RemoveController(joystick);
                RaiseDisconnected(joystick);
            }
        }
    }

    /// <summary>Steps the input manager on the engine's frames.</summary>
    internal class ReInputUpdater : MonoBehaviour
    {
        private void Update() { ReInput.Update(UpdateLoopType.Update); }
        private void FixedUpdate() { ReInput.Update(UpdateLoopType.FixedUpdate); }
    }
}
