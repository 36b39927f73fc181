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
        string Action(EVENT_ACTION_TYPE type)
        {
            return "{\"mesgType\":\"ActionMessage\",\"message\":{\"ID\":\"1\",\"Type\":" + (int)type + ",\"SubType\":0,\"Target\":{\"ID\":\"\",\"Type\":0}," +
                "\"MetaInfo\":{\"EventMessageNotification\":{\"ID\":7,\"Type\":1,\"SourceID\":\"" + Guid.NewGuid() + "\",\"SourceParentID\":\"" + m_Vmd.Rec + "\",\"Classification\":\"Alarm in\",\"DetectionTime\":0}," +
                "\"InstantViewer\":{\"CamID\":\"" + m_Vmd.Cam + "\"}}}}";
        }

        [Fact]
        public void AnActionWithTheInstantViewerBit_OpensAViewerOnItsCamera_AnotherActionOpensNone()
        {
            Assert.True(VmdRun.Until(() => m_Vmd.ReadLog().Contains("GET_OBJECT MG_LNK_CAM"), 30000), m_Vmd.ReadLog());
            global::DllInstantMan.InstantMan instantMan = m_Vmd.Run.Field<global::DllInstantMan.InstantMan>("m_InstantMan");

            // the topic hands the two over in order: once the second has opened its viewer, the first has been handled
            m_Broker.Publish("CMS_TOPIC", Action(EVENT_ACTION_TYPE.POPUP_MESSAGE | EVENT_ACTION_TYPE.PLAY_SOUND));
            m_Broker.Publish("CMS_TOPIC", Action(EVENT_ACTION_TYPE.POPUP_INSTANTVEWER));

            Assert.True(VmdRun.Until(() => instantMan.Viewers.Length > 0, 20000), "no instant viewer opened");
            Assert.Equal(m_Vmd.Cam, Assert.Single(instantMan.Viewers).m_CurInsPopUpInfo.m_nPlayBackUID);
            Assert.True(VmdRun.Until(() => m_Vmd.ReadLog().Contains("MEDIA_OPEN camera " + m_Vmd.Cam), 20000), m_Vmd.ReadLog());
        }
    }
}
