// Stand-in for the Unity engine's Security class (web player socket policy). It asks the host for
// its socket policy over TCP, as the web player did, and answers whether a policy came back.
using System;
using System.Net.Sockets;
using System.Text;

namespace UnityEngine
{
    public static class Security
    {
        public static bool PrefetchSocketPolicy(string ip, int atPort, int timeout)
        {
            try
            {
                using (var client = new TcpClient())
                {
                    if (!client.ConnectAsync(ip, atPort).Wait(timeout))
                    {
                        return false;
                    }
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = timeout;
                    byte[] request = Encoding.ASCII.GetBytes("<policy-file-request/>\0");
                    stream.Write(request, 0, request.Length);
                    var buffer = new byte[4096];
                    int read = stream.Read(buffer, 0, buffer.Length);
                    return read > 0 && Encoding.ASCII.GetString(buffer, 0, read).Contains("cross-domain-policy");
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
