// Stand-in for the Unity engine's older platform classes that the parts still call: the legacy
// UnityEngine.Profiler (now UnityEngine.Profiling.Profiler; sizes from the runtime's GC), Network.player (this machine's own
// address) and iPhone (no iOS device here, so ad tracking is off).
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine
{
    public static class Profiler
    {
        public static int GetRuntimeMemorySize(Object o) { return (int)Profiling.Profiler.GetRuntimeMemorySizeLong(o); }
        public static uint GetMonoHeapSize() { return (uint)System.Math.Min(uint.MaxValue, Profiling.Profiler.GetMonoHeapSizeLong()); }
        public static uint GetMonoUsedSize() { return (uint)System.Math.Min(uint.MaxValue, Profiling.Profiler.GetMonoUsedSizeLong()); }
        // The whole process's memory in use (the managed heap is only part of it).
        public static uint usedHeapSize { get { return (uint)System.Math.Min(uint.MaxValue, System.Environment.WorkingSet); } }
    }

    public struct NetworkPlayer
    {
        public string ipAddress
        {
            get
            {
                try
                {
                    IPAddress address = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                    return address != null ? address.ToString() : IPAddress.Loopback.ToString();
                }
                catch (SocketException)
                {
                    return IPAddress.Loopback.ToString();
                }
            }
        }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public static class iPhone
    {
        public static bool advertisingTrackingEnabled { get { return false; } }
    }
}
