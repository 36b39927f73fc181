using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using CommonLib.Json;
using LogLib;
using Newtonsoft.Json;
using Xunit;

namespace Tests.CommonLib
{
    public class CommonLibRulesTests
    {
        [Fact]
        public void StoredPasswordDecryptsToWhatWasEncrypted()
        {
            StrongPW pw = new StrongPW();
            byte[] first = pw.EncryptPW("admin!23");
            byte[] second = pw.EncryptPW("admin!23");

            // A fresh IV each time: the same password never gives the same bytes.
            Assert.NotEqual(first, second);
            Assert.Equal("admin!23", pw.DecryptPW(pw.GetByte(Convert.ToBase64String(first))));
            Assert.Equal("admin!23", pw.DecryptPW(second));
        }

        [Fact]
        public void ContractResolverKeepsOnlyTheMembersOfTheMessageType()
        {
            BaseUnit unit = new BaseUnit(CHANNEL_TYPE.CAMERA);
            unit.Name = "cam-1";
            unit.Disable = true;

            string attribute = JsonConvert.SerializeObject(unit, new JsonSerializerSettings { ContractResolver = new JsonContractResolver(MessageType.Attribute) });
            string nonAttribute = JsonConvert.SerializeObject(unit, new JsonSerializerSettings { ContractResolver = new JsonContractResolver(MessageType.NonAttribute) });

            Assert.Contains("\"Name\":\"cam-1\"", attribute);
            Assert.DoesNotContain("\"Disable\"", attribute);
            Assert.Contains("\"Disable\":true", nonAttribute);
            Assert.DoesNotContain("\"Name\"", nonAttribute);
            // Members marked All go with every message type.
            Assert.Contains("\"Uuid\"", attribute);
            Assert.Contains("\"Uuid\"", nonAttribute);
        }

        [Fact]
        public void ResponseGoesBackThroughTheRequestorsInReverseOrder()
        {
            RequestObj req = new RequestObj(REQ_TYPE.GET_OBJECT);
            req.PushRequestor(MAN_TYPE.NONE, 7);
            req.m_nSeqID = 9;
            req.PushRequestor((MAN_TYPE)3);

            RequestObj copy = req.Copy();
            MAN_TYPE man = MAN_TYPE.NONE;
            uint seq = 0;
            Assert.Equal(1, req.PopRequestor(ref man, ref seq));
            Assert.Equal((MAN_TYPE)3, man);
            Assert.Equal(9u, seq);
            Assert.Equal(0, req.PopRequestor(ref man));
            Assert.Equal(-1, req.PopRequestor(ref man));
            // The copy keeps its own requestor stack.
            Assert.Equal((MAN_TYPE)3, copy.PeekLastManType());
        }

        [Fact]
        public void DebugLineGoesOutThroughTrace()
        {
            StringWriter text = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(text);
            Trace.Listeners.Add(listener);
            try
            {
                LogManager.OutputDebugString(LOG_LEVEL.ERROR, this, "disk full", SUB_LOG_TYPE.WARNING);
                LogManager.OutputDebugString(5, this, "numbered level");
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains("[ERROR][WARNING] CommonLibRulesTests: disk full", text.ToString());
            Assert.Contains("[5] CommonLibRulesTests: numbered level", text.ToString());
        }

        [Fact]
        public void MetadataFrameWithoutFractionsKeepsItsBoxesUnderACommaDecimalCulture()
        {
            MetaInfo meta = new MetaInfo();
            meta.m_XMLType = typeof(string);
            meta.m_strMetaData = "<tt:MetadataStream xmlns:tt=\"http://www.onvif.org/ver10/schema\"><tt:VideoAnalytics>" +
                "<tt:Frame UtcTime=\"2024-05-06T07:08:09Z\"><tt:Object ObjectId=\"3\"><tt:Appearance><tt:Shape>" +
                "<tt:BoundingBox left=\"10.5\" top=\"20\" right=\"50\" bottom=\"80.5\"/>" +
                "</tt:Shape></tt:Appearance></tt:Object></tt:Frame></tt:VideoAnalytics></tt:MetadataStream>";

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                meta.ParseMetaDataList();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            MetaRect rect = Assert.Single(meta.m_dicMetaRect).Value;
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), rect.m_tDateTime);
            Assert.Equal(new RectangleF(10.5f, 20f, 39.5f, 60.5f), rect.m_rectBoundingBox);
        }

        [Fact]
        public void EachConfiguredAdapterReportsItsOwnSentAmount()
        {
            NetworkInterface lo = NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType == NetworkInterfaceType.Loopback);
            NetworkInterface other = NetworkInterface.GetAllNetworkInterfaces().First(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            // 2 MiB sent over loopback, so its sent MiB differ from the other card's
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            TcpClient client = new TcpClient();
            client.Connect((IPEndPoint)listener.LocalEndpoint);
            TcpClient peer = listener.AcceptTcpClient();
            new Thread(() => { client.GetStream().Write(new byte[2 << 20], 0, 2 << 20); client.Close(); }).Start();
            peer.GetStream().CopyTo(Stream.Null);
            peer.Close();
            listener.Stop();

            _SystemInfo.StartDiagnostics(lo.Name, other.Name);
            SystemInformation info = new SystemInformation();
            _SystemInfo.GetSystemInformation(ref info);
            _SystemInfo.StopDiagnostics();

            Assert.Equal(lo.GetIPv4Statistics().BytesSent >> 20, info.m_nNetwork01UseAmount);
            Assert.Equal(other.GetIPv4Statistics().BytesSent >> 20, info.m_nNetwork02UseAmount);
        }

        [Fact]
        public void UnitThatNamesItselfAsParentIsNotItsOwnChild()
        {
            Guid uuid = Guid.NewGuid();
            DataCenter center = new DataCenter();
            BaseUnit unit = new ManagementServer(uuid, uuid);
            center.AddChannel(ref unit);

            List<BaseUnit> lstChannel = new List<BaseUnit>();
            center.GetSubChannels(uuid, ref lstChannel);

            Assert.Empty(lstChannel);
        }
    }
}
