/*
 * Performs a minimal HTTP/1.0 GET on a background thread and reports the result to an
 * IURLRequestHandler. The constructor splits a URL into host, port and path, and addVariable
 * appends URL-encoded name=value pairs to the query. load starts a thread that connects a raw TCP
 * socket, sends the request, reads until the server closes the connection and passes the text to
 * URLResponse for parsing. A non-OK result or an exception goes to onLoadError.
 */
using System;
using System.Net.Sockets;
using TormeTo.Utils;
using TormeTo.Logging;
using System.Threading;
using System.IO;
using System.Text;

namespace JalroRix.Networking.Polling
{
    public class URLRequest
    {
        private static ILogger logger = LogManager.GetLoggerByType(typeof(URLRequest));

        String request, address, host;

        int port;

        String variables;

        IURLRequestHandler handler;

        bool closing;

        public URLRequest(String r)
        {
            closing = false;

            if (r.ToLower().StartsWith("http://"))
                r = r.Substring("http://".Length);

            request = r;
            host = "";

            if (request.Contains("/"))
            {
                address = request.Substring(0, request.IndexOf("/"));
                request = request.Substring(request.IndexOf("/") + 1);
            }
            else
            {
                address = request;
                request = "";
            }

            port = 80;
            if (address.Contains(":"))
            {
                // A port that does not parse falls back to 80, and the ":port" part is removed
                // from the address either way.
                try
                {
                    port = Int32.Parse(address.Substring(address.IndexOf(":") + 1));
                }
                catch (Exception)
                {
                    port = 80;
                }
                address = address.Substring(0, address.IndexOf(":"));
            }

            variables = "";
        }

        /// <summary>
        /// Maps 0 to 15 onto '0' to '9' and 'a' to 'f' by ASCII offset; for example, 11 gives 11 -
        /// 10 + 97 = 98, which is 'b'.
        /// </summary>
        internal static char IntToHex(int n)
        {
            if (n <= 9)
                return (char)(n + 48);
            else
                return (char)(n - 10 + 97);
        }

        /// <summary>
        /// Encodes the UTF-8 bytes of the string, and null stays null. Bytes of 128 and above are
        /// not in the safe set, so they become %xx escapes.
        /// </summary>
        public static string UrlEncode(string str)
        {
            if (str == null)
                return null;
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
            byte[] bytes = utf8.GetBytes(str);
            return System.Text.Encoding.ASCII.GetString(UrlEncodeBytesToBytesInternal(bytes, 0, bytes.Length, false));
        }

        internal static bool IsSafe(char ch)
        {
            // Letters, digits and !'()*-._ pass unchanged; every other character, including '+'
            // and ',', is escaped.
            if ((((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z')) || (ch >= '0' && ch <= '9')))
                return true;

            switch (ch)
            {
                case '!':
                case '\'':
                case '(':
                case ')':
                case '*':
                case '-':
                case '.':
                case '_':
                    return true;
                case '+':
                case ',':
                	return false;
            }

            return false;
        }

        private static byte[] UrlEncodeBytesToBytesInternal(byte[] bytes, int offset, int count, bool alwaysCreateReturnValue)
        {
            // A first pass counts spaces and unsafe bytes to size the output.
            int spaceCount = 0;
            int unsafeCount = 0;
            for (int i = 0; i < count; i++)
            {
                char ch = (char)bytes[offset + i];
                if (ch == ' ')
                {
                    spaceCount++;
                }
                else
                {
                    if (!IsSafe(ch))
                    {
                        unsafeCount++;
                    }
                }
            }
            // With nothing to change and no new array required, the input array itself is
            // returned.
            if ((!alwaysCreateReturnValue && (spaceCount == 0)) && (unsafeCount == 0))
            {
                return bytes;
            }
            // An escaped byte grows from one to three bytes, while a space stays one byte as '+'.
            // For example, "a b/" has count 4 and one unsafe byte, giving the 6-byte result
            // "a+b%2f".
            byte[] buffer = new byte[count + (unsafeCount * 2)];
            int position = 0;
            for (int j = 0; j < count; j++)
            {
                byte value = bytes[offset + j];
                char current = (char)value;
                if (IsSafe(current))
                {
                    buffer[position++] = value;
                }
                else
                {
                    if (current == ' ')
                    {
                        buffer[position++] = 0x2b;
                    }
                    else
                    {
                        buffer[position++] = 0x25;
                        buffer[position++] = (byte)IntToHex((value >> 4) & 15);
                        buffer[position++] = (byte)IntToHex(value & 15);
                    }
                }
            }
            return buffer;
        }

        public void addVariable(String name, String value)
        {
            name = UrlEncode(name);
            // A null value encodes to null, which string concatenation treats as empty, giving
            // "name=".
            value = UrlEncode(value);

            // The first pair is written as is, and each later pair is joined with '&'.
            if (variables == "")
                variables = name + "=" + value;
            else variables += "&" + name + "=" + value;
        }

        public void load(IURLRequestHandler handler)
        {
            // Each call starts its own thread, so handler callbacks arrive on that thread rather
            // than on the caller's.
            this.handler = handler;
            new Thread(new ThreadStart(loadThread)).Start();
        }

        private void loadThread()
        {
            try
            {
                // An IPv4 TCP socket with Nagle's algorithm disabled.
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.NoDelay = true;
                socket.Connect(PrilaVikUtils.CreateIPEndPointWithHostname(address + ":" + port));

                StringBuilder request_ = new StringBuilder();
                request_.Append("GET /" + request);
                if (variables != "")
                    request_.Append("?" + variables);
                // Under HTTP/1.0 the server closes the connection after the response, which is
                // what ends the read loop below.
                request_.Append(" HTTP/1.0\r\n");
                if (host != "")
                    request_.AppendFormat("Host: {0}\r\n", host);
                request_.Append("\r\n");
                byte[] request_Byte = System.Text.Encoding.ASCII.GetBytes(request_.ToString());
                socket.Send(request_Byte);
                StringBuilder result = new StringBuilder();
                byte[] buffer = new byte[512];
                int pos = 0;
                int freeSpace;
                int received;
                // Reads into a 512-byte buffer until Receive returns 0. Whenever the buffer is
                // full, its contents are flushed to result as ASCII and filling starts again at 0.
                do
                {
                    freeSpace = buffer.Length - pos;
                    if (freeSpace < 1)
                    {
                        result.Append(System.Text.Encoding.ASCII.GetString(buffer, 0, pos));
                        pos = 0;
                        freeSpace = buffer.Length;
                        logger.Warn("Receive Buffer has been full");
                    }
                    received = socket.Receive(buffer, pos, freeSpace, SocketFlags.None);
                    pos += received;
                } while (received > 0);

                socket.Close();
                // Bytes still in the buffer after the loop are appended last.
                if (pos > 0)
                    result.Append(System.Text.Encoding.ASCII.GetString(buffer, 0, pos));

                HandleResponse(result.ToString());
            }
            catch (Exception e)
            {
                if (!closing)
                {
                    handler.onLoadError(e);
                }
            }
        }

        private void HandleResponse(String result)
        {
            URLResponse response = URLResponse.HandleResponseString(result);
            // Only an OK result reaches onLoadComplete. Any other status becomes a generic error
            // that does not carry the status.
            if (response.Result == HTTPResult.OK)
            {
                handler.onLoadComplete(response);
            }
            else
                handler.onLoadError(new System.Exception("unknown http exception"));
        }

        internal void close()
        {
            logger.Warn("close() not implemented");
        }
    }
}
