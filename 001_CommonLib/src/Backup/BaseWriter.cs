/*
 * Base for backup file writers: it owns one FileStream whose name carries a random 32-character
 * key while writing and later swaps that key for a start/end time stamp. Init closes any earlier
 * file, builds the keyed name, removes any file of that name and opens a new one. Close shuts the
 * stream, deletes the file unless m_bFirstFrame is set, and resets the frame state.
 * RenameWithStartEndTime renames every file in the folder whose name starts with the keyed name,
 * using m_tStart, m_tEnd and the track ID. The frame-writing methods here do nothing and return 0.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;

namespace CommonLib.Backup
{
    public class BaseWriter
    {
        // Results of the write calls other than 0 (success).
        public enum ERROR
        {
            IO_ERROR = 1,
            UNKNOWN_ERROR = 2
        }

        /// <summary>
        /// True whenever no stream is open, including after an Init that failed.
        /// </summary>
        public bool IsClose
        {
            get
            {
                if (m_fsWriter == null)
                    return true;
                return false;
            }
        }

        protected static int MAX_FILE_LENGTH = 2000000000;
        protected static int MAX_REC_SECOND = 86400;

        protected string m_strFileName = "";
        protected string m_strOrgFileName = "";
        /// <summary>
        /// The random text that InsertKey places in the name; Rename replaces exactly this text, so
        /// it must stay the same from Init until RenameWithStartEndTime.
        /// </summary>
        protected string m_strKey;

        protected bool m_bInit = false;
        protected FileStream m_fsWriter = null;
        protected string m_strDeviceName = "";
        protected string m_strCameraName = "";
        protected int m_nTrackID = -1;
        protected string m_nEposName = "";

        // SecRead
        protected bool m_bFirstFrame = false;

        // SecBackup multi file
        protected int m_nFileIndex = 0;

        protected int m_nWidth = 0;
        protected int m_nHeight = 0;
        protected CODEC_TYPE m_nVideoCodec = CODEC_TYPE.NONE;
        protected CODEC_TYPE m_nAudioCodec = CODEC_TYPE.NONE;

        /// <summary>
        /// Start and end of the recorded span, used only to build the rename suffix; from the end
        /// value only the time of day is used.
        /// </summary>
        protected SYSTEM_TIME m_tStart;
        protected SYSTEM_TIME m_tEnd;
        protected uint m_nStartTimeT = 0;

        protected int m_nNumberofMask = 0;



        public BaseWriter() { }

        public BaseWriter(string strFileName, string strDevName, string strCamName, int nTrackID)
            : this(strFileName, strDevName, strCamName, nTrackID, String.Empty)
        {
        }

        public BaseWriter(string strFileName, string strDevName, string strCamName, int nTrackID, string posName)
        {
            Init(strFileName, strDevName, strCamName, nTrackID, posName);
        }

        /// <summary>
        /// The file name must end in a four-character extension such as ".sec", because the key is
        /// inserted four characters from the end. With a name shorter than four characters Insert
        /// throws; the exception is only traced and the writer stays closed.
        /// </summary>
        public virtual void Init(string strFileName, string strDevName, string strCamName, int nTrackID, string posName ="")
        {
            try
            {
                // Close 단계에서 만들어진 파일 삭제됨.
                Close();

                m_strOrgFileName = string.Copy(strFileName);
                m_strFileName = InsertKey(m_strOrgFileName);

                m_strDeviceName = strDevName;
                m_strCameraName = strCamName;
                m_nTrackID = nTrackID;
                m_nEposName = posName;

                if (File.Exists(m_strFileName))
                {
                    File.Delete(m_strFileName);
                }

                m_fsWriter = new FileStream(m_strFileName, FileMode.Create, FileAccess.ReadWrite);
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] BaseWriter.Init() : " + e.Message);
            }
        }

        /// <summary>
        /// Takes the same steps as the shorter Init and also records the masking count in
        /// m_nNumberofMask.
        /// </summary>
        public virtual void Init(string strFileName, string strDevName, string strCamName, int nTrackID, int numofMasking, bool bDigitalSignature, 
            string pfx_Password, string pfx_File_Path, bool copyViewer, string posName, SecWriter.MULTI_BACKUP_TYPE multiType)
        {
            try
            {
                // Close 단계에서 만들어진 파일 삭제됨.
                Close();

                m_strOrgFileName = string.Copy(strFileName);
                m_strFileName = InsertKey(m_strOrgFileName);

                m_strDeviceName = strDevName;
                m_strCameraName = strCamName;
                m_nTrackID = nTrackID;
                m_nNumberofMask = numofMasking;
                m_nEposName = posName;

                if (File.Exists(m_strFileName))
                {
                    File.Delete(m_strFileName);
                }

                m_fsWriter = new FileStream(m_strFileName, FileMode.Create, FileAccess.ReadWrite);
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] BaseWriter.Init() : " + e.Message);
            }
        }


        /// <summary>
        /// The file is deleted when m_bFirstFrame is false, so a writer that never set it leaves no
        /// file behind. The fields are reset even if closing throws, which makes IsClose true. The
        /// base version always returns null.
        /// </summary>
        public virtual string Close()
        {
            try
            {
                if (m_fsWriter != null)
                {
                    m_fsWriter.Close();
                    if (!m_bFirstFrame)
                    {
                        File.Delete(m_strFileName);
                    }

                }
            }

            catch (Exception e) { Trace.WriteLine("[EXCEPTION] BaseWriter.Close() : " + e.Message); }

            m_fsWriter = null;
            m_bFirstFrame = false;
            m_nWidth = 0;
            m_nHeight = 0;
            m_nVideoCodec = CODEC_TYPE.NONE;
            m_nAudioCodec = CODEC_TYPE.NONE;

            return null;
        }

        /// <summary>
        /// The base frame writers write nothing and report 0, the success value; results other than
        /// 0 are the ERROR values.
        /// </summary>
        public virtual int WriteVideoFrame(VideoFrame frame)
        {
            return 0;
        }

        public virtual int WriteAudioFrame(AudioFrame frame)
        {
            return 0;
        }

        public virtual int WriteMetaFrame(MetaFrame frame)
        {
            return 0;
        }

        public string RenameWithStartEndTime()
        {
            string strTime = string.Empty;
            string fileName = string.Empty;
            // The suffix is _YYYYMMDD_HHMMSS_HHMMSS, built from the start date, the start time and
            // the end time. A track ID of 7 adds _ID_0007, and a negative ID leaves that part out.
            if (m_nTrackID < 0)
            {
                strTime = string.Format("_{0:d04}{1:d02}{2:d02}_{3:d02}{4:d02}{5:d02}_{6:d02}{7:d02}{8:d02}",
                               m_tStart.wYear, m_tStart.wMonth, m_tStart.wDay,          // start day
                               m_tStart.wHour, m_tStart.wMinute, m_tStart.wSecond,      // start time
                               m_tEnd.wHour, m_tEnd.wMinute, m_tEnd.wSecond);           // end time
            }
            else
            {
                strTime = string.Format("_{0:d04}{1:d02}{2:d02}_{3:d02}{4:d02}{5:d02}_{6:d02}{7:d02}{8:d02}_ID_{9:d04}",
                                m_tStart.wYear, m_tStart.wMonth, m_tStart.wDay,          // start day
                                m_tStart.wHour, m_tStart.wMinute, m_tStart.wSecond,      // start time
                                m_tEnd.wHour, m_tEnd.wMinute, m_tEnd.wSecond,            // end time
                                m_nTrackID);                                             // tracking id
            }

            try
            {
                // Splits the path at the last backslash and strips the extension only when the dot
                // is four characters from the end. The search pattern is then the keyed name plus
                // "*", which also matches companion files that share that prefix.
                string path = m_strFileName.Substring(0, m_strFileName.LastIndexOf("\\"));
                string fname = m_strFileName.Substring(path.Length + 1, m_strFileName.Length - (path.Length + 1));
                if (fname.LastIndexOf(".") == fname.Length - 4)
                {
                    fname = fname.Substring(0, fname.LastIndexOf("."));
                }

                // A bare drive such as "D:" gets a trailing backslash, so DirectoryInfo refers to
                // the drive root and not to that drive's current directory.
                if (path.IndexOf(":") == path.Length - 1)
                {
                    path = path + "\\";
                }

                DirectoryInfo _dir = new DirectoryInfo(path);

                // The last file renamed decides the return value; for .ind and .tim files, Rename
                // returns a name ending in .sec.
                foreach (var _file_info in _dir.GetFiles(fname + "*"))
                {
                    fileName = Rename(_file_info, strTime);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] BaseWriter.RenameWithStartEndTime() : " + e.Message);
                // Any failure while listing or renaming returns null instead of a name.
                return null;
            }

            return fileName;
        }

        private string Rename(FileInfo fi, string strTime)
        {
            string strFullNameOld = fi.FullName;
            // Swaps the random key for the time suffix wherever it appears in the full path.
            string strFullNameNew = fi.FullName.Replace(m_strKey, strTime);

            string strFullNameOrg = string.Copy(strFullNameNew);

            try
            {
                // If the target name exists, "_(1)", "_(2)" and so on are inserted before the
                // four-character extension until a free name is found.
                int i = 1;
                while (true)
                {
                    if (!File.Exists(strFullNameNew)) break;
                    strFullNameNew = strFullNameOrg.Insert(strFullNameOrg.Length - 4, string.Format("_({0})", i.ToString()));
                    i++;
                }

                // .ind and .tim files are deleted, not renamed, and the returned name is turned
                // into a .sec name: "x.ind" becomes "x.sec.ind" and then "x.sec".
                if (strFullNameOld.EndsWith(".ind") || strFullNameOld.EndsWith(".tim"))
                {
                    File.Delete(strFullNameOld);
                    strFullNameNew = strFullNameNew.Insert(strFullNameNew.Length - 4, ".sec");
                    strFullNameNew = strFullNameNew.Remove(strFullNameNew.Length - 4);
                }
                else
                {
                    // Other files are moved to the new name and get the current time as their
                    // creation and last-write time.
                    File.Move(strFullNameOld, strFullNameNew);
                    File.SetCreationTime(strFullNameNew, DateTime.Now);
                    File.SetLastWriteTime(strFullNameNew, DateTime.Now);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("[EXCEPTION] BaseWriter.Rename() : [{0}] {1}", 
                    strFullNameOld, e.Message));
            }

            // On failure the computed new name is still returned, whether or not the file was
            // moved.
            return strFullNameNew;
        }

        /// <summary>
        /// Path.GetRandomFileName gives 11 characters once its dot is removed. For a length of 32,
        /// three calls build 33 characters and the first 32 are kept, because the loop runs until
        /// the string is strictly longer than length.
        /// </summary>
        private string GenerateRandomString(int length)
        {
            string strKey = string.Empty;

            while (strKey.Length <= length)
            {
                strKey += System.IO.Path.GetRandomFileName();
                strKey = strKey.Replace(".", string.Empty);
            }

            return strKey.Substring(0, length);
        }

        /// <summary>
        /// Also sets m_strKey, so each call replaces the key that a later rename looks for. For
        /// example, "cam.sec" becomes "cam" + key + ".sec".
        /// </summary>
        protected string InsertKey(string strFileName)
        {
            // 파일명 뒤에 key를 삽입
            m_strKey = GenerateRandomString(32);
            string strFNWithKey = string.Copy(strFileName);
            strFNWithKey = strFileName.Insert(strFileName.Length - 4, m_strKey);

            return strFNWithKey;
        }

        /// <summary>
        /// Checks the original name first and returns it if free; otherwise it inserts a
        /// three-digit index before the extension, such as "cam(001).sec". m_nFileIndex is not
        /// reset in this class, so numbering continues from the last index used across calls.
        /// </summary>
        protected string GetNextFileName()
        {
            string strFileName = string.Copy(m_strOrgFileName);

            while (true)
            {
                if (!File.Exists(strFileName)) break;
                m_nFileIndex++;
                strFileName = m_strOrgFileName.Insert(m_strOrgFileName.Length - 4, string.Format("({0:d03})", m_nFileIndex));
            }

            return strFileName;
        }

        /// <summary>
        /// Opens a new file under the original name with the same device, camera and track, but
        /// with a new key and an empty POS name. Init first closes the current file and deletes it
        /// if m_bFirstFrame is false.
        /// </summary>
        protected void RemakeFile()
        {
            Init(m_strOrgFileName, m_strDeviceName, m_strCameraName, m_nTrackID, "");
        }
    }
}
