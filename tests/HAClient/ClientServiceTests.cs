using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using PipeLibrary;
using System.Threading;
using HAClientService.Controller;
using HAClientService.Handler;
using HAUtility;
using HAUtility.DataDefinition;
using Xunit;

namespace Tests.HAClientSide
{
    /// <summary>
    /// One client service (ClientServiceController) in an application domain of its own, so each
    /// test's service has fresh singletons (status, configuration, pipe queues).
    /// </summary>
    public sealed class ClientServiceNode : MarshalByRefObject
    {
        private ClientServiceController controller;

        public static ClientServiceNode Start()
        {
            AppDomain domain = AppDomain.CreateDomain("client service " + Guid.NewGuid().ToString("N"), null, AppDomain.CurrentDomain.SetupInformation);
            ClientServiceNode node = (ClientServiceNode)domain.CreateInstanceAndUnwrap(typeof(ClientServiceNode).Assembly.FullName, typeof(ClientServiceNode).FullName);
            node.Run();
            return node;
        }

        public void Run()
        {
            HAClientHost.ConfigureLog();
            controller = new ClientServiceController();
        }

        public HAClientState State
        {
            get { return HAClientStatus.GetInstance().State; }
        }

        /// <summary>
        /// Stops the service; its domain stays loaded (Mono's unload of a domain with threads in
        /// pipes and sockets can bring the process down).
        /// </summary>
        public void Stop()
        {
            controller.Stop();
            // Stop leaves the service's pipe listener waiting; it would take the next test's UI
            // requests
            object pipes = typeof(ClientServiceController).GetField("pipeHandler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
            foreach (FieldInfo pipe in pipes.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (pipe.FieldType == typeof(SolralixPipe))
                    ((SolralixPipe)pipe.GetValue(pipes)).Dispose();
            }
        }
    }

    [Collection("HAClient")]
    public class ClientServiceTests
    {
        private readonly HAClientHost host;

        public ClientServiceTests(HAClientHost host)
        {
            this.host = host;
        }

        [Fact]
        public void ActiveClientRegistersAndSendsAHeartbeatEverySecond()
        {
            string nic = HAClientHost.ClientNic();
            host.WriteClientConfig(true, nic, "127.0.0.2");
            using (UiPipe ui = new UiPipe())
            using (FakeHAServer server = new FakeHAServer(host.RedisPort))
            {
                ClientServiceNode service = ClientServiceNode.Start();
                try
                {
                    Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.ACTIVE, 10000), "state " + service.State);
                    Assert.Equal(1, server.Count(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE));

                    // from the first heartbeat on, one a second
                    Assert.True(HAClientHost.WaitUntil(() => server.Count(REDIS_MESSAGE_TYPE.HEARTBEAT_ACTIVE) > 0, 5000), "no heartbeat");
                    int before = server.Count(REDIS_MESSAGE_TYPE.HEARTBEAT_ACTIVE);
                    Thread.Sleep(4000);
                    Assert.InRange(server.Count(REDIS_MESSAGE_TYPE.HEARTBEAT_ACTIVE) - before, 3, 5);
                    Assert.Contains("127.0.0.2", host.HeldAddresses());
                    Assert.True(HAClientHost.WaitUntil(() => ui.LastState() == HAClientState.ACTIVE, 5000), "ui state " + ui.LastState());
                }
                finally
                {
                    service.Stop();
                }
            }
        }
    
        [Fact]
        public void StandbyTakesOverOnFailoverAndGivesBackOnFailback()
        {
            string nic = HAClientHost.ClientNic();
            host.WriteClientConfig(false, nic);
            host.InstallService("RSRecord", "demand", "RSRecord Service");
            File.WriteAllText(HAEnvironment.CLIENT_TARGETSERVICE_PATH, "");
            File.WriteAllText(HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH, "[Service Start]\r\nRSRecord\r\n[Service Stop]\r\nRSRecord\r\n");
            try
            {
                using (UiPipe ui = new UiPipe())
                using (FakeHAServer server = new FakeHAServer(host.RedisPort))
                {
                    ClientServiceNode service = ClientServiceNode.Start();
                    try
                    {
                        Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.STANDBY, 10000), "state " + service.State);
                        Assert.Equal(1, server.Count(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY));

                        // failover: the server hands the active's service address to the standby
                        server.Order(REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_ACTIVE, HAClientHost.ClientAddress, "127.0.0.3", "255.255.255.0");
                        Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.FAKEACTIVE, 10000), "state " + service.State);
                        Assert.Contains("127.0.0.3 255.255.255.0", host.HeldAddresses());
                        Assert.True(HAClientHost.WaitUntil(() => host.ServiceState("RSRecord") == "RUNNING", 10000), "RSRecord not started");
                        Assert.True(HAClientHost.WaitUntil(() => server.Count(REDIS_MESSAGE_TYPE.HEARTBEAT_FAKEACTIVE) >= 2, 10000), "no fake-active heartbeats");

                        // failback: the active is back, the standby gives the address and services up
                        server.Order(REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_STANDBY, HAClientHost.ClientAddress, null, null);
                        Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.STANDBY, 10000), "state " + service.State);
                        Assert.DoesNotContain("127.0.0.3", host.HeldAddresses());
                        Assert.True(HAClientHost.WaitUntil(() => host.ServiceState("RSRecord") == "STOPPED", 10000), "RSRecord not stopped");
                        Assert.True(HAClientHost.WaitUntil(() => ui.LastState() == HAClientState.STANDBY, 5000), "ui state " + ui.LastState());
                    }
                    finally
                    {
                        service.Stop();
                    }
                }
            }
            finally
            {
                File.Delete(HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH);
                File.Delete(HAEnvironment.CLIENT_TARGETSERVICE_PATH);
            }
        }

        // The UI's Disable while the client's card is down (its settings name a card that is not
        // up): the node is disabled, and stays so once the card is back.
        [Fact]
        public void ADisableWhileTheCardIsDownIsKeptWhenTheCardIsBack()
        {
            string nic = HAClientHost.ClientNic();
            host.WriteClientConfig(false, nic);
            string ini = Path.Combine(host.Home, "HAClient.ini");
            string settings = File.ReadAllText(ini);
            using (UiPipe ui = new UiPipe())
            using (FakeHAServer server = new FakeHAServer(host.RedisPort))
            {
                ClientServiceNode service = ClientServiceNode.Start();
                try
                {
                    Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.STANDBY, 10000), "state " + service.State);
                    File.WriteAllText(ini, settings.Replace("<ClientNetworkCard>" + nic, "<ClientNetworkCard>nic9(02:FC:00:00:00:99)"));
                    Thread.Sleep(2000); // the service reloads its settings
                    MemoryStream request = new MemoryStream();
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(request, new PIPE_CLIENT_MESSAGE(PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_UNREGISTRATION));
                    Assert.True(HAClientHost.WaitUntil(() => SolralixPipe.Send(PIPE_NAME.HA_SERVICE_PIPE, request.ToArray()) == PipeErrCode.Success, 10000), "the service's pipe took no request");
                    Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.DISABLE, 10000), "state " + service.State);

                    File.WriteAllText(ini, settings);
                    Thread.Sleep(5000); // a repair timer would try every second
                    Assert.Equal(HAClientState.DISABLE, service.State);
                    Assert.Equal(1, server.Count(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY));
                }
                finally
                {
                    service.Stop();
                }
            }
        }

        [Fact]
        public void ServiceKeepsCheckingWhenTheRecoveryServiceIsNotInstalled()
        {
            // a node beside a recording server, on a host whose service list lacks the recovery service
            string root = Path.Combine(host.Scratch, "no-recovery-service");
            string hostDir = Path.Combine(root, "host");
            Directory.CreateDirectory(Path.Combine(root, "HA", "Bin", "Config"));
            Directory.CreateDirectory(Path.Combine(root, "Recording Server", "Bin"));
            Directory.CreateDirectory(Path.Combine(hostDir, "services"));
            Directory.CreateDirectory(Path.Combine(root, "tmp"));
            string bin = Path.GetDirectoryName(new Uri(typeof(ClientServiceTests).Assembly.CodeBase).LocalPath); // not the shadow copy
            ProcessStartInfo start = new ProcessStartInfo("mono-service",
                "--no-daemon -l:\"" + Path.Combine(root, "client.lock") + "\" -d:\"" + bin + "\" HAClientService.exe");
            start.UseShellExecute = false;
            start.EnvironmentVariables["HA_HOME_PATH"] = Path.Combine(root, "HA", "Bin", "Config");
            start.EnvironmentVariables["HA_HOST_DIR"] = hostDir;
            start.EnvironmentVariables["TMPDIR"] = Path.Combine(root, "tmp");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process service = Process.Start(start))
            {
                try
                {
                    // the watchdog asks for the service every 5 s
                    string hostLog = Path.Combine(hostDir, "host.log");
                    Assert.True(HAClientHost.WaitUntil(() => File.Exists(hostLog) &&
                        File.ReadAllText(hostLog).Split(new[] { "sc: query HA Rec File Recovery Service" }, StringSplitOptions.None).Length > 2 || service.HasExited, 30000), "no second check");
                    Assert.False(service.HasExited, "the client service process ended");
                }
                finally
                {
                    if (!service.HasExited)
                        service.Kill();
                    service.WaitForExit(5000);
                }
            }
        }

        private sealed class NoFileListener : IFileListener
        {
            public void OnTargetServiceConfigurationChanged(FileHandlerWorker worker) { }
            public void OnTargetServiceFileListChanged(string fileLst) { }
        }

        [Fact]
        public void TakeoverStartsTheListedServicesWhenATargetFolderHasNoTargetServiceIni()
        {
            host.WriteClientConfig(false, HAClientHost.ClientNic());
            host.InstallService("RSRecord", "demand", "RSRecord Service");
            // another program's folder, listed but without its TargetService.ini
            string other = Path.Combine(host.Home, "other-program");
            Directory.CreateDirectory(other);
            File.WriteAllText(HAEnvironment.CLIENT_TARGETSERVICE_PATH, other + "\r\n");
            File.WriteAllText(HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH, "[Service Start]\r\nRSRecord\r\n[Service Stop]\r\nRSRecord\r\n");
            try
            {
                new TargetServiceHandler(new NoFileListener()).StartTargetServices();
                Assert.True(HAClientHost.WaitUntil(() => host.ServiceState("RSRecord") == "RUNNING", 10000), "RSRecord not started");
            }
            finally
            {
                File.Delete(HAEnvironment.SERVICE_LIST_CONFIGURATION_PATH);
                File.Delete(HAEnvironment.CLIENT_TARGETSERVICE_PATH);
            }
        }
    }
}
