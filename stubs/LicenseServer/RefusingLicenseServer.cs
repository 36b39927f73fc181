// Stands in for the License Manager's licence server (EMS, 027's LMConfig.ini: 127.0.0.1:18080),
// which can't be had here: it refuses every request with HTTP 403 Forbidden, so no licence is
// ever activated, and records each request it refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenseServer
{
    /// <summary>
    /// A loopback listener on the licence server address of the shipped LMConfig.ini that refuses
    /// every request (HTTP 403) and records "METHOD path body" of each.
    /// </summary>
    public sealed class RefusingLicenseServer : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<string> requests = new List<string>();
        private readonly Thread thread;

        /// <summary>Called with "METHOD path body" of each request as it is refused.</summary>
        public Action<string> Refused;

        public RefusingLicenseServer() : this(18080) { }

        public RefusingLicenseServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public List<string> Requests
        {
            get { lock (requests) return new List<string>(requests); }
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        client.ReceiveTimeout = 3000;
                        NetworkStream stream = client.GetStream();
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        string[] start = reader.ReadLine().Split(' ');
                        int length = 0;
                        string line;
                        while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                                length = int.Parse(line.Substring(15).Trim());
                        var body = new char[length];
                        for (int read = 0; read < length; )
                            read += reader.Read(body, read, length - read);
                        string request = start[0] + " " + start[1] + " " + new string(body);
                        lock (requests)
                            requests.Add(request);
                        byte[] refusal = Encoding.ASCII.GetBytes("HTTP/1.1 403 Forbidden\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(refusal, 0, refusal.Length);
                        if (Refused != null) Refused(request);
                    }
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        public void Dispose()
        {
            listener.Stop();
            thread.Join(2000);
        }
    }
}
