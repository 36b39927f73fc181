// Stands in for the IP video wall (a wall controller, not in the tree) that 025's DllIPVProxy
// connects to: a TCP server on loopback speaking the wall's framing (8-byte header: message code
// and body size, little-endian; then a UTF-8 XML document). It signs in the one user it was
// started with (login answer Confirm true or false), tells its version (server-info answer) and
// lists the entries of a folder of this machine (directory-info answer); it answers nothing else.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WallStandIn
{
    public sealed class Wall : IDisposable
    {
        // Message codes of the wall's protocol (025's IPV_REQ_TYPE).
        const int LOGIN_REQ = 1, LOGIN_ACK = 2, SERVER_INFO_REQ = 3, SERVER_INFO_ACK = 4, DIR_INFO_REQ = 19, DIR_INFO_ACK = 20;

        readonly TcpListener m_Listener;
        readonly string m_User, m_Password, m_Version;
        readonly Thread m_Thread;

        /// <summary>Called with a line for each message the wall takes and what it answers.</summary>
        public Action<string> Log;

        public Wall(int port, string user, string password, string version)
        {
            m_User = user;
            m_Password = password;
            m_Version = version;
            m_Listener = new TcpListener(IPAddress.Loopback, port);
            m_Listener.Start();
            m_Thread = new Thread(Serve) { IsBackground = true };
            m_Thread.Start();
        }

        public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

        void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    new Thread(() => Session(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        void Session(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    bool signedIn = false;
                    while (true)
                    {
                        byte[] header = Read(stream, 8);
                        if (header == null) return;
                        int code = BitConverter.ToInt32(header, 0);
                        byte[] body = Read(stream, BitConverter.ToInt32(header, 4));
                        if (body == null) return;
                        XElement doc = XDocument.Parse(Encoding.UTF8.GetString(body).TrimStart('\uFEFF')).Root;
                        switch (code)
                        {
                            case LOGIN_REQ:
                                signedIn = (string)doc.Element("UserName") == m_User && (string)doc.Element("Password") == m_Password;
                                Answer(stream, LOGIN_ACK, new XElement("ackLogin", new XElement("Confirm", signedIn ? "true" : "false")));
                                Write("login " + (string)doc.Element("UserName") + ": " + (signedIn ? "signed in" : "refused"));
                                break;
                            case SERVER_INFO_REQ:
                                if (!signedIn) break;
                                Answer(stream, SERVER_INFO_ACK, new XElement("ackServerInfo", new XElement("version", m_Version)));
                                Write("server info: " + m_Version);
                                break;
                            case DIR_INFO_REQ:
                                if (!signedIn) break;
                                string path = (string)doc.Element("path") ?? "";
                                string[] names = Directory.Exists(path)
                                    ? Directory.GetFileSystemEntries(path).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray()
                                    : new string[0];
                                Answer(stream, DIR_INFO_ACK, new XElement("ackDirInfo", new XElement("path", path), names.Select(n => new XElement("string", n))));
                                Write("directory " + path + ": " + names.Length + " entries");
                                break;
                            default:
                                Write("message " + code + ": not answered");
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    Write("session ended: " + e.Message);
                }
            }
        }

        static byte[] Read(NetworkStream stream, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n; )
            {
                int r = stream.Read(b, got, n - got);
                if (r <= 0) return null;
                got += r;
            }
            return b;
        }

        static void Answer(NetworkStream stream, int code, XElement doc)
        {
            byte[] xml = new UTF8Encoding(false).GetBytes(new XDocument(new XDeclaration("1.0", "utf-8", null), doc).Declaration + doc.ToString());
            byte[] packet = new byte[8 + xml.Length];
            BitConverter.GetBytes(code).CopyTo(packet, 0);
            BitConverter.GetBytes(xml.Length).CopyTo(packet, 4);
            xml.CopyTo(packet, 8);
            stream.Write(packet, 0, packet.Length);
        }

        void Write(string line)
        {
            if (Log != null) Log(line);
        }

        public void Dispose()
        {
            m_Listener.Stop();
        }
    }
}
