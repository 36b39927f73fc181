using System.IO;
using System.Threading;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using Xunit;

namespace Tests.HAClientSide
{
    [Collection("HAClient")]
    public class ClientConfigurationsTests
    {
        private readonly HAClientHost host;

        public ClientConfigurationsTests(HAClientHost host)
        {
            this.host = host;
        }

        private static ClientConfigurations Valid()
        {
            ClientConfigurations config = new ClientConfigurations();
            config.ServerAddress = "127.0.0.1";
            config.ServerPort = 6379;
            config.ClientAddress = HAClientHost.ClientAddress;
            config.ClientNetworkCard = "eth0(02:FC:00:00:00:01)";
            config.TargetNetworkCard1 = "eth1(02:FC:00:00:00:02)";
            return config;
        }

        [Fact]
        public void SavedSettingsLoadBackWithTheCardMacsDerivedFromTheCards()
        {
            ClientConfigurations saved = Valid();
            saved.IsActive = false;
            saved.SetAllTargetAddress("127.0.0.2@@127.0.0.3");
            saved.SetAllTargetSubnet("255.255.255.0@@255.255.0.0");
            Assert.Equal(ERROR_CODE.ERROR_0000, saved.UpdateConfiguration(true));

            ClientConfigurations loaded = new ClientConfigurations();
            Assert.Equal(ERROR_CODE.ERROR_0000, loaded.LoadConfiguration(true));
            Assert.False(loaded.IsActive);
            Assert.Equal(HAClientHost.ClientAddress, loaded.ClientAddress);
            Assert.Equal("02:FC:00:00:00:01", loaded.ClientNetworkCardMAC);
            Assert.Equal("02:FC:00:00:00:02", loaded.TargetNetworkCardMAC1);
            Assert.Equal("127.0.0.2@@127.0.0.3", loaded.GetAllTargetAddress());
            Assert.Equal("255.255.255.0@@255.255.0.0", loaded.GetAllTargetSubnet());
        }

        [Fact]
        public void TargetListsHaveOneEntryPerAddress()
        {
            ClientConfigurations config = Valid();
            config.TargetNetworkCard2 = "eth2(02:FC:00:00:00:03)";
            config.SetAllTargetAddress("127.0.0.2");
            config.SetAllTargetSubnet("255.255.255.0");
            // a second card without a second address is not handed to netsh
            Assert.Equal("127.0.0.2", config.GetAllTargetAddress());
            Assert.Equal("eth1(02:FC:00:00:00:02)", config.GetAllTargetNetworCard());
            Assert.Equal("255.255.255.0", config.GetAllTargetSubnet());

            config.SetAllTargetAddress("127.0.0.2@@127.0.0.3");
            Assert.Equal("eth1(02:FC:00:00:00:02)@@eth2(02:FC:00:00:00:03)", config.GetAllTargetNetworCard());

            config.SetAllTargetAddress(null);
            Assert.True(string.IsNullOrEmpty(config.GetAllTargetAddress()));
        }

        [Fact]
        public void InvalidSettingsAreRejectedAndBrokenFilesReported()
        {
            Assert.Equal(ERROR_CODE.ERROR_0000, Valid().UpdateConfiguration(true));
            string good = File.ReadAllText(HAEnvironment.CLIENT_CONFIGURATION_PATH);

            ClientConfigurations wrong = Valid();
            wrong.ServerAddress = "127.0.0";
            Assert.Equal(ERROR_CODE.ERROR_0028, wrong.UpdateConfiguration(true));
            Assert.Equal(good, File.ReadAllText(HAEnvironment.CLIENT_CONFIGURATION_PATH));

            // saved without validation, the values load but are reported invalid
            wrong.ServerPort = 70000;
            Assert.Equal(ERROR_CODE.ERROR_0000, wrong.UpdateConfiguration(false));
            ClientConfigurations loaded = new ClientConfigurations();
            Assert.Equal(ERROR_CODE.ERROR_0028, loaded.LoadConfiguration(true));
            Assert.Equal(70000, loaded.ServerPort);
            Assert.Equal(ERROR_CODE.ERROR_0000, loaded.LoadConfiguration(false));

            File.WriteAllText(HAEnvironment.CLIENT_CONFIGURATION_PATH, "");
            Assert.Equal(ERROR_CODE.ERROR_0026, new ClientConfigurations().LoadConfiguration(false));
        }

        [Fact]
        public void TheSharedInstanceReportsChangesToTheFile()
        {
            Valid().UpdateConfiguration(false);
            ClientConfigurations.GetInstance().Dispose();   // a fresh shared instance, no earlier listeners
            ClientConfigurations shared = ClientConfigurations.GetInstance();
            try
            {
                int changes = 0;
                shared.OnFileChanged += type => Interlocked.Increment(ref changes);
                ClientConfigurations edited = Valid();
                edited.ServerPort = 6380;
                edited.UpdateConfiguration(false);
                Assert.True(HAClientHost.WaitUntil(() => changes > 0, 3000));
                Assert.Equal(ERROR_CODE.ERROR_0000, shared.LoadConfiguration(false));
                Assert.Equal(6380, shared.ServerPort);
            }
            finally
            {
                shared.Dispose();
            }
        }
    }
}
