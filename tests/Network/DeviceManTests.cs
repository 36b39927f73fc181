using System;
using System.Collections.Concurrent;
using CommonLib;
using CommonLib.Channels;
using CommonLib.IManager;
using DllDeviceMan;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The device manager as the system manager drives it: connect and disconnect requests open
    /// and close one session per video wall, report it, and answer the requestor.
    /// </summary>
    public class DeviceManTests : IDisposable
    {
        class SystemInput : IManInput
        {
            public readonly BlockingCollection<RequestObj> Responses = new BlockingCollection<RequestObj>();
            public readonly BlockingCollection<EventObj> Events = new BlockingCollection<EventObj>();
            public SystemInput() { m_nManType = MAN_TYPE.MAN_SYSTEM; }
            public override int OnResponse(RequestObj ResObj) { Responses.Add(ResObj); return 0; }
            public override int OnEvent(EventObj EvtObj) { Events.Add(EvtObj); return 0; }
        }

        readonly DeviceMan m_DevMan = new DeviceMan(MAN_TYPE.MAN_DEVICE);
        readonly SystemInput m_System = new SystemInput();

        public DeviceManTests()
        {
            Assert.Equal(0, m_DevMan.AcceptInput(m_System));
        }

        public void Dispose()
        {
            m_DevMan.Dispose();
        }

        static VideoWall Wall()
        {
            VideoWall wall = new VideoWall(Guid.NewGuid(), Guid.Empty);
            wall.NetInfo.m_strMacAddress = "00:11:22:33:44:55";
            return wall;
        }

        RequestObj Send(REQ_TYPE nCommand, SUB_REQ_TYPE nSub, BaseObj data)
        {
            RequestObj req = new RequestObj(nCommand, nSub);
            req.PushRequestor(MAN_TYPE.MAN_SYSTEM);
            req.m_lstData.Add(data);
            m_System.Request(ref req);
            RequestObj res;
            Assert.True(m_System.Responses.TryTake(out res, 1000), "no answer");
            return res;
        }

        [Fact]
        public void ConnectAndDisconnectOfAWallAreReportedOncePerSession()
        {
            VideoWall wall = Wall();

            RequestObj res = Send(REQ_TYPE.ADD_OBJECT, SUB_REQ_TYPE.DEVICE_CONNECT, wall);
            Assert.Equal(RES_CODE.NOERR, res.m_nResCode);
            EventObj evt;
            Assert.True(m_System.Events.TryTake(out evt, 1000));
            Assert.Equal(EVENT_TYPE.DEVICE_CONNECT, evt.m_nCommand);
            Assert.Equal(wall.Uuid, evt.Uuid);

            // The wall's session stays one session: removing it reports one disconnect, and a
            // second removal finds nothing to close.
            Send(REQ_TYPE.UPDATE_OBJECT, SUB_REQ_TYPE.DEVICE_CONNECT, wall);
            Assert.True(m_System.Events.TryTake(out evt, 1000));

            Send(REQ_TYPE.DELETE_OBJECT, SUB_REQ_TYPE.NONE, wall);
            Assert.True(m_System.Events.TryTake(out evt, 1000));
            Assert.Equal(EVENT_TYPE.DEVICE_DISCONNECT, evt.m_nCommand);

            Send(REQ_TYPE.DELETE_OBJECT, SUB_REQ_TYPE.NONE, wall);
            Assert.False(m_System.Events.TryTake(out evt, 100));
        }

        [Fact]
        public void StoppedServiceStopsReportingAndClosesTheSessions()
        {
            VideoWall wall = Wall();
            Send(REQ_TYPE.ADD_OBJECT, SUB_REQ_TYPE.DEVICE_CONNECT, wall);
            EventObj evt;
            Assert.True(m_System.Events.TryTake(out evt, 1000));

            Send(REQ_TYPE.SERVICE_STOP, SUB_REQ_TYPE.NONE, wall);
            Send(REQ_TYPE.DELETE_OBJECT, SUB_REQ_TYPE.NONE, wall);
            Assert.False(m_System.Events.TryTake(out evt, 100));
        }
    }
}
