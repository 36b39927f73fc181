/*
 * Base reader for recorded backup files that subclasses specialize. Init opens the file read-only
 * and then calls the virtual hooks ReadIFrameIndex, ReadTimeIndex and ReadFileInfo in that order,
 * sharing the stream through m_fsReader. Frame accessors here return null or an empty list until a
 * subclass overrides them. A failed Init leaves the reader closed, and the path properties derive
 * file and camera names from m_strFilePath.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;


namespace CommonLib.Backup
{
    public class BaseReader
    {
        /// <summary>
        /// Null whenever the reader is closed, including after a failed Init; IsClose reports
        /// exactly this.
        /// </summary>
        protected FileStream m_fsReader;
        protected int m_nWidth;
        protected int m_nHeight;
        protected CODEC_TYPE m_nVideoCodec;
        protected CODEC_TYPE m_nAudioCodec;
        protected long m_nEndFramePosition;
        protected long m_nCurPosition;
        protected int m_nCurIFrameIndex;
        protected string m_strFilePath = "";

        /// <summary>
        /// A fresh random id per instance unless a caller overwrites it through CamUuid.
        /// </summary>
        protected Guid m_nCamUuid = Guid.NewGuid();

        private static UInt32 g_NextDumpCamID = 0x80000000;

        /// <summary>
        /// Keeps ids in the upper half of the UInt32 range: the first call returns 0x80000001, and
        /// an increment past 0xFFFFFFFF wraps to 0, which the check resets to 0x80000000.
        /// </summary>
        private static UInt32 GetNextDumpCamID()
        {
            g_NextDumpCamID++;
            // means that number is minus(under zero)
            if (g_NextDumpCamID < 0x80000000)
                g_NextDumpCamID = 0x80000000;
            return g_NextDumpCamID;
        }

        public BaseReader()
        {
        }

        public BaseReader(String strFileName)
        {
            Init(strFileName);
        }

        /// <summary>
        /// Releases the file handle if the owner never called Close.
        /// </summary>
        ~BaseReader()
        {
            Close();
        }

        /// <summary>
        /// Any exception from opening or from a hook closes and nulls the stream and returns false,
        /// leaving m_strFilePath at its previous value.
        /// </summary>
        public bool Init(String strFileName)
        {
            bool bResult = true;
            try
            {
                m_fsReader = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
                ReadIFrameIndex();
                ReadTimeIndex();
                ReadFileInfo();
                m_strFilePath = strFileName;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] SecReader.Init() : " + ex.Message);

                bResult = false;
                if (m_fsReader != null)
                {
                    m_fsReader.Close();
                }
                m_fsReader = null;
            }
            return bResult;
        }

        public void Close()
        {
            if (m_fsReader != null)
            {
                m_fsReader.Close();
            }
            m_fsReader = null;
        }

        /// <summary>
        /// Empty hooks for subclasses; Init never calls ReadPrivacyMaskIndex, so a subclass needing
        /// it must call it itself.
        /// </summary>
        protected virtual void ReadFileInfo()
        {
        }

        protected virtual void ReadTimeIndex()
        {
        }

        protected virtual void ReadPrivacyMaskIndex()
        {
        }

        protected virtual void ReadIFrameIndex()
        {
        }

        public virtual List<SecReader.SEC_PRIVACY_MASK> GetPrivacyMaskList()
        {
            return new List<SecReader.SEC_PRIVACY_MASK>();
        }

        public virtual BaseFrame GetNextFrame(MEDIA_TYPE nMediaType)
        {
            return null;
        }

        public virtual BaseFrame GetNextVideoIFrame(int nSpeed)
        {
            return null;
        }

        public virtual BaseFrame GetVideoIFrame(int nIFrameIndex)
        {
            return null;
        }

        public virtual BaseFrame GetVideoIFrame(SYSTEM_TIME tRecTime)
        {
            return null;
        }

        public virtual List<BaseFrame> GetVideoFramesByGOP(int nIFrameIndex)
        {
            return null;
        }

        public String FilePath
        {
            get
            {
                return m_strFilePath;
            }
        }

        /// <summary>
        /// With no backslash, LastIndexOf gives -1 and the whole path is returned.
        /// </summary>
        public String FileName
        {
            get
            {
                return m_strFilePath.Substring(m_strFilePath.LastIndexOf("\\") + 1);
            }
        }

        public String CameraName
        {
            get
            {
                // For "D:\x\Cam(123456789)" the last ')' and '(' are 10 apart, which exceeds 8, so
                // "Cam" is returned. Any other path, or one with no backslash after index 0,
                // returns the full path, not just the file name.
                if (m_strFilePath.LastIndexOf("\\") > 0)
                {
                    String strFileName = FileName;
                    if (strFileName.LastIndexOf(")") - strFileName.LastIndexOf("(") > 8)    //XNS 파일인 경우....
                    {
                        return strFileName.Substring(0, strFileName.LastIndexOf("("));
                    }
                }
                return m_strFilePath;
            }
        }

        public bool IsClose
        {
            get
            {
                if (m_fsReader == null)
                {
                    return true;
                }
                return false;
            }
        }

        public int Width
        {
            get { return m_nWidth; }
        }

        public int Height
        {
            get { return m_nHeight; }
        }

        public CODEC_TYPE VideoCodec
        {
            get { return m_nVideoCodec; }
        }

        public CODEC_TYPE AudioCodec
        {
            get { return m_nAudioCodec; }
        }

        public Guid CamUuid
        {
            get { return m_nCamUuid; }
            set { m_nCamUuid = value; }

        }
    }
}
