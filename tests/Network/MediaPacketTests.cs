using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using CommonLib;
using CommonLib.Control;
using CommonLib.Network;
using DllMediaMan;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The media gateway ('TSM') framing the media manager's sessions write and read, and the
    /// JPEG headers it rebuilds for RTP/JPEG multicast video.
    /// </summary>
    public class MediaPacketTests
    {
        [Fact]
        public void RequestGoesOutAsTsmHeaderAndJsonBodyAndComesBackWhole()
        {
            RequestObj req = new RequestObj(REQ_TYPE.MEDIA, SUB_REQ_TYPE.NONE);
            req.m_nSeqID = 77;
            LogInMedia login = new LogInMedia();
            login.Uuid = Guid.NewGuid();
            login.m_nSessType = STREAM_TYPE.LIVE;
            login.m_nParentSessID = 12;
            req.m_lstData.Add(login);

            byte[] packet = CS_HEADER_PACKET.Marshal_ObjectToBytes(req, typeof(RequestObj), 0x1234);

            int nHead = Marshal.SizeOf(typeof(CS_HEADER_PACKET));
            CS_HEADER_PACKET header = CS_HEADER_PACKET.Read_BytesToHeader(packet);
            Assert.Equal(new byte[] { (byte)'T', (byte)'S', (byte)'M', 0 }, header.delimeter);
            Assert.Equal(CS_PACKET_TYPE.REQQUEST_JSON, header.nBodyType);
            Assert.Equal(packet.Length - nHead, header.nBodySize);
            Assert.Equal(0, header.nExtBodySize);
            Assert.Equal(0x1234u, header.nSessID);
            Assert.StartsWith("[", System.Text.Encoding.UTF8.GetString(packet, nHead, header.nBodySize));

            RequestObj back = Assert.IsType<RequestObj>(CS_HEADER_PACKET.UnMarshal_BytesToObject(packet));
            Assert.Equal(REQ_TYPE.MEDIA, back.m_nCommand);
            Assert.Equal(77u, back.m_nSeqID);
            Assert.Equal(0x1234u, back.m_nSessID);
            LogInMedia got = Assert.IsType<LogInMedia>(Assert.Single(back.m_lstData));
            Assert.Equal(login.Uuid, got.Uuid);
            Assert.Equal(STREAM_TYPE.LIVE, got.m_nSessType);
            Assert.Equal(12u, got.m_nParentSessID);
        }

        [Fact]
        public void OnlyJsonBodiesBecomeObjects()
        {
            RequestObj req = new RequestObj(REQ_TYPE.MEDIA);
            byte[] packet = CS_HEADER_PACKET.Marshal_ObjectToBytes(req, typeof(RequestObj), 1);

            CS_HEADER_PACKET header = CS_HEADER_PACKET.Read_BytesToHeader(packet);
            header.nBodyType = CS_PACKET_TYPE.LOGIN_MEDIA;
            byte[] login = CS_HEADER_PACKET.Binary_StructuresToBytes(header, new byte[header.nBodySize]);
            Assert.Null(CS_HEADER_PACKET.UnMarshal_BytesToObject(login));

            header.nBodyType = CS_PACKET_TYPE.EVENT_JSON;
            header.nCommand = (ushort)EVENT_TYPE.ADD_OBJECT;
            header.nBodySize = 2;
            byte[] evt = CS_HEADER_PACKET.Binary_StructuresToBytes(header, System.Text.Encoding.UTF8.GetBytes("[]"));
            EventObj e = Assert.IsType<EventObj>(CS_HEADER_PACKET.UnMarshal_BytesToObject(evt));
            Assert.Equal(EVENT_TYPE.ADD_OBJECT, e.m_nCommand);
            Assert.Empty(e.m_lstData);

            Assert.Null(CS_HEADER_PACKET.Marshal_ObjectToBytes(new EventObj(EVENT_TYPE.ADD_OBJECT), typeof(EventObj), 1));
        }

        [Fact]
        public void RtpJpegPayloadWithRebuiltHeadersDecodesToThePicture()
        {
            // A baseline JPEG (4:2:0, standard Huffman tables) split the way RTP/JPEG carries it:
            // the quantization tables and the scan data, without the headers.
            byte[] jpeg;
            using (Bitmap bmp = new Bitmap(64, 48))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Blue);
                    g.FillRectangle(Brushes.Yellow, 32, 0, 32, 48);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Jpeg);
                    jpeg = ms.ToArray();
                }
            }

            byte[] qTables = new byte[128];
            int nTables = 0, nScan = -1;
            for (int i = 2; i < jpeg.Length - 1 && nScan < 0; )
            {
                int marker = jpeg[i + 1], len = (jpeg[i + 2] << 8) | jpeg[i + 3];
                if (marker == 0xDB)
                {
                    for (int p = i + 4; p < i + 2 + len; p += 65)
                        Buffer.BlockCopy(jpeg, p + 1, qTables, 64 * (jpeg[p] & 0x0F), 64);
                    nTables++;
                }
                if (marker == 0xDA) nScan = i + 2 + len;
                i += 2 + len;
            }
            Assert.True(nTables > 0 && nScan > 0);

            byte[] payload = new byte[8];
            payload[4] = 1;
            payload[6] = 64 / 8;
            payload[7] = 48 / 8;
            Assert.Equal(0, MJPEGHeader.GetFragmentOffset(payload));

            byte[] cache = new byte[1024];
            int nHead = MJPEGHeader.CreateJPEGHeader(cache, payload[4], payload[6] << 3, payload[7] << 3, MJPEGHeader.ExtractQtables(qTables, 0, 128), 128, 0);
            byte[] rebuilt = new byte[nHead + jpeg.Length - nScan];
            Buffer.BlockCopy(cache, 0, rebuilt, 0, nHead);
            Buffer.BlockCopy(jpeg, nScan, rebuilt, nHead, jpeg.Length - nScan);

            using (Bitmap back = new Bitmap(new MemoryStream(rebuilt)))
            {
                Assert.Equal(64, back.Width);
                Assert.Equal(48, back.Height);
                Color left = back.GetPixel(8, 24), right = back.GetPixel(56, 24);
                Assert.True(left.B > 200 && left.R < 60, left.ToString());
                Assert.True(right.R > 200 && right.G > 200 && right.B < 60, right.ToString());
            }
        }
    }
}
