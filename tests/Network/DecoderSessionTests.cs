using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Network;
using CommonLib.NetworkSVM;
using DllZalnoroProxy;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The decoder proxy's session against a decoder on a loopback port: SVM-framed commands out,
    /// framed answers back; only command answers (body type at byte 18) are taken.
    /// </summary>
    public class DecoderSessionTests : IDisposable
    {
        readonly TcpListener m_Decoder = new TcpListener(IPAddress.Loopback, 0);
        readonly BlockingCollection<RequestObj> m_Responses = new BlockingCollection<RequestObj>();
        readonly ZalnoroSession m_Session;
        readonly Guid m_Uuid = Guid.NewGuid();
        TcpClient m_Peer;

        public DecoderSessionTests()
        {
            m_Decoder.Start();
            m_Session = new ZalnoroSession(STREAM_TYPE.ZALNORO_SESSION, m_Uuid,
                r => { m_Responses.Add(r); return 0; }, e => 0, m => 0);
        }

        public void Dispose()
        {
            m_Session.DisConnect();
            if (m_Peer != null) m_Peer.Close();
            m_Decoder.Stop();
        }

        NetworkStream Accept()
        {
            m_Session.Connect("127.0.0.1", (ushort)((IPEndPoint)m_Decoder.LocalEndpoint).Port);
            m_Peer = m_Decoder.AcceptTcpClient();
            m_Peer.ReceiveTimeout = 3000;
            DateTime until = DateTime.Now.AddSeconds(3);
            while (!m_Session.IsConnected && DateTime.Now < until) System.Threading.Thread.Sleep(10);
            Assert.True(m_Session.IsConnected);
            return m_Peer.GetStream();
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

        static byte[] Answer(ZALNORO_REQ_TYPE nCommand, CS_PACKET_TYPE nBodyType, ushort nResCode, object body)
        {
            RequestObj req = new RequestObj((REQ_TYPE)nCommand);
            req.m_nResCode = (RES_CODE)nResCode;
            SC_HEADER_PACKET header = new SC_HEADER_PACKET();
            header.SetHeader(0, nBodyType, req, 0);
            return SC_HEADER_PACKET.Binary_StructuresToBytes(header, body);
        }

        [Fact]
        public void LoginGoesOutFramedAndTheDecodersAnswersComeBack()
        {
            NetworkStream stream = Accept();

            DecoderServer decoder = new DecoderServer();
            decoder.NetInfo.m_strID = "admin";
            decoder.NetInfo.m_strPassword = "secret";
            RequestObj login = new RequestObj((REQ_TYPE)ZALNORO_REQ_TYPE.ZALNORO_LOGIN, SUB_REQ_TYPE.SUB_REQ_GENERAL);
            login.m_lstData.Add(decoder);
            m_Session.Request(login);

            int nHead = Marshal.SizeOf(typeof(SC_HEADER_PACKET));
            SC_HEADER_PACKET header = SC_HEADER_PACKET.Read_BytesToHeader(Read(stream, nHead));
            Assert.Equal(new byte[] { (byte)'S', (byte)'V', (byte)'M', 0 }, header.delimeter);
            Assert.Equal((ushort)ZALNORO_REQ_TYPE.ZALNORO_LOGIN, header.nCommand);
            Assert.Equal((ushort)CS_PACKET_TYPE.PT_REQUEST_MSG, header.nBodyType);
            Assert.Equal(Marshal.SizeOf(typeof(CS_ZALNORO_LOGIN_PACKET)), header.nBodySize);
            byte[] body = Read(stream, header.nBodySize);
            IntPtr ptr = Marshal.AllocHGlobal(body.Length);
            Marshal.Copy(body, 0, ptr, body.Length);
            CS_ZALNORO_LOGIN_PACKET sent = (CS_ZALNORO_LOGIN_PACKET)Marshal.PtrToStructure(ptr, typeof(CS_ZALNORO_LOGIN_PACKET));
            Marshal.FreeHGlobal(ptr);
            Assert.Equal("admin", sent.ID);
            Assert.Equal("secret", sent.Password);

            // Three answers in one write: the login, a packet of another kind, the device info.
            CS_ZALNORO_GETDEVICEINFO_PACKET info = new CS_ZALNORO_GETDEVICEINFO_PACKET { MonitorCount = 4, MACAddress = "00:11:22:33:44:55" };
            byte[] a = Answer(ZALNORO_REQ_TYPE.ZALNORO_LOGIN, CS_PACKET_TYPE.PT_REQUEST_MSG, 0, null);
            byte[] b = Answer(ZALNORO_REQ_TYPE.ZALNORO_LOGIN, CS_PACKET_TYPE.CONTROL_PACKET_TYPE, 0, null);
            byte[] c = Answer(ZALNORO_REQ_TYPE.ZALNORO_GET_DEVICEINFO, CS_PACKET_TYPE.PT_REQUEST_MSG, 0, info);
            byte[] all = new byte[a.Length + b.Length + c.Length];
            a.CopyTo(all, 0); b.CopyTo(all, a.Length); c.CopyTo(all, a.Length + b.Length);
            stream.Write(all, 0, all.Length);

            // the session hands each packet to a pool thread of its own: the two answers come in either order
            RequestObj res, other;
            Assert.True(m_Responses.TryTake(out res, 3000), "no first answer");
            Assert.True(m_Responses.TryTake(out other, 3000), "no second answer");
            if (res.m_nCommand != (REQ_TYPE)ZALNORO_REQ_TYPE.ZALNORO_LOGIN) { RequestObj swap = res; res = other; other = swap; }
            Assert.Equal((REQ_TYPE)ZALNORO_REQ_TYPE.ZALNORO_LOGIN, res.m_nCommand);
            Assert.Equal(RES_CODE.RES_SUCCESS, res.m_nResCode);
            DecoderServer logged = Assert.IsType<DecoderServer>(Assert.Single(res.m_lstData));
            Assert.Equal(m_Uuid, logged.Uuid);
            Assert.Equal("127.0.0.1", logged.NetInfo.GetAddress(ADDRESS_TYPE.DEVICE_LAN));

            Assert.Equal((REQ_TYPE)ZALNORO_REQ_TYPE.ZALNORO_GET_DEVICEINFO, other.m_nCommand);
            DecoderServer dev = Assert.IsType<DecoderServer>(Assert.Single(other.m_lstData));
            Assert.Equal(4, dev.m_nMaxMonitorCnt);
            Assert.Equal("00:11:22:33:44:55", dev.NetInfo.m_strMacAddress);
            Assert.False(m_Responses.TryTake(out res, 200));
        }

        [Fact]
        public void RefusedLoginIsReportedAsInvalidLogin()
        {
            NetworkStream stream = Accept();
            byte[] a = Answer(ZALNORO_REQ_TYPE.ZALNORO_LOGIN, CS_PACKET_TYPE.PT_REQUEST_MSG, 5, null);
            stream.Write(a, 0, a.Length);

            RequestObj res;
            Assert.True(m_Responses.TryTake(out res, 3000), "no login answer");
            Assert.Equal(RES_CODE.RES_ZALNORO_INVALID_LOGIN_INFO, res.m_nResCode);
        }
    }
}
