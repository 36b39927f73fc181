using System;
using System.IO;
using CommonLib;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    //[NTCIP] CfgImport
    [Serializable]
   public class CfgImport : BaseCommand
    {
        //command params
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ChannelType")]
        public CHANNEL_TYPE m_nChannelType;  //[Req] 읽기 dst 채널, 0(none) 1(CCTV) 2(COM-SIP) 4(NTP) 5(Logging) 6(Upgrade)
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ConfigType")]
        public CONFIG_TYPE m_nConfigType;    //[Req] 설정 데이터 종류. 0(Unit) 1(Network) 2(Device) 3(Streaming) 4(Parameter) 5(Completed File)
        /// <summary>
        /// Not serialized under a JSON name; only the FileSize property below exposes a size.
        /// </summary>
        public UInt32 m_nFileSize;
        public string m_strFileName = "";
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Progress")]
        public UInt32 m_nProgress;      //[Req] 진행률. 0~100
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("NetworkSetting")]
        public bool m_bNetSetting;      //네트워크 설정 인계 여부(false:인계X/true:인계O)

        public CfgImport()
        {
        }

        [MessageDistributor(MessageType.Command)]
        public string FileName
        {
            get
            {
                // Null or empty path yields "" so the Substring below never runs on null.
                if (m_strFileName == null || m_strFileName.Length == 0)
                    return "";

                return m_strFileName.Substring(m_strFileName.LastIndexOf('\\') + 1);
            }
            set
            {
                m_strFileName = value;
            }
        }

        [MessageDistributor(MessageType.Command)]
        public UInt32 FileSize
        {
            get
            {
                // With no file name the size is 0 and no file is opened.
                if (m_strFileName == null || m_strFileName.Length == 0)
                    return 0;

                // Size is read from disk when the path points to an existing file; otherwise
                // the value set through the setter is returned.
                if (!File.Exists(m_strFileName))
                    return m_nFileSize;

                FileStream file = new FileStream(m_strFileName, FileMode.Open, FileAccess.Read);
                // Cast to UInt32 wraps for files of 4 GiB or more.
                UInt32 fileSize = (UInt32)file.Length;
                file.Close();
                return fileSize;
            }
            set
            {
                m_nFileSize = value;
            }
        }
    }
}
