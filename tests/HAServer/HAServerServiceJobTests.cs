using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using HAUtility.DataDefinition;
using Xunit;

namespace Tests.HAServer
{
    [Collection("HAServer")]
    public class HAServerServiceJobTests
    {
        // Job 1: mono-service starts the service; it starts its Redis on the configured port and its
        // password login server on ServerPort + 1. No SM answers the licence poll, so the right
        // password gets "Unauthorized" (the licence check stays in force) and a wrong one "Fail".
        [Fact]
        public void ServiceStartsRedisAndItsLoginServer()
        {
            using (HAServerRun server = new HAServerRun())
            {
                server.WaitUntilEnabled();
                using (HAClientPlayer client = new HAClientPlayer(server.RedisPort))
                {
                    Assert.False(client.Redis.ContainsKey("no-such-key"));
                }
                Assert.Equal("Unauthorized", server.Login(HAServerRun.Password));
                Assert.Equal("Fail", server.Login("not-the-password"));
            }
        }

        // Job 1 with an empty password in HAServer.ini: the service repairs it to the built-in
        // password, stored encrypted like any other, so that password logs in ("Unauthorized": the
        // licence check stays in force) and no other does.
        [Fact]
        public void AnEmptyPasswordIsRepairedToTheBuiltInOne()
        {
            using (HAServerRun server = new HAServerRun(withPassword: false))
            {
                server.WaitUntilEnabled();
                Assert.Equal("Unauthorized", server.Login(HAUtility.HAEnvironment.SERVER_PASSWORD_DEFAULT));
                Assert.Equal("Fail", server.Login(HAServerRun.Password));
            }
        }

        // Job 1 with a Redis that runs only from about 3.6 s after the start (its launcher hands
        // over to it and ends): the service, which looks for it once a second, finds it at its
        // fifth look and goes on.
        [Fact]
        public void ServiceGoesOnWithARedisThatComesUpLate()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ha_late_redis_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string redis = Path.Combine(dir, "redis-server"); // the name the service looks for
            File.Copy("/usr/bin/redis-server", redis);
            System.Diagnostics.Process.Start("chmod", "+x \"" + redis + "\"").WaitForExit();
            try
            {
                using (HAServerRun server = new HAServerRun(redisLauncher: "#!/bin/sh\n(sleep 3.6; exec \"" + redis + "\" \"$@\") >/dev/null 2>&1 &\n"))
                {
                    server.WaitUntilEnabled(30000);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Job 1 on a card that is up, the server then disabled from its UI and its settings saved
        // disabled with a card that is not up: the card check stops the stopped server once more,
        // and the service stays up; with its card again, the card check leaves it stopped.
        [Fact]
        public void ADisabledServerOutlivesItsCardGoingDownAndStaysStoppedWhenItComesBack()
        {
            HAHome.Ensure(); // before the card lookup reads HAEnvironment
            string card = Tests.HAClientSide.HAClientHost.ClientNic();
            System.Diagnostics.Stopwatch started = System.Diagnostics.Stopwatch.StartNew();
            using (HAServerRun server = new HAServerRun(networkCard: card))
            {
                server.WaitUntilEnabled();
                HAServerRun.ToService(PIPE_SERVER_MESSAGE_TYPE.UI_REQUEST_HA_SERVER_DISABLE);
                Assert.True(Tests.Vmd.VmdRun.Until(() => !HAServerRun.PortOpen(server.LoginPort), 30000), "the server did not stop");
                // the card is first looked at 10 s after the start, then every 5 s
                Thread.Sleep(Math.Max(0, 13000 - (int)started.ElapsedMilliseconds));

                string ini = Path.Combine(server.Home, "HAServer.ini");
                File.WriteAllText(ini, File.ReadAllText(ini).Replace(card, "nic9(02:FC:00:00:00:99)").Replace("<IsHAServerEnable>true<", "<IsHAServerEnable>false<"));
                HAServerRun.ToService(PIPE_SERVER_MESSAGE_TYPE.UI_NOTIFY_CONFIG_UPDATED);
                Thread.Sleep(7000);
                Assert.False(server.HasExited, "the service process ended");

                File.WriteAllText(ini, File.ReadAllText(ini).Replace("nic9(02:FC:00:00:00:99)", card));
                HAServerRun.ToService(PIPE_SERVER_MESSAGE_TYPE.UI_NOTIFY_CONFIG_UPDATED);
                Assert.False(Tests.Vmd.VmdRun.Until(() => HAServerRun.PortOpen(server.LoginPort), 20000), "the disabled server was started");
            }
        }

        // Job 2: an active and a standby client registering over Redis are approved and recorded
        // in Redis (one hash per client, its MODE, as the server UI reads it).
        [Fact]
        public void ActiveAndStandbyRegistrationsAreRecorded()
        {
            using (HAServerRun server = new HAServerRun())
            {
                server.WaitUntilEnabled();
                using (HAClientPlayer client = new HAClientPlayer(server.RedisPort))
                {
                    client.Send(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, "127.0.0.2", "127.0.0.12");
                    REDIS_MESSAGE active = client.WaitFor(m => m.Id == "127.0.0.2" && m.MessageType == REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, 30000);
                    client.Send(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY, "127.0.0.3");
                    REDIS_MESSAGE standby = client.WaitFor(m => m.Id == "127.0.0.3" && m.MessageType == REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY, 30000);

                    Assert.Empty(client.Errors);
                    Assert.NotNull(active);
                    Assert.Equal(RESPONSE_TYPE.APPROVAL, active.MessageResponse.ResponseType);
                    Assert.NotNull(standby);
                    Assert.Equal(RESPONSE_TYPE.APPROVAL, standby.MessageResponse.ResponseType);

                    // The record is written after the answer is sent.
                    Dictionary<string, string> activeRecord = client.WaitForRecord("127.0.0.2", r => r.ContainsKey("MODE"));
                    Dictionary<string, string> standbyRecord = client.WaitForRecord("127.0.0.3", r => r.ContainsKey("MODE"));
                    Assert.Equal("Active", activeRecord["MODE"]);
                    Assert.Equal("127.0.0.12", activeRecord["TARGETIP1"]);
                    Assert.Equal("Standby", standbyRecord["MODE"]);
                }
            }
        }

        // Job 3: with no password line its Redis serves HA clients on other machines: a client bound
        // to 127.0.0.5, which protected mode refuses as one from another machine, gets PONG.
        [Fact]
        public void RedisAnswersAClientOffLoopback()
        {
            using (HAServerRun server = new HAServerRun())
            {
                server.WaitUntilEnabled();
                using (TcpClient client = new TcpClient(new IPEndPoint(IPAddress.Parse("127.0.0.5"), 0)))
                {
                    client.Connect(IPAddress.Loopback, server.RedisPort);
                    client.ReceiveTimeout = 5000;
                    client.GetStream().Write(Encoding.ASCII.GetBytes("PING\r\n"), 0, 6);
                    byte[] reply = new byte[300];
                    Assert.Equal("+PONG", Encoding.ASCII.GetString(reply, 0, client.GetStream().Read(reply, 0, reply.Length)).TrimEnd());
                }
            }
        }
    }
}
