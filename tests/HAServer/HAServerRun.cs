using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HAUtility;
using HAUtility.Encryption;
using Xunit;

namespace Tests.HAServer
{
    // The HA server tests share the service's global pipe name: they run one at a time.
    [CollectionDefinition("HAServer", DisableParallelization = true)]
    public class HAServerCollection { }

    /// <summary>
    /// The HA server service run as it ships: mono-service on HAServerService.exe, %HA_HOME_PATH%
    /// a fresh folder holding its HAServer.ini (loopback, a free port, the timings given) and its
    /// redis-server launcher. Dispose stops the service (SIGTERM) and makes sure its Redis is gone.
    /// </summary>
    public sealed class HAServerRun : IDisposable
    {
        public const string Password = "Ha-Test-Pass-1";
        public readonly string Home;
        public readonly int RedisPort;
        private readonly string root;
        private readonly Process service;
        private readonly PipeLibrary.SolralixPipe uiPipe;

        /// <param name="home">The %HA_HOME_PATH% to use (kept afterwards); a fresh one if null.</param>
        /// <param name="playUiPipe">Whether this test plays the UI's end of the pipe (quicker notices to the UI).</param>
        /// <param name="withPassword">Whether HAServer.ini holds Password; else its Password is empty.</param>
        /// <param name="redisLauncher">The text of the redis-server launcher to use; the shipped one if null.</param>
        /// <param name="networkCard">The server's NetworkCard (name(MAC)); loopback, which no MAC names, if null.</param>
        public HAServerRun(string home = null, bool playUiPipe = true, int failureDetectionTime = 20000, bool withPassword = true, string redisLauncher = null, string networkCard = null)
        {
            HAHome.Ensure();
            string bin = Path.GetDirectoryName(new Uri(typeof(HAServerRun).Assembly.CodeBase).LocalPath); // not the shadow copy
            // The service keeps its request files at %HA_HOME_PATH%\..\..\FileMessage: inside root.
            root = home == null ? Path.Combine(Path.GetTempPath(), "ha_server_" + Guid.NewGuid().ToString("N")) : null;
            Home = home ?? Path.Combine(root, "HA", "Bin", "Config");
            Directory.CreateDirectory(Home);
            RedisPort = FreePortPair();
            string launcher = Path.Combine(Home, "redis-server.exe");
            if (redisLauncher == null)
                File.Copy(Path.Combine(bin, "redis-server.exe"), launcher, true);
            else
                File.WriteAllText(launcher, redisLauncher);
            Process.Start("chmod", "+x \"" + launcher + "\"").WaitForExit();
            File.WriteAllText(Path.Combine(Home, "HAServer.ini"), string.Format(
                "<?xml version=\"1.0\"?><ServerConfigurations>" +
                "<ServerAddress>127.0.0.1</ServerAddress><ServerPort>{0}</ServerPort>" +
                "<SMAddress>127.0.0.1</SMAddress><SMPort>{1}</SMPort>" +
                "<FailureDetectionTime>{2}</FailureDetectionTime><FailoverSuccessTime>60000</FailoverSuccessTime>" +
                "<FailbackSuccessTime>60000</FailbackSuccessTime><NetworkCard>{4}</NetworkCard>" +
                "<Password>{3}</Password><IsHAServerEnable>true</IsHAServerEnable><Language>English</Language>" +
                "<LisenceCheckPeriod>180000</LisenceCheckPeriod></ServerConfigurations>",
                RedisPort, FreePortPair(), failureDetectionTime, withPassword ? EncryptedPassword() : "", networkCard ?? "lo(000000000000)"));

            // The UI's end of the service's pipe: without it every notice to the UI is retried for seconds.
            if (playUiPipe)
            {
                uiPipe = new PipeLibrary.SolralixPipe(HAUtility.DataDefinition.PIPE_NAME.HA_SERVER_UI_PIPE);
                uiPipe.OnReceive += bytes => { };
            }

            WaitForNoRedisByName();
            ProcessStartInfo start = new ProcessStartInfo("mono-service",
                "--no-daemon -l:\"" + Path.Combine(Home, "service.lock") + "\" -d:\"" + Home + "\" -m:HAServerTest \"" + Path.Combine(bin, "HAServerService.exe") + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.EnvironmentVariables["HA_HOME_PATH"] = Home;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            service = Process.Start(start);
            service.OutputDataReceived += (s, e) => { };
            service.ErrorDataReceived += (s, e) => { };
            service.BeginOutputReadLine();
            service.BeginErrorReadLine();
        }

        // Apart, so that HAEnvironment (read on JIT of the caller under Mono) comes after HAHome.Ensure.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string EncryptedPassword()
        {
            return AES256Cipher.Encrypt(Password, HAEnvironment.AES256_CIPHER_KEY);
        }

        /// <summary>The password login server listens on ServerPort + 1 once the server is enabled.</summary>
        public int LoginPort { get { return RedisPort + 1; } }

        public void WaitUntilEnabled(int timeoutMs = 60000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, LoginPort);
                        return;
                    }
                }
                catch (SocketException)
                {
                    Assert.False(service.HasExited, "the service process ended");
                    Thread.Sleep(200);
                }
            }
            Assert.True(false, "the login server did not start within " + timeoutMs + " ms");
        }

        public bool HasExited { get { return service.HasExited; } }

        /// <summary>Sends the UI's request or notice over the service's pipe until the pipe takes it.</summary>
        public static void ToService(HAUtility.DataDefinition.PIPE_SERVER_MESSAGE_TYPE type)
        {
            MemoryStream message = new MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(message, new HAUtility.DataDefinition.PIPE_SERVER_MESSAGE(type));
            Stopwatch watch = Stopwatch.StartNew();
            while (PipeLibrary.SolralixPipe.Send(HAUtility.DataDefinition.PIPE_NAME.HA_SERVER_SERVICE_PIPE, message.ToArray()) != PipeLibrary.PipeErrCode.Success)
            {
                Assert.True(watch.ElapsedMilliseconds < 30000, "the service's pipe took no " + type);
                Thread.Sleep(200);
            }
        }

        /// <summary>Sends a password to the login server and returns its reply.</summary>
        public string Login(string password)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, LoginPort);
                client.ReceiveTimeout = 5000;
                NetworkStream stream = client.GetStream();
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(password);
                stream.Write(bytes, 0, bytes.Length);
                byte[] reply = new byte[100];
                int n = stream.Read(reply, 0, reply.Length);
                return System.Text.Encoding.ASCII.GetString(reply, 0, n);
            }
        }

        /// <summary>
        /// The service starts no Redis while a process named redis-server is found. Under Mono here
        /// a live one goes by its binary's name (redis-check-rdb); what answers to redis-server is
        /// an ended one not yet reaped (a killed service's child, left to init, which reaps late):
        /// waited for here.
        /// </summary>
        internal static void WaitForNoRedisByName()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (Process.GetProcessesByName("redis-server").Length > 0 && watch.ElapsedMilliseconds < 60000)
                Thread.Sleep(200);
            Assert.True(Process.GetProcessesByName("redis-server").Length == 0, "a process named redis-server stays: the service would not start its Redis");
        }

        /// <summary>
        /// Ends a pipe's receiving loop: Dispose wakes it with one connection; a second one makes
        /// sure it does not take the next message sent to that name (by a later test).
        /// </summary>
        internal static void ClosePipe(PipeLibrary.SolralixPipe pipe)
        {
            pipe.Dispose();
            Thread.Sleep(300);
            PipeLibrary.SolralixPipe.Send(pipe.Name, new byte[] { 0 });
        }

        internal static bool PortOpen(int port)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException) { return false; }
        }

        private void ShutdownRedis()
        {
            try
            {
                using (var redis = StackExchange.Redis.ConnectionMultiplexer.Connect("127.0.0.1:" + RedisPort + ",connectTimeout=1000,abortConnect=true,allowAdmin=true"))
                    redis.GetServer("127.0.0.1", RedisPort).Shutdown(StackExchange.Redis.ShutdownMode.Never);
            }
            catch (Exception) { }
        }

        /// <summary>The process ids of a process's children (its Redis).</summary>
        private static string[] Children(int pid)
        {
            string text = "";
            try
            {
                foreach (string task in Directory.GetDirectories("/proc/" + pid + "/task"))
                    text += " " + File.ReadAllText(Path.Combine(task, "children"));
            }
            catch (IOException) { } // a task or the process ended meanwhile
            return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Two consecutive free ports (Redis, login server).</summary>
        internal static int FreePortPair()
        {
            for (int i = 0; i < 50; i++)
            {
                TcpListener first = new TcpListener(IPAddress.Loopback, 0);
                first.Start();
                int port = ((IPEndPoint)first.LocalEndpoint).Port;
                try
                {
                    TcpListener second = new TcpListener(IPAddress.Loopback, port + 1);
                    second.Start();
                    second.Stop();
                    return port;
                }
                catch (SocketException) { }
                finally { first.Stop(); }
            }
            throw new InvalidOperationException("no free port pair");
        }

        public void Dispose()
        {
            try
            {
                if (!service.HasExited)
                {
                    // mono-service's SIGTERM runs the service's OnStop; once its Redis is gone and
                    // reaped by the service (a child left to init when its parent is ended is
                    // reaped late, and goes by redis-server meanwhile) the stop is through and
                    // the process, which lingers on Mono, is ended.
                    string[] children = Children(service.Id);
                    Process.Start("kill", "-TERM " + service.Id).WaitForExit();
                    Stopwatch watch = Stopwatch.StartNew();
                    while (watch.ElapsedMilliseconds < 30000 && !service.HasExited && PortOpen(RedisPort))
                        Thread.Sleep(200);
                    ShutdownRedis(); // should the service not have stopped it
                    watch.Restart();
                    while (watch.ElapsedMilliseconds < 30000 && !service.HasExited && Array.Exists(children, pid => Directory.Exists("/proc/" + pid)))
                        Thread.Sleep(200);
                    if (!service.HasExited)
                        service.Kill();
                }
            }
            catch (InvalidOperationException) { }
            ShutdownRedis();
            if (uiPipe != null)
                ClosePipe(uiPipe);
            if (root != null)
                try { Directory.Delete(root, true); } catch (Exception) { }
        }
    }
}
