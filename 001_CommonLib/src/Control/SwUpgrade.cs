using System;
using System.IO;
using CommonLib;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    /// <summary>
    /// Upgrade command that carries the file name and size and reports progress back.
    /// </summary>
    [Serializable]
    public class SwUpgrade : BaseCommand
    {
        [JsonProperty("ChannelType")]
        [MessageDistributor(MessageType.Command)]
        public CHANNEL_TYPE m_nChannelType;// 업그레이드 dst 채널. 0(none) 1(CCTV) 2(CCTV_ONVIF) 3(COM) 4(SIP) 5(LOGGING) 6(COM_SERIAL)

        public String m_strFileName = "";
        public UInt32 m_nFileSize;

        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Progress")]
        public UInt32 m_nProgress = 0;     // 진행률 0~100)
        [MessageDistributor(MessageType.Command)]
        public UInt32 FileSize
        {
            // Opens the file on each read to measure it when the local path exists; otherwise
            // returns the size that was set.
            get
            {
                if (m_strFileName == null || m_strFileName.Length == 0)
                    return 0;
                if (!File.Exists(m_strFileName))
                    return m_nFileSize;
                FileStream file = new FileStream(m_strFileName, FileMode.Open, FileAccess.Read);
                // Sizes of 4 GiB or more wrap when cast to UInt32.
                UInt32 fileSize = (UInt32)file.Length;
                file.Close();
                return fileSize;
            }
            set
            {
                m_nFileSize = value;
            }
        }
        [MessageDistributor(MessageType.Command)]
        public String FileName //전체 파일의 name만 세팅
        {
            get
            {
                // Null or empty path returns "" before any Substring call.
                if (m_strFileName == null || m_strFileName.Length == 0)
                    return "";

                // Drops everything up to and including the last backslash; a name with no
                // backslash is kept whole.
                return m_strFileName.Substring(m_strFileName.LastIndexOf('\\') + 1);
            }
            set
            {
                m_strFileName = value;
            }
        }
        /// <summary>
        /// Defaults to true, so the file is sent unless a sender clears this flag.
        /// </summary>
        [JsonProperty("IsSendFile")]
        [MessageDistributor(MessageType.Command)]
        public bool m_bIsSendFile = true; //파일 전송 여부
    }
}
