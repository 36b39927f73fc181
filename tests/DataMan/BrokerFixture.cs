using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.DataMan
{
    /// <summary>
    /// Starts Debian's ActiveMQ broker (package activemq, run with java) on 127.0.0.1:61616 with
    /// the activemq.xml beside the tests, waits at most 30 s for its port, and stops it at the end.
    /// </summary>
    public sealed class BrokerFixture : IDisposable
    {
        public const string Host = "127.0.0.1";
        public const int Port = 61616;
        const string ActiveMqJar = "/usr/share/activemq/bin/activemq.jar";

        private Process m_process;
        private readonly string m_baseDir;

        public string StartError { get; private set; }

        public BrokerFixture()
        {
            if (IsListening())
            {
                StartError = "port 61616 is taken by another process";
                return;
            }
            if (!File.Exists(ActiveMqJar))
            {
                StartError = "the activemq package is not installed (" + ActiveMqJar + ")";
                return;
            }

            m_baseDir = Path.Combine(Path.GetTempPath(), "sm-broker-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_baseDir);
            string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataMan", "activemq.xml");
            File.Copy(config, Path.Combine(m_baseDir, "activemq.xml"));

            ProcessStartInfo psi = new ProcessStartInfo("java",
                "-Xmx256M -Dactivemq.home=/usr/share/activemq -Dactivemq.base=" + m_baseDir +
                " -Dactivemq.conf=" + m_baseDir + " -Dactivemq.data=" + m_baseDir + "/data" +
                " -jar " + ActiveMqJar + " start xbean:file:" + m_baseDir + "/activemq.xml");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            try
            {
                m_process = Process.Start(psi);
                m_process.OutputDataReceived += (s, e) => { };
                m_process.ErrorDataReceived += (s, e) => { };
                m_process.BeginOutputReadLine();
                m_process.BeginErrorReadLine();
            }
            catch (Exception ex)
            {
                StartError = "java could not be started: " + ex.Message;
                return;
            }

            Stopwatch sw = Stopwatch.StartNew();
            while (sw.Elapsed < TimeSpan.FromSeconds(30))
            {
                if (m_process.HasExited)
                {
                    StartError = "the broker exited with code " + m_process.ExitCode;
                    return;
                }
                if (IsListening())
                    return;
                Thread.Sleep(200);
            }
            StartError = "the broker did not open port 61616 within 30 s";
        }

        private static bool IsListening()
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult ar = client.BeginConnect(Host, Port, null, null);
                    return ar.AsyncWaitHandle.WaitOne(500) && client.Connected;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Publishes a text message to a topic, as the SM does, with a STOMP SEND of its own.</summary>
        public void Publish(string topic, string body)
        {
            using (TcpClient client = new TcpClient(Host, Port))
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 5000;
                Write(stream, "CONNECT\naccept-version:1.2\nhost:localhost\n\n\0");
                ReadFrame(stream);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                Write(stream, "SEND\ndestination:/topic/" + topic + "\ncontent-type:text/plain\ncontent-length:" + bytes.Length + "\nreceipt:1\n\n" + body + "\0");
                ReadFrame(stream);
                Write(stream, "DISCONNECT\n\n\0");
            }
        }

        private static void Write(Stream stream, string frame)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(frame);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadFrame(Stream stream)
        {
            List<byte> frame = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) > 0)
                frame.Add((byte)b);
            return Encoding.UTF8.GetString(frame.ToArray());
        }

        public void Dispose()
        {
            if (m_process != null && !m_process.HasExited)
            {
                m_process.Kill();
                m_process.WaitForExit(10000);
            }
            if (m_baseDir != null)
            {
                try { Directory.Delete(m_baseDir, true); } catch (IOException) { }
            }
        }
    }
}
