using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using PipeLibrary;
using Xunit;

namespace Tests.HAServer
{
    [Collection("HAServer")]
    public class HAServerFailoverTests
    {
        private const string Active = "127.0.0.2";
        private const string ActiveService = "127.0.0.12";
        private const string Standby = "127.0.0.3";

        // Job 3, through the service's own controller in this process: the timings come from its
        // configuration handler (FailureDetectionTime 3 s, room for heartbeats late on a loaded
        // machine; the handler's start-up repair raises shorter times in the file to 20 s, a later
        // update keeps them). While the active client's heartbeats come there is no failover; when
        // they stop for FailureDetectionTime the standby is ordered to take over the active's
        // service address; when the active registers again, the standby, now running as active, is
        // ordered back to standby (failback).
        [Fact]
        public void FailoverWhenTheActiveHeartbeatStopsAndFailbackWhenItReturns()
        {
            int port = PrepareHome();
            // The UI's end of the service's pipe: without it every notice to the UI is retried for seconds.
            SolralixPipe uiPipe = new SolralixPipe(PIPE_NAME.HA_SERVER_UI_PIPE);
            uiPipe.OnReceive += bytes => { };
            object controller = null;
            HAServerRun.WaitForNoRedisByName();
            try
            {
                controller = Activator.CreateInstance(typeof(global::HAServerService.HAServerService).Assembly
                    .GetType("HAServerService.Controller.ServerServiceController"));
                using (HAClientPlayer client = new HAClientPlayer(port))
                {
                    client.Send(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, Active, ActiveService);
                    Assert.NotNull(client.WaitFor(m => m.Id == Active && m.MessageType == REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, 30000));
                    client.Send(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY, Standby);
                    Assert.NotNull(client.WaitFor(m => m.Id == Standby && m.MessageType == REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY, 30000));

                    REDIS_MESSAGE_TYPE standbyBeat = REDIS_MESSAGE_TYPE.HEARTBEAT_STANDBY;
                    bool activeBeats = true;
                    bool running = true;
                    Thread beats = new Thread(() =>
                    {
                        while (running)
                        {
                            if (activeBeats) client.Send(REDIS_MESSAGE_TYPE.HEARTBEAT_ACTIVE, Active, ActiveService);
                            client.Send(standbyBeat, Standby);
                            Thread.Sleep(200);
                        }
                    }) { IsBackground = true };
                    beats.Start();
                    try
                    {
                        Func<REDIS_MESSAGE, bool> failover = m => m.Id == Standby && m.MessageType == REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_ACTIVE;
                        Assert.Null(client.WaitFor(failover, 6000)); // twice FailureDetectionTime

                        activeBeats = false;
                        REDIS_MESSAGE order = client.WaitFor(failover, 30000);
                        Assert.NotNull(order);
                        Assert.Equal(ActiveService, order.ServiceAddress);

                        // The standby runs as active; once the server has seen it take over (it stamps
                        // the active's FAILURE_TIME), the active comes back.
                        standbyBeat = REDIS_MESSAGE_TYPE.HEARTBEAT_FAKEACTIVE;
                        Func<Dictionary<string, string>, bool> tookOver = r => r.ContainsKey("FAILURE_TIME") && r["FAILURE_TIME"] != "";
                        Assert.True(tookOver(client.WaitForRecord(Active, tookOver)), "no FAILURE_TIME: the server did not see the standby take over");
                        client.Send(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, Active, ActiveService);
                        Assert.NotNull(client.WaitFor(m => m.Id == Standby && m.MessageType == REDIS_MESSAGE_TYPE.CMD_CLIENT_CHANGE_STANDBY, 30000));
                    }
                    finally
                    {
                        running = false;
                        beats.Join(1000);
                    }
                }
            }
            finally
            {
                if (controller != null)
                    StopInProcess(controller);
                HAServerRun.ClosePipe(uiPipe);
            }
        }

        /// <summary>
        /// %HA_HOME_PATH% (shared by the HA tests in this process) gets the service's HAServer.ini on
        /// a free port and its redis-server launcher, under both the name the service asks for
        /// (with a backslash) and the one MONO_IOMAP maps it to.
        /// </summary>
        private static int PrepareHome()
        {
            string home = HAHome.Ensure();
            string bin = Path.GetDirectoryName(new Uri(typeof(HAServerFailoverTests).Assembly.CodeBase).LocalPath);
            foreach (string launcher in new[] { Path.Combine(home, "redis-server.exe"), home + "\\redis-server.exe" })
            {
                if (launcher != Path.Combine(home, "redis-server.exe") && File.Exists(launcher))
                    continue; // MONO_IOMAP maps the backslash name to the file just made
                File.Copy(Path.Combine(bin, "redis-server.exe"), launcher, true);
                System.Diagnostics.Process.Start("chmod", "+x \"" + launcher + "\"").WaitForExit();
            }
            // A redis.conf another run left under the MONO_IOMAP name would be the one redis-server
            // is given: the service writes its own.
            File.Delete(Path.Combine(home, "redis.conf"));
            int port = HAServerRun.FreePortPair();
            File.Copy(Path.Combine(bin, "HAServer.ini"), Path.Combine(home, "HAServer.ini"), true);
            return Configure(port);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int Configure(int port)
        {
            ServerConfigurationHandler configuration = ServerConfigurationHandler.GetInstance();
            configuration.LoadConfiguration(false);
            configuration.ServerPort = port;
            configuration.SMPort = HAServerRun.FreePortPair();
            configuration.FailureDetectionTime = 3000;
            configuration.IsHAServerEnable = true;
            Assert.Equal(ERROR_CODE.ERROR_0000, configuration.UpdateConfiguration(false));
            return port;
        }

        /// <summary>The service's own stop; then its pipe to the UI, which nothing in the service closes.</summary>
        private static void StopInProcess(object controller)
        {
            controller.GetType().GetMethod("Stop").Invoke(controller, new object[] { true });
            object pipeHandler = controller.GetType().GetField("pipeHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            HAServerRun.ClosePipe((SolralixPipe)pipeHandler.GetType().GetField("fromUiPipe", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pipeHandler));
        }
    }
}
