/*
 * Writes backup recordings in the SEC format through the native makeSEC.dll. Each SecWriter fills
 * one SEC_INFO record with the output location, device and channel names, password, fisheye
 * settings and privacy masks, then passes it to init_sec_backup. A writer is opened either by the
 * fisheye constructor, which does the whole setup itself, or by the other constructor or the
 * public Init, which converts the masks and then calls the override Init for everything else.
 * Every open takes a native thread id from a static 256-slot table shared by all writers, and
 * Close merges the file with merge_sec_file, frees that slot and returns the backup's name. For
 * multi-channel backups the START writer also opens a list with init_sec_list, which
 * GetSecListInfo exposes and TerminateSecList ends.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Threading;

namespace CommonLib.Backup
{
    /// <summary>
    /// Two locks are used: lock(this) keeps init_sec_backup and merge_sec_file on one writer's
    /// m_Sec from overlapping, and the static m_objLock guards the id table that all writers share.
    /// </summary>
    public class SecWriter : BaseWriter
    {
        /// <summary>
        /// 백업 실행 타입 <br/>
        /// NONE : 멀티채널 백업이 미실행 <br/>
        /// START : 첫 번째 채널의 백업, 임시 폴더의 이름을 정함. 채널 선택 메뉴에서 제일 먼저 체크된 채널에서 실행 됨 <br/>
        /// MULTI : 나머지 채널의 백업, 임시 폴더의 이름, info.sec_list를 전역 변수에 저장 함.<br/>
        /// 그리고 TerminateSecList()를 호출. selected된 채널들 중 가장 마지막 채널에서 실행 됨.
        /// </summary>
        public enum MULTI_BACKUP_TYPE
        {
            NONE,
            /// <summary>
            /// In this class only START makes the override Init fill m_SecListInfo and call
            /// init_sec_list; START and MULTI both skip InsertKey and set channelId to 1.
            /// </summary>
            START,
            MULTI,
        };

        /// <summary>
        /// Managed form of one mask as callers give it: the corners may come in any order, and the
        /// two times are read only when isFullLengthMasking is false.
        /// </summary>
        public class PrivacyMasking
        {
            public bool isFullLengthMasking;
            public SYSTEM_TIME start_time;
            public SYSTEM_TIME end_time;
            public Point left_up;
            public Point right_down;
        }

        /// <summary>
        /// Each entry point takes its record by ref, so the native side gets m_Sec as it is
        /// marshaled at call time; the returned pointer-sized value is only traced, converted with
        /// ToInt32 or dropped here.
        /// </summary>
        [DllImport("makeSEC.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr init_sec_backup(ref SEC_INFO info);

        [DllImport("makeSEC.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr sec_frame_write(ref SEC_INFO info, IntPtr pFrame);

        [DllImport("makeSEC.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr merge_sec_file(ref SEC_INFO info);

        [DllImport("makeSEC.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr sec_meta_write(ref SEC_INFO info, IntPtr pFrame);

        [DllImport("makeSEC.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr init_sec_list(ref SEC_LIST_INFO info);

        [DllImport("makeSEC.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr term_sec_list(ref SEC_LIST_INFO info);

        /// <summary>
        /// Sequential layout with Unicode strings makes each ByValTStr an inline UTF-16 buffer of
        /// SizeConst characters, and longer strings are cut to fit; each char flag takes two bytes.
        /// Field order and sizes must match the native record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SEC_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string viewer_folder;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string folder_name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string file_name;
            public uint file_capacity;
            public int skip_len;
            public int thread_id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string device_name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string channel_name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string model;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string rec_model;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string chPassword;
            public char bEncrypt;
            public FISHEYE_LENS_TYPE nLensType;
            public FISHEYE_LOCATION_TYPE nPosition;
            public FISHEYE_VIEWMODE_TYPE_SEC nViewType;
            public int nSubViewNum;
            /// <summary>
            /// ByValArray members must hold exactly SizeConst elements when marshaled, so both
            /// setup paths allocate 9 subviews and 50 masks even when fewer are used.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9, ArraySubType = UnmanagedType.Struct)]
            public subviewinfo_s[] subviewInfo;
            public int channelId;
            public char bMetadata;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string pos_name;
            public int nPrivacyMasking;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50, ArraySubType = UnmanagedType.Struct)]
            public privacy_masking_s[] privacyMasking;
            public int nMaxWidth;
            public int nMaxHeight;
            public char bDigitalSignature;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string pfx_password;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string pfx_file_path;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 172)]
            public string TimeZone;
        }

        /// <summary>
        /// Carries the folder, file name, viewer folder and thread id that the multi-channel list
        /// is opened and terminated with.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SEC_LIST_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string viewer_folder;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string folder_name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string file_name;
            public int thread_id;
        }

        /// <summary>
        /// Native form of one mask. The times are ConvertDateTimeToLocalTimeT results stored as int
        /// and stay 0 when bAllTime is set. The corners are stored as shorts with x1 &lt;= x2 and
        /// y1 &lt;= y2, and bool marshals as a four-byte BOOL by default.
        /// </summary>
        public struct privacy_masking_s
        {
            public bool bAllTime;
            public int start_time;
            public int end_time;
            public short x1;
            public short y1;
            public short x2;
            public short y2;
        }

        public struct subviewinfo_s
        {
            public int nIndex;
            public FISHEYE_VIEWMODE_TYPE_SEC nViewType;
            public float pan;
            public float tilt;
            public float zoom;
        }

        /// <summary>
        /// This is the record that every native call on this writer uses. Setup overwrites its
        /// fields in place, so masks written by the public Init are still present after the
        /// override Init runs.
        /// </summary>
        SEC_INFO m_Sec = new SEC_INFO();
        private string m_strPassword = "";
        public PrivacyMasking[] privacyMasking;
        private MULTI_BACKUP_TYPE m_nMultiChBackup = MULTI_BACKUP_TYPE.NONE;
        /// <summary>
        /// Only the override Init with START fills this; on other writers its strings stay null and
        /// thread_id stays 0.
        /// </summary>
        SEC_LIST_INFO m_SecListInfo = new SEC_LIST_INFO();
        /// <summary>
        /// Slot where GetNextID starts its upward scan; shared by all writers and changed only
        /// under m_objLock.
        /// </summary>
        private static int g_ID = 0;

        /// <summary>
        /// DllImport 선언부 까지는 전역으로.
        /// </summary>
        private static bool[] m_bArrayThreadID = new bool[256];

        /// <summary>
        /// Guards g_ID and m_bArrayThreadID together; Close takes it inside lock(this) when it
        /// releases a slot.
        /// </summary>
        private static object m_objLock = new object();

        /// <summary>
        /// Claims a free slot in the 256-entry table, marks it true and returns its index as the
        /// native thread id, leaving g_ID one past it. It returns -1 when none of its scans finds a
        /// free slot. Example: fresh table, first call returns 0, second returns 1, and g_ID is
        /// then 2.
        /// </summary>
        private static int GetNextID()
        {
            int nReturn = -1;
            int i;

            lock (m_objLock)
            {
                // Once the cursor has reached 255, the search wraps and takes the lowest free slot
                // from 0 upward, such as slots freed by writers that were closed.
                if (g_ID >= 255)
                {
                    //스레드 아이디가 모두 사용 중인지 판별하여 가용 아이디가 있으면 할당해 줌
                    //해당 스레드가 종료되어 아이디가 false 된경우 재사용 가능. 
                    for (i = 0; i < m_bArrayThreadID.Length; i++)
                    {
                        if (m_bArrayThreadID[i] == false)
                        {
                            m_bArrayThreadID[i] = true;
                            nReturn = i;
                            g_ID = i;
                            g_ID++; //아이디를 준비.
                            break;
                        }
                    }
                }

                if (nReturn == -1) //g_ID가 256인 상태에서는 위에 for문을 돌지 않음 따라서, -1이 나옴. 초기 os시작 시 g_ID=0 이므로 for문을 돌지 않고 -1이 나옴.
                //따라서, (g_ID == 0 &&  아이디 값이 false 이면 널값 대입, 아니면, 이하 로직.  
                {
                    // Cursor at 0 with slot 0 free, as on the very first call: take 0 and move the
                    // cursor to 1.
                    if (g_ID == 0 && m_bArrayThreadID[g_ID] == false)
                    {
                        m_bArrayThreadID[g_ID] = true;  //스레드 아이디 사용중 true 로 바꿈.
                        g_ID++;
                        nReturn = 0;                    //리턴 값을 널로 줌 따라서, 다음 스레드 아이디 g_ID 번호는 1이 됨.
                    }
                }

                if (nReturn == -1)//위에 로직 안탔을 경우 또는 g_ID != 0 인경우 여기를 탐. 
                {
                    // Normal case: the scan starts at the cursor and runs only to index 255, so it
                    // does not look at slots below g_ID.
                    for (i = g_ID; i < m_bArrayThreadID.Length; i++) //다음 for문은 첫 호출 시 g_ID를 1부터 검사.
                    {
                        if (m_bArrayThreadID[i] == false)
                        {
                            m_bArrayThreadID[i] = true;
                            nReturn = i;
                            g_ID = i;
                            g_ID++; //아이디를 준비.
                            break;

                        }
                    }
                }
            }

            // Callers treat -1 as failure: both setup paths throw, and their own catch only traces
            // the exception.
            return nReturn;
        }

        /// <summary>
        /// Makes a writer with no file and no native state; Init must be called before it writes
        /// anything, and Close returns null until then.
        /// </summary>
        public SecWriter()
        {
            m_Sec.thread_id = 0;
        }

        /// <summary>
        /// Builds the full path from a folder and a file name, then sets up through the public Init
        /// with no fisheye data.
        /// </summary>
        public SecWriter(string strPath
        , string strFileName
        , string strDevName
        , string strCamName
        , string strPassword
        , int nTrackID
        , int numOfMasking
        , PrivacyMasking[] maskingList
        , bool bDigitalSignature
        , string pfx_Password
        , string pfx_File_Path
        , string posName
        , bool copyViewer = true
        , MULTI_BACKUP_TYPE multiType = MULTI_BACKUP_TYPE.NONE)

        {

            m_Sec.thread_id = 0;
            // Each character that Windows does not allow in a file name becomes '.', so a name
            // such as "cam1:12/30" turns into "cam1.12.30".
            strFileName = strFileName.Replace("\\", ".");
            strFileName = strFileName.Replace("/", ".");
            strFileName = strFileName.Replace(":", ".");
            strFileName = strFileName.Replace("*", ".");
            strFileName = strFileName.Replace("?", ".");
            strFileName = strFileName.Replace("\"", ".");
            strFileName = strFileName.Replace("<", ".");
            strFileName = strFileName.Replace(">", ".");
            strFileName = strFileName.Replace("|", ".");

            string[] strDirs = strPath.Split('\\');

            string strDic = strDirs[0] + "\\";

            // A drive root such as "D:\" splits into ["D:", ""], and the result is "D:\" + name
            // with no doubled separator; "D:\Backup" gives "D:\Backup\" + name.
            if (strDirs.Length == 2 && strDirs[1] == "")
            {
                strPath = strDic + strFileName;
            }
            else
            {
                strPath = strPath + "\\" + strFileName;
            }

            // This constructor does not store multiType itself; the override Init that the public
            // Init calls sets m_nMultiChBackup.
            Init(strPath, strDevName, strCamName, strPassword, nTrackID, numOfMasking, maskingList, bDigitalSignature, pfx_Password, pfx_File_Path, copyViewer, posName, multiType);
        }

        /// <summary>
        /// Fisheye variant that does the whole setup inline, including the subview and mask
        /// conversion, and always takes the single-file path through InsertKey whatever multiType
        /// is. channelId keeps its default of 0.
        /// </summary>
        public SecWriter(string strPath
        , string strFileName
        , string strDevName
        , string strCamName
        , string strPassword
        , int nTrackID
        , FISHEYE_LENS_TYPE nLensType
        , FISHEYE_LOCATION_TYPE nPosition
        , FISHEYE_VIEWMODE_TYPE_SEC nViewType
        , int nSubViewNum
        , subviewinfo_s[] lstSubviewInfo
        , int numOfMasking
        , PrivacyMasking[] maskingList
        , bool bDigitalSignature
        , string pfx_Password
        , string pfx_File_Path
        , string posName
        , bool copyViewer = true
        , MULTI_BACKUP_TYPE multiType = MULTI_BACKUP_TYPE.NONE)
        {
            m_Sec.thread_id = 0;
            m_nMultiChBackup = multiType;

            strFileName = strFileName.Replace("\\", ".");
            strFileName = strFileName.Replace("/", ".");
            strFileName = strFileName.Replace(":", ".");
            strFileName = strFileName.Replace("*", ".");
            strFileName = strFileName.Replace("?", ".");
            strFileName = strFileName.Replace("\"", ".");
            strFileName = strFileName.Replace("<", ".");
            strFileName = strFileName.Replace(">", ".");
            strFileName = strFileName.Replace("|", ".");

            string[] strDirs = strPath.Split('\\');

            string strDic = strDirs[0] + "\\";

            if (strDirs.Length == 2 && strDirs[1] == "")
            {
                strPath = strDic + strFileName;
            }
            else
            {
                strPath = strPath + "\\" + strFileName;
            }

            SetPassword(strPassword);

            // 동기화 문제로 여기 두는게 좋다.m_TrackID 중복 방지로 할때 사용.
            m_nTrackID = nTrackID;

            int i, j;
            privacy_masking_s stMask;
            Point pt1;
            Point pt2;
            bool isFullLength;

            DateTime start_time;
            DateTime end_time;

            uint nStartTimeT;
            uint nEndTimeT;

            try
            {
                // Close before Init.
                Close();
                // From here on, the name returned by InsertKey, not strPath, is what gets deleted,
                // split into file_name and folder_name, and given to the native side.
                m_strOrgFileName = String.Copy(strPath);
                // sec file has password.
                m_strFileName = InsertKey(m_strOrgFileName);

                if (System.IO.File.Exists(m_strFileName))
                {
                    System.IO.File.Delete(m_strFileName);
                }

                // viewr_Path 저장 - 본장치	
                string viewr_Path = CommonLib.CommUtil.GetInstPathRegValue();
                // The native side gets the bare name and the folder separately. Example:
                // "D:\Backup\cam1.sec" gives file_name "cam1" and folder_name "D:\Backup\". The
                // name is cut only at ".sec" or ".SEC", at their first occurrence.
                m_Sec.file_name = m_strFileName.Substring(m_strFileName.LastIndexOf("\\") + 1);
                if (m_Sec.file_name.IndexOf(".sec") != -1)
                {
                    m_Sec.file_name = m_Sec.file_name.Substring(0, m_Sec.file_name.IndexOf(".sec"));
                }
                else if (m_Sec.file_name.IndexOf(".SEC") != -1)
                {
                    m_Sec.file_name = m_Sec.file_name.Substring(0, m_Sec.file_name.IndexOf(".SEC"));
                }

                m_Sec.folder_name = m_strFileName.Substring(0, m_strFileName.LastIndexOf("\\") + 1);  //  savePath 	

                // File Copy
                if (copyViewer)
                {
                    // When copyViewer is false, viewer_folder stays null, and the D3DX9_43.dll
                    // copy below then throws and is caught by the catch block, which only traces
                    // it.
                    m_Sec.viewer_folder = viewr_Path + "\\System";
                }
                m_Sec.file_capacity = (uint)MAX_FILE_LENGTH;
                m_Sec.skip_len = 3;

                // The id is taken before any check, so a -1 here is still stored in the record
                // until the throw below.
                m_Sec.thread_id = GetNextID();

                m_Sec.device_name = strDevName == null ? "" : strDevName;
                m_Sec.channel_name = strCamName == null ? "" : strCamName;
                m_Sec.model = "";
                m_Sec.rec_model = "";
                m_Sec.chPassword = m_strPassword == null ? "" : m_strPassword;
                // Encryption is switched on exactly when a non-empty password was set; null counts
                // as empty.
                m_Sec.bEncrypt = (m_Sec.chPassword == "") ? (char)0 : (char)1;

                m_Sec.nLensType = nLensType;
                m_Sec.nPosition = nPosition;
                m_Sec.nViewType = nViewType;
                m_Sec.nSubViewNum = nSubViewNum;
                m_Sec.subviewInfo = new subviewinfo_s[9];
                m_Sec.pos_name = posName;

                // Subviews are copied only for counts 1..9; other counts leave all nine entries
                // zeroed, but nSubViewNum is still passed on as given.
                if (0 < nSubViewNum && nSubViewNum <= 9)
                {
                    for (i = 0; i < nSubViewNum; i++)
                    {
                        m_Sec.subviewInfo[i] = lstSubviewInfo[i];
                    }
                }

                m_Sec.nPrivacyMasking = numOfMasking;
                m_Sec.privacyMasking = new privacy_masking_s[50];
                // Copies the first numOfMasking caller masks into the 50-slot native array.
                for (j = 0; j < numOfMasking; j++)
                {
                    stMask = new privacy_masking_s();

                    pt1 = maskingList[j].left_up;
                    pt2 = maskingList[j].right_down;
                    isFullLength = maskingList[j].isFullLengthMasking;

                    // Convert.ToInt32 on a uint throws OverflowException above int.MaxValue; here
                    // that lands in the catch block below, before init_sec_backup runs.
                    if (maskingList[j].isFullLengthMasking == false)
                    {
                        start_time = maskingList[j].start_time.ToDateTime();
                        end_time = maskingList[j].end_time.ToDateTime();

                        nStartTimeT = (uint)CommonLib.CommUtil.ConvertDateTimeToLocalTimeT(start_time);
                        stMask.start_time = Convert.ToInt32(nStartTimeT);

                        nEndTimeT = (uint)CommonLib.CommUtil.ConvertDateTimeToLocalTimeT(end_time);
                        stMask.end_time = Convert.ToInt32(nEndTimeT);
                    }

                    // Corners are put in order so that x1 <= x2 and y1 <= y2. Example: left_up
                    // (300,50) and right_down (100,200) give x1=100, x2=300, y1=50, y2=200.
                    if (pt1.X < pt2.X)
                    {
                        stMask.x1 = (short)pt1.X;
                        stMask.x2 = (short)pt2.X;
                    }
                    else
                    {
                        stMask.x2 = (short)pt1.X;
                        stMask.x1 = (short)pt2.X;
                    }

                    if (pt1.Y < pt2.Y)
                    {
                        stMask.y1 = (short)pt1.Y;
                        stMask.y2 = (short)pt2.Y;
                    }
                    else
                    {
                        stMask.y2 = (short)pt1.Y;
                        stMask.y1 = (short)pt2.Y;
                    }

                    stMask.bAllTime = isFullLength;

                    m_Sec.privacyMasking[j] = stMask;
                }

                m_Sec.nMaxWidth = 0;
                m_Sec.nMaxHeight = 0;
                m_Sec.bDigitalSignature = (bDigitalSignature == true ? (char)1 : (char)0);
                m_Sec.pfx_file_path = pfx_File_Path;
                m_Sec.pfx_password = pfx_Password;

                // The throw goes to the catch block below, so the writer stays closed and no
                // native backup is started.
                if (m_Sec.thread_id == -1)
                {
                    Trace.WriteLine("[EXCEPTION] SecWriter.Init(): Thread id is -1");
                    throw new Exception("GetNextID() return -1");
                }

                // Here m_bInit is set after init_sec_backup returns, and that return value is not
                // checked.
                lock (this)
                {
                    IntPtr ret = IntPtr.Zero;
                    ret = init_sec_backup(ref m_Sec);

                    m_bInit = true;
                }

                // The viewer's D3DX9_43.dll is copied next to the backup once, and only if that
                // folder does not already have it.
                if (!(System.IO.File.Exists(m_Sec.folder_name + "\\D3DX9_43.dll")))
                {
                    System.IO.File.Copy(m_Sec.viewer_folder + "\\D3DX9_43.dll", m_Sec.folder_name + "\\D3DX9_43.dll");
                }
            }
            catch (Exception ex)
            {
                // Every setup failure ends here with a trace only, so the constructor returns
                // normally even when nothing was opened.
                Trace.WriteLine("[EXCEPTION] SecWriter.Init() : " + ex.Message);
            }
        }

        // Destractor
        ~SecWriter()
        {
            // If the caller never called Close, the finalizer merges the file and frees the
            // thread-id slot.
            Close();
        }

        /// <summary>
        /// 멀티채널 아닌 경우
        /// </summary>
        public void Init(string strFileName
        , string strDevName
        , string strCamName
        , string strPassword
        , int nTrackID
        , int numOfMasking
        , PrivacyMasking[] maskingList
        , bool bDigitalSignature
        , string pfx_Password
        , string pfx_File_Path
        , bool copyViewer
        , string posName
        , MULTI_BACKUP_TYPE multiType)
        {
            // Stores the password and converts the masks into m_Sec, then delegates everything
            // else to the override Init, which leaves the mask fields as they are.
            SetPassword(strPassword);

            // Counts outside 1..50 become 0, and no masks are copied. Example: 3 copies three
            // masks, while 0 or 60 leaves the native list empty.
            m_Sec.nPrivacyMasking = (0 < numOfMasking && numOfMasking <= 50) ? numOfMasking : 0;
            m_Sec.privacyMasking = new privacy_masking_s[50];

            // Masks are copied only when the count is 1..50, and nPrivacyMasking is 0 when the
            // range check fails.
            if (0 < numOfMasking && numOfMasking <= 50)
            {
                for (int nMasCnt = 0; nMasCnt < numOfMasking; nMasCnt++)
                {
                    privacy_masking_s stMask;
                    stMask = new privacy_masking_s();

                    Point pt1 = maskingList[nMasCnt].left_up;
                    Point pt2 = maskingList[nMasCnt].right_down;
                    bool isFullLength = maskingList[nMasCnt].isFullLengthMasking;

                    if (maskingList[nMasCnt].isFullLengthMasking == false)
                    {
                        DateTime start_time = maskingList[nMasCnt].start_time.ToDateTime();
                        DateTime end_time = maskingList[nMasCnt].end_time.ToDateTime();

                        uint nStartTimeT = (uint)CommonLib.CommUtil.ConvertDateTimeToLocalTimeT(start_time);
                        stMask.start_time = Convert.ToInt32(nStartTimeT);

                        uint nEndTimeT = (uint)CommonLib.CommUtil.ConvertDateTimeToLocalTimeT(end_time);
                        stMask.end_time = Convert.ToInt32(nEndTimeT);
                    }

                    if (pt1.X < pt2.X)
                    {
                        stMask.x1 = (short)pt1.X;
                        stMask.x2 = (short)pt2.X;
                    }
                    else
                    {
                        stMask.x2 = (short)pt1.X;
                        stMask.x1 = (short)pt2.X;
                    }

                    if (pt1.Y < pt2.Y)
                    {
                        stMask.y1 = (short)pt1.Y;
                        stMask.y2 = (short)pt2.Y;
                    }
                    else
                    {
                        stMask.y2 = (short)pt1.Y;
                        stMask.y1 = (short)pt2.Y;
                    }

                    stMask.bAllTime = isFullLength;

                    m_Sec.privacyMasking[nMasCnt] = stMask;
                }
            }
            // numOfMasking is passed on, but the override does not read it; the native count comes
            // from nPrivacyMasking set above.
            Init(strFileName, strDevName, strCamName, nTrackID, numOfMasking, bDigitalSignature, pfx_Password, pfx_File_Path, copyViewer, posName, multiType);
        }

        // Create File
        //원래 로직 : Init이 일단 SEC_INFO을 초기화, 생성 후, init_sec_backup으로 초기화 한 것을 BackupAgentSEC의 SetSECInfo에서 SEC_INFO를 채움. 이후 다시 init_sec_backup호출로 SEC_INFO를 또 초기화.
        //이유 : 1. 파일 초기화는 SetSEC 호출 전 android의 Init가 호출 됨. 하지만, 파일 초기화 단계에서 SEC_INFO를 초기화 할 정보가 없으므로 대충 초기화.
        //2. 파일 초기화가 완료 되서야 초기화 된 SEC_INFO 값을 가질 수 있음.
        //--> 결국 파일을 초기화 할 시, SEC_INFO을 초기화 하는 것으로 보이므로, 이런 로직상에서 맞는 듯..
        //--> 즉, SetSEC를 호출 전에 Init함수가 실행되므로, 중요정보가 SEC_INFO에 없는 상태로 초기화 됨.
        public override void Init(string strFileName
        , string strDevName
        , string strCamName
        , int nTrackID
        , int numofMasking
        , bool bDigitalSignature
        , string pfx_Password
        , string pfx_File_Path
        , bool copyViewer
        , string posName
        , MULTI_BACKUP_TYPE multiType)
        {
            // 동기화 문제로 여기 두는게 좋다.m_TrackID 중복 방지로 할때 사용.
            m_nTrackID = nTrackID;
            // Close reads m_nMultiChBackup, so a later Close uses the new type. The Close call
            // just below also uses the new type to decide how to handle the slot and the name of
            // any previously open file.
            m_nMultiChBackup = multiType;

            try
            {
                // Close before Init.
                Close();

                // viewr_Path 저장 - 본장치	
                string viewr_Path = CommonLib.CommUtil.GetInstPathRegValue();

                // File Copy
                if (copyViewer)
                {
                    m_Sec.viewer_folder = viewr_Path + "\\System";
                }

                // Multi-channel parts use the given name as it is, without InsertKey, and mark the
                // record with channelId 1.
                if (multiType != MULTI_BACKUP_TYPE.NONE)
                {
                    m_strOrgFileName = String.Copy(strFileName);
                    m_strFileName = m_strOrgFileName;

                    if (System.IO.File.Exists(m_strFileName))
                    {
                        System.IO.File.Delete(m_strFileName);
                    }

                    m_Sec.file_name = m_strFileName.Substring(m_strFileName.LastIndexOf("\\") + 1);
                    if (m_Sec.file_name.IndexOf(".sec") != -1)
                    {
                        m_Sec.file_name = m_Sec.file_name.Substring(0, m_Sec.file_name.IndexOf(".sec"));
                    }
                    else if (m_Sec.file_name.IndexOf(".SEC") != -1)
                    {
                        m_Sec.file_name = m_Sec.file_name.Substring(0, m_Sec.file_name.IndexOf(".SEC"));
                    }

                    // Slot taken for this channel; for a START writer the same id is also copied
                    // into the list info below.
                    m_Sec.thread_id = GetNextID();

                    m_Sec.folder_name = m_strFileName.Substring(0, m_strFileName.LastIndexOf("\\") + 1);
                    m_Sec.channelId = 1; // Multi.

                    //멀티 채널 백업의 시작일 경우.
                    if (multiType == MULTI_BACKUP_TYPE.START)
                    {
                        // Only the first channel of a multi-channel backup opens the list, using
                        // its own folder, name, viewer folder and thread id; the result of
                        // init_sec_list is not checked.
                        m_SecListInfo.file_name = m_Sec.file_name;
                        m_SecListInfo.folder_name = m_Sec.folder_name;
                        m_SecListInfo.thread_id = m_Sec.thread_id;
                        m_SecListInfo.viewer_folder = m_Sec.viewer_folder;

                        //리더기 생성.
                        IntPtr intret = IntPtr.Zero;
                        intret = init_sec_list(ref m_SecListInfo);
                        int nret = intret.ToInt32();
                    }
                }
                else
                {
                    // Single-file backups go through InsertKey, as in the fisheye constructor, and
                    // use channelId 0.
                    m_strOrgFileName = String.Copy(strFileName);
                    // sec file has password.
                    m_strFileName = InsertKey(m_strOrgFileName);

                    if (System.IO.File.Exists(m_strFileName))
                    {
                        System.IO.File.Delete(m_strFileName);
                    }

                    m_Sec.file_name = m_strFileName.Substring(m_strFileName.LastIndexOf("\\") + 1);
                    if (m_Sec.file_name.IndexOf(".sec") != -1)
                    {
                        m_Sec.file_name = m_Sec.file_name.Substring(0, m_Sec.file_name.IndexOf(".sec"));
                    }
                    else if (m_Sec.file_name.IndexOf(".SEC") != -1)
                    {
                        m_Sec.file_name = m_Sec.file_name.Substring(0, m_Sec.file_name.IndexOf(".SEC"));
                    }

                    m_Sec.thread_id = GetNextID();
                    m_Sec.channelId = 0; // Not Multi.

                    m_Sec.folder_name = m_strFileName.Substring(0, m_strFileName.LastIndexOf("\\") + 1);
                }

                m_Sec.file_capacity = (uint)MAX_FILE_LENGTH;
                m_Sec.skip_len = 3;

                m_Sec.device_name = strDevName == null ? "" : strDevName;
                m_Sec.channel_name = strCamName == null ? "" : strCamName;
                m_Sec.model = "";
                m_Sec.rec_model = "";
                m_Sec.chPassword = m_strPassword == null ? "" : m_strPassword;
                // The fisheye fields are reset to NONE and zero subviews on this path, so a writer
                // set up here never carries fisheye data.
                m_Sec.bEncrypt = (m_Sec.chPassword == "") ? (char)0 : (char)1;
                m_Sec.nLensType = FISHEYE_LENS_TYPE.NONE;
                m_Sec.nPosition = FISHEYE_LOCATION_TYPE.NONE;
                m_Sec.nViewType = FISHEYE_VIEWMODE_TYPE_SEC.VIEWTYPE_NONE;
                m_Sec.nSubViewNum = 0;
                m_Sec.subviewInfo = new subviewinfo_s[9];

                m_Sec.pos_name = posName;

                // The throw goes to the catch block below; because Close ran earlier, m_bInit
                // stays false and a later Close returns null.
                if (m_Sec.thread_id == -1)
                {
                    Trace.WriteLine("[EXCEPTION] SecWriter.Init(): Thread id is -1");
                    throw new Exception("GetNextID() return -1");
                }
                m_Sec.pos_name = "";
                m_Sec.nMaxWidth = 0;
                m_Sec.nMaxHeight = 0;
                m_Sec.bDigitalSignature = (bDigitalSignature == true ? (char)1 : (char)0);
                m_Sec.pfx_file_path = pfx_File_Path;
                m_Sec.pfx_password = pfx_Password;

                // On this path m_bInit is set before init_sec_backup, and both return branches
                // only trace the value.
                lock (this)
                {
                    //인스턴스 생성.
                    m_bInit = true;

                    IntPtr ret = IntPtr.Zero;
                    ret = init_sec_backup(ref m_Sec);
                    int nret = ret.ToInt32();

                    if (ret == IntPtr.Zero)
                    {
                        Trace.WriteLine("SEC init_sec_backup returns~~~~~~      " + nret.ToString());
                    }
                    else
                    {
                        Trace.WriteLine("SEC init_sec_backup returns~~~~~~      " + nret.ToString());
                    }

                    Trace.WriteLine("SEC         THREAD ID         returns~~~~~~      " + m_Sec.thread_id);
                    Trace.WriteLine("SEC         g_ID ID         returns~~~~~~      " + g_ID);
                }

                // The same one-time copy of D3DX9_43.dll as in the fisheye constructor; with a
                // null viewer_folder the copy throws and is only traced.
                if (!(System.IO.File.Exists(m_Sec.folder_name + "\\D3DX9_43.dll")))
                {
                    System.IO.File.Copy(m_Sec.viewer_folder + "\\D3DX9_43.dll", m_Sec.folder_name + "\\D3DX9_43.dll");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] SecWriter.Init() : " + ex.Message);
            }
        }

        /// <summary>
        /// Only stores the password; it reaches chPassword when Init or the fisheye constructor
        /// builds the record.
        /// </summary>
        public void SetPassword(string strPassword)
        {
            m_strPassword = strPassword;
        }

        /// <summary>
        /// Runs the finishing work once per open. A second call, or a call on a writer that was
        /// never opened, returns null. It finishes the native file, frees the id and returns the
        /// backup's name.
        /// </summary>
        public override string Close()
        {
            lock (this)
            {
                if(m_bInit)
                {
                    m_bInit = false;
                    // The merge runs before the slot is freed, so another writer cannot get the
                    // same native id while this file is still being finished.
                    merge_sec_file(ref m_Sec);
                    lock (m_objLock)
                    {
                        m_bArrayThreadID[m_Sec.thread_id] = false;

                        //멀티 채널 백업이면 스레드 아이디 초기화를 해서 1이 바로 사용되도록.
                        if (m_nMultiChBackup != MULTI_BACKUP_TYPE.NONE)
                        {
                            // For multi-channel backups the cursor moves back to the freed id, so
                            // the next GetNextID scan starts at that id. Example: closing id 1
                            // sets g_ID to 1, and the next channel gets 1 again.
                            g_ID = m_Sec.thread_id;
                        }

                        Trace.WriteLine("SEC        CLOSE          SEC thread id returns~~~~~~      " + m_Sec.thread_id.ToString());
                    }

                    String strBacupFile = null;

                    // A single-file backup returns the name produced by RenameWithStartEndTime; a
                    // multi-channel part returns its bare file_name without the extension.
                    if (m_nMultiChBackup == MULTI_BACKUP_TYPE.NONE)
                    {
                        strBacupFile = RenameWithStartEndTime();
                    }
                    else
                    {
                        strBacupFile = m_Sec.file_name;
                    }

                    base.Close();

                    return strBacupFile;
                }
                
                return null;
            }
        }

        /// <summary>
        /// Returns the list info by value, so the caller keeps this writer's folder, name and
        /// thread id even after ids are handed out again. On any writer other than START the fields
        /// are null and 0.
        /// </summary>
        public SEC_LIST_INFO GetSecListInfo()
        {
            //리더기에 넘겨줄 임시 구조체. 그냥 호출 해버리면 초기화 된 g_ID(스레드 아이디가 초기화 되조만기에) 가 넘어가서 다른 스레드 아이디 로 백업을 하려함.
            SEC_LIST_INFO listLeaderInfo = new SEC_LIST_INFO();

            listLeaderInfo.folder_name = m_SecListInfo.folder_name;
            listLeaderInfo.file_name = m_SecListInfo.file_name;
            listLeaderInfo.viewer_folder = m_SecListInfo.viewer_folder;
            listLeaderInfo.thread_id = m_SecListInfo.thread_id;

            return listLeaderInfo;
        }

        /// <summary>
        /// Ends the list described by the given info, which should be what GetSecListInfo returned
        /// from the START writer, and returns the native result as int after tracing it.
        /// </summary>
        public int TerminateSecList(SEC_LIST_INFO secListInfo)
        {
            IntPtr ret = IntPtr.Zero;
            ret = term_sec_list(ref secListInfo);
            int nret = ret.ToInt32();

            Trace.WriteLine("MMMMMMMMMMMMulti          SEC term_sec_list        returns~~~~~~      " + nret.ToString());

            return nret;
        }
    }
}
