using System.Net;
using System.Net.Sockets;

namespace Vmd.Util
{
    /// <summary>The host's network facts the agent needs before it listens and registers.</summary>
    public static class NetworkInfo
    {
        /// <summary>True when a TCP server can listen on the port (nothing holds it now).</summary>
        public static bool IsThePortAvailableForSocketServer(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            try
            {
                listener.Start();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>The host's first IPv4 address other than loopback; loopback when it has none.</summary>
        public static string GetFirstIPv4()
        {
            try
            {
                foreach (IPAddress address in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address))
                        return address.ToString();
                }
            }
            catch (SocketException)
            {
            }
            return IPAddress.Loopback.ToString();
        }
    }
}
