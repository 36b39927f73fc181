using System;
using System.Collections.Concurrent;
using System.IO;
using CommonLib;
using CommonLib_Xsd;
using DllIPVProxy;
using WallStandIn;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The IP video-wall proxy against the wall stand-in: a connect request is answered once the
    /// wall has signed the user in and told its version; control requests then go to that wall.
    /// </summary>
    public class IPVProxyTests : IDisposable
    {
        const uint WALL_UID = 3;
        readonly Wall m_Wall = new Wall(0, "admin", "1234", "2.5");
        readonly BlockingCollection<RequestObj> m_Responses = new BlockingCollection<RequestObj>();
        readonly IPVProxy m_Proxy;

        public IPVProxyTests()
        {
            m_Proxy = new IPVProxy(e => 0, r => { m_Responses.Add(r); return 0; });
        }

        public void Dispose()
        {
            RequestObj disconnect = new RequestObj(REQ_TYPE.RRQ_CONTROL_DISCONNECT, SUB_REQ_TYPE.SUB_REQ_INVALID);
            disconnect.m_nSessID = WALL_UID;
            m_Proxy.Request(ref disconnect);
            m_Wall.Dispose();
        }

        RequestObj Connect(string password)
        {
            RequestObj connect = new RequestObj(REQ_TYPE.RRQ_CONTROL_CONNECT, SUB_REQ_TYPE.SUB_REQ_INVALID);
            connect.m_nSeqID = 41;
            connect.m_lstData.Add(new IPVideoWall { UID = WALL_UID, Address = "127.0.0.1", Port = m_Wall.Port, User = "admin", Password = password });
            Assert.Equal((int)RES_CODE.NEOE_OK, m_Proxy.Request(ref connect));
            RequestObj res;
            Assert.True(m_Responses.TryTake(out res, 5000), "no answer to the connect");
            Assert.Equal(REQ_TYPE.RRQ_CONTROL_CONNECT, res.m_nCommand);
            Assert.Equal(41u, res.m_nSeqID);
            Assert.Equal(WALL_UID, res.m_nSessID);
            return res;
        }

        [Fact]
        public void ConnectSignsInAndAControlRequestReachesTheWall()
        {
            RequestObj connected = Connect("1234");
            Assert.Equal(RES_CODE.NEOE_OK, connected.m_nResCode);
            Assert.Equal("2.5", Assert.IsType<WrapperAckServerInfo>(Assert.Single(connected.m_lstData)).ackserverinfo.version);

            string folder = Path.Combine(Path.GetTempPath(), "wall_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.mp4"), "");
            try
            {
                RequestObj dir = new RequestObj(REQ_TYPE.REQ_CONTROL_GetDirInfo, SUB_REQ_TYPE.SUB_REQ_INVALID);
                dir.m_nSessID = WALL_UID;
                dir.m_nSeqID = 42;
                dir.m_lstData.Add(new WrapperReqDirInfo(new reqDirInfo { path = folder }));
                Assert.Equal(0, m_Proxy.Request(ref dir));

                RequestObj res;
                Assert.True(m_Responses.TryTake(out res, 5000), "no answer to the directory request");
                Assert.Equal(REQ_TYPE.REQ_CONTROL_GetDirInfo, res.m_nCommand);
                Assert.Equal(42u, res.m_nSeqID);
                Assert.Equal(new[] { "a.mp4" }, Assert.IsType<WrapperAckDirInfo>(Assert.Single(res.m_lstData)).ackdirinfo.files);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RefusedLoginAnswersTheConnectWithTheFailure()
        {
            Assert.Equal(RES_CODE.ERRCODE_LOGINFAIL, Connect("wrong").m_nResCode);
        }

        [Fact]
        public void AConnectWithoutItsWallIsRefusedAsAParameterError()
        {
            RequestObj connect = new RequestObj(REQ_TYPE.RRQ_CONTROL_CONNECT, SUB_REQ_TYPE.SUB_REQ_INVALID);
            Assert.Equal((int)RES_CODE.NEOE_PARAMS_ERR, m_Proxy.Request(ref connect));
        }
    }
}
