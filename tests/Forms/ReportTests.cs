using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;
using ReportLib;
using Xunit;

namespace Tests.Forms
{
    /// <summary>
    /// The report counts into one shared (static) set of buckets and the dialogs run their own UI
    /// threads, so these tests run one at a time, apart from the others.
    /// </summary>
    [CollectionDefinition("Forms", DisableParallelization = true)]
    public class FormsCollection { }

    [Collection("Forms")]
    public class CountEventValueTests
    {
        /// <summary>
        /// The program takes the report's event types from the server's event table (SystemMan adds
        /// the ones the built-in table lacks); the test adds them the same way, each under its own
        /// name.
        /// </summary>
        internal static CountEventValue NewCounter()
        {
            EventTable table = DataCenter.GetInstance().EvtTable;
            foreach (LOG_TYPE type in Enum.GetValues(typeof(LOG_TYPE)))
                if (table.Get(type) == null)
                    table.Add(type, UNIT_TYPE.NONE, EVENT_USE_TYPE.USE, 5, Color.White, type.ToString(), "", false, "", false, false, false);
            var counter = new CountEventValue();
            counter.Init();
            return counter;
        }

        private static Log NewLog(LOG_TYPE type, CONFIRM_STATUS status, string keyword = null)
        {
            return new Log { m_nType = type, m_nStatus = status, m_strKeyword = keyword };
        }

        [Fact]
        public void CountsEachLogByItsStatusAndConfirmKeyword()
        {
            CountEventValue counter = NewCounter();
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_USER_NORMAL, CONFIRM_STATUS.NEW));
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_USER_NORMAL, CONFIRM_STATUS.CONFIRMED, "1"));
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_USER_NORMAL, CONFIRM_STATUS.CONFIRMED, "2"));
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_USER_NORMAL, CONFIRM_STATUS.CONFIRMED, "x"));
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_USER_NORMAL, CONFIRM_STATUS.LOG));

            CountEvent user = counter.GetTotal[0];
            Assert.Equal(new[] { 1, 3, 1, 1, 1, 1 }, new[] { user.New, user.Confirmed, user.Normal, user.Abnormal, user.Etc, user.Log });
            Assert.Equal(5, user.Total);

            var text = new ReportText();
            counter.MatchingCount(ref text);
            Assert.Equal(new uint[] { 1, 1, 1, 1, 1, 5 }, new[] { text.TSMUserNew, text.TSMUserNormal, text.TSMUserAbnor, text.TSMUserETC, text.TSMUserLog, text.TSMUserTotal });
        }

        [Fact]
        public void EachReportLineShowsTheCountsOfItsOwnEventType()
        {
            CountEventValue counter = NewCounter();
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_AUDIO_LEVEL_DETECT, CONFIRM_STATUS.NEW));
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_NOTDETECT, CONFIRM_STATUS.NEW));
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_DETECT_RESTORE, CONFIRM_STATUS.NEW));

            var text = new ReportText();
            counter.MatchingCount(ref text);
            Assert.Equal(1u, text.DeviceCameraAudioDetectNew);
            Assert.Equal(2u, text.DeviceCameraVideoLossNew);
        }

        [Fact]
        public void TypesWithoutALineFallBackToTheirFamilyAndOthersAreNotCounted()
        {
            CountEventValue counter = NewCounter();
            counter.AddLog(NewLog(LOG_TYPE.MOTION_DETECT, CONFIRM_STATUS.NEW));   // camera: the device line
            counter.AddLog(NewLog(LOG_TYPE.EPOS_OCCUR, CONFIRM_STATUS.NEW));      // EPOS: the EPOS line
            counter.AddLog(NewLog(LOG_TYPE.EXTERNAL, CONFIRM_STATUS.NEW));        // no family: dropped

            var text = new ReportText();
            counter.MatchingCount(ref text);
            Assert.Equal(1u, text.DeviceSystemNew);
            Assert.Equal(1u, text.EposNew);
            Assert.Equal(0u, text.TSMUserNew);
            Assert.Equal(2, counter.GetTotal.Sum(c => c.Total));
        }

        [Fact]
        public void SummaryFormShowsTheTotalsCountedFromTheLogs()
        {
            CountEventValue counter = NewCounter();
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_SYSTEM_NORMAL, CONFIRM_STATUS.NEW));
            counter.AddLog(NewLog(LOG_TYPE.LOG_TYPE_SYSTEM_NORMAL, CONFIRM_STATUS.CONFIRMED, "2"));
            var text = new ReportText();
            var shown = new Dictionary<string, string>();

            DialogRunner.Run(
                () => new SummaryReportForm(ref text, ref counter),
                form =>
                {
                    var viewer = (Microsoft.Reporting.WinForms.ReportViewer)form.Controls.Find("reportViewer1", true)[0];
                    foreach (ListViewItem row in viewer.ReportItems)
                        if (row.SubItems[0].Text == "ReportText")
                            shown[row.SubItems[2].Text] = row.SubItems[3].Text;
                    form.Close();
                },
                form => { form.ShowDialog(); return DialogResult.None; });

            Assert.Equal("2", shown["TSMSystemTotal"]);
            Assert.Equal("1", shown["TSMSystemNew"]);
            Assert.Equal("1", shown["TSMSystemAbnor"]);
        }

        [Fact]
        public void AnEventHoldingBothDeviceConnectTypesIsListedOnceAmongTheDeviceEvents()
        {
            NewCounter();
            var connect = new CountEvent(0, 0, 0, 0, 0, 0, "Connect", new List<LOG_TYPE> { LOG_TYPE.MSG_DEVICE_CONNECT, LOG_TYPE.MSG_DEVICE_DISCONNECT });
            var door = new CountEvent(0, 0, 0, 0, 0, 0, "Door", new List<LOG_TYPE> { LOG_TYPE.AC_DOOR, LOG_TYPE.MSG_DEVICE_CONNECT, LOG_TYPE.MSG_DEVICE_DISCONNECT });
            CountEventValue.GetLst.Add(connect);
            CountEventValue.GetLst.Add(door);
            try
            {
                List<CountEvent> listed = new DeviceEvent().GetDeviceEvent;
                Assert.Equal(1, listed.Count(e => e == connect));
                Assert.Equal(1, listed.Count(e => e == door));
            }
            finally
            {
                CountEventValue.GetLst.Remove(connect);
                CountEventValue.GetLst.Remove(door);
            }
        }
    }

    [Collection("Forms")]
    public class ReportXmlTests
    {
        private static XmlDocument Response(string body)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<LOGQUERYRESPONSE>" + body + "</LOGQUERYRESPONSE>");
            return doc;
        }

        [Fact]
        public void TotalCountZeroOnlyWhenTheResponseSaysZero()
        {
            Assert.True(XMLCenter.IsTotalCountZero(Response("<TotalInfo><TotalCount>0</TotalCount></TotalInfo>")));
            Assert.False(XMLCenter.IsTotalCountZero(Response("<TotalInfo><TotalCount>12</TotalCount></TotalInfo>")));
            Assert.False(XMLCenter.IsTotalCountZero(Response("<TotalInfo/>")));
        }

        [Fact]
        public void DeviceIdsBecomeNameAndAddressAndUnknownIdsStay()
        {
            Guid camId = Guid.NewGuid(), recId = Guid.NewGuid(), otherId = Guid.NewGuid();
            var camera = new Camera(camId, Guid.Empty) { Name = "Lobby", Name2 = "Lobby-2" };
            camera.NetInfo.SetAddress(ADDRESS_TYPE.TCP, "10.0.0.5");
            camera.NetInfo.SetPort(ADDRESS_TYPE.TCP, 9000);
            var recorder = new Recorder(recId, Guid.Empty, RECORDER_TYPE.NONE) { Name = "NVR1" };
            recorder.NetInfo.SetAddress(ADDRESS_TYPE.TCP, "10.0.0.9");
            recorder.NetInfo.SetPort(ADDRESS_TYPE.TCP, 9001);
            var devices = new List<BaseUnit> { camera, recorder };
            string xml = "<LogList>" +
                "<LOG><DeviceUID>" + camId + "</DeviceUID></LOG>" +
                "<LOG><DeviceUID>" + recId + "</DeviceUID></LOG>" +
                "<LOG><DeviceUID>" + otherId + "</DeviceUID></LOG>" +
                "<LOG><DeviceUID>not-a-guid</DeviceUID></LOG></LogList>";

            XmlDocument doc = XMLCenter.ChangeDeviceUIDToName(Response(xml), devices, new SystemInfo());
            var names = doc.SelectNodes("LOGQUERYRESPONSE/LogList/LOG/DeviceUID").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
            Assert.Equal(new[] { "Lobby(10.0.0.5:9000)", "NVR1(10.0.0.9:9001)", otherId.ToString(), "not-a-guid" }, names);

            var second = new SystemInfo { m_bViewCamName2 = true };
            doc = XMLCenter.ChangeDeviceUIDToName(Response("<LogList><LOG><DeviceUID>" + camId + "</DeviceUID></LOG></LogList>"), devices, second);
            Assert.Equal("Lobby-2(10.0.0.5:9000)", doc.SelectSingleNode("LOGQUERYRESPONSE/LogList/LOG/DeviceUID").InnerText);
        }
    }
}

namespace Tests.Forms
{
    [Collection("Forms")]
    public class ScheduledReportTests
    {
        /// <summary>Runs `body` and puts the registry value `name` back as it was.</summary>
        private static void KeepingRegValue(string name, Action body)
        {
            string before = "";
            global::CommonLib.CommUtil.GetRegValue(name, ref before);
            try { body(); }
            finally { global::CommonLib.CommUtil.SetRegValue(name, before); }
        }

        [Fact]
        public void MonthlyReportIsDueInTheFirstHourOfTheMonthUntilItIsRecorded()
        {
            var man = new ScheduledReportMan();
            Assert.True(man.CheckDate(new DateTime(2024, 3, 1, 0, 30, 0), SCHEDULE_REPORT_INTERVAL.Monthly));
            Assert.False(man.CheckDate(new DateTime(2024, 3, 1, 1, 0, 0), SCHEDULE_REPORT_INTERVAL.Monthly));
            Assert.False(man.CheckDate(new DateTime(2024, 3, 2, 0, 0, 0), SCHEDULE_REPORT_INTERVAL.Monthly));

            KeepingRegValue("Console\\PrevReportGen", () =>
            {
                man.SaveScheduledReportGenHistory(new DateTime(2023, 12, 15), SCHEDULE_REPORT_INTERVAL.Monthly);
                Assert.True(man.IsPrevReportGenerated(SCHEDULE_REPORT_INTERVAL.Monthly, new DateTime(2024, 1, 1, 0, 5, 0)));
                Assert.False(man.IsPrevReportGenerated(SCHEDULE_REPORT_INTERVAL.Monthly, new DateTime(2024, 2, 1, 0, 5, 0)));
            });
        }

        [Fact]
        public void TimerFlagIsKeptInTheRegistry()
        {
            var man = new ScheduledReportMan();
            KeepingRegValue("Console\\TimerOn", () =>
            {
                man.SetTimerRegValue(true);
                Assert.Equal("1", man.GetTimerRegValue());
                man.SetTimerRegValue(false);
                Assert.Equal("0", man.GetTimerRegValue());
            });
        }
    }
}
