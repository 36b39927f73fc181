using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HAClientUi;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using HAUtility.LangLib;
using PipeLibrary;
using Xunit;

namespace Tests.HAClientSide
{
    [Collection("HAClient")]
    public class ClientUiTests
    {
        private readonly HAClientHost host;

        public ClientUiTests(HAClientHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// The HA server's password login port (ServerPort + 1) while its licence poll finds no
        /// licence: the right password gets "Unauthorized", any other "Fail".
        /// </summary>
        private sealed class UnlicensedLoginServer : IDisposable
        {
            private readonly TcpListener listener;
            public readonly ConcurrentQueue<string> Passwords = new ConcurrentQueue<string>();

            public UnlicensedLoginServer(int port, string password)
            {
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            using (Socket client = listener.AcceptSocket())
                            {
                                byte[] buffer = new byte[256];
                                string received = Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
                                Passwords.Enqueue(received);
                                client.Send(Encoding.ASCII.GetBytes(received == password ? "Unauthorized" : "Fail"));
                            }
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The client service's pipe: what the UI asks of the service. The UI sends each request
        /// once, so two listeners keep one waiting while the other takes a message; it is ready
        /// once a probe gets through.
        /// </summary>
        private sealed class ServicePipe : IDisposable
        {
            private readonly SolralixPipe[] pipes = new SolralixPipe[2];
            public readonly ConcurrentQueue<PIPE_CLIENT_MESSAGE_TYPE> Received = new ConcurrentQueue<PIPE_CLIENT_MESSAGE_TYPE>();

            public ServicePipe()
            {
                for (int i = 0; i < pipes.Length; i++)
                {
                    pipes[i] = new SolralixPipe(PIPE_NAME.HA_SERVICE_PIPE, true, 10);
                    pipes[i].OnReceive += bytes =>
                    {
                        try { Received.Enqueue(((PIPE_CLIENT_MESSAGE)new BinaryFormatter().Deserialize(new MemoryStream(bytes))).Type); }
                        catch (Exception) { }
                    };
                }
                Assert.True(HAClientHost.WaitUntil(() => SolralixPipe.Send(PIPE_NAME.HA_SERVICE_PIPE, new byte[] { 0 }) == PipeErrCode.Success, 5000));
            }

            /// <summary>Reports a state to the UI the way 019's PipeHandler does.</summary>
            public static void ReportState(HAClientState state)
            {
                HAClientStatus status = HAClientStatus.GetInstance();
                HAClientState before = status.State;
                status.State = state;
                MemoryStream buffer = new MemoryStream();
                new BinaryFormatter().Serialize(buffer, new PIPE_CLIENT_MESSAGE(PIPE_CLIENT_MESSAGE_TYPE.SERVICE_NOTIFY_STATUS_UPDATED, status));
                status.State = before;
                Assert.Equal(PipeErrCode.Success, SolralixPipe.Send(PIPE_NAME.HA_UI_PIPE, buffer.ToArray()));
            }

            public void Dispose()
            {
                foreach (SolralixPipe pipe in pipes)
                    pipe.Dispose();
            }
        }

        /// <summary>HAClient.ini holds the text once the UI's writes settle.</summary>
        private static bool SettingsSay(string text)
        {
            return HAClientHost.WaitUntil(() =>
            {
                try { return File.ReadAllText(HAEnvironment.CLIENT_CONFIGURATION_PATH).Contains(text); }
                catch (IOException) { return false; }
            }, 3000);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Call(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void UiShowsTheServiceStateAndRegistersThroughHALoginUpToTheLicence()
        {
            host.WriteClientConfig(false, HAClientHost.ClientNic());
            File.Delete(HAEnvironment.LOGIN_STATUS_FILE_PATH);
            // MediaGateway (its folder beside the HA folder) is the target service
            string mediaGateway = new DirectoryInfo(HAEnvironment.HA_HOME_PATH + @"\..\..\..\CALDAVIO\MediaGateway").FullName;
            File.WriteAllText(HAEnvironment.HA_HOME_PATH + "\\HATargetServiceList.ini", mediaGateway + "\r\n");
            HAClientStatus.GetInstance().State = HAClientState.DISABLE;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;   // icon\*.ico

            SystemTray tray = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                tray = new SystemTray();
                EventHandler started = null;
                started = (s, e) => { Application.Idle -= started; ready.Set(); };
                Application.Idle += started;
                Application.Run(tray);
            });
            ui.SetApartmentState(ApartmentState.STA);

            using (ServicePipe service = new ServicePipe())
            using (UnlicensedLoginServer login = new UnlicensedLoginServer(host.RedisPort + 1, "pw"))
            {
                ui.Start();
                try
                {
                    Assert.True(ready.WaitOne(15000), "tray not started");
                    HAClientUi.HAClient form = Field<HAClientUi.HAClient>(tray, "menu");
                    Func<string, string> text = name => (string)form.Invoke((Func<string>)(() => form.Controls.Find(name, true)[0].Text));

                    // the UI asks the service for its state and shows what the service reports
                    Assert.True(HAClientHost.WaitUntil(() => service.Received.Contains(PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_SERVICE_STATUS), 5000), "status not asked");
                    ServicePipe.ReportState(HAClientState.STANDBY);
                    // (the standby and disable texts, language ids 26 and 30)
                    Assert.True(HAClientHost.WaitUntil(() => text("labelStatus") == LangManager.TransLanguage(26), 5000), text("labelStatus"));
                    ServicePipe.ReportState(HAClientState.DISABLE);
                    Assert.True(HAClientHost.WaitUntil(() => text("labelStatus") == LangManager.TransLanguage(30), 5000), text("labelStatus"));

                    // Register: settings saved, HALogin logs on, the server reports no licence, so
                    // registration waits for it and nothing is asked of the service
                    form.Invoke((MethodInvoker)(() =>
                    {
                        form.Controls.Find("textBoxServerPassword", true)[0].Text = "pw";
                        Call(form, "buttonRegister_Click");
                    }));
                    Assert.Equal(new[] { "pw" }, login.Passwords.ToArray());
                    Assert.True(File.Exists(HAEnvironment.LOGIN_STATUS_FILE_PATH), "not logged on");
                    Assert.False(HALogin.IsLicenseAuthorized());
                    Assert.True(SettingsSay("<IsHAEnable>true</IsHAEnable>"), "not enabled");
                    Assert.Contains("Waiting License", (string)form.Invoke((Func<string>)(() => string.Join("\n",
                        ((ListBox)form.Controls.Find("listBoxStatus", true)[0]).Items.Cast<object>()))));
                    Assert.DoesNotContain(PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_REGISTRATION, service.Received);

                    // Unregister: settings applied and the service told over the pipe
                    form.Invoke((MethodInvoker)(() => Call(form, "buttonUnregister_Click")));
                    Assert.True(HAClientHost.WaitUntil(() => service.Received.Contains(PIPE_CLIENT_MESSAGE_TYPE.UI_REQUEST_UNREGISTRATION), 5000), "unregistration not asked");
                    Assert.False(File.Exists(HAEnvironment.LOGIN_STATUS_FILE_PATH));
                    Assert.True(SettingsSay("<IsHAEnable>false</IsHAEnable>"), "not disabled");
                }
                finally
                {
                    if (tray != null)
                    {
                        // the UI's pipes end with it, so the next test's listeners get the messages; not the
                        // tray icon's: the empty message that ends a listener would show the form from a
                        // pool thread, where Mono's X11 layer spins for good
                        object pipes = Field<object>(tray, "pipeHandler");
                        foreach (FieldInfo pipe in pipes.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(SolralixPipe) && f.Name != "pipeTrayIcon"))
                            ((SolralixPipe)pipe.GetValue(pipes)).Dispose();
                        Field<HAClientUi.HAClient>(tray, "menu").Invoke((MethodInvoker)Application.ExitThread);
                    }
                    ui.Join(5000);
                    ClientConfigurations.GetInstance().Dispose();   // the tray's shared settings and their watcher
                    File.Delete(HAEnvironment.HA_HOME_PATH + "\\HATargetServiceList.ini");
                }
            }
        }
    }
}
