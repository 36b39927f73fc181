using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using HARecFileRecoveryService;
using HAUtility.DataDefinition;
using PipeLibrary;
using ServiceStack.Redis;
using Xunit;

namespace Tests.HAClientSide
{
    /// <summary>
    /// One node's recovery service, in an application domain of its own: each node has its own
    /// singletons and reads its own %HA_HOME_PATH%.
    /// </summary>
    public sealed class RecoveryNode : MarshalByRefObject
    {
        public static RecoveryNode Create(string name, string home)
        {
            string before = Environment.GetEnvironmentVariable("HA_HOME_PATH");
            Environment.SetEnvironmentVariable("HA_HOME_PATH", home);
            try
            {
                AppDomain domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
                RecoveryNode node = (RecoveryNode)domain.CreateInstanceAndUnwrap(typeof(RecoveryNode).Assembly.FullName, typeof(RecoveryNode).FullName);
                node.Start();
                return node;
            }
            finally
            {
                Environment.SetEnvironmentVariable("HA_HOME_PATH", before);
            }
        }

        public void Start()
        {
            HAClientHost.ConfigureLog();
            RecFileRecoveryController.Inst.Start();
        }

        public void Stop()
        {
            RecFileRecoveryController.Inst.Dispose();
        }

        /// <summary>
        /// Stops the node's recovery service. Its domain stays loaded: Mono's unload of a domain
        /// with threads still in sockets and pipes can bring the whole process down.
        /// </summary>
        public static void Stop(RecoveryNode node)
        {
            if (node != null)
                node.Stop();
        }
    }

    [Collection("HAClient")]
    public class RecFileRecoveryTests
    {
        private const string StandbyAddress = "127.0.0.6";
        private readonly HAClientHost host;

        public RecFileRecoveryTests(HAClientHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// A node's recording-server files: its Bin folder (the recovery service runs only beside
        /// a recording server), RecordConfig.ini naming the recovery drive, and
        /// HARecFileRecovery.ini naming the recording folder.
        /// </summary>
        private static void PrepareNode(string home, string recordings)
        {
            string root = Path.GetFullPath(Path.Combine(home, "..", "..", ".."));
            Directory.CreateDirectory(Path.Combine(root, "Recording Server", "Bin"));
            Directory.CreateDirectory(Path.Combine(root, "Recording Server", "Config"));
            File.WriteAllText(Path.Combine(root, "Recording Server", "Config", "RecordConfig.ini"), "[RECORD_CONFIG]\r\nRecoveryDrive=/\r\n");
            Directory.CreateDirectory(recordings);
            File.WriteAllText(Path.Combine(home, "HARecFileRecovery.ini"),
$@"<?xml version=""1.0""?>
<RecoveryConfigurations xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <SCHEDULER_CYCLE>1000</SCHEDULER_CYCLE>
  <MIN_HARD_SPACE>1000000</MIN_HARD_SPACE>
  <RECFILE_EXTENSION>nmd, nmt</RECFILE_EXTENSION>
  <RECVERY_FOLDER_NAME>{recordings}</RECVERY_FOLDER_NAME>
  <RECID>8</RECID>
</RecoveryConfigurations>");
        }

        [Fact]
        public void FilesRecordedOnTheStandbyDuringTheOutageComeBackToTheActiveAfterFailback()
        {
            string activeRecordings = Path.Combine(host.Scratch, "active-disk", "RSData");
            string standbyRecordings = Path.Combine(host.Scratch, "standby-disk", "RSData");
            string standbyHome = Path.Combine(host.Scratch, "standby", "HA", "Bin", "Config");
            Directory.CreateDirectory(standbyHome);
            string nic = HAClientHost.ClientNic();
            host.WriteClientConfig(true, nic, "127.0.0.2");
            host.WriteClientConfig(standbyHome, StandbyAddress, false, nic);
            PrepareNode(host.Home, activeRecordings);
            PrepareNode(standbyHome, standbyRecordings);

            // recorded on the standby during the outage, and an older file that stays
            DateTime failure = DateTime.UtcNow.AddMinutes(-30);
            string recorded = Path.Combine(standbyRecordings, "cam1", "rec001.nmd");
            Directory.CreateDirectory(Path.GetDirectoryName(recorded));
            byte[] content = Enumerable.Range(0, 250000).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(recorded, content);
            string older = Path.Combine(standbyRecordings, "cam1", "rec000.nmd");
            File.WriteAllBytes(older, new byte[] { 1, 2, 3 });
            File.SetLastWriteTimeUtc(older, failure.AddHours(-1));

            // what the HA server keeps in Redis after failover and failback (022's
            // HAClientStatusUpdateHandler): the active's outage and who replaced it, the standby's state
            using (RedisClient redis = new RedisClient("127.0.0.1", host.RedisPort, null))
            {
                redis.SetEntryInHash(HAClientHost.ClientAddress, "FAILURE_TIME", failure.ToString("yyyyMMddHHmmss000"));
                redis.SetEntryInHash(HAClientHost.ClientAddress, "RECOVERY_TIME", DateTime.UtcNow.AddMinutes(1).ToString("yyyyMMddHHmmss000"));
                redis.SetEntryInHash(HAClientHost.ClientAddress, "REPLACE", StandbyAddress);
                redis.SetEntryInHash(StandbyAddress, "STATE", "Standby");
            }
            string pending = Path.Combine(System.Windows.Forms.Application.StartupPath, "recovery");
            if (Directory.Exists(pending))
                Directory.Delete(pending, true);

            // the client UI's end of the recovery pipe
            ConcurrentQueue<RECFILERECOVERY_PIPE_MESSAGE_TYPE> toUi = new ConcurrentQueue<RECFILERECOVERY_PIPE_MESSAGE_TYPE>();
            SolralixPipe uiPipe = new SolralixPipe(PIPE_NAME.HA_REC_FILE_RECOVERY_SERVICE_TO_UI_PIPE, false, 10);
            uiPipe.OnReceive += bytes => toUi.Enqueue(RECFILERECOVERY_MESSAGE.Deserialize(bytes).GetMessageType());
            SolralixPipe uiPipe2 = new SolralixPipe(PIPE_NAME.HA_REC_FILE_RECOVERY_SERVICE_TO_UI_PIPE, false, 10);
            uiPipe2.OnReceive += bytes => toUi.Enqueue(RECFILERECOVERY_MESSAGE.Deserialize(bytes).GetMessageType());

            RecoveryNode standby = null, active = null;
            try
            {
                standby = RecoveryNode.Create("standby", standbyHome);
                active = RecoveryNode.Create("active", host.Home);

                string restored = Path.Combine(activeRecordings, "cam1", "rec001.nmd");
                Assert.True(HAClientHost.WaitUntil(() => !File.Exists(recorded), 15000), "the standby still holds the file");
                Assert.Equal(content, File.ReadAllBytes(restored));
                Assert.True(File.Exists(older));
                Assert.False(File.Exists(Path.Combine(activeRecordings, "cam1", "rec000.nmd")));
                // the UI hears of the file being taken and of its end (chunk progress goes every
                // hundredth chunk)
                Assert.True(HAClientHost.WaitUntil(() => toUi.Contains(RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_SUCCESS), 5000));
                Assert.Contains(RECFILERECOVERY_PIPE_MESSAGE_TYPE.RECFILE_INFO, toUi);
            }
            finally
            {
                RecoveryNode.Stop(active);
                RecoveryNode.Stop(standby);
                uiPipe.Dispose();
                uiPipe2.Dispose();
                // the client service watches the recovery service only beside a recording server
                Directory.Delete(Path.GetFullPath(Path.Combine(host.Home, "..", "..", "..", "Recording Server")), true);
            }
        }

        [Serializable]
        private sealed class NotAMessagePart
        {
            public string Text = "plain";
        }

        // The recovery pipe's messages are read back with the types they hold (here a file list);
        // data of any other type is refused.
        [Fact]
        public void APipeMessageIsReadBackButDataOfAnotherTypeIsRefused()
        {
            RECFILERECOVERY_MESSAGE message = new RECFILERECOVERY_MESSAGE_RECOVERY_FILES_INFO();
            RecFileInfoList files = new RecFileInfoList { new RecFileInfo("cam1\\rec001.nmd", 250000) };
            message.SetData(files);
            RecFileInfoList read = (RecFileInfoList)RECFILERECOVERY_MESSAGE.Deserialize(message.Serialize()).GetData();
            Assert.Equal("cam1\\rec001.nmd", read[0].standbyName);

            message.SetData(new NotAMessagePart());
            Assert.Throws<SerializationException>(() => RECFILERECOVERY_MESSAGE.Deserialize(message.Serialize()));
        }

        // A recovery event goes to the server in its string form over Redis (021 publishes
        // ToString, the server reads it with Deserialize(string)) and is read back whole.
        [Fact]
        public void ARecoveryEventIsReadBackFromItsStringForm()
        {
            RECOVERY_REDIS_MESSAGE sent = new RECOVERY_REDIS_MESSAGE_ACTIVE_REQUEST { srcKey = "127.0.0.6", destKey = "127.0.0.5" };
            string text = ServiceStack.Text.TypeSerializer.DeserializeFromString<string>(ServiceStack.Text.TypeSerializer.SerializeToString(sent.ToString()));
            RECOVERY_REDIS_MESSAGE read = RECOVERY_REDIS_MESSAGE.Deserialize(text);
            Assert.IsType<RECOVERY_REDIS_MESSAGE_ACTIVE_REQUEST>(read);
            Assert.Equal("(127.0.0.6->127.0.0.5)", read.GetKeyMessage());
        }
    }
}
