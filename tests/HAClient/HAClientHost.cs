using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Tests.HAClientSide
{
    [CollectionDefinition("HAClient")]
    public class HAClientCollection : ICollectionFixture<HAClientHost>
    {
    }

    /// <summary>
    /// What the client programs need around them, set up once: the HA home folder
    /// (%HA_HOME_PATH%, kept if already set), the Windows host stand-ins on the PATH with their
    /// state folder (%HA_HOST_DIR%), a redis-server on a loopback port, and a process named
    /// HAClientUi (the service waits for the UI before it starts).
    /// </summary>
    public sealed class HAClientHost : IDisposable
    {
        /// <summary>The client's own (control) address: on one machine it must differ from the server's 127.0.0.1.</summary>
        public const string ClientAddress = "127.0.0.5";
        public readonly string Home;
        public readonly string HostDir;
        public readonly string RepoRoot;
        public readonly int RedisPort;
        private readonly string scratch;
        private readonly Process redis;
        private readonly Process fakeUi;

        public HAClientHost()
        {
            // Every pipe listener of the programs waits on a pool thread for good; with several
            // services started in one test process the pool must not run short (Redis replies
            // complete on it).
            ThreadPool.SetMinThreads(100, 100);

            scratch = Path.Combine(Path.GetTempPath(), "hac-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(scratch);

            // The installed layout: the HA home three folders below the product root, Backup two up.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HA_HOME_PATH")))
                Environment.SetEnvironmentVariable("HA_HOME_PATH", Path.Combine(scratch, "root", "HA", "Bin", "Config"));
            Home = Environment.GetEnvironmentVariable("HA_HOME_PATH");
            Directory.CreateDirectory(Home);
            Directory.CreateDirectory(Path.GetFullPath(Path.Combine(Home, "..", "..", "Backup")));

            RepoRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(RepoRoot, "stubs", "WindowsHost")))
                RepoRoot = Path.GetDirectoryName(RepoRoot.TrimEnd(Path.DirectorySeparatorChar));
            string stubs = Path.Combine(RepoRoot, "stubs", "WindowsHost");
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(stubs))
                Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            HostDir = Path.Combine(scratch, "host");
            Directory.CreateDirectory(Path.Combine(HostDir, "services"));
            Environment.SetEnvironmentVariable("HA_HOST_DIR", HostDir);
            // installed with the client service, which restarts it when it is not running
            InstallService("HA Rec File Recovery Service", "auto", "HA Rec File Recovery Service");

            ConfigureLog();

            RedisPort = Tests.Vmd.VmdRun.FreePort();
            redis = Process.Start(new ProcessStartInfo("redis-server",
                "--port " + RedisPort + " --bind 127.0.0.1 --save \"\" --appendonly no --dir " + scratch)
            { UseShellExecute = false, RedirectStandardOutput = true });
            WaitForPort(RedisPort);

            string ui = Path.Combine(scratch, "HAClientUi");
            File.Copy("/bin/sleep", ui);
            Process.Start("chmod", "+x " + ui).WaitForExit();
            fakeUi = Process.Start(new ProcessStartInfo(ui, "3600") { UseShellExecute = false });
        }

        /// <summary>
        /// With %HA_TEST_LOG% set, the programs' log4net output goes to that file (per domain).
        /// </summary>
        public static void ConfigureLog()
        {
            string log = Environment.GetEnvironmentVariable("HA_TEST_LOG");
            if (string.IsNullOrEmpty(log))
                return;
            log4net.Appender.FileAppender appender = new log4net.Appender.FileAppender
            {
                File = log,
                LockingModel = new log4net.Appender.FileAppender.MinimalLock(),
                Layout = new log4net.Layout.PatternLayout("%date [" + AppDomain.CurrentDomain.FriendlyName + "] [%thread] %-5level %logger - %message%newline")
            };
            appender.ActivateOptions();
            log4net.Config.BasicConfigurator.Configure(appender);
        }

        /// <summary>
        /// Writes HAClient.ini (the client's settings) and the marks of a logged-in, registered
        /// client.
        /// </summary>
        public void WriteClientConfig(bool isActive, string targetNic, string targetAddress = "", string targetSubnet = "255.255.255.0")
        {
            WriteClientConfig(Home, ClientAddress, isActive, targetNic, targetAddress, targetSubnet);
        }

        public void WriteClientConfig(string home, string clientAddress, bool isActive, string targetNic, string targetAddress = "", string targetSubnet = "255.255.255.0")
        {
            string nic = ClientNic();
            File.WriteAllText(Path.Combine(home, "HAClient.ini"),
$@"<?xml version=""1.0""?>
<ClientConfigurations xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <IsHAEnable>true</IsHAEnable>
  <IsActive>{(isActive ? "true" : "false")}</IsActive>
  <ServerAddress>127.0.0.1</ServerAddress>
  <ServerPort>{RedisPort}</ServerPort>
  <ClientAddress>{clientAddress}</ClientAddress>
  <ClientNetworkCard>{nic}</ClientNetworkCard>
  <TargetAddress1>{targetAddress}</TargetAddress1>
  <TargetSubnet1>{targetSubnet}</TargetSubnet1>
  <TargetNetworkCard1>{targetNic}</TargetNetworkCard1>
  <TargetAddress2 />
  <TargetSubnet2 />
  <TargetNetworkCard2 />
  <HAStartTimeout>20</HAStartTimeout>
  <Language>English</Language>
</ClientConfigurations>");
            // HAEnvironment.LOGIN_STATUS_FILE_PATH is HA_HOME_PATH + @"\LOGON"
            File.WriteAllText(home + @"\LOGON", "");
            File.WriteAllText(Path.Combine(home, "REGISTERED"), "");
        }

        /// <summary>A folder for the test's own files, removed with the fixture.</summary>
        public string Scratch { get { return scratch; } }

        /// <summary>The key (name(MAC)) of a network card that is up.</summary>
        public static string ClientNic()
        {
            List<string> nics;
            HAUtility.Network.NetworkConfigurator.GetNICList(out nics);
            foreach (string nic in nics)
            {
                if (HAUtility.Network.NetworkConfigurator.GetNICStatusFromOneNIC(nic) == HAUtility.Network.NetworkConfigurator.NIC_STATUS.Up)
                    return nic;
            }
            throw new InvalidOperationException("no network card is up");
        }

        /// <summary>Installs a service in the sc stand-in.</summary>
        public void InstallService(string name, string startType, string displayName)
        {
            File.WriteAllText(Path.Combine(HostDir, "services", name), "STOPPED\n" + startType + "\n" + displayName + "\n");
        }

        public string ServiceState(string name)
        {
            return File.ReadAllLines(Path.Combine(HostDir, "services", name))[0];
        }

        /// <summary>The addresses the netsh stand-in holds ("name ip mask" a line).</summary>
        public string HeldAddresses()
        {
            string file = Path.Combine(HostDir, "addresses");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        public static bool WaitUntil(Func<bool> condition, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                    return false;
                Thread.Sleep(50);
            }
            return true;
        }

        private static void WaitForPort(int port)
        {
            WaitUntil(() =>
            {
                try { using (new TcpClient("127.0.0.1", port)) return true; }
                catch (SocketException) { return false; }
            }, 5000);
        }

        public void Dispose()
        {
            foreach (Process p in new[] { redis, fakeUi })
            {
                try { if (!p.HasExited) p.Kill(); p.WaitForExit(2000); } catch (Exception) { }
            }
            try { Directory.Delete(scratch, true); } catch (Exception) { }
        }
    }
}
