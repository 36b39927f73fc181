using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CommonLib;
using CommonLib_Xsd;
using DllIPVProxy;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The IP video-wall proxy's control session against a wall on a loopback port: each message
    /// is an 8-byte header (code, size) and an XML document.
    /// </summary>
    public class IPVideoWallSessionTests : IDisposable
    {
        readonly TcpListener m_Wall = new TcpListener(IPAddress.Loopback, 0);
        readonly BlockingCollection<RequestObj> m_Responses = new BlockingCollection<RequestObj>();
        readonly BlockingCollection<EventObj> m_Events = new BlockingCollection<EventObj>();
        readonly ControlSession m_Session;
        TcpClient m_Peer;

        public IPVideoWallSessionTests()
        {
            m_Wall.Start();
            m_Session = new ControlSession(STREAM_TYPE.STREAM_CONTROL, 7,
                r => { m_Responses.Add(r); return 0; }, e => { m_Events.Add(e); return 0; });
        }

        public void Dispose()
        {
            m_Session.DisConnect();
            if (m_Peer != null) m_Peer.Close();
            m_Wall.Stop();
        }

        NetworkStream Accept()
        {
            m_Session.Connect("127.0.0.1", (ushort)((IPEndPoint)m_Wall.LocalEndpoint).Port);
            m_Peer = m_Wall.AcceptTcpClient();
            m_Peer.ReceiveTimeout = 3000;
            NetworkStream stream = m_Peer.GetStream();
            DateTime until = DateTime.Now.AddSeconds(3);
            while (!m_Session.IsConnected && DateTime.Now < until) System.Threading.Thread.Sleep(10);
            Assert.True(m_Session.IsConnected);
            return stream;
        }

        static byte[] Read(NetworkStream stream, int n)
        {
            byte[] b = new byte[n];
            for (int got = 0; got < n; )
            {
                int r = stream.Read(b, got, n - got);
                Assert.True(r > 0, "connection closed");
                got += r;
            }
            return b;
        }

        static void Send(NetworkStream stream, int code, byte[] xml)
        {
            byte[] packet = new byte[8 + xml.Length];
            BitConverter.GetBytes(code).CopyTo(packet, 0);
            BitConverter.GetBytes(xml.Length).CopyTo(packet, 4);
            xml.CopyTo(packet, 8);
            stream.Write(packet, 0, packet.Length);
        }

        [Fact]
        public void LoginGoesOutAsXmlAndTheWallsAnswerComesBackToTheRequest()
        {
            NetworkStream stream = Accept();

            RequestObj login = new RequestObj(REQ_TYPE.DATA_REQ_LOGIN);
            login.m_nSeqID = 501;
            login.m_lstData.Add(new WrapperReqLogin(new reqLogin { UserName = "admin", Password = "p<&>w" }));
            Assert.Equal(0, m_Session.Request(login));

            HEADER_PACKET header = HEADER_PACKET.Read_BytesToHeader(Read(stream, 8));
            Assert.Equal(1, header.Code);   // IPV_LOGIN_REQ
            byte[] xml = Read(stream, header.Size);
            Assert.Contains("<UserName>admin</UserName>", Encoding.UTF8.GetString(xml));
            reqLogin sent = XMLSerializeManager.DeserializeObject<reqLogin>(XMLSerializeManager.UTF8ByteArrayToString(xml));
            Assert.Equal("p<&>w", sent.Password);

            // A notice from the wall first, then the answer to the login; both in one write.
            byte[] notice = XMLSerializeManager.SerializeObject(new sendWinText { hwnd = 9, text = "hello" });
            byte[] ack = XMLSerializeManager.SerializeObject(new ackLogin { Confirm = true });
            Send(stream, 26, notice);   // IPV_SEND_WIN_TEXT
            Send(stream, 2, ack);       // IPV_LOGIN_ACK

            RequestObj res;
            Assert.True(m_Responses.TryTake(out res, 3000), "no answer to the login");
            Assert.Equal(REQ_TYPE.DATA_ACK_LOGIN, res.m_nCommand);
            Assert.Equal(501u, res.m_nSeqID);
            Assert.Equal(RES_CODE.ERRCODE_OK, res.m_nResCode);
            Assert.True(Assert.IsType<WrapperAckLogin>(Assert.Single(res.m_lstData)).acklogin.Confirm);

            EventObj evt;
            Assert.True(m_Events.TryTake(out evt, 3000), "no notice");
            Assert.Equal(EVENT_TYPE.EVT_DATA_IPV_SEND_WIN_TEXT, evt.m_nCommand);
            Assert.Equal("hello", Assert.IsType<WrapperSendWinText>(Assert.Single(evt.m_lstData)).sendwintext.text);
        }

        [Fact]
        public void RefusedLoginIsReportedAsLoginFailure()
        {
            NetworkStream stream = Accept();
            RequestObj login = new RequestObj(REQ_TYPE.DATA_REQ_LOGIN);
            login.m_nSeqID = 502;
            login.m_lstData.Add(new WrapperReqLogin(new reqLogin { UserName = "admin", Password = "wrong" }));
            m_Session.Request(login);
            HEADER_PACKET header = HEADER_PACKET.Read_BytesToHeader(Read(stream, 8));
            Read(stream, header.Size);

            Send(stream, 2, XMLSerializeManager.SerializeObject(new ackLogin { Confirm = false }));

            RequestObj res;
            Assert.True(m_Responses.TryTake(out res, 3000), "no answer to the login");
            Assert.Equal(RES_CODE.ERRCODE_LOGINFAIL, res.m_nResCode);
        }

        [Fact]
        public void RequestWithoutItsMessageSendsNothing()
        {
            Accept();
            RequestObj login = new RequestObj(REQ_TYPE.DATA_REQ_LOGIN);
            Assert.Equal(258, m_Session.Request(login));
            Assert.Equal(0, m_Peer.Available);
        }
    }
}
