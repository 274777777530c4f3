// Stand-in for Steamworks.NET's SteamAPI, SteamClient, Packsize and DllCheck: start and stop of
// the local Steam client (see SteamClientState for the settings) and the callback pump.
using System.Runtime.InteropServices;

namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>
        /// False when no signed-in user is set, as when Steam is not running.
        /// </summary>
        public static bool Init()
        {
            return SteamClientState.Start();
        }

        public static void Shutdown()
        {
            SteamClientState.Stop();
        }

        public static void RunCallbacks()
        {
            SteamCallbacks.Run();
        }
    }

    public static class SteamClient
    {
        internal static SteamAPIWarningMessageHook_t WarningMessageHook;

        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction)
        {
            WarningMessageHook = pFunction;
        }
    }

    public static class Packsize
    {
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        private struct ValvePackingSentinel
        {
            public uint m_u32;
            public ulong m_u64;
            public ushort m_u16;
            public double m_d;
        }

        /// <summary>
        /// The callback structs are laid out with 8-byte packing; checks that the runtime does so.
        /// </summary>
        public static bool Test()
        {
            return Marshal.SizeOf(typeof(ValvePackingSentinel)) == 32;
        }
    }

    public static class DllCheck
    {
        /// <summary>
        /// Checks that the Steam client in use is this managed stand-in (there is no native
        /// library whose version could differ).
        /// </summary>
        public static bool Test()
        {
            return typeof(SteamAPI).Assembly == typeof(DllCheck).Assembly;
        }
    }
}
