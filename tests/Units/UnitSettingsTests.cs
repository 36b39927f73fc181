using System;
using System.IO;
using System.Xml.Serialization;
using Common.Xml;
using ElvoVio.Units;
using HAUtility.SolralixInfo;
using Xml;
using Xunit;

namespace Tests.Units
{
    public class UnitSettingsTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "units_" + Guid.NewGuid().ToString("N")) + "/";
        readonly string m_oldPath;

        public UnitSettingsTests()
        {
            // The INI reader builds its paths on Path ("<install root>\Config\MSInfo.ini").
            m_oldPath = SolralixInfoManager.Path;
            Directory.CreateDirectory(m_dir + "Config");
            SolralixInfoManager.Path = m_dir;
        }

        public void Dispose()
        {
            SolralixInfoManager.Path = m_oldPath;
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void ServerNetworkSettingsReadTheChannelCountsFromMSInfoIni()
        {
            File.WriteAllText(m_dir + "Config/MSInfo.ini", "[Common]\nSearchChannel=9\nBackupChannel=3\n");

            // A server unit makes its network settings when it is made.
            NetworkInfo info = new MSLib.Units.MasterServer().m_NetworkInfo;

            Assert.Equal(9, info.m_nSearchChannelCount);
            Assert.Equal(3, info.m_nBackupChannelCount);
            Assert.Equal(4508, info.m_nStorageRemotePort);
        }

        [Fact]
        public void MissingChannelSettingsKeepTheDefaults()
        {
            File.WriteAllText(m_dir + "Config/MSInfo.ini", "[Common]\nLanguage=English\n");

            NetworkInfo info = new NetworkInfo();

            Assert.Equal(4, info.m_nSearchChannelCount);
            Assert.Equal(0, info.m_nBackupChannelCount);
        }

        [Fact]
        public void UnitStatusFlagsAreSetAndClearedOneAtATime()
        {
            MSLib.Units.AlarmIn unit = new MSLib.Units.AlarmIn();
            unit.SetUnitStatus(0x1);
            unit.AddUnitStatus(0x4);
            Assert.Equal(0x5, unit.m_nStatus);
            unit.SubtractUnitStatus(0x1);
            Assert.Equal(0x4, unit.m_nStatus);
            Assert.Equal(global::CommonLib.BASE_OBJ_TYPE.UNIT, unit.m_nBaseType);
        }

        static T RoundTrip<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                using (StringReader reader = new StringReader(writer.ToString()))
                    return (T)serializer.Deserialize(reader);
            }
        }

        [Fact]
        public void SystemSettingsSurviveTheXmlRoundTrip()
        {
            SystemSettingInfo settings = new SystemSettingInfo
            {
                UID = 7, Language = 2, SaveLogDuration = 30, WindowsLogonId = "operator",
                NicInfo = new[] { new Xml.NicInfo { Nic = 1 }, new Xml.NicInfo { Nic = 2 } },
                AllowedIp = new[] { "127.0.0.1" },
            };

            SystemSettingInfo back = RoundTrip(settings);

            Assert.Equal(7u, back.UID);
            Assert.Equal(2u, back.Language);
            Assert.Equal(30u, back.SaveLogDuration);
            Assert.Equal("operator", back.WindowsLogonId);
            Assert.Equal(new uint[] { 1, 2 }, Array.ConvertAll(back.NicInfo, n => n.Nic));
            Assert.Equal(new[] { "127.0.0.1" }, back.AllowedIp);
        }

        [Fact]
        public void UnitRecordsKeepTheirUnitPartThroughTheXmlRoundTrip()
        {
            MsAlarmOut alarmOut = new MsAlarmOut { MsUnit = new MsUnit { UID = 12, Name = "Siren" }, EventStatus = 1 };
            DiskInfoList disks = new DiskInfoList { UID = 9, DiskInfo = new[] { new Common.Xml.DiskInfo { Name = "D:", TotalSpace = 1UL << 40 } } };

            MsAlarmOut alarmBack = RoundTrip(alarmOut);
            DiskInfoList disksBack = RoundTrip(disks);

            Assert.Equal(12u, alarmBack.MsUnit.UID);
            Assert.Equal("Siren", alarmBack.MsUnit.Name);
            Assert.Equal(1, alarmBack.EventStatus);
            Assert.Equal("D:", disksBack.DiskInfo[0].Name);
            Assert.Equal(1UL << 40, disksBack.DiskInfo[0].TotalSpace);
        }
    }
}
