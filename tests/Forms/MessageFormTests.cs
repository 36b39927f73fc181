using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonMessageForms;
using Xunit;

namespace Tests.Forms
{
    [Collection("Forms")]
    public class MessageBoxTests
    {
        [Fact]
        public void OneButtonBoxClosesWithOkAndTellsItsOwner()
        {
            int closed = 0;
            DialogResult result = DialogRunner.Run(
                () =>
                {
                    var box = new OneBtnForm("Warning", MSG_IMAGE_TYPE.E_ERR, Screen.PrimaryScreen);
                    box.MessageText = "Disk full";
                    box.DeleCloseForm = () => closed++;
                    return box;
                },
                box => box.CloseTitleByEnter(),
                box => box.ShowDialog());
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(1, closed);
        }

        [Fact]
        public void TwoButtonBoxClosedFromItsTitleBarAnswersCancel()
        {
            DialogResult result = DialogRunner.Run(
                () => new TwoBtnForm("Logout", MSG_IMAGE_TYPE.QUESTION, MSG_FORM_TYPE.YES_NO, Screen.PrimaryScreen) { MessageText = "Log out?" },
                box => box.CloseTitle(),
                box => box.ShowDialog());
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void OpenFolderBoxWarnsWhenTheSavedFileAndItsFolderAreGone()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            bool warned = false;
            DialogResult result = DialogRunner.Run(
                () =>
                {
                    var box = new TwoBtnForm("Capture", MSG_IMAGE_TYPE.NONE, MSG_FORM_TYPE.OPENFOLDER, Screen.PrimaryScreen) { MessageText = "Saved" };
                    box.SetOpenFolderPath(folder);
                    box.SetSelectFilePath(Path.Combine(folder, "capture.jpg"));
                    return box;
                },
                box =>
                {
                    // the wrong-path warning is a dialog of its own: it is answered once it shows
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        OneBtnForm warning = Application.OpenForms.OfType<OneBtnForm>().FirstOrDefault();
                        if (warning != null) { timer.Stop(); warned = true; warning.CloseTitleByEnter(); }
                    };
                    timer.Start();
                    ((Button)box.Controls.Find("btn_OK", true)[0]).PerformClick();
                    timer.Dispose();
                },
                box => box.ShowDialog());
            Assert.Equal(DialogResult.OK, result);
            Assert.True(warned);
        }

        [Fact]
        public void OnlyOneDialogStaysOpenPerKey()
        {
            OneBtnForm first = null, second = null;
            bool firstShown = false, secondShown = true;
            DialogRunner.Run(
                () => new Form { ShowInTaskbar = false },
                host =>
                {
                    first = new OneBtnForm("Warning", MSG_IMAGE_TYPE.INFORMATION, Screen.PrimaryScreen);
                    firstShown = SingletoneDialog.Instance.Show(ref first, "ERR_SYSTEM_MEMORY_FULL");
                    second = new OneBtnForm("Warning", MSG_IMAGE_TYPE.INFORMATION, Screen.PrimaryScreen);
                    OneBtnForm opened = first;
                    secondShown = SingletoneDialog.Instance.Show(ref second, "ERR_SYSTEM_MEMORY_FULL");
                    Assert.Same(opened, second);
                    first.Close();
                    OneBtnForm third = new OneBtnForm("Warning", MSG_IMAGE_TYPE.INFORMATION, Screen.PrimaryScreen);
                    Assert.True(SingletoneDialog.Instance.Show(ref third, "ERR_SYSTEM_MEMORY_FULL"));
                    third.Close();
                    host.Close();
                });
            Assert.True(firstShown);
            Assert.False(secondShown);
        }
    }

    [Collection("Forms")]
    public class PasswordDialogTests
    {
        [Fact]
        public void PasswordInputReturnsWhatWasTypedOnOk()
        {
            PasswordInputForm dialog = null;
            DialogResult result = DialogRunner.Run(
                () => dialog = new PasswordInputForm("Password", Screen.PrimaryScreen),
                d => { d.Password = "s3cret"; d.btn_OK_MouseClick(d, null); },
                d => d.ShowDialog());
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("s3cret", dialog.Password);
        }

        [Fact]
        public void UiLockClosedByTheProgramFromAnotherThreadAnswersIgnore()
        {
            var sysInfo = new global::CommonLib.Channels.SystemInfo();
            UILockForm lockForm = null;
            DialogResult result = DialogRunner.Run(
                () => { lockForm = new UILockForm("Locked", sysInfo, true, 1); lockForm.UserID = "admin"; return lockForm; },
                f => new Thread(() => f.Exit()) { IsBackground = true }.Start(),
                f => f.ShowDialog());
            Assert.Equal(DialogResult.Ignore, result);
            Assert.Equal("", lockForm.Password);
        }
    }

    [Collection("Forms")]
    public class ServerStatusCheckTests
    {
        /// <summary>A loopback HTTP server answering every request with `body` (and an sslport header).</summary>
        private sealed class StatusServer : IDisposable
        {
            private readonly HttpListener listener = new HttpListener();
            public int Requests;
            public readonly int Port;

            public StatusServer(string body)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (listener.IsListening)
                        {
                            HttpListenerContext ctx = listener.GetContext();
                            if (ctx.Request.Url.AbsolutePath == "/V1/report/status")
                                Interlocked.Increment(ref Requests);
                            byte[] data = Encoding.UTF8.GetBytes(body);
                            ctx.Response.Headers["sslport"] = "443";
                            ctx.Response.OutputStream.Write(data, 0, data.Length);
                            ctx.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        [Fact]
        public void ClosesWithOkOnceTheServerAnswersItsStatusRequest()
        {
            using (var server = new StatusServer("true"))
            {
                DialogResult result = DialogRunner.Run(
                    () => new ServerStatusCheckForm("127.0.0.1", (uint)server.Port),
                    f => { },
                    f => f.ShowDialog());
                Assert.Equal(DialogResult.OK, result);
                Assert.True(server.Requests >= 1);
            }
        }

        /// <summary>Shows the dialog and tells which thread ran its closing: the one that shows it, or another.</summary>
        private static DialogResult Run(int port, Action<ServerStatusCheckForm> act, out bool closedOnItsThread)
        {
            int uiThread = 0, closingThread = -1;
            DialogResult result = DialogRunner.Run(
                () =>
                {
                    uiThread = Thread.CurrentThread.ManagedThreadId;
                    var f = new ServerStatusCheckForm("127.0.0.1", (uint)port);
                    f.FormClosing += (s, e) => closingThread = Thread.CurrentThread.ManagedThreadId;
                    return f;
                },
                act,
                f => f.ShowDialog());
            closedOnItsThread = closingThread == uiThread;
            return result;
        }

        [Fact]
        public void ServerAnswerClosesTheDialogOnTheThreadThatShowsIt()
        {
            using (var server = new StatusServer("true"))
            {
                bool closedOnItsThread;
                Assert.Equal(DialogResult.OK, Run(server.Port, f => { }, out closedOnItsThread));
                Assert.True(closedOnItsThread);
            }
        }

        [Fact]
        public void DialogClosedWhileATickWaitsToDrawEndsThatTickQuietly()
        {
            // no server on the port: the dialog waits and its ticks go on
            int port = Tests.Vmd.VmdRun.FreePort();
            Exception tickError = null;
            Thread tick = null;
            DialogRunner.Run(
                () => new ServerStatusCheckForm("127.0.0.1", (uint)port),
                f =>
                {
                    // a tick, run as the timer runs it, waits for this thread to draw; the result
                    // is then set, as a status response sets it, before that drawing is done
                    var onTimer = typeof(ServerStatusCheckForm).GetMethod("OnTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    tick = new Thread(() =>
                    {
                        try { onTimer.Invoke(f, new object[] { f }); }
                        catch (System.Reflection.TargetInvocationException e) { tickError = e.InnerException; }
                    }) { IsBackground = true };
                    tick.Start();
                    Thread.Sleep(300);
                    f.DialogResult = DialogResult.OK;
                },
                // the thread that showed the dialog goes on handling its messages, the waiting
                // drawing among them
                f => { DialogResult r = f.ShowDialog(); Application.DoEvents(); return r; });
            Assert.True(tick.Join(2000));
            Assert.Null(tickError);
        }

        [Fact]
        public void CancelClosesTheDialogOnTheThreadThatShowsIt()
        {
            // no server on the port: every status request fails and the dialog waits for the user
            int port = Tests.Vmd.VmdRun.FreePort();
            bool closedOnItsThread;
            Assert.Equal(DialogResult.Cancel, Run(port,
                f => typeof(ServerStatusCheckForm).GetMethod("Cancel_btn_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { null, null }),
                out closedOnItsThread));
            Assert.True(closedOnItsThread);
        }
    }
}
