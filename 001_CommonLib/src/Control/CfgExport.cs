/*
 * Carries a configuration-export command for a source channel, with the file name and size and a
 * progress value. The FileName property stores whatever path is assigned but returns only its last
 * segment.
 */
using System;
using CommonLib;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    //[NTCIP] CfgExport
    [Serializable]
    public class CfgExport : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("ChannelType")]
        public CHANNEL_TYPE m_nChannelType;  // 내보내기 src 채널, 0(none) 1(CCTV) 2(COM_SIP) 4(NTP) 5(Logging)
        /// <summary>
        /// Holds the full assigned path. Only the FileName getter trims it.
        /// </summary>
        public string m_strFileName = "";
        public UInt32 m_nFileSize = 0;
        [JsonProperty("Progress")]
        [MessageDistributor(MessageType.Command)]
        public UInt32 m_nProgress = 0; // [Rsp] 진행률(0~100%)

        [MessageDistributor(MessageType.Command)]
        public string FileName
        {
            get
            {
                // Null or empty returns "", so Substring never runs on a null string.
                if (m_strFileName == null || m_strFileName.Length == 0)
                    return "";

                // Keeps the text after the last backslash: "dir\a.cfg" gives "a.cfg". With no
                // backslash, LastIndexOf gives -1, so it starts at 0 and returns the whole string.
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
                return m_nFileSize;
            }
            set
            {
                m_nFileSize = value;
            }
        }
    }
}
