using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.LicenseManager
{
    /// <summary>
    /// A loopback listener on the licence server address of the shipped LMConfig.ini that refuses
    /// every request (HTTP 403) and records "METHOD path body" of each.
    /// </summary>
    internal sealed class RefusingLicenseServer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 18080);
        private readonly List<string> requests = new List<string>();
        private readonly Thread thread;

        public RefusingLicenseServer()
        {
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
                        lock (requests)
                            requests.Add(start[0] + " " + start[1] + " " + new string(body));
                        byte[] refusal = Encoding.ASCII.GetBytes("HTTP/1.1 403 Forbidden\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        stream.Write(refusal, 0, refusal.Length);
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
