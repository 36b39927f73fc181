/*
 * Asks the DDNS server for one device's record over a short TCP exchange and returns the reply as
 * a DalbeRexInfo. GetAddress resolves the host in DEF_VALUE.DDNS_URL, connects to the given port
 * on the first resolved address, sends one request naming strDdns as the ID, reads one reply and
 * closes. The socket field is static, so every call first closes any socket a previous call left
 * connected.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace CommonLib
{
	public static class DalbeRexDDNS
	{
		/// <summary>
		/// Used both as the socket receive-buffer size and as the reply buffer length, so at most
		/// 65536 bytes of one reply are read.
		/// </summary>
		private const int nBufferSize = 65536; //64k.....
		public const Int32 SERVER_OLD_PORT = 7016;
		public const Int32 SERVER_NEW_PORT = 7026;

		public static String GetDDNSServerName()
		{
			return CommonLib.DEF_VALUE.DDNS_URL;
		}

		private static Socket socket;
		public static DalbeRexInfo GetAddress(int nServerPort, string strDdns)
		{
			// If Socket is alive....
			if (socket != null)
			{
				if (socket.Connected)
					socket.Close();
			}

			IPHostEntry entry = null;
            try
            {
                entry = Dns.GetHostEntry(CommonLib.DEF_VALUE.DDNS_URL);
            }
            catch
            {
                // IsGetDdns false tells the caller that the server host itself could not be
                // resolved.
                return new DalbeRexInfo(false);
            }
          
            try
			{
				// Resolves a host name or IP address to an IPHostEntry instance.
				if (entry.AddressList.Length <= 0)
					return new DalbeRexInfo(true);

				IPEndPoint ep = new IPEndPoint(IPAddress.Parse(entry.AddressList[0].ToString()), nServerPort);
				socket = new Socket(
					ep.AddressFamily,
					SocketType.Stream,
					ProtocolType.Tcp
				);

				socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, nBufferSize);

				socket.Connect(ep);
				if (socket.Connected)
				{
					// Request ....
					string strRequest = string.Format(
												"DIRGETSVRINFO BMSP/0.3\r\n"
												+ "ID: {0}\r\n"
												+ "\r\n",
												strDdns
												);

					byte[] bRequest = Encoding.ASCII.GetBytes(strRequest);
					socket.Send(bRequest);

					// Response ....
					byte[] bResponse = new byte[nBufferSize];
					socket.Receive(bResponse);

					string strData = Encoding.Default.GetString(bResponse);

					// Close
					socket.Close();

					return new DalbeRexInfo(strData);
				}
				else
				{
					// Close
					socket.Close();
				}
			}
			catch
			{

			}

			// Reached when there is no address, the connect fails or anything throws: IsGetDdns is
			// true but IsSuccess stays false.
			return new DalbeRexInfo(true);
		}
	}
}
