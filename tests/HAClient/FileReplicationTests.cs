using System.IO;
using HAClientService.Handler;
using HAUtility;
using Xunit;

namespace Tests.HAClientSide
{
    [Collection("HAClient")]
    public class FileReplicationTests
    {
        private readonly HAClientHost host;

        public FileReplicationTests(HAClientHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Joined to FileHandler as ClientServiceController is: a changed file's worker uploads it
        /// under the service (target) address to the server's Redis.
        /// </summary>
        private sealed class Uploader : IFileListener
        {
            private readonly int redisPort;
            public volatile bool Synced;

            public Uploader(int redisPort)
            {
                this.redisPort = redisPort;
            }

            public void OnTargetServiceConfigurationChanged(FileHandlerWorker worker)
            {
                Synced = worker.UpdateFiles("127.0.0.2", "127.0.0.1", redisPort);
            }

            public void OnTargetServiceFileListChanged(string fileLst)
            {
            }
        }

        [Fact]
        public void FileChangedOnTheActiveIsCopiedToTheStandbyOnTakeover()
        {
            string app = Path.Combine(host.Home, "app");
            Directory.CreateDirectory(app);
            string settings = Path.Combine(app, "settings.xml");
            File.WriteAllText(settings, "v1");
            // the target-service folder list, the folder's ReplicationFile.ini (a folder, then its
            // files) and the load-file list, at the paths the service reads
            File.WriteAllText(HAEnvironment.CLIENT_TARGETSERVICE_PATH, app + "\r\n");
            File.WriteAllText(app + "\\ReplicationFile.ini", app + "/\r\nsettings.xml\r\n");
            Directory.CreateDirectory(HAEnvironment.HA_HOME_PATH + @"\x64");
            File.WriteAllText(HAEnvironment.LOAD_FILE_CONFIGURATION_PATH_X64, "");
            try
            {
                Uploader uploader = new Uploader(host.RedisPort);
                FileHandler active = new FileHandler(uploader);
                active.StartMonitoring();
                File.WriteAllText(settings, "v2");
                Assert.True(HAClientHost.WaitUntil(() => uploader.Synced, 6000), "not uploaded");
                active.StopMonitoring("127.0.0.2", "127.0.0.1", host.RedisPort, false);

                // the standby still holds the old copy until it takes the service over
                File.WriteAllText(settings, "v1");
                FileHandler standby = new FileHandler(new Uploader(host.RedisPort));
                Assert.True(standby.RetrieveFiles("127.0.0.2", "127.0.0.1", host.RedisPort));
                Assert.Equal("v2", File.ReadAllText(settings));
            }
            finally
            {
                File.Delete(HAEnvironment.CLIENT_TARGETSERVICE_PATH);
                File.Delete(HAEnvironment.LOAD_FILE_CONFIGURATION_PATH_X64);
            }
        }
    }
}
