using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HAServerUi;
using HAUtility.DataDefinition;
using Xunit;

namespace Tests.HAServer
{
    [Collection("HAServer")]
    public class HAServerUiJobTests
    {
        // Job 4: the server UI starts (tray + HAServer form) beside the running service, lists the
        // clients it reads from the service's Redis, and disables and enables the server over its
        // pipe (its PipeHandler's requests: the form's buttons first check the server address
        // against the chosen network card's addresses, and loopback, the only address a run may
        // use here, belongs to no card with a MAC).
        [Fact]
        public void UiListsClientsAndDisablesAndEnablesTheServerOverItsPipe()
        {
            string home = HAHome.Ensure();
            PrepareUiFiles();
            using (HAServerRun server = new HAServerRun(home, playUiPipe: false))
            {
                server.WaitUntilEnabled();
                using (HAClientPlayer client = new HAClientPlayer(server.RedisPort))
                {
                    client.Send(REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, "127.0.0.2", "127.0.0.12");
                    Assert.NotNull(client.WaitFor(m => m.Id == "127.0.0.2" && m.MessageType == REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE, 30000));
                    // The server writes its record after it answers.
                    Assert.True(client.WaitForRecord("127.0.0.2", r => r.ContainsKey("MODE")).ContainsKey("MODE"), "the server recorded no client");
                }

                SystemTray tray = null;
                ManualResetEvent started = new ManualResetEvent(false);
                Exception failure = null;
                Thread ui = new Thread(() =>
                {
                    try
                    {
                        tray = new SystemTray();
                        started.Set();
                        Application.Run(tray);
                    }
                    catch (Exception e) { failure = e; started.Set(); }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
                Assert.True(started.WaitOne(60000), "the UI did not start");
                Assert.Null(failure);
                Form form = (Form)typeof(SystemTray).GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray);
                try
                {
                    ListView clients = (ListView)form.GetType().GetField("ClientlistView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                    // The client list, read from Redis, once the form asks for it. The service's
                    // notice of the client (retried until the UI's pipe is up) has the UI's pipe
                    // thread rebuild the list at the same time, clearing it there and adding the
                    // rows later on the UI thread: asked again until the list shows the client.
                    Func<string> firstListed = () => (string)form.Invoke((Func<string>)(() =>
                    {
                        form.GetType().GetMethod("OnUpdateClinetStatus").Invoke(form, null);
                        return clients.Items.Count > 0 ? clients.Items[0].Text : null;
                    }));
                    string listed = null;
                    Tests.Vmd.VmdRun.Until(() => (listed = firstListed()) == "127.0.0.2", 30000);
                    Assert.Equal("127.0.0.2", listed);

                    HAServerUi.Handler.PipeHandler pipe = (HAServerUi.Handler.PipeHandler)typeof(SystemTray)
                        .GetField("pipeHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray);
                    // Its reader thread never ends: it must not keep the test process alive.
                    ((Thread)pipe.GetType().GetField("threadMessageHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pipe)).IsBackground = true;

                    Assert.True(Request(pipe.RequestHAServerDisable, server.LoginPort, false), "the server did not stop on the UI's disable request");
                    Assert.True(Request(pipe.RequestHAServerEnable, server.LoginPort, true), "the server did not start again on the UI's enable request");
                }
                finally
                {
                    form.BeginInvoke((Action)(() => Application.ExitThread()));
                    ui.Join(5000);
                    // The UI's pipe ends stay open after its window: closed here for the tests after it.
                    object pipeHandler = typeof(SystemTray).GetField("pipeHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray);
                    foreach (string name in new[] { "fromServicePipe", "pipeTrayIcon" })
                        HAServerRun.ClosePipe((PipeLibrary.SolralixPipe)pipeHandler.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pipeHandler));
                }
            }
        }

        /// <summary>
        /// Sends the UI's request until the login server's port is as asked (within 90 s): the
        /// service's pipe takes one connection at a time and its reader waits while the service's
        /// notices to the UI are retried, so a request can go undelivered (the UI logs it);
        /// repeating a request does no harm (the service takes them one by one and does only
        /// what is not yet done).
        /// </summary>
        private static bool Request(Action request, int loginPort, bool open)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 90000)
            {
                request();
                if (WaitPort(loginPort, open, 5000))
                    return true;
            }
            return false;
        }

        private static bool WaitPort(int port, bool open, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                bool isOpen;
                try { using (TcpClient c = new TcpClient()) { c.Connect(IPAddress.Loopback, port); isOpen = true; } }
                catch (SocketException) { isOpen = false; }
                if (isOpen == open) return true;
                Thread.Sleep(200);
            }
            return false;
        }

        /// <summary>
        /// The tray loads icon\Disable.ico and icon\Enable.ico from the working folder: they are
        /// put there under the names with and without MONO_IOMAP.
        /// </summary>
        private static void PrepareUiFiles()
        {
            string bin = Path.GetDirectoryName(new Uri(typeof(HAServerUiJobTests).Assembly.CodeBase).LocalPath);
            string cwd = Directory.GetCurrentDirectory();
            Directory.CreateDirectory(Path.Combine(cwd, "icon"));
            foreach (string name in new[] { "Disable.ico", "Enable.ico" })
            {
                foreach (string target in new[] { Path.Combine(cwd, "icon", name), Path.Combine(cwd, "icon\\" + name) })
                    if (!File.Exists(target))
                        File.Copy(Path.Combine(bin, "icon", name), target);
            }
        }
    }
}
