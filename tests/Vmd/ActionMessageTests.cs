using System;
using global::CommonLib;
using Tests.DataMan;
using Tests.MediaMan;
using Xunit;

namespace Tests.Vmd
{
    /// <summary>The SM's action messages on its broker reach the VMD started at it (the live-video start, with the broker).</summary>
    [Collection("Broker")]
    public class ActionMessageTests : IClassFixture<LiveVmd>
    {
        readonly BrokerFixture m_Broker;
        readonly LiveVmd m_Vmd;

        public ActionMessageTests(BrokerFixture broker, LiveVmd vmd)
        {
            Assert.True(broker.StartError == null, "broker not started: " + broker.StartError);
            m_Broker = broker;
            m_Vmd = vmd;
        }

        /// <summary>An ActionMessage as the SM publishes it: the action's type, the event's log, the instant viewer's camera.</summary>
        string Action(EVENT_ACTION_TYPE type, DateTime tEvent)
        {
            return "{\"mesgType\":\"ActionMessage\",\"message\":{\"ID\":\"1\",\"Type\":" + (int)type + ",\"SubType\":0,\"Target\":{\"ID\":\"\",\"Type\":0}," +
                "\"MetaInfo\":{\"EventMessageNotification\":{\"ID\":7,\"Type\":1,\"SourceID\":\"" + Guid.NewGuid() + "\",\"SourceParentID\":\"" + m_Vmd.Rec + "\",\"Classification\":\"Alarm in\",\"DetectionTime\":" + new DateTimeOffset(tEvent).ToUnixTimeSeconds() + "}," +
                "\"InstantViewer\":{\"CamID\":\"" + m_Vmd.Cam + "\"}}}}";
        }

        [Fact]
        public void AnActionWithTheInstantViewerBit_OpensAViewerOnItsCameraFromTheEventTime_AnotherActionOpensNone_ASecondOpensASecond()
        {
            Assert.True(VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            global::DllInstantMan.InstantMan instantMan = m_Vmd.Run.Field<global::DllInstantMan.InstantMan>("m_InstantMan");

            // the topic hands the two over in order: once the second has opened its viewer, the first has been handled
            m_Broker.Publish("CMS_TOPIC", Action(EVENT_ACTION_TYPE.POPUP_MESSAGE | EVENT_ACTION_TYPE.PLAY_SOUND, new DateTime(2026, 12, 1, 8, 30, 0)));
            m_Broker.Publish("CMS_TOPIC", Action(EVENT_ACTION_TYPE.POPUP_INSTANTVEWER, new DateTime(2026, 12, 1, 8, 30, 0)));

            Assert.True(VmdRun.Until(() => instantMan.Viewers.Length > 0, 20000), "no instant viewer opened");
            Assert.Equal(m_Vmd.Cam, Assert.Single(instantMan.Viewers).m_CurInsPopUpInfo.m_nPlayBackUID);
            Assert.True(VmdRun.Until(() => m_Vmd.ReadLog().Contains("MEDIA_OPEN camera " + m_Vmd.Cam) && m_Vmd.ReadLog().Contains(" from 2026-12-01 08:30:00: media id"), 20000), m_Vmd.ReadLog());

            // a second event's viewer opens beside the first, on the gateway's same playback session: the first's stream goes on
            m_Broker.Publish("CMS_TOPIC", Action(EVENT_ACTION_TYPE.POPUP_INSTANTVEWER, new DateTime(2026, 12, 2, 9, 45, 0)));
            Assert.True(VmdRun.Until(() => instantMan.Viewers.Length == 2 && m_Vmd.ReadLog().Contains(" from 2026-12-02 09:45:00: media id"), 20000), m_Vmd.ReadLog());
            global::XTile.Tile first = (global::XTile.Tile)Tests.ScreenCtrl.ScreenRunner.Tiles(instantMan.Viewers[0].m_InsXScreen).GetTileByTileIndex(0);
            DateTime tShown = m_Vmd.Run.OnUi(() => first.tRecTime.ToDateTime());
            Assert.True(VmdRun.Until(() => m_Vmd.Run.OnUi(() => first.tRecTime.ToDateTime()) > tShown.AddSeconds(1), 5000) && tShown.Date == new DateTime(2026, 12, 1), "the first viewer shows " + tShown);
            Assert.DoesNotContain("LOGOUT media session", m_Vmd.ReadLog());
        }
    }
}
