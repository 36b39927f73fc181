using System;
using System.IO;
using HAUtility;
using HAUtility.DataDefinition;
using Xunit;

namespace Tests.HAClientSide
{
    [Collection("HAClient")]
    public class ShippedSettingsTests
    {
        private readonly HAClientHost host;

        public ShippedSettingsTests(HAClientHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// The target-service lists shipped beside HAClientService.exe, copied into the HA home as
        /// the README does: a standby ordered to take over starts the services the shipped
        /// HAServiceConfig.ini lists under [Service Start] (installed on the host, stopped).
        /// </summary>
        [Fact]
        public void ServiceListedInTheShippedServiceConfigIsStartedOnTakeover()
        {
            string bin = Path.GetDirectoryName(new Uri(typeof(ShippedSettingsTests).Assembly.CodeBase).LocalPath);
            foreach (string file in new[] { "HAServiceConfig.ini", "HATargetServiceList.ini" })
                File.Copy(Path.Combine(bin, file), Path.Combine(host.Home, file), true);
            host.WriteClientConfig(false, HAClientHost.ClientNic());
            host.InstallService("RSRecord", "demand", "RSRecord Service");
            try
            {
                using (UiPipe ui = new UiPipe())
                using (FakeHAServer server = new FakeHAServer(host.RedisPort))
                {
                    ClientServiceNode service = ClientServiceNode.Start();
                    try
                    {
                        Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.STANDBY, 10000), "state " + service.State);
                        Assert.Equal("STOPPED", host.ServiceState("RSRecord"));

                        server.Order(REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_ACTIVE, HAClientHost.ClientAddress, "127.0.0.3", "255.255.255.0");
                        Assert.True(HAClientHost.WaitUntil(() => service.State == HAClientState.FAKEACTIVE, 10000), "state " + service.State);
                        Assert.True(HAClientHost.WaitUntil(() => host.ServiceState("RSRecord") == "RUNNING", 3000));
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
                File.Delete(Path.Combine(host.HostDir, "services", "RSRecord"));
            }
        }
    }
}
