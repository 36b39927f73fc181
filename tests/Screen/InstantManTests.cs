using System;
using System.Threading;
using System.Windows.Forms;
using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;
using DllInstantMan;
using Xunit;

namespace Tests.ScreenCtrl
{
    // The instant manager's job: VmdForm hands InstantMan's MAN_INSTANT_EVENT input to the
    // system manager; an instant-viewer event the system manager sends through it opens an
    // InstantViewer on the event.
    [Collection("XTileScreen")]
    public class InstantManTests
    {
        /// <summary>The system manager's side of the link (what SystemMan.AcceptInput builds).</summary>
        private class SystemSink : IManInputSink
        {
            public SystemSink() { m_nManType = MAN_TYPE.MAN_SYSTEM; }
            public override int Request(ref RequestObj ReqObj) { return 0; }
        }

        private static InstantViewer[] Run(EventObj evt)
        {
            InstantViewer[] viewers = null;
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                InstantMan man = null;
                try
                {
                    man = new InstantMan { WindowState = FormWindowState.Minimized, ShowInTaskbar = false };
                    man.Show();
                    man.Hide();
                    IManInput input = man.GetInput(MAN_TYPE.MAN_INSTANT_EVENT);
                    SystemSink sink = new SystemSink();
                    sink.AcceptInput(input);
                    man.StartService();

                    Assert.Equal(MAN_TYPE.EVENT, sink.DestManType);
                    sink.OnEvent(evt);
                    viewers = man.Viewers;
                    foreach (InstantViewer v in viewers)
                        Assert.True(v.Visible);
                }
                catch (Exception ex) { error = ex; }
                finally
                {
                    try { man?.StopService(); man?.Release(); man?.Close(); } catch { }
                }
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(20000), "the instant manager did not finish");
            if (error != null)
                throw new Exception("instant manager failed", error);
            return viewers;
        }

        [Fact]
        public void AnInstantViewerEvent_OpensAViewerOnTheEventsCamera()
        {
            Guid cam = Guid.NewGuid();
            EventObj evt = new EventObj(EVENT_TYPE.UI_START_INSTANT_VIEWER, SUB_EVENT_TYPE.NONE);
            evt.m_lstData.Add(new Log { Uuid = cam, m_nType = LOG_TYPE.HA_LOG_NONE, m_nTime = DateTime.Now });

            InstantViewer[] viewers = Run(evt);

            InstantViewer viewer = Assert.Single(viewers);
            Assert.Equal(cam, viewer.m_CurInsPopUpInfo.m_nPlayBackUID);
            Assert.Equal(cam, viewer.m_CurInsPopUpInfo.ActionCamList[0]);
        }

        [Fact]
        public void OtherEvents_AndAnInstantViewerEventWithoutALogEntry_OpenNoViewer()
        {
            Assert.Empty(Run(new EventObj(EVENT_TYPE.UI_START_INSTANT_PLAYER, SUB_EVENT_TYPE.NONE)));
            Assert.Empty(Run(new EventObj(EVENT_TYPE.UI_START_INSTANT_VIEWER, SUB_EVENT_TYPE.NONE)));
        }
    }
}
