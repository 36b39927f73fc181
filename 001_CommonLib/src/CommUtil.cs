/*
 * Collects static helpers shared by the programs. They cover registry and INI settings under a
 * per-program key chosen by the model type, network adapter queries through IP Helper, and
 * conversions between seconds-since-1970 counts, SYSTEM_TIME and DateTime. They also read
 * daylight-saving transitions from a recorder's time zone, and handle processes, files, window
 * placement, OID bytes, HTTP authorization text and log-to-event mapping. Most methods stand
 * alone; the shared state is the model type, a sequence counter, a performance-counter flag and a
 * lock-guarded Graphics used for text measurement. SetModelType must run before the registry path
 * helpers, because they pick their key from it. Many methods catch exceptions, write a trace line
 * and return a neutral value (empty string, false, 0 or -1) instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

using CommonLib.Channels;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System.Collections.Concurrent;

namespace CommonLib
{
    /// <summary>
    /// Has no instance state; apart from the empty constructor every member is static, so callers
    /// use the class name directly.
    /// </summary>
    public class CommUtil
    {
        // [IPHLPAPI] GetAdaptersInfo가 0을 반환하지만 제대로 동작하지 않음
        // [기존 Declare Auto] // [변경 Declare Ansi]
        // MAC 주소를 얻기 위해 IP Helper의 GetAdaptersInfo함수 정의
        [DllImport("iphlpapi.dll", CharSet = CharSet.Ansi)]
        public static extern int GetAdaptersInfo(IntPtr pAdapterInfo, ref int pBufOutLen);
        /// <summary>
        /// Reads one key from an INI file into retVal, copying at most size characters, and returns
        /// how many were copied; GetRegValueEx treats a zero count as a missing or empty key.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string path);
        /// <summary>
        /// Writes or creates one key in an INI file; SetRegValueEx treats a zero return as a failed
        /// write.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern long WritePrivateProfileString(string section, string key, string val, string path);
        /// <summary>
        /// Finds a top-level window by class and/or title; ExecuteProcess passes only a title and
        /// takes any non-zero handle to mean the program is already up.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

        [DllImport("shell32.dll", SetLastError = true)]
        public static extern long ShellExecute(int hWnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, long nShowCmd);

        /// <summary>
        /// Win32 status codes compared with GetAdaptersInfo results: success, and the
        /// buffer-too-small code, on which the call also writes the needed size back into its
        /// length argument.
        /// </summary>
        readonly static int ERROR_SUCCESS = 0;
        readonly static int ERROR_BUFFER_OVERFLOW = 111;

        /// <summary>
        /// Process-wide program kind, set through SetModelType; the registry path helpers switch on
        /// it, and while it stays NONE they match no key.
        /// </summary>
        private static MODEL_TYPE g_nModelType = MODEL_TYPE.NONE;

        public CommUtil()
        {

        }

        /// <summary>
        /// Builds the version text from a fixed prefix plus a two-digit year, month and day. The
        /// assembly's Build number is read as a count of whole days after the fixed local base
        /// date, each day being 24×60×60 seconds × 10,000,000 = 864,000,000,000 ticks.
        /// </summary>
        public static string GetVersion()
        {
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            DateTime dateTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);
            dateTime = dateTime.AddTicks(((long)ver.Build * (24 * 60 * 60) * 10000000 ));

            // D02 pads each part to two digits and the year is taken modulo 100, so a year ending
            // in 5 prints as 05.
            return String.Format("v1.60.7_{0:D02}{1:D02}{2:D02}", dateTime.Year % 100, dateTime.Month, dateTime.Day);
        }

        // Resolution Ratio Calculation
        public static RESOLUTION_RATE GetResolutionRate(ushort height, ushort width)
        {
            // 16 x 9 ' s Ratio = height / width = 0.5625
            if ((height * 16) == (width * 9))
            {
                // Cross-multiplying keeps the test exact in integers, and the ushort operands
                // widen to int, so 65535 × 16 cannot overflow. For 1920×1080, 1080×16 and 1920×9
                // are both 17280. A 0×0 size also satisfies this first test and comes back as
                // 16X9.
                return RESOLUTION_RATE.RESOLUTION_16X9;
            }
            // 5 x 4 ' s Ratio = height / width = 0.8
            else if ((height * 5) == (width * 4))
            {
                // 1280×1024 lands here: 1024×5 and 1280×4 are both 5120. No non-zero size can pass
                // two of these tests, because the three ratios differ.
                return RESOLUTION_RATE.RESOLUTION_5X4;
            }
            // 4 : 3 ' s Ratio = height / width = 0.75
            else if ((height * 4) == (width * 3))
            {
                return RESOLUTION_RATE.RESOLUTION_4X3;
            }

            // Any other shape is unknown; 1920×1200, for example, fails all three tests.
            // CaculateResolutionRateDifferences then keeps the full sensor area.
            return RESOLUTION_RATE.RESOLUTION_UNKNOWN;
        }

        // 바로가기 파일을 선택하지 못하도록 한다.
        public static void CheckShortcutFileSelectionForOpenFileDialog(OpenFileDialog dialog)
        {
            // dereferenceLinks를 false로 주면, 파일 선택 대화창에서 바로가기 파일은 선택되지 않는다.
            dialog.DereferenceLinks = false;
            // With DereferenceLinks false, FileName is the shortcut file itself rather than its
            // target, so the FileOk handler sees the .lnk or .url extension and can reject it.
            // Each call adds one more handler to the dialog.
            dialog.FileOk += new System.ComponentModel.CancelEventHandler(HandlerForShortcutFileSelectionForOpenFileDialog);
        }

        /// <summary>
        /// Runs on FileOk for dialogs prepared above; a sender that is not an OpenFileDialog is
        /// ignored.
        /// </summary>
        private static void HandlerForShortcutFileSelectionForOpenFileDialog(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // 바로가기 파일 확장자인지 확인 후 선택하지 못하도록 이벤트 핸들링을 한다.
            OpenFileDialog fileDialog = sender as OpenFileDialog;
            if (fileDialog != null)
            {
                string extension = Path.GetExtension(fileDialog.FileName);
                if (String.Compare(extension, ".url", true) == 0 || String.Compare(extension, ".lnk", true) == 0)
                {
                    // Cancel keeps the dialog open with nothing returned, so the user must choose
                    // another file; the comparison above ignores case, so .LNK is caught too.
                    args.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Finds the daylight-saving start in nYear for the time zone of the recorder that owns a
        /// camera. Only camera channels resolve here, so a recorder uuid or an unknown uuid gets
        /// the default time.
        /// </summary>
        public static SYSTEM_TIME GetDaylightSavingStartTime(Guid nUuid, int nYear)
        {
            TimeZoneInfo2 devTzi = null;

            Camera cam = DataCenter.GetInstance().GetChannel(nUuid) as Camera;
            if (cam != null && cam.ChannelType == CHANNEL_TYPE.CAMERA)
            {
                // Cameras carry no zone of their own, so the parent recorder's zone is used.
                devTzi = CommUtil.GetDeviceTzi(cam.ParentUuid);
            }

            // Returned unchanged when no zone or no adjustment rule is found.
            SYSTEM_TIME nStartTime = new SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 1);

            if (devTzi != null)
            {
                TimeZoneInfo tz = devTzi.GetTimeZoneInfo();
                TimeZoneInfo.AdjustmentRule[] adjustmentRules = tz.GetAdjustmentRules();
                // Only the first adjustment rule is read, whatever its date range, so that rule's
                // transition is applied to every nYear.
                if (adjustmentRules.Length > 0)
                {
                    TimeZoneInfo.TransitionTime trans_time = adjustmentRules[0].DaylightTransitionStart;
                    // The rule gives a floating date (month, week number, weekday), which
                    // convert_time_dayofeweek turns into a concrete day of nYear; DayOfWeek is
                    // passed as its number, with Sunday as 0.
                    nStartTime = convert_time_dayofeweek(nYear, trans_time.Month, trans_time.Week, Convert.ToInt32(trans_time.DayOfWeek), trans_time.TimeOfDay.Hour, trans_time.TimeOfDay.Minute);
                }
            }

            return nStartTime;
        }

        /// <summary>
        /// Same lookup for the end of daylight saving, but here a recorder uuid also resolves, to
        /// its own zone, while a camera still resolves to its parent's zone.
        /// </summary>
        public static SYSTEM_TIME GetDaylightSavingEndTime(Guid nUuid, int nYear)
        {
            TimeZoneInfo2 devTzi = null;

            BaseUnit unit = DataCenter.GetInstance().GetChannel(nUuid);
            if (unit != null)
            {
                if (unit.ChannelType == CHANNEL_TYPE.CAMERA)
                {
                    devTzi = CommUtil.GetDeviceTzi(unit.ParentUuid);
                }
                else if (unit.ChannelType == CHANNEL_TYPE.RECORDER_SERVER)
                {
                    devTzi = CommUtil.GetDeviceTzi(nUuid);
                }
            }

            SYSTEM_TIME nEndTime = new SYSTEM_TIME(1970, 1, 1, 0, 0, 0, 1);

            if (devTzi != null) 
            {
                TimeZoneInfo tz = devTzi.GetTimeZoneInfo();
                TimeZoneInfo.AdjustmentRule[] adjustmentRules = tz.GetAdjustmentRules();
                if (adjustmentRules.Length > 0)
                {
                    // DaylightTransitionEnd holds the floating rule for the change back to
                    // standard time.
                    TimeZoneInfo.TransitionTime trans_time = adjustmentRules[0].DaylightTransitionEnd;
                    nEndTime = convert_time_dayofeweek(nYear, trans_time.Month, trans_time.Week, Convert.ToInt32(trans_time.DayOfWeek), trans_time.TimeOfDay.Hour, trans_time.TimeOfDay.Minute);
                }
            }

            return nEndTime;
        }

        /// <summary>
        /// Returns the zone stored on a recorder-server channel, or null when the uuid is unknown
        /// or belongs to any other channel type; the daylight helpers call this with a camera's
        /// parent uuid.
        /// </summary>
        public static TimeZoneInfo2 GetDeviceTzi(Guid nUuid)
        {
            TimeZoneInfo2 devTzi = null;

            Recorder rec = DataCenter.GetInstance().GetChannel(nUuid) as Recorder;
            if (rec != null && rec.ChannelType == CHANNEL_TYPE.RECORDER_SERVER)
            {
                devTzi = rec.m_TimeZone;
            }

            return devTzi;
        }        

        /// <summary>
        /// Returns the framework zone of a camera's parent recorder; a non-camera uuid, or a parent
        /// with no zone, yields null.
        /// </summary>
        public static TimeZoneInfo GetTimzeZoneInfobyUID(Guid nUuid)
        {
            TimeZoneInfo2 devTzi = null;

            BaseUnit unit = DataCenter.GetInstance().GetChannel(nUuid);
            if (unit != null && unit.ChannelType == CHANNEL_TYPE.CAMERA)
            {
                devTzi = CommUtil.GetDeviceTzi(unit.ParentUuid);
            }

            if (devTzi == null)
                return null;

            return devTzi.GetTimeZoneInfo();
        }

        /// <summary>
        /// Finds the week-th occurrence of dayofweek (0 = Sunday) in the month by stepping from day
        /// 1 one day at a time; week 5 means the last occurrence. Example: in a month whose 1st is
        /// a Monday, Sunday week 2 passes the first Sunday at offset 6 and stops at offset 13,
        /// giving day 14.
        /// </summary>
        private static SYSTEM_TIME convert_time_dayofeweek(int year, int month, int week, int dayofweek, int hour, int min)
        {
            SYSTEM_TIME nTime = new SYSTEM_TIME(year, month, 1, 0, 0, 0, 1);
            int diff = 0;

            DateTime dtFirstDay = new DateTime(year, month, 1);
            int nFirstDayOfWeek = Convert.ToInt32(dtFirstDay.DayOfWeek);

            SYSTEM_TIME nCurDay = nTime;
            // desired weekday 1st Sun ~ 5th sun
            int desired_week = 1;
            int date_count = 0;
            
            // 35 steps cover five full weeks, enough to reach a fifth occurrence even when it
            // falls in the next month.
            for (int i = 0; i < 35; i++)
            {
                if ((int)nCurDay.ToDateTime().DayOfWeek == dayofweek)
                {
                    if (desired_week == week)
                    {
                        break;
                    }
                    else
                    {
                        desired_week++;
                    }
                }

                // Each pass moves one day and counts it, so date_count ends as the match's offset
                // from day 1.
                nCurDay = nCurDay.AddSeconds(24 * 60 * 60);
                date_count++;
            }

            // Last 5th weekday setting
            if (nCurDay.wMonth != nTime.wMonth)
            {
                // A fifth occurrence that spilled into the next month is pulled back one week to
                // the month's last one. Example: in a month whose four Sundays end on day 28, the
                // search stops at offset 34, and 34 − 7 = 27 gives day 28.
                diff = date_count - 7;
            }
            else
            {
                diff = date_count;
            }

            // The result is day 1 plus the found offset in whole days, then the transition hour is
            // added on top.
            nTime = nTime.AddSeconds(diff * 24 * 60 * 60);
            nTime = nTime.AddSeconds(hour * 60 * 60);

            return nTime;
        }

        /// <summary>
        /// Returns, through the ref arguments, the centred part of the sensor that matches the
        /// frame's aspect. Only a 16:9 sensor with a 4:3 or 5:4 frame, or a 5:4 sensor with a 16:9
        /// frame, gets trimmed; every other pair keeps the full sensor at offset 0,0.
        /// </summary>
        public static void CaculateResolutionRateDifferences(int sensorHeight, int sensorWidth, int frameHeight, int frameWidth, ref int truncatedHeight, ref int truncatedWidth, ref int truncatedX, ref int truncatedY)
        {
            truncatedX = 0;
            truncatedY = 0;
            truncatedWidth = sensorWidth;
            truncatedHeight = sensorHeight;

            // Sizes are narrowed to ushort for the ratio test, so a dimension above 65535 wraps
            // before it is compared.
            RESOLUTION_RATE sensorRate = CommUtil.GetResolutionRate((ushort)sensorHeight, (ushort)sensorWidth);
            RESOLUTION_RATE frameRate = CommUtil.GetResolutionRate((ushort)frameHeight, (ushort)frameWidth);

            switch (sensorRate)
            {
                case RESOLUTION_RATE.RESOLUTION_16X9:
                    // sensor ratio is 16:9
                    if (frameRate == RESOLUTION_RATE.RESOLUTION_4X3)
                    {
                        // input source ratio is 4:3
                        truncatedWidth = (sensorHeight * 4) / 3;
                        // For a 1920×1080 sensor and a 4:3 frame, the width becomes 1080×4/3 =
                        // 1440 and X = (1920 − 1440)/2 = 240, trimming equal bars on both sides.
                        truncatedX = (sensorWidth - truncatedWidth) / 2;
                    }
                    else if (frameRate == RESOLUTION_RATE.RESOLUTION_5X4)
                    {
                        // input source ratio is 5:4
                        truncatedWidth = (sensorHeight * 5) / 4;
                        // The same sensor with a 5:4 frame gives 1080×5/4 = 1350 wide and X =
                        // (1920 − 1350)/2 = 285.
                        truncatedX = (sensorWidth - truncatedWidth) / 2;
                    }
                    break;
                case RESOLUTION_RATE.RESOLUTION_5X4:
                    // sensor ratio is 5:4
                    if (frameRate == RESOLUTION_RATE.RESOLUTION_16X9)
                    {
                        // input source ratio is 16:9
                        truncatedHeight = (sensorWidth * 9) / 16;
                        // For a 1280×1024 sensor and a 16:9 frame, the height becomes 1280×9/16 =
                        // 720 and Y = (1024 − 720)/2 = 152; integer division rounds any odd
                        // remainder down.
                        truncatedY = (sensorHeight - truncatedHeight) / 2;
                    }
                    break;
            }
        }

        public static string GetRunPattern()
        {
            //기존 방식: 관제서버의 접속 방식을 기준으로 로컬 or 원격 결정
            string strIP = SystemConfig.GetValue("SMAddress", "Any Address");
            if (strIP == "127.0.0.1")
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        // Check the password's condition
        public static bool CheckPasswordValidation(string password)
        {
            // 1. should be more than 8 digits
            // 2. should contain at least one numeric value
            // 3. should contain at least one uppercase or lowercase letter
            if ((password.Length >= 8) && Regex.IsMatch(password, @"[\d]", RegexOptions.ECMAScript) && (Regex.IsMatch(password, @"[a-z]", RegexOptions.ECMAScript) || Regex.IsMatch(password, @"[A-Z]", RegexOptions.ECMAScript)))
            {
                // Passes with eight or more characters, at least one digit and at least one ASCII
                // letter of either case; ECMAScript mode limits \d to 0–9. So "abcd1234" passes,
                // "abcdefgh" fails for lack of a digit and "1234567" fails on length. A null
                // password throws on the Length read.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Must run before GetInstPathRegValue and GetDBFilePathRegValue, which choose their
        /// registry key from this value.
        /// </summary>
        public static void SetModelType(MODEL_TYPE nModelType)
        {
            g_nModelType = nModelType;
        }

        public static MODEL_TYPE GetModelType()
        {
            return g_nModelType;
        }

        /// <summary>
        /// Picks the drive whose root name begins with the same first character as the current
        /// directory, compared case-sensitively. A current directory on a network share starts with
        /// a backslash, matches no drive, and null is returned.
        /// </summary>
        public static DriveInfo GetCurrentDriveInfo()
        {
            DriveInfo resultDriveInfo = null;
            DriveInfo[] driveInfos = DriveInfo.GetDrives();

            foreach (DriveInfo drive in driveInfos)
            {
                if (String.Compare(Environment.CurrentDirectory, 0, drive.RootDirectory.Name, 0, 1) == 0)
                {
                    resultDriveInfo = drive;
                    break;
                }
            }

            return resultDriveInfo;
        }

        /// <summary>
        /// Comparison for List.Sort that puts the newest file first by last write time; when the
        /// first file is older or equally old, it returns 1.
        /// </summary>
        public static int LogFileCompareForSorting(FileInfo fileInfo1, FileInfo fileInfo2)
        {
            DateTime fileInfo1Time = fileInfo1.LastWriteTime;
            if (fileInfo1Time.Ticks > fileInfo2.LastWriteTime.Ticks)
            {
                return -1; // first is newer
            }
            else
            {
                return 1; // first is older
            }
        }

        // XmanApi.dll의 XGetInstPath()대체 경로 반환용
        public static string GetInstPathRegValue()
        {
            //원인 분석
            //Windows10에서 서비스로 실행할 경우 "HKEY_CURRENT_USER\Software\<current path>" 값을 읽어오지 못함.
            //PC 상에서 HKCU 값을 읽어와서 처리하는 부분이 있어서 실패하는 것으로 확인
            //다른 모델도 실제 사용하지 않는 기능들을 HKCU 값을 읽어오다가 실패하는 상황으로 확인

            string strInstPath = "";

            // Picks the program's HKLM key from the model type and reads its Path value. The
            // console and the health checker share one key, and the client SDK skips the registry
            // and returns the current directory ".".
            try
            {
                string strPathRegKey = null;

                switch (CommUtil.GetModelType())
                {
                    case MODEL_TYPE.CONSOLE:
                    case MODEL_TYPE.HEALTH_CHECKER:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\Console";
                        break;

                    case MODEL_TYPE.SYSTEM_MANAGER:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\Mgmt";
                        break;
                    case MODEL_TYPE.MEDIA_GATEWAY:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\MediaGateway";
                        break;
                    case MODEL_TYPE.SVM_VMD:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMD)";
                        break;
                    case MODEL_TYPE.SVM_VMM:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMM)";
                        break;
                    case MODEL_TYPE.CONFIG_MANAGER:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\ConfigurationManager";
                        break;
                    case MODEL_TYPE.SCHEDULE_BACKUP:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\ScheduleBackup";
                        break;
                    case MODEL_TYPE.UPDATER:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\Updater";
                        break;
                    case MODEL_TYPE.SERVICE_MANAGER:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\ServiceManager";
                        break;
                    case MODEL_TYPE.CLIENT_SDK:
                        return ".";
                }

                // Three cases give an empty result. A model type with no case leaves the key null,
                // which the registry call rejects. A missing key makes GetValue return null, so
                // ToString throws; both of these land in the catch. A key that exists but has no
                // Path value returns the "No Value" marker, which is turned into "" below.
                strInstPath = Microsoft.Win32.Registry.GetValue(strPathRegKey, "Path", "No Value").ToString();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[ERROR] GetPathRegValue Fail! : " + ex.Message);
                return "";
            }

            // 설치 경로가 존재하지 않는 경우 빈 경로 전달함
            if (strInstPath == "No Value")
                return "";

            return strInstPath;
        }

        /// <summary>
        /// Returns a fixed folder under the shared Documents folder, creating it and any missing
        /// parents first; if creation fails it returns an empty string, which callers must expect.
        /// </summary>
        public static string GetDBPath()
        {
            string strDBPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)+ @"\Samsung\CALDAVIO";

            try
            {
                // DB 저장 위치를 생성함.
                if (Directory.Exists(strDBPath) == false)
                {
                    Directory.CreateDirectory(strDBPath);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[ERROR] GetDBPath Fail! : " + ex.Message);
                return "";
            }

            return strDBPath;
        }

        /// <summary>
        /// Joins the data folder with the SystemDB file name stored under the program's registry
        /// key. Fewer model types have a key here than in GetInstPathRegValue, and a failed
        /// registry read returns an empty string.
        /// </summary>
        public static string GetDBFilePathRegValue()
        {
            //DB 위치 변경            
            string strDBFile = "";
            string strDBPath = GetDBPath();

            try
            {
                string strPathRegKey = null;

                switch (CommUtil.GetModelType())
                {
                    case MODEL_TYPE.CONSOLE:
                    case MODEL_TYPE.HEALTH_CHECKER:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\Console";
                        break;
                    case MODEL_TYPE.SVM_VMD:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMD)";
                        break;
                    case MODEL_TYPE.SVM_VMM:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\SVM(VMM)";
                        break;
                    case MODEL_TYPE.CONFIG_MANAGER:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\ConfigurationManager";
                        break;
                    case MODEL_TYPE.SCHEDULE_BACKUP:
                        strPathRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\ScheduleBackup";
                        break;
                }

                strDBFile = Microsoft.Win32.Registry.GetValue(strPathRegKey, "SystemDB", "No Value").ToString();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[ERROR] GetDBFilePathRegValue Fail! : " + ex.Message);
                return "";
            }

            // When the data folder could not be made, the file name goes under a relative System
            // folder, which resolves against the current directory.
            if (strDBPath == null || strDBPath == "")
                return @".\System\" + strDBFile;
            return strDBPath + @"\" + strDBFile;
        }

        // XmanApi.dll의 XGetRegStr()대체용
        // strName = Subkey + "\\" + Value
        public static bool GetRegValue(string strName, ref string strValue)
        {
            // Cleared first, so a read that throws leaves it empty; a missing value instead leaves
            // the "No Value" marker in it, and false is returned.
            strValue = "";

            try
            {
                // 레지스트리에서 읽기
                string strRegKey = null;
                int nLen = 0;

                // strName is split at its first backslash: "Console\Path" reads value Path under
                // the Console subkey of the product key, and "A\B\C" reads value "B\C" under A. A
                // name with no backslash is read from the Common subkey.
                if ((nLen = strName.IndexOf(@"\")) < 0)
                {
                    strRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\Common";
                    // Registry.GetValue returns the given default when the key exists but the
                    // value does not, and null when the key itself is missing; null makes ToString
                    // throw into the catch.
                    strValue = Microsoft.Win32.Registry.GetValue(strRegKey, strName, "No Value").ToString();
                }
                else
                {
                    strRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\" + strName.Substring(0, nLen);
                    strValue = Microsoft.Win32.Registry.GetValue(strRegKey, strName.Substring(nLen + 1, strName.Length - (nLen + 1)), "No Value").ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetRegValue Fail!" + ex.Message);
                return false;
            }

            // 값이 존재하지 않는 경우 실패 반환
            if (strValue == "No Value")
                return false;

            return true;
        }

        // XmanApi.dll의 XGetRegInt()대체용
        public static bool GetRegValue(string strName, ref int nValue)
        {
            // Starts at 0 and is replaced only by a successful read, so every false return leaves
            // 0.
            nValue = 0;

            // 레지스트리에서 읽기
            // 레지스트리를 읽는 실패할 경우 기본 값 0으로 설정
            try
            {
                string strRegKey = null;
                int nLen = 0;

                if ((nLen = strName.IndexOf(@"\")) < 0)
                {
                    strRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\Common";
                    // The current 0 is passed as the default, so a missing value under an existing
                    // key returns 0 with true. A string or other non-DWORD value fails the
                    // unboxing cast, and a missing key gives null; both end in the catch with
                    // false.
                    nValue = (int)Microsoft.Win32.Registry.GetValue(strRegKey, strName, nValue);
                }
                else
                {
                    strRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\" + strName.Substring(0, nLen);
                    nValue = (int)Microsoft.Win32.Registry.GetValue(strRegKey, strName.Substring(nLen + 1, strName.Length - (nLen + 1)), nValue);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("GetRegValue Fail!" + ex.Message);
                return false;
            }

            return true;
        }

        // The value, or nDefault when it cannot be read.
        public static bool GetRegValue(string strName, ref int nValue, int nDefault)
        {
            // Falls back to nDefault only when the read fails; a missing value under an existing
            // key still counts as success and yields 0, not nDefault.
            if (GetRegValue(strName, ref nValue))
                return true;
            nValue = nDefault;
            return false;
        }

        // XmanApi.dll의 XSetRegValue()대체용
        public static bool SetRegValue(string strName, object nValue)
        {
            // 레지스트리에서 쓰기
            try
            {
                string strRegKey = null;
                int nLen = 0;

                // Uses the same first-backslash split as GetRegValue, so a name written here reads
                // back with the same text.
                if ((nLen = strName.IndexOf(@"\")) < 0)
                {
                    strRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\Common";
                    // Registry.SetValue creates the key if it is missing and picks the registry
                    // type from the object's runtime type. An int is stored as a DWORD that the
                    // int GetRegValue can read back; a string is stored as a string value.
                    Microsoft.Win32.Registry.SetValue(strRegKey, strName, nValue);
                }
                else
                {
                    strRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Quavilor\Velnelor\TSM-2100\" + strName.Substring(0, nLen);
                    Microsoft.Win32.Registry.SetValue(strRegKey, strName.Substring(nLen + 1, strName.Length - (nLen + 1)), nValue);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] CommUtil.SetRegValue : " + ex.Message);
                return false;
            }

            return true;
        }

        // CommUtil Method : return first integer value
        public static int GetRegIntValueEx(string strSection, string strKey)
        {
            string strValue = GetRegValueEx(strSection, strKey);
            if (strValue == "")
            {
                return 0;
            }

            try
            {
                // Missing or empty INI values were already mapped to 0 above. Text such as
                // "12abc", or a number beyond the int range, throws here and also becomes 0.
                return int.Parse(strValue);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] CommUtil.GetRegIntValueEx : " + ex.Message);
                return 0;
            }
        }

        // XmanApi.dll의 XGetRegValueEx()대체용
        public static string GetRegValueEx(string strSection, string strKey)
        {
            // Despite the registry-style name, this reads from a Registry.ini file in the data
            // folder, one INI section and key at a time.
            try
            {
                // ex) Section : RGstHistCount, Key : HistCount
                // 파일에서 읽기
                string strIniFile = GetDBPath() + @"\Registry.ini";
                // Leaves room for 2000 characters; a longer value comes back cut to fit.
                StringBuilder retVal = new StringBuilder(2000);

                // key 값이 존재하지 않으면 size = 0, 존재하면 size > 0
                int size = 0;
                size = GetPrivateProfileString(strSection, strKey, "", retVal, retVal.Capacity, strIniFile);

                // A zero count covers both a missing key and an empty value, so the two cannot be
                // told apart; surrounding spaces are trimmed.
                return ((size == 0) ? "" : retVal.ToString().Trim());
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] CommUtil.GetRegValueEx : " + ex.Message);
                return "";
            }
        }

        // XmanApi.dll의 XSetRegValueEx()대체용
        public static bool SetRegValueEx(string strSection, string strKey, string strValue)
        {
            long lRet = 0;
            try
            {
                // ex) Section : RGstHistCount, Key : HistCount
                // 파일에서 쓰기
                string strIniFile = GetDBPath() + @"\Registry.ini";
                // The API creates the file, section and key as needed.
                lRet = WritePrivateProfileString(strSection, strKey, strValue, strIniFile);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SetRegValueEx Fail!" + ex.Message);
                return false;
            }

            // A zero result from the API means the write did not happen.
            if (lRet == 0)
            {
                return false;
            }

            return true;
        }

        // Process명을 입력받으면, 해당 Process 개체를 반환한다.
        // 없으면 Null을 반환한다.
        public static Process FindProcess(string strProcName)
        {
            // The name is matched without the .exe extension. When several processes share it, the
            // first in the order the system lists them wins.
            Process[] Procs = Process.GetProcessesByName(strProcName);

            foreach (Process proc in Procs)
            {
                return proc;
            }

            return null;
        }

        // XmanApi.dll의 XCloseProcess()대체용
        // strProcName
        public static bool KillProcess(string strProcName)
        {
            try
            {
                // 프로세스명으로 프로세스 리스트 구함
                Process[] Procs = Process.GetProcessesByName(strProcName);
                // 프로세스 리소스 close
                foreach (Process prs in Procs)
                {
                    // Skips the calling process, so a program can close other copies of itself by
                    // its own name. The first Kill that throws stops the loop and returns false,
                    // leaving later matches running; finding no match at all returns true.
                    if (prs.Id != Process.GetCurrentProcess().Id) 
                        prs.Kill();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("[EXCEPTION] CloseProcess({0}) : {1}", strProcName, ex.Message));
                return false;
            }

            return true;
        }   // end of KillProcess

        // Image.cs GetTextBounds 대체
        private static Image g_TextImage = new Bitmap(1, 1);
        /// <summary>
        /// A 1×1 bitmap exists only to supply a Graphics to measure with. The bitmap field is
        /// declared first so it already exists when this initializer runs, since static fields
        /// initialise in text order. MeasureString locks this shared Graphics because one GDI+
        /// Graphics must not be used by two threads at once.
        /// </summary>
        private static Graphics g_TextGraph = Graphics.FromImage(g_TextImage);

        public static Size MeasureString(string text, Font font)
        {
            bool lockTaken = false;
            try
            {
                // Monitor.Enter with lockTaken lets the finally block release only a lock that was
                // actually taken.
                Monitor.Enter(g_TextGraph, ref lockTaken);

                SizeF size = g_TextGraph.MeasureString(text, font);
				// The casts truncate, so a 52.8 × 14.9 measurement returns 52 × 14.
				return new Size((int)size.Width, (int)size.Height);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(g_TextGraph);
                }
            }
             
        }

        // ExceptionCheck.cs private static bool checkPerformanceCounterAvailable()
        private static bool g_bPerformanceCounterAvailable = true;

        // UpdaterLib.cs SaveFile()대체
        public static int SaveFile(string strFileName, byte[] btBuffer, int nOffset, int nLength)
        {
            FileStream fs = null;

            // strFileName must contain a backslash: the folder is cut at the last one before the
            // try, so a bare name throws to the caller instead of returning an error code.
            string strDir = strFileName.Substring(0, strFileName.LastIndexOf('\\'));

            try
            {
                // directory 가 존재하지 않으면 생성
                if (Directory.Exists(strDir) == false)
                {
                    Directory.CreateDirectory(strDir);
                }

                // 기존 파일이 있으면 삭제
                if (File.Exists(strFileName) == true)
                {
                    // An existing file is deleted first so that CreateNew below does not fail on
                    // it; a file that cannot be deleted ends in the file-open error code.
                    File.Delete(strFileName);
                }

                fs = new FileStream(strFileName, FileMode.CreateNew, FileAccess.Write);
                // Writes nLength bytes of btBuffer starting at nOffset; a range past the buffer's
                // end throws and also maps to the file-open error.
                fs.Write(btBuffer, nOffset, nLength);
                fs.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] CommUtil.SaveFile : " + ex.Message);
                return (int)ERROR_CODE.XLIB_ERR_FILE_OPEN;
            }

            return (int)ERROR_CODE.XMAN_ERR_OK;
        }

        public static bool IsExistsFile(string strFileName)
        {
            // Has the same backslash precondition as SaveFile. Checking also creates a missing
            // parent folder as a side effect, and false covers both an absent file and a failure.
            string strDir = strFileName.Substring(0, strFileName.LastIndexOf('\\'));

            try
            {
                // directory 가 존재하지 않으면 생성
                if (Directory.Exists(strDir) == false)
                {
                    Directory.CreateDirectory(strDir);
                }

                if (File.Exists(strFileName) == true)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] CommUtil.IsExistsFile : " + ex.Message);
                return false;
            }

            return false;
        }

        // ProcessManagerForm, ServiceManagerApp
        // XmanApi의 ExecuteProcess대체
        public static int ExecuteProcess(string strFileName)
        {
            bool bRet = false;

            try
            {
                // Derives a window title from the path, taking the text after the last backslash
                // up to its first dot: dir\Viewer.Main.exe gives Viewer. A name with no dot throws
                // into the catch and returns -1.
                string strProcName = strFileName.Substring(strFileName.LastIndexOf(@"\") + 1);
                strProcName = strProcName.Substring(0, strProcName.IndexOf("."));
                // A top-level window with exactly that title counts as the program already
                // running; the file is then not started, bRet stays false and -1 is returned, the
                // same as a failure.
                IntPtr hWnd = FindWindow(null, strProcName);

                if (hWnd == IntPtr.Zero)
                {
                    Process procRunOther = new Process();
                    procRunOther.StartInfo.FileName = strFileName;
                    // With UseShellExecute false the file is started directly, so strFileName must
                    // be an executable rather than a document.
                    procRunOther.StartInfo.UseShellExecute = false;
                    bRet = procRunOther.Start();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(
                    String.Format("[EXCEPTION] ServiceManagerApp's ExecuteWin32Process({0}) : ErrCode({1}), {2}", strFileName, Win32API.GetLastError(), ex.Message));
                return -1;
            }

            if (bRet == false)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Managed copy of the IP Helper adapter record. Field order, types and the fixed SizeConst
        /// lengths must match the native layout byte for byte, because PtrToStructure reads the
        /// buffer filled by GetAdaptersInfo with this shape. Next points to the following record in
        /// the same buffer.
        /// </summary>
        private struct IP_ADAPTER_INFO
        {
            public IntPtr Next;
            public Int32 ComboIndex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string AdapterName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
            public string AdapterDescription;
            public UInt32 AddressLength;
            /// <summary>
            /// Only the first six of these eight bytes are formatted by the methods below.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Address;
            public Int32 Index;
            public UInt32 Type;
            public UInt32 DhcpEnabled;
            public IntPtr CurrentIpAddress;
            public IP_ADDR_STRING IpAddressList;
            public IP_ADDR_STRING GatewayList;
            public IP_ADDR_STRING DhcpServer;
            /// <summary>
            /// bool marshals as a 4-byte Win32 BOOL by default, which keeps the fields after it at
            /// their native offsets.
            /// </summary>
            public bool HaveWins;
            public IP_ADDR_STRING PrimaryWinsServer;
            public IP_ADDR_STRING SecondaryWinsServer;
            public Int32 LeaseObtained;
            public Int32 LeaseExpires;
        }
        /// <summary>
        /// Fixed 16-character ANSI buffer holding dotted IPv4 text.
        /// </summary>
        private struct IP_ADDRESS_STRING
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string Address;
        }
        /// <summary>
        /// One entry of a native address list. Only the first entry, held inline in the adapter
        /// record, is read by this class; its Next is never followed.
        /// </summary>
        private struct IP_ADDR_STRING
        {
            public IntPtr Next;
            public IP_ADDRESS_STRING IpAddress;
            public IP_ADDRESS_STRING IpMask;
            public Int32 Context;
        }
        // XConfiguration.XGetMACAddrList2()~ 기능 통합
        public static List<string> GetMacAddressList()
        {
            // Lists the MAC of each Ethernet or wireless adapter as colon-separated uppercase hex,
            // skipping adapters whose description contains the virtual-adapter text checked below.
            List<string> vecMacAdd = new List<string>();
            IntPtr pInfo = IntPtr.Zero;
            IP_ADAPTER_INFO ip_adapter_Info = new IP_ADAPTER_INFO();
            int nReturn;

            // MAC 주소 정보 가져오기.
            // GetAdaptersInfo(pInfo, &struLen) : 버퍼에 할당 요구되는 구조체 크기 계산
            int size = Marshal.SizeOf(ip_adapter_Info);
            // The first call has room for one record. With more adapters, the API returns the
            // overflow code and writes the needed size into size, so the buffer is reallocated to
            // that size and the call repeated.
            pInfo = Marshal.AllocHGlobal(size);
            if ((nReturn = GetAdaptersInfo(pInfo, ref size)) == ERROR_BUFFER_OVERFLOW)
            {
                // 버퍼에 할당 요구되는 구조체 크기 계산으로 재 계산한다.
                Marshal.FreeHGlobal(pInfo);
                pInfo = Marshal.AllocHGlobal(size);
                nReturn = GetAdaptersInfo(pInfo, ref size);
            }
            // success
            // network card 또는 모뎀으로부터 MAC Address 정보를 얻는 것에 성공한 경우 MAC Address string 값을 얻음.
            if (nReturn == ERROR_SUCCESS)
            {
                // Walks the linked records until Next is zero. Any status other than success, such
                // as no adapters being present, leaves the list empty.
                IntPtr p = pInfo;
                do
                {
                    // struInfo의 address 정보를 파싱함
                    IP_ADAPTER_INFO struInfo = (IP_ADAPTER_INFO)Marshal.PtrToStructure(p, typeof(IP_ADAPTER_INFO));
                    p = struInfo.Next;
                    // network 카드 정보만 출력
                    if (struInfo.Type == 6 || struInfo.Type == 71)  // Ethernet or Wireless
                    {
                        // X02 gives two uppercase hex digits per byte, so bytes 0, 26 and 43 begin
                        // the text as "00:1A:2B".
                        string address = String.Format("{0:X02}:{1:X02}:{2:X02}:{3:X02}:{4:X02}:{5:X02}", struInfo.Address[0], struInfo.Address[1], struInfo.Address[2], struInfo.Address[3], struInfo.Address[4], struInfo.Address[5]);
                        string desc = String.Format("{0}", struInfo.AdapterDescription);
                        string ip = String.Format("{0}", struInfo.IpAddressList.IpAddress.Address);
                        string mask = String.Format("{0}", struInfo.IpAddressList.IpMask.Address);
                        string gate = String.Format("{0}", struInfo.GatewayList.IpAddress.Address);

                        // VMware Adapter는 제외함.
                        if (desc.IndexOf("VMware Virtual Ethernet Adapter") < 0)
                        {
                            vecMacAdd.Add(address);
                        }
                    }

                } while (p != IntPtr.Zero);
            }
            // The buffer is released whatever status the calls returned.
            Marshal.FreeHGlobal(pInfo);

            return vecMacAdd;
        }
        // XConfiguration.XGetIPAddressList()~ 기능 통합
        public static List<string> GetIPAddressList()
        {
            // Returns the first IPv4 text of each Ethernet or wireless adapter, in adapter order;
            // unlike the MAC list, no adapter is filtered out by its description.
            List<string> vecIPAdd = new List<string>();
            IntPtr pInfo = IntPtr.Zero;
            IP_ADAPTER_INFO ip_adapter_Info = new IP_ADAPTER_INFO();
            int nReturn;
            string strIPAdd = "";

            // MAC 주소 정보 가져오기.
            int size = Marshal.SizeOf(ip_adapter_Info);
            pInfo = Marshal.AllocHGlobal(size);
            if ((nReturn = GetAdaptersInfo(pInfo, ref size)) == ERROR_BUFFER_OVERFLOW)
            {
                Marshal.FreeHGlobal(pInfo);
                pInfo = Marshal.AllocHGlobal(size);
                nReturn = GetAdaptersInfo(pInfo, ref size);
            }
            // success
            if (nReturn == ERROR_SUCCESS)
            {
                IntPtr p = pInfo;
                do
                {
                    IP_ADAPTER_INFO struInfo = (IP_ADAPTER_INFO)Marshal.PtrToStructure(p, typeof(IP_ADAPTER_INFO));
                    p = struInfo.Next;
                    if (struInfo.Type == 6 || struInfo.Type == 71) // 71 -> IEEE 802.11, 6 -> Ethernet
                    {
                        // network 카드 정보만 출력
                        string mac = String.Format("{0:X02}-{1:X02}-{2:X02}-{3:X02}-{4:X02}-{5:X02}", struInfo.Address[0], struInfo.Address[1], struInfo.Address[2], struInfo.Address[3], struInfo.Address[4], struInfo.Address[5]);
                        // Only the inline first address is taken, so an adapter with several
                        // addresses contributes one entry.
                        strIPAdd = String.Format("{0}", struInfo.IpAddressList.IpAddress.Address);
                        vecIPAdd.Add(strIPAdd);
                    }
                } while (p != IntPtr.Zero);
            }
            Marshal.FreeHGlobal(pInfo);

            return vecIPAdd;
        }
        // XConfiguration.XGetIPFromMac()~ 기능 통합
        public static string GetIPAddressFromMac(string MacAddr)
        {
            // Returns the first IPv4 text of the adapter whose MAC matches, or "" when none
            // matches or the query fails. MacAddr must be hyphen-separated uppercase hex such as
            // 00-1A-2B-3C-4D-5E, because string.Equals is ordinal and case-sensitive; the colon
            // form from GetMacAddressList never matches.
            IntPtr pInfo = IntPtr.Zero;
            IP_ADAPTER_INFO ip_adapter_Info = new IP_ADAPTER_INFO();
            int nReturn;
            string strIPAdd = "";


            // MAC 주소 정보 가져오기.
            int size = Marshal.SizeOf(ip_adapter_Info);
            pInfo = Marshal.AllocHGlobal(size);
            if ((nReturn = GetAdaptersInfo(pInfo, ref size)) == ERROR_BUFFER_OVERFLOW)
            {
                Marshal.FreeHGlobal(pInfo);
                pInfo = Marshal.AllocHGlobal(size);
                nReturn = GetAdaptersInfo(pInfo, ref size);
            }
            // success
            if (nReturn == ERROR_SUCCESS)
            {
                IntPtr p = pInfo;
                do
                {
                    IP_ADAPTER_INFO struInfo = (IP_ADAPTER_INFO)Marshal.PtrToStructure(p, typeof(IP_ADAPTER_INFO));
                    p = struInfo.Next;
                    // network 카드 정보만 출력
                    if (struInfo.Type == 6 || struInfo.Type == 71) // 71 -> IEEE 802.11, 6 -> Ethernet
                    {
                        string mac = String.Format("{0:X02}-{1:X02}-{2:X02}-{3:X02}-{4:X02}-{5:X02}", struInfo.Address[0], struInfo.Address[1], struInfo.Address[2], struInfo.Address[3], struInfo.Address[4], struInfo.Address[5]);
                        if (string.Equals(mac, MacAddr) == true)
                        {
                            // ip 주소
                            strIPAdd = String.Format("{0}", struInfo.IpAddressList.IpAddress.Address);
                            // Freed here because this early return skips the free at the end.
                            Marshal.FreeHGlobal(pInfo);
                            return strIPAdd;
                        }
                    }
                } while (p != IntPtr.Zero);
            }
            
            Marshal.FreeHGlobal(pInfo);
            return strIPAdd;
        }
        // XConfiguration.XGetSubnetFromMac() 기능 통합
        public static string GetSubnetFromMac(string MacAddr)
        {
            // Runs the same search as GetIPAddressFromMac with the same hyphenated uppercase MAC
            // format, but returns the subnet mask text of the first address.
            IntPtr pInfo = IntPtr.Zero;
            IP_ADAPTER_INFO ip_adapter_Info = new IP_ADAPTER_INFO();
            int nReturn;
            string strSubnetMask = "";

            // MAC 주소 정보 가져오기.
            int size = Marshal.SizeOf(ip_adapter_Info);
            pInfo = Marshal.AllocHGlobal(size);
            if ((nReturn = GetAdaptersInfo(pInfo, ref size)) == ERROR_BUFFER_OVERFLOW)
            {
                Marshal.FreeHGlobal(pInfo);
                pInfo = Marshal.AllocHGlobal(size);
                nReturn = GetAdaptersInfo(pInfo, ref size);
            }
            // success
            if (nReturn == ERROR_SUCCESS)
            {
                IntPtr p = pInfo;
                do
                {
                    IP_ADAPTER_INFO struInfo = (IP_ADAPTER_INFO)Marshal.PtrToStructure(p, typeof(IP_ADAPTER_INFO));
                    p = struInfo.Next;
                    if (struInfo.Type == 6 || struInfo.Type == 71) // 71 -> IEEE 802.11, 6 -> Ethernet
                    {
                        // network 카드 정보만 출력
                        string mac = String.Format("{0:X02}-{1:X02}-{2:X02}-{3:X02}-{4:X02}-{5:X02}", struInfo.Address[0], struInfo.Address[1], struInfo.Address[2], struInfo.Address[3], struInfo.Address[4], struInfo.Address[5]);
                        if(string.Equals(mac, MacAddr)== true)
                        {
                            // Subnet Mask
                            strSubnetMask = String.Format("{0}", struInfo.IpAddressList.IpMask.Address);
                            // Freed before returning, since the early exit skips the common free
                            // below.
                            Marshal.FreeHGlobal(pInfo);
                            return strSubnetMask;
                        }
                    }
                } while (p != IntPtr.Zero);
            }

            Marshal.FreeHGlobal(pInfo);
            return strSubnetMask;
        }

        // XScreenCtrl.cs: public bool CheckMemory(bool bIsMedia)
        // XLiveCtrl2.cs : XServiceCtrl 참조
        // XAudioCtrl.cs : XServiceCtrl 사용
        private static bool CheckSystemMemory()
        {
            // Checks free physical memory against INI_VALUE.nMinAvailableMem megabytes. Once the
            // counter throws, the flag is turned off for the rest of the process, and later calls
            // return true without trying again.
            uint nAvailableMB = (uint)INI_VALUE.nMinAvailableMem;
            try
            {
                if (g_bPerformanceCounterAvailable == false)
                {
                    return true;
                }

                // The "Available MBytes" counter of the "Memory" category reports whole megabytes;
                // a new counter is built on each call and disposed right after the read.
                PerformanceCounter counter = new PerformanceCounter("Memory", "Available MBytes");
                nAvailableMB = (uint)counter.NextValue();

                counter.Dispose();
                // Only a value strictly below the minimum fails; a value equal to it passes.
                if (nAvailableMB < INI_VALUE.nMinAvailableMem)
                {
                    Trace.WriteLine("[Performance] CommUtil.CheckSystemMemory Available MBytes: " + nAvailableMB.ToString());
                    return false;
                }
            }
            catch (Exception ex)
            {
                g_bPerformanceCounterAvailable = false;
                Trace.WriteLine("[EXCEPTION] CommUtil.CheckSystemMemory : " + ex.Message);
                // A counter failure lets the caller proceed rather than blocking on a missing
                // counter.
                return true;   // 에러 발생시 일단 계속 진행하도록 한다.
            }

            return true;
        }

        // XScreenCtrl.cs: public bool CheckMemory(bool bIsMedia)
        // XLiveCtrl2.cs : alloc_callback 내에서 XServiceCtrl 참조 XLiveCtrl
        // XAudioCtrl.cs : alloc_callback 내에서 XServiceCtrl 사용
        public static bool CheckMemory(bool bIsMedia)
        {
            try
            {
                // Compares this process's working set and private bytes, in megabytes, with
                // INI_VALUE limits. Media callers get their own working-set limit, and both kinds
                // share the private-bytes limit.
                Process proc = Process.GetCurrentProcess();

                // 1048576 is 1024 × 1024, so 1,610,612,736 bytes becomes 1536 MB; the division
                // truncates.
                long nWorkingSet64 = proc.WorkingSet64 / 1048576;
                long nPrivateMemorySize64 = proc.PrivateMemorySize64 / 1048576;

                if (bIsMedia == true)
                {
                    // Reaching either limit fails, so a value equal to the limit already counts as
                    // over.
                    if (nWorkingSet64 >= INI_VALUE.nMaxWorkingSetMemForMedia || nPrivateMemorySize64 >= INI_VALUE.nMaxVirtualMem)
                    {
                        Trace.WriteLine("[Performance] XScreenCtrl.CheckMemory() WorkingSet MBytes: " + nWorkingSet64.ToString() + "Max: " + INI_VALUE.nMaxWorkingSetMemForMedia.ToString());
                        Trace.WriteLine("[Performance] XScreenCtrl.CheckMemory() Virtual MBytes: " + nPrivateMemorySize64.ToString() + "Max: " + INI_VALUE.nMaxVirtualMem.ToString());
                        return false;
                    }
                }
                else
                {
                    if (nWorkingSet64 >= INI_VALUE.nMaxWorkingSetMemForWin || nPrivateMemorySize64 >= INI_VALUE.nMaxVirtualMem)
                    {
                        Trace.WriteLine("[Performance] XScreenCtrl.CheckMemory() WorkingSet MBytes: " + nWorkingSet64.ToString() + "Max: " + INI_VALUE.nMaxWorkingSetMemForWin.ToString());
                        Trace.WriteLine("[Performance] XScreenCtrl.CheckMemory() Virtual MBytes: " + nPrivateMemorySize64.ToString() + "Max: " + INI_VALUE.nMaxVirtualMem.ToString());
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] CommUtil.CheckMemory : " + ex.Message);
                // Unlike CheckSystemMemory, an exception here reports failure rather than success.
                return false;
            }

            return true;
        }


        // This macro combines four characters (ch0, ch1, ch2, and ch3) to form a 32-bit value. ch0 is the least significant byte of the _cc value.
        // number 4char format(fcc)
        public static uint FOURCC(char ch1, char ch2, char ch3, char ch4)
        {
            // Puts the first character in the lowest byte, so FOURCC('A','B','C','D') =
            // 0x44434241. A character above 255 would spill into the neighbouring byte, so only
            // 8-bit characters give a clean code.
            return ((uint)ch1) | ((uint)ch2 << 8) | ((uint)ch3 << 16) | ((uint)ch4 << 24);
        }
        // OID 변환기능
        public static bool ConvertbyteOIDTostrOID(ref string strOID, byte[] byteOID)
        {
            // Only a 10-byte array is converted, to 20 uppercase hex digits: bytes 0x1F, 0x00
            // begin "1F00". Any other length leaves strOID unchanged but still returns true, and a
            // null array throws.
            if (byteOID.GetLength(0) == 10)
            {
                StringBuilder sbOID = new StringBuilder();
                for (int i = 0; i < 10; i++)
                {
                    string strHex = string.Format("{0:X2}", byteOID[i]);
                    sbOID.Append(strHex);
                }
                strOID = sbOID.ToString();
            }
            return true;
        }
        public static bool ConvertstrOIDTbyteOID(ref byte[] byteOID, string strOID)
        {
            // Reverse of the method above: exactly 20 characters are read as ten two-digit hex
            // bytes into a new array. Any other length leaves byteOID as it was and still returns
            // true, and non-hex text throws FormatException to the caller.
            if (string.IsNullOrEmpty(strOID) == false && strOID.Length == 20)
            {
                // 초기화
                byteOID = new byte[10];
                // i moves two characters per byte while j moves one array slot, so i = 2j on every
                // pass.
                for (int i=0,j=0; i<20;)
                {
                    string strHex = strOID.Substring(i, 2);
                    byteOID[j] = byte.Parse(strHex, System.Globalization.NumberStyles.HexNumber);
                    i += 2;
                    j+=1;
                }
            }
            return true;
        }

        // BaseUnit에서 MAC 주소를 파싱하여 OID를 구함
        // BaseUnit의 NetInfo.m_strMacAddr 은 반드시 00:00:00:00:00:00 형식 이어야 한다.
        public static byte[] GetOIDFromBaseUnit(BaseUnit unit)
        {
            // The OID layout is byte 0 for the device kind, bytes 1–6 for the MAC, byte 7 = 1 and
            // bytes 8–9 = 0. A null unit, or one that is neither a BaseComponent nor a Camera,
            // yields ten zero bytes.
            byte[] bytearrOID = new byte[10];
            
            if (unit == null)
            {
                return bytearrOID;
            }

            // BaseComponent is tested first, so a unit that is both uses the BaseComponent network
            // info.
            NetworkInfo netinfo = (unit is BaseComponent) ? ((BaseComponent)unit).NetInfo : ((unit is Camera) ? ((Camera)unit).NetInfo : null);
            if (netinfo != null)
            {
                //  mac 주소를 구해온 후 ':'을 제거한다.
                string strMac = netinfo.m_strMacAddress;
                // After the colons are removed, the text must hold at least 12 hex digits; a
                // shorter or non-hex MAC throws from Substring or byte.Parse to the caller.
                string strMacTerm = strMac.Replace(":", "");


                bytearrOID[0] = 0; // BYTE Dev; 0
                bytearrOID[1] = byte.Parse(strMacTerm.Substring(0, 2), System.Globalization.NumberStyles.HexNumber); // BYTE MACAddr[6];는 2자리씩 끊는다.
                bytearrOID[2] = byte.Parse(strMacTerm.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                bytearrOID[3] = byte.Parse(strMacTerm.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                bytearrOID[4] = byte.Parse(strMacTerm.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
                bytearrOID[5] = byte.Parse(strMacTerm.Substring(8, 2), System.Globalization.NumberStyles.HexNumber);
                bytearrOID[6] = byte.Parse(strMacTerm.Substring(10, 2), System.Globalization.NumberStyles.HexNumber);
                bytearrOID[7] = 1; // BYTE CIdx; 1
                bytearrOID[8] = 0; // BYTE SIdx; 0
                // Byte 0 is then overwritten according to the unit's class; a MediaGateway, or any
                // kind not listed, keeps 0. The type tests run in order, so the first class that
                // matches decides.
                bytearrOID[9] = 0; // BYTE NetNum; 0
                // unit 별 장치 타입 정하기

                if (unit is DecoderServer)
                {
                    // Decoder
                    bytearrOID[0] = 0x1F;
                }
                else if (unit is VideoWall)
                {
                    // VideoWall
                    bytearrOID[0] = 0x21;
                }
                else if (unit is MediaGateway)
                {
                    // MG
                }
                else if (unit is Vmg)
                {
                    // VMM, VMD
                    bytearrOID[0] = 0xf0;
                }
            }

            return bytearrOID;
        }

        // OID비교
        public static int CompareOID(byte[] btOID1, byte[] btOID2)
        {
            // Returns XMAN_ERR_OK only when the lengths and every byte match. Different lengths
            // give the invalid-parameter code and the first differing byte gives the not-found
            // code, so callers must compare against OK rather than read the result as a bool.
            if (btOID1.Length != btOID2.Length)
            {
                return (int)ERROR_CODE.XMAN_ERR_INVALID_PARAMETER;
            }

            for (int i = 0; i < btOID1.Length; i++)
            {
                if (btOID1[i] != btOID2[i])
                {
                    return (int)ERROR_CODE.XMAN_ERR_OTHER_OID_NOT_FOUND;
                }
            }
            return (int)ERROR_CODE.XMAN_ERR_OK;
        }

        public static bool CompareObject(object obj1, object obj2)
        {
            MemoryStream ms1 = null;
            MemoryStream ms2 = null;

            try
            {
                // Decides equality by serialized bytes: both objects go through BinaryFormatter
                // and the two streams are compared byte by byte. Each object's type must be
                // serializable, or serialization throws and the result is false. Equal values in
                // different types also differ, because the type name is part of the stream.
                ms1 = new MemoryStream();
                IFormatter ser = new BinaryFormatter();
                ser.Serialize(ms1, obj1);

                ms2 = new MemoryStream();
                ser.Serialize(ms2, obj2);

                byte[] arr1 = ms1.ToArray();
                byte[] arr2 = ms2.ToArray();

                
                if (arr1.Length != arr2.Length)
                {
                    return false;
                }

                for (int i = 0; i < arr1.Length; i++)
                {
                    if (arr1[i] != arr2[i])
                    {
                        return false;
                    }

                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] CommUtil.CompareObject : " + ex.Message);
                return false;
            }
            finally
            {
                // Both streams are released even when the first serialization throws.
                if (ms1 != null) ms1.Dispose();
                if (ms2 != null) ms2.Dispose();
            }

            return true;
        }

        public static string ExtractFileName(string strFilePath)
        {
            // Returns the text after the last backslash; with no backslash, LastIndexOf gives -1
            // and the whole string comes back. Forward slashes are not treated as separators.
            return strFilePath.Substring(strFilePath.LastIndexOf(@"\") + 1);
        }

        // NVR, VideoWall, Decoder Server 에서 주로 사용하므로 common 에서 한곳으로 모음
        public static string GetDefaultFont()
        {
            // The Japanese language setting gets its own font name; every other language gets the
            // same fixed default.
            LANGUAGE_TYPE nLanguageType = Language.GetInstance().nLanguageType;

            if (nLanguageType == LANGUAGE_TYPE.JAPANESE)
            {
                return "MS UI GOTHIC";
            }
            return "Tahoma";
        }

        public static string GetDefaultFont_Arial()
        {
            // Makes the same Japanese choice as GetDefaultFont but returns a different name for
            // all other languages.
            LANGUAGE_TYPE nLanguageType = Language.GetInstance().nLanguageType;

            if (nLanguageType == LANGUAGE_TYPE.JAPANESE)
            {
                return "MS UI GOTHIC";
            }
            return "Arial";
        }


        /// <summary>
        /// Cumulative days before each month: column m holds the days in months 1 to m, row 0 for
        /// common years and row 1 for leap years. So [0,2] = 31 + 28 = 59 and [1,2] = 60, and
        /// column 12 holds the year length.
        /// </summary>
        private static int[,] _TIME_MONTHDAY = { { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334, 365 }, //평년
                                                       { 0, 31, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335, 366 } };

        /// <summary>
        /// Seconds per unit, used by the time conversions below.
        /// </summary>
        private static int _TIME_SECOND = 1;
        private static int _TIME_MINUTE = 60;
        private static int _TIME_HOUR = 3600;
        private static int _TIME_DAY = 86400;

      
        // 월별 일수를 알려줌
        // y - year, m - month(값의 범위 1~12: 1월 ~ 12월)
        public static int GetMonthDays(int y, int m)
        {
            // Uses the Gregorian rule: a leap year is divisible by 4 but not by 100, or divisible
            // by 400, so February has 28 days in 1900 and 29 in 2000. A month outside 1–12 returns
            // 0.
            switch (m)
            {
                case 1: case 3: case 5: case 7: case 8: case 10: case 12:
                    return 31;

                case 4: case 6: case 9: case 11:
                    return 30;

                case 2:
                    return ((y % 4 == 0 && y % 100 != 0) || (y % 400 == 0)) ? 29 : 28;

                default:
                    return 0;    // Error
            }
        }

        // time_t 형태를 SYSTEM_TIME으로 바꿔줌
        public static SYSTEM_TIME ConvertLocalTimeTToSystemTime(uint nTime)
        {
            // Converts without the daylight-saving flag.
            return ConvertLocalTimeTToSystemTime(nTime, false);
        }
        /// <summary>
        /// Splits a seconds count into calendar fields with no time-zone shift; with bDST, one hour
        /// is added first and the struct's bDST is set. Time 0 comes out as year 1970, month 1, day
        /// 1, 00:00:00, and 86399 as 23:59:59 of that day.
        /// </summary>
        public static SYSTEM_TIME ConvertLocalTimeTToSystemTime(uint nTime, bool bDST)
        {
            SYSTEM_TIME SystemTime = new SYSTEM_TIME();
            SystemTime.wYear = SystemTime.wMonth = SystemTime.wDay = SystemTime.wHour = SystemTime.wMinute =
                SystemTime.wSecond = 0;
            if (bDST == true)
            {
                nTime += (uint)_TIME_HOUR;
                SystemTime.bDST = 1;
            }

            // Remaind is the second within the day. JDay is a day number on the same scale as the
            // per-year totals below; for time 0 it is 719528.
            int Remaind = (int)nTime % _TIME_DAY;
            int JDay = (int)nTime / _TIME_DAY + 719527 + 1;   // 719527: 1970년, 8731 ~ 9130, 9131(1969/12/31 00::00:00) - 400(1970/1/1 00:00:00)

            // First guesses the year from 365-day years, then lowers it by the leap days passed.
            // For time 0, 719528/365 gives 1971, and subtracting 477/365 = 1 gives 1970.
            int Year = JDay / 365;
            int dwLeapYear = (Year - 1) / 4 - (Year - 1) / 100 + (Year - 1) / 400;

            Year -= (dwLeapYear / 365);
            int add = 1;

            while (JDay != 0)
            {
                Year = (Year > 0) ? Year : 0;

                // Day number at the start of Year. The loop only ever steps Year down, until JDay
                // reaches this value; for time 0, Year 1970 gives 719527 ≤ 719528, so the loop
                // stops at once.
                dwLeapYear = (Year) * 365 + ((Year - 1) / 4) - ((Year - 1) / 100) + ((Year - 1) / 400);
                if (JDay >= dwLeapYear)
                    break;

                add = (JDay < dwLeapYear) ? -1 : 1;
                Year += add;
            }

            // Leaves JDay as the 1-based day of the year: 719528 − 719527 = 1 for time 0.
            JDay -= ((Year) * 365 + ((Year - 1) / 4) - ((Year - 1) / 100) + ((Year - 1) / 400));

            int nLeap;

            if (Year % 400 == 0 || ((Year % 4 == 0) && (Year % 100 != 0))) nLeap = 1;
            else nLeap = 0;

            // A zero day means the count landed on the previous year's last day, so the year is
            // stepped back.
            if (JDay == 0)
            {
                Year--;
                JDay = 365 + nLeap;
            }

            SystemTime.wYear = (short)Year;

            if (JDay > 0)
            {
                // This is a binary-style search over the cumulative month table. Row nLeap selects
                // the leap or common-year totals, and month m is the first one whose running total
                // reaches JDay.
                if (_TIME_MONTHDAY[nLeap, 4] >= JDay)
                {
                    if (_TIME_MONTHDAY[nLeap, 1] >= JDay)
                        SystemTime.wMonth = 1;
                    else if (_TIME_MONTHDAY[nLeap, 2] >= JDay)
                        SystemTime.wMonth = 2;
                    else if (_TIME_MONTHDAY[nLeap, 3] >= JDay)
                        SystemTime.wMonth = 3;
                    else
                        SystemTime.wMonth = 4;
                }
                else
                {
                    if (_TIME_MONTHDAY[nLeap, 8] >= JDay)
                    {
                        if (_TIME_MONTHDAY[nLeap, 5] >= JDay)
                            SystemTime.wMonth = 5;
                        else if (_TIME_MONTHDAY[nLeap, 6] >= JDay)
                            SystemTime.wMonth = 6;
                        else if (_TIME_MONTHDAY[nLeap, 7] >= JDay)
                            SystemTime.wMonth = 7;
                        else
                            SystemTime.wMonth = 8;
                    }
                    else
                    {
                        if (_TIME_MONTHDAY[nLeap, 9] >= JDay)
                            SystemTime.wMonth = 9;
                        else if (_TIME_MONTHDAY[nLeap, 10] >= JDay)
                            SystemTime.wMonth = 10;
                        else if (_TIME_MONTHDAY[nLeap, 11] >= JDay)
                            SystemTime.wMonth = 11;
                        else
                            SystemTime.wMonth = 12;
                    }
                }
            }

            // Subtracting the days before the month leaves the day of the month. Day of year 60 in
            // a common year falls in month 3, since 59 < 60 ≤ 90, and becomes day 1.
            JDay -= _TIME_MONTHDAY[nLeap, SystemTime.wMonth - 1];
            SystemTime.wDay = (byte)JDay;

            // Second, minute and hour are peeled off Remaind by repeated division: 3725 gives 5 s,
            // then 2 min, then 1 h.
            SystemTime.wSecond = (byte)(Remaind % _TIME_MINUTE);

            Remaind /= _TIME_MINUTE;

            SystemTime.wMinute = (byte)(Remaind % _TIME_MINUTE);

            Remaind /= _TIME_MINUTE;

            SystemTime.wHour = (byte)(Remaind % 24);
            Remaind /= 24;
            return SystemTime;
        }

        // SYSTEM_TIME strcture를 time_t로 바꾸기
        public static uint ConvertSystemTimeToTimeT(SYSTEM_TIME sTime, int nTimeOffset)
        {
            if (sTime.wYear < 1970 && sTime.wMonth < 1) return 0;

            int res = 0;
            int leaps = sTime.wYear - 1;
            // cntday counts the days from 1970 to the start of wYear, minus one; adding the days
            // before the month and the 1-based day gives days since 1970. For 1970, 1970×365 + 492
            // − 19 + 4 − 719528 = −1, and month 1, day 1 brings it to 0.
            int cntday = (sTime.wYear * 365 + leaps / 4 - leaps / 100 + leaps / 400) - 719528;

            int n;
            if (sTime.wYear % 400 == 0 || ((sTime.wYear % 4 == 0) && (sTime.wYear % 100 != 0)))
                n = 1;
            else
                n = 0;
            if (n > 0)
            {
                cntday += _TIME_MONTHDAY[1, sTime.wMonth - 1] + sTime.wDay;
            }
            else
            {
                cntday += _TIME_MONTHDAY[0, sTime.wMonth - 1] + sTime.wDay;
            }

            // nTimeOffset is subtracted next, so it must be the zone's offset in seconds east of
            // UTC. Year 1970, month 1, day 2 at 00:00 with an offset of 32400 gives 86400 − 32400
            // = 54000.
            res = cntday * _TIME_DAY + _TIME_HOUR * sTime.wHour + _TIME_MINUTE * sTime.wMinute + _TIME_SECOND * sTime.wSecond;

            // 현재 PC 시간대로 나타낸 것이므로.....
            res -= nTimeOffset;

            // 서머타임 체크
            if (sTime.bDST == 1)
            {
                // A time marked as daylight saving is one hour ahead of standard time, so that
                // hour is taken off.
                res -= 60 * _TIME_MINUTE;
            }

            // The int result is cast to uint, so a moment before 1970 UTC wraps to a large value
            // instead of going negative.
            return (uint)res;
        }


        // SYSTEM_TIME 구조체를 time_t로 바꾼 다음 UTC DateTime으로 반환한다.
        public static DateTime ConvertSystemTimeToUTCDateTime(SYSTEM_TIME sTime, int nTimeOffset)
        {
            // Converts a local SYSTEM_TIME to a UTC DateTime in two steps: first to a UTC seconds
            // count using the given offset, then to a DateTime of kind Utc.
            uint oldNormalCode = ConvertSystemTimeToTimeT(sTime, nTimeOffset);
            return ConvertTimeTToDateTime(oldNormalCode, DateTimeKind.Utc);
        }

        // 로컬 시간으로 변환하지 않음
        public static uint ConvertSystemTimeToLocalTimeT(SYSTEM_TIME sTime)
        {
            // Returns 0 when the year, month and day are all at or below 1970, 1 and 1, which
            // covers year 1970, month 1, day 1 itself and a zeroed struct. Otherwise it counts
            // days as ConvertSystemTimeToTimeT does but applies no zone offset; the daylight hour
            // is still removed.
            if (sTime.wYear <= 1970 && sTime.wMonth <= 1 && sTime.wDay <= 1) return 0;

            int res = 0;
            int leaps = sTime.wYear - 1;
            int cntday = (sTime.wYear * 365 + leaps / 4 - leaps / 100 + leaps / 400) - 719528;

            int n;
            if (sTime.wYear % 400 == 0 || ((sTime.wYear % 4 == 0) && (sTime.wYear % 100 != 0)))
                n = 1;
            else
                n = 0;
            if (n > 0)
            {
                cntday += _TIME_MONTHDAY[1, sTime.wMonth - 1] + sTime.wDay;
            }
            else
            {
                cntday += _TIME_MONTHDAY[0, sTime.wMonth - 1] + sTime.wDay;
            }

            res = cntday * _TIME_DAY + _TIME_HOUR * sTime.wHour + _TIME_MINUTE * sTime.wMinute + _TIME_SECOND * sTime.wSecond;

            // 서머타임 체크
            if (sTime.bDST == 1)
            {
                res -= 60 * _TIME_MINUTE;
            }

            return (uint)res;
        }

        // DateTime 구조체를 time_t로 바꿈
        // NX, VX, DX, KX
        public static long ConvertDateTimeToTimeT(DateTime dt)
        {
            // DateTime subtraction ignores Kind, so tsFrom1970 is the plain wall-clock difference
            // from the 1970 start.
            TimeSpan tsFrom1970 = dt.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0));// 동안(duration)
            
            if (dt.Kind == DateTimeKind.Utc)
            {
                // A UTC value is already on the epoch scale.
                return (int)(tsFrom1970.Ticks / TimeSpan.TicksPerSecond);
            }
            else
            {
                TimeSpan tsUtcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(dt);
                // A local or unspecified value has the machine's UTC offset at that moment
                // removed: 09:00 on the first day at UTC+9 gives 32400 − 32400 = 0.
                return (int)((tsFrom1970.Ticks - tsUtcOffset.Ticks) / TimeSpan.TicksPerSecond);
            }
        }

        public static DateTime ConvertTimeTToDateTime(long tTime, DateTimeKind Kind)
        {
            // Seconds are added to the 1970 UTC start. Kind Utc returns that value; any other
            // Kind, Unspecified included, is converted to machine local time.
            DateTime dt = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dt = dt.AddTicks(tTime * TimeSpan.TicksPerSecond);

            if (Kind == DateTimeKind.Utc)
            {
                return dt;
            }

            return System.TimeZoneInfo.ConvertTime(dt, TimeZoneInfo.Local);
        }

        // DateTime 구조체를 time_t로 바꿈
        public static long ConvertDateTimeToLocalTimeT(DateTime dt)
        {
            // Counts wall-clock seconds since the 1970 start with no offset applied; it is the
            // DateTime counterpart of ConvertSystemTimeToLocalTimeT.
            TimeSpan tsFrom1970 = dt.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0));// 동안(duration)

            return (int)(tsFrom1970.Ticks / TimeSpan.TicksPerSecond);   // 동안을 초로 바꿈
        }

        // 플랫폼
        // SSM에서 사용하는 로컬라이징 기능 통합
        public static LANGUAGE_TYPE GetOSLanguage()
        {
            // Maps the UI culture's two-letter code to a language. Both Norwegian codes map to one
            // value, and any code not listed falls back to English.
            CultureInfo ci = CultureInfo.CurrentUICulture;

            if (ci.TwoLetterISOLanguageName == "en")
            {
                return LANGUAGE_TYPE.ENGLISH;
            }
            else if (ci.TwoLetterISOLanguageName == "ko")
            {
                return LANGUAGE_TYPE.KOREAN;
            }
            else if (ci.TwoLetterISOLanguageName == "zh")
            {
                return LANGUAGE_TYPE.CHINESE;
            }
            else if (ci.TwoLetterISOLanguageName == "hr")
            {
                return LANGUAGE_TYPE.CROATIAN;
            }
            else if (ci.TwoLetterISOLanguageName == "cs")
            {
                return LANGUAGE_TYPE.CZECH;
            }
            else if (ci.TwoLetterISOLanguageName == "da")
            {
                return LANGUAGE_TYPE.DANISH;
            }
            else if (ci.TwoLetterISOLanguageName == "fr")
            {
                return LANGUAGE_TYPE.FRENCH;
            }
            else if (ci.TwoLetterISOLanguageName == "de")
            {
                return LANGUAGE_TYPE.GERMAN;
            }
            else if (ci.TwoLetterISOLanguageName == "el")
            {
                return LANGUAGE_TYPE.GREEK;
            }
            else if (ci.TwoLetterISOLanguageName == "hu")
            {
                return LANGUAGE_TYPE.HUNGARIAN;
            }
            else if (ci.TwoLetterISOLanguageName == "it")
            {
                return LANGUAGE_TYPE.ITALIAN;
            }
            else if (ci.TwoLetterISOLanguageName == "ja")
            {
                return LANGUAGE_TYPE.JAPANESE;
            }
            else if (ci.TwoLetterISOLanguageName == "pl")
            {
                return LANGUAGE_TYPE.POLISH;
            }
            else if (ci.TwoLetterISOLanguageName == "pt")
            {
                return LANGUAGE_TYPE.PORTUGUESE;
            }
            else if (ci.TwoLetterISOLanguageName == "ro")
            {
                return LANGUAGE_TYPE.ROMANIAN;
            }
            else if (ci.TwoLetterISOLanguageName == "ru")
            {
                return LANGUAGE_TYPE.RUSSIAN;
            }
            else if (ci.TwoLetterISOLanguageName == "sr")
            {
                return LANGUAGE_TYPE.SERBIAN;
            }
            else if (ci.TwoLetterISOLanguageName == "es")
            {
                return LANGUAGE_TYPE.SPANISH;
            }
            else if (ci.TwoLetterISOLanguageName == "sv")
            {
                return LANGUAGE_TYPE.SWEDISH;
            }
            else if (ci.TwoLetterISOLanguageName == "tr")
            {
                return LANGUAGE_TYPE.TURKISH;
            }
            else if (ci.TwoLetterISOLanguageName == "nl")
            {
                return LANGUAGE_TYPE.DUTCH;
            }
            else if (ci.TwoLetterISOLanguageName == "nb" || ci.TwoLetterISOLanguageName == "nn")
            {
                return LANGUAGE_TYPE.NORWEGIAN;
            }
            else if (ci.TwoLetterISOLanguageName == "fi")
            {
                return LANGUAGE_TYPE.FINNISH;
            }

            return LANGUAGE_TYPE.ENGLISH;
        } //LANGUAGE_TYPE GetOSLanguage()

        /// <summary>
        /// Fills Info from two HKLM trees. Each numeric subkey of the device-ID key becomes a
        /// DeviceID with its SPPath, and each vendor and device subkey pair under the vendor key
        /// becomes a Vendor. Both lists are cleared first. A missing top key returns the registry
        /// error; any exception stops reading, keeps whatever was gathered, and the method still
        /// returns OK.
        /// </summary>
        public static int GetRegistryInfo(ref CommonLib.Control.RegInfo Info)
        {
            string strRegKey = "";
            string strBuf = "";

            try
            {
                // 레지스트리에서 Read
                Info.m_lstDeviceID.Clear();
                Info.m_lstVendor.Clear();

                //////
                // Device ID
                strRegKey = @"Software\Quavilor\Velnelor\TSM-2100\XNS\Device ID";
                RegistryKey registry = Registry.LocalMachine.OpenSubKey(strRegKey);
                if (registry == null) return (int)ERROR_CODE.XMAN_ERR_FAIL_REGISTRY;
                foreach (string strValue in registry.GetSubKeyNames())
                {
                    RegistryKey registrySub = registry.OpenSubKey(strValue);
                    if (registrySub != null)
                    {
                        CommonLib.Control.DeviceID id = new CommonLib.Control.DeviceID();
                        // Subkey names must be decimal integers; any other name throws and ends
                        // the whole read.
                        id.m_nDeviceID = Int32.Parse(strValue);
                        // A device-ID subkey without SPPath gives null, so ToString throws and
                        // ends the read as well.
                        id.m_strSPPath = registrySub.GetValue("SPPath").ToString();
                        Info.m_lstDeviceID.Add(id);
                        registrySub.Close();
                    }
                }
                registry.Close();

                //////
                // Vendor ID
                strRegKey = @"Software\Quavilor\Velnelor\TSM-2100\XNS\Vendor";
                RegistryKey registryVendor = Registry.LocalMachine.OpenSubKey(strRegKey);
                // Reached only after the device-ID list is filled, so a missing vendor key returns
                // the error with that list already populated.
                if (registryVendor == null) return (int)ERROR_CODE.XMAN_ERR_FAIL_REGISTRY;
                foreach (string strVendor in registryVendor.GetSubKeyNames())
                {
                    RegistryKey registryType = registryVendor.OpenSubKey(strVendor);
                    if (registryType != null)
                    {
                        foreach (string strType in registryType.GetSubKeyNames())
                        {
                            CommonLib.Control.Vendor vendor = new CommonLib.Control.Vendor();
                            vendor.m_strVendorName = strVendor;
                            vendor.m_strDeviceName = strType;

                            RegistryKey registryDevice = registryType.OpenSubKey(strType);
                            if (registryDevice != null)
                            {
                                strBuf = registryDevice.GetValue("Device ID", "No Value").ToString();
                                if (strBuf == "No Value")
                                {
                                    // A device with no Device ID value is skipped entirely and not
                                    // added to the list.
                                    continue;
                                }
                                // Device ID, and Update when it is present, must be integer text;
                                // anything else throws and ends the read.
                                vendor.m_nDeviceID = Int32.Parse(strBuf);

                                strBuf = registryDevice.GetValue("Address Type", "No Value").ToString();
                                if (strBuf != "No Value")
                                {
                                    // Each optional text value below defaults to "" when it is
                                    // missing.
                                    vendor.m_strAddressType = strBuf;
                                }
                                else
                                {
                                    vendor.m_strAddressType = "";
                                }

                                strBuf = registryDevice.GetValue("IP", "No Value").ToString();
                                if (strBuf != "No Value")
                                {
                                    vendor.m_strIP = strBuf;
                                }
                                else
                                {
                                    vendor.m_strIP = "";
                                }

                                strBuf = registryDevice.GetValue("URL", "No Value").ToString();
                                if (strBuf != "No Value")
                                {
                                    vendor.m_strURL = strBuf;
                                }
                                else
                                {
                                    vendor.m_strURL = "";
                                }

                                strBuf = registryDevice.GetValue("Quavilor DDNS", "No Value").ToString();
                                if (strBuf != "No Value")
                                {
                                    vendor.m_strQuavilorDDNS = strBuf;
                                }
                                else
                                {
                                    vendor.m_strQuavilorDDNS = "";
                                }

                                strBuf = registryDevice.GetValue("dalbeRex DDNS", "No Value").ToString();
                                if (strBuf != "No Value")
                                {
                                    vendor.m_striPOLiSDDNS = strBuf;
                                }
                                else
                                {
                                    vendor.m_striPOLiSDDNS = "";
                                }

                                strBuf = registryDevice.GetValue("Setup Type", "No Value").ToString();
                                if (strBuf != "No Value")
                                {
                                    vendor.m_strSetup = strBuf;
                                }
                                else
                                {
                                    vendor.m_strSetup = "";
                                }

                                strBuf = registryDevice.GetValue("Update", "No Value").ToString();
                                if (strBuf != "No Value")
                                {
                                    vendor.m_nUpdate = Int32.Parse(strBuf);
                                }
                                else
                                {
                                    vendor.m_nUpdate = 0;
                                }

                                registryDevice.Close();
                            }
                            // A device subkey that cannot be opened still adds a Vendor with only
                            // its two names filled.
                            Info.m_lstVendor.Add(vendor);
                        }
                        registryType.Close();
                    }
                }
                registryVendor.Close();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message + String.Format("\n[ERROR] Failed to read Regisry for dalbeRex ConsoleStudio!"));
            }

            return (int)ERROR_CODE.XMAN_ERR_OK;
        } //int XGetRegistryInfo(XREG_INFORM* pInfo)

        // XmanApi.dll 의 lockedDataCount 시퀀스 번호 반환 함수
        private static uint g_nSeqID = 0;
        /// <summary>
        /// Uses pre-increment, so the first call returns 1; after 4,294,967,295 the counter wraps
        /// to 0 in the default unchecked context.
        /// </summary>
        public static uint GetNextSeqID()
        {
            return ++g_nSeqID;
        }

        /// <summary>
        /// Builds "tsm base64(sessionID:hex)", where hex is the lowercase HMAC-SHA256 of "url:time"
        /// keyed by key, with all text encoded as UTF-8. An empty session ID is sent as "0".
        /// </summary>
        public static string GenerateHttpAuthorization_V2(string tsm, string sessionID, string url, string time, string key, string userID)
        {
            if (sessionID == "")
            {
                sessionID = "0";
            }

            byte[] rgbText = UTF8Encoding.UTF8.GetBytes(url + ":" + time);
            byte[] byteKey = UTF8Encoding.UTF8.GetBytes(key);

            HMACSHA256 hmacsha256 = new HMACSHA256(byteKey);
            // The return value of ComputeHash is not kept; the Hash property holds the same 32
            // bytes afterwards.
            hmacsha256.ComputeHash(rgbText);

            StringBuilder hex = new StringBuilder(hmacsha256.Hash.Length * 2);
            // x2 writes two lowercase digits per byte, so the 32 bytes become 64 characters.
            foreach (byte b in hmacsha256.Hash)
                hex.AppendFormat("{0:x2}", b);

            hmacsha256.Dispose();
            return tsm + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(sessionID + ":" + hex.ToString()));
        }

        /// <summary>
        /// Same shape as the V2 form, but with userID before the colon. The url, time and key bytes
        /// come from Encoding.Default, the system ANSI code page on the .NET Framework, so the two
        /// forms agree only for ASCII input.
        /// </summary>
        public static string GenerateHttpAuthorization(string tsm, string userID, string url, string time, string key)
        {
            byte[] rgbText = Encoding.Default.GetBytes(url + ":" + time);
            byte[] byteKey = Encoding.Default.GetBytes(key);

            HMACSHA256 hmacsha256 = new HMACSHA256(byteKey);
            hmacsha256.ComputeHash(rgbText);

            StringBuilder hex = new StringBuilder(hmacsha256.Hash.Length * 2);
            foreach (byte b in hmacsha256.Hash)
                hex.AppendFormat("{0:x2}", b);

            hmacsha256.Dispose();
            return tsm + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userID + ":" + hex.ToString()));
        }

        public static void FormLocate_MonitorCenter(Form ThisForm, Screen ParentScreen)
        {
            
            // Centres on the given screen's full bounds, including any taskbar area; null means
            // the primary screen. An 800×600 form on a 1920×1080 screen at X 1920 gets Left 1920 +
            // 560 = 2480 and Top 240 plus the screen's Y.
            if (ParentScreen != null)
            {
                ThisForm.Left = ParentScreen.Bounds.X + ((ParentScreen.Bounds.Width - ThisForm.Width) / 2);
                ThisForm.Top = ((ParentScreen.Bounds.Height - ThisForm.Height) / 2) + ParentScreen.Bounds.Y;
            }
            else
            {
                ThisForm.Left = Screen.PrimaryScreen.Bounds.X + ((Screen.PrimaryScreen.Bounds.Width - ThisForm.Width) / 2);
                ThisForm.Top = ((Screen.PrimaryScreen.Bounds.Height - ThisForm.Height) / 2) + Screen.PrimaryScreen.Bounds.Y;
            }
        }

        public static bool ParseStrings(string strData, char charSeparator, ref List<string> target)
        {
            try
            {
                // Split keeps empty pieces, so "a,,b" adds "a", "", "b". Pieces are appended to
                // what target already holds, and a null string or a null list throws into the
                // catch.
                string[] arrayStrings = strData.Split(charSeparator);

                for (int i = 0; i < arrayStrings.Length; ++i)
                {
                    target.Add(arrayStrings[i]);
                }

                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("[ParseStrings] Error " + e.Message);
                return false;
            }
        }


        public static void SetCenterParent(Form ThisForm, int nParentX, int nParentY, int nParentWidth, int nParentHeight)
        {
            // First centres on the given parent rectangle; a form larger than the parent gets a
            // negative offset.
            int X = nParentX + ((nParentWidth - ThisForm.Width) / 2);
            int Y = nParentY + ((nParentHeight - ThisForm.Height) / 2);
            ThisForm.Left = X;
            ThisForm.Top = Y;

            bool bLeftTop = false;
            bool bRightTop = false;
            bool bLeftBottom = false;
            bool bRightBottom = false;

            // Tests each form corner against every screen, edges included. Each corner may lie on
            // a different screen, so a form spanning two side-by-side monitors still passes.
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                if (ThisForm.Bounds.Left >= Screen.AllScreens[i].Bounds.Left)
                {
                    if (ThisForm.Bounds.Left <= Screen.AllScreens[i].Bounds.Right)
                    {
                        if (ThisForm.Bounds.Top >= Screen.AllScreens[i].Bounds.Top)
                        {
                            if (ThisForm.Bounds.Top <= Screen.AllScreens[i].Bounds.Bottom)
                            {
                                bLeftTop = true;
                            }
                        }
                    }
                }

                if (ThisForm.Bounds.Right >= Screen.AllScreens[i].Bounds.Left)
                {
                    if (ThisForm.Bounds.Right <= Screen.AllScreens[i].Bounds.Right)
                    {
                        if (ThisForm.Bounds.Top >= Screen.AllScreens[i].Bounds.Top)
                        {
                            if (ThisForm.Bounds.Top <= Screen.AllScreens[i].Bounds.Bottom)
                            {
                                bRightTop = true;
                            }
                        }
                    }
                }

                if (ThisForm.Bounds.Left >= Screen.AllScreens[i].Bounds.Left)
                {
                    if (ThisForm.Bounds.Left <= Screen.AllScreens[i].Bounds.Right)
                    {
                        if (ThisForm.Bounds.Bottom >= Screen.AllScreens[i].Bounds.Top)
                        {
                            if (ThisForm.Bounds.Bottom <= Screen.AllScreens[i].Bounds.Bottom)
                            {
                                bLeftBottom = true;
                            }
                        }
                    }
                }

                if (ThisForm.Bounds.Right >= Screen.AllScreens[i].Bounds.Left)
                {
                    if (ThisForm.Bounds.Right <= Screen.AllScreens[i].Bounds.Right)
                    {
                        if (ThisForm.Bounds.Bottom >= Screen.AllScreens[i].Bounds.Top)
                        {
                            if (ThisForm.Bounds.Bottom <= Screen.AllScreens[i].Bounds.Bottom)
                            {
                                bRightBottom = true;
                            }
                        }
                    }
                }
            }

            // If any corner lies off every screen, the form is recentred on the primary screen
            // instead.
            if (bLeftTop == false || bRightTop == false || bLeftBottom == false || bRightBottom == false)
            {
                ThisForm.Left = Screen.PrimaryScreen.Bounds.X + ((Screen.PrimaryScreen.Bounds.Width - ThisForm.Width) / 2);
                ThisForm.Top = ((Screen.PrimaryScreen.Bounds.Height - ThisForm.Height) / 2);
            }
        }

        // 서비스 이름 설정
        public static String sServiceName = "NULL";
        /// <summary>
        /// Stores the service name for the process; until it is set, the field holds the literal
        /// text "NULL", not a null reference.
        /// </summary>
        public static void SetServiceName(string sName)
        {
            sServiceName = sName;
        }

        // 로그 레벨 확인
        private static int g_nLogLevel = -1;
        /// <summary>
        /// Returns the field's current value, which starts at -1.
        /// </summary>
        public static int GetLogLevel()
        {
            return g_nLogLevel;
        }


        // 32bit (4byte expression)    
        // DWord : Unsigned 32-bit (4-byte) integer

        public static uint GetLowWord(uint n32)
        {
            // For 0x12345678 this gives 0x5678, and GetHighWord gives 0x1234.
            return (n32 & 0xFFFF);
        }

        public static uint GetHighWord(uint n32)
        {
            return (n32 & 0xFFFF0000) >> 16;
        }

        // Window Platform 순수 API
        public static Win32API.Platform GetPlatform()
        {
            // Prefers GetNativeSystemInfo on version 5.1 and later, because it reports the real
            // processor architecture even to a 32-bit process running on 64-bit Windows; older
            // systems use GetSystemInfo.
            Win32API.SYSTEM_INFO sysInfo = new Win32API.SYSTEM_INFO();

            // Copy the hardware information to the SYSTEM_INFO structure. 
            // 공식문서상 OsVersion.Version.Major > 5 || (OsVersion.Version.Major == 5 && OsVersion.Version.Minor >=1)
            // XP 64bit, Vista, Windows Server 2003 이상 버전을 대상으로 함.
            if (System.Environment.OSVersion.Version.Major > 5 ||
                (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor >= 1))
            {
                Win32API.GetNativeSystemInfo(ref sysInfo);
            }
            else
            {
                Win32API.GetSystemInfo(ref sysInfo);
            }

            // Any architecture code other than the three listed maps to Unknown.
            switch (sysInfo.wProcessorArchitecture)
            {
                case (ushort)SystemProcessorArchitecture.IA64_ARM64:
                    return Win32API.Platform.IA64;
                case (ushort)SystemProcessorArchitecture.AMD64_x64:
                    return Win32API.Platform.X64;
                case (ushort)SystemProcessorArchitecture.Intel:
                    return Win32API.Platform.X86;
                default:
                    return Win32API.Platform.Unknown;
            }
        }

        public static bool ChangeTilteEnable(string strName)
        {
            // Returns true only for an exact, case-sensitive match with one of these form names;
            // the list is rebuilt on every call.
            List<string> listParentFormName = new List<string>() {
                "LiveViewMan",
                "SearchViewMan",                
                "EventViewMan",
                "InstantViewer",
                "InstantPlayer",
                "FormMultipleMonitor",
                "NoticeViewMan",
                "GoogleMapViewer",
                "PluginViewForm"
            };

            if (listParentFormName.Contains(strName) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds, but does not send, a LOG_INSERT request carrying one log entry. Either uuid
        /// being empty returns null, so callers must check the result before using it.
        /// </summary>
        public static RequestObj InsertCustomLog(SYSTEM_TIME sytTime, LOG_TYPE logType, Guid nUID, Guid nDevUID)
        {
            if (nUID == Guid.Empty || nDevUID == Guid.Empty)
            {
                return null;
            }

            CommonLib.Control.Log newLog = new CommonLib.Control.Log();
            newLog.m_nType = logType;
            // The message is the time as zero-padded year-month-day hour:minute:second followed by
            // a space, so month 3 prints as 03 and year 5 as 0005.
            newLog.m_strLogMsg = String.Format("{0:d04}-{1:d02}-{2:d02} {3:d02}:{4:d02}:{5:d02} ", sytTime.wYear, sytTime.wMonth, sytTime.wDay, sytTime.wHour, sytTime.wMinute, sytTime.wSecond);
            newLog.Uuid = nUID;
            newLog.ParentUuid = nDevUID;
            RequestObj reqObj = new RequestObj();
            reqObj.m_nCommand = REQ_TYPE.LOG_INSERT;
            reqObj.m_lstData.Add(newLog);

            return reqObj;
        }

        // 속도 제어
        // Forward
        public static int GetMaxForwardSpeedCap(CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP speedCap)
        {
            // 최대 값 선정
            int nMaxSpeed = 1;
            // No flags at all returns 0. A non-zero value with no forward flag set, such as
            // backward flags only, returns the starting value 1.
            if ((uint)speedCap == 0)
            {
                // parameter가 0인 경우
                return 0;
            }
            // Flags are tested from slowest to fastest and each match overwrites the result, so
            // the fastest flag that is set wins: F2 | F8 gives 8.
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F1) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F1)
            {
                nMaxSpeed = 1;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F2) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F2)
            {
                nMaxSpeed = 2;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F4) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F4)
            {
                nMaxSpeed = 4;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F8) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F8)
            {
                nMaxSpeed = 8;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F16) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F16)
            {
                nMaxSpeed = 16;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F32) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F32)
            {
                nMaxSpeed = 32;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F64) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F64)
            {
                nMaxSpeed = 64;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F128) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.F128)
            {
                nMaxSpeed = 128;
            }
            return nMaxSpeed;
        }

        // Backward
        public static int GetMaxBackwardSpeedCap(CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP speedCap)
        {
            // 최대 값 선정
            int nMaxSpeed = 1;
            // Scans the backward flags the same way: B1 | B16 gives 16, no flags gives 0, and a
            // value with only forward flags set returns 1.
            if ((uint)speedCap == 0)
            {
                // parameter가 0인 경우
                return 0;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B1) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B1)
            {
                nMaxSpeed = 1;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B2) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B2)
            {
                nMaxSpeed = 2;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B4) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B4)
            {
                nMaxSpeed = 4;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B8) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B8)
            {
                nMaxSpeed = 8;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B16) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B16)
            {
                nMaxSpeed = 16;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B32) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B32)
            {
                nMaxSpeed = 32;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B64) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B64)
            {
                nMaxSpeed = 64;
            }
            if ((speedCap & CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B128) == CommonLib.Channels.Entities.PLAYBACK_SPEED_CAP.B128)
            {
                nMaxSpeed = 128;
            }

            return nMaxSpeed;
        }
        
        // Log를 타입으로 변경함.
        public static EVENT_TYPE GetEventType(CommonLib.Control.Log logInfo)
        {
            // Checks run in this order and the first match returns; a type that matches none of
            // them returns NONE.
            if (logInfo.m_nType == LOG_TYPE.ALARM_IN)
            {
                return EVENT_TYPE.ALARM_IN;
            }
            // Burglary alarms are reported as intrusion events.
            if (logInfo.m_nType == LOG_TYPE.INTRUSION_DETECT || logInfo.m_nType == LOG_TYPE.ID_BURGLARY_ALARM)
            {
                return EVENT_TYPE.INTRUSION_DETECT;
            }
            if (logInfo.m_nType == LOG_TYPE.MOTION_DETECT)
            {
                return EVENT_TYPE.MOTION_DETECT;
            }
            if (logInfo.m_nType == LOG_TYPE.VIDEO_LOSS)
            {
                return EVENT_TYPE.VIDEO_LOSS;
            }
            if (logInfo.m_nType == LOG_TYPE.AUDIO_DETECTION
                || logInfo.m_nType == LOG_TYPE.AUDIO_ANALYTICS_EXPLOSION
                || logInfo.m_nType == LOG_TYPE.AUDIO_ANALYTICS_GLASSBREACK
                || logInfo.m_nType == LOG_TYPE.AUDIO_ANALYTICS_GUNSHOT
                || logInfo.m_nType == LOG_TYPE.AUDIO_ANALYTICS_SCREAM)
            {
                return EVENT_TYPE.AUDIO_DETECT;
            }
            // Every video-analytics kind, defocus included, collapses into one category.
            if (logInfo.m_nType == LOG_TYPE.IV_APPEARING ||
                logInfo.m_nType == LOG_TYPE.IV_CROWDING ||
                logInfo.m_nType == LOG_TYPE.IV_DETECT ||
                logInfo.m_nType == LOG_TYPE.IV_DISAPPEARING ||
                logInfo.m_nType == LOG_TYPE.IV_ENTERING ||
                logInfo.m_nType == LOG_TYPE.IV_EXITING ||
                logInfo.m_nType == LOG_TYPE.IV_FACE_DETECTING ||
                logInfo.m_nType == LOG_TYPE.IV_ILLEGAL_PARKING ||
                logInfo.m_nType == LOG_TYPE.IV_PASSING ||
                logInfo.m_nType == LOG_TYPE.IV_SCENE_CHANGE ||
                logInfo.m_nType == LOG_TYPE.IV_TRACKING ||
                logInfo.m_nType == LOG_TYPE.IV_WRONG_WAY ||
                logInfo.m_nType == LOG_TYPE.DEFOCUSED ||
                logInfo.m_nType == LOG_TYPE.IV_INTRUSION ||
                logInfo.m_nType == LOG_TYPE.IV_LOITERING)
            {
                return EVENT_TYPE.IV_DETECT;
            }
            if (logInfo.m_nType == LOG_TYPE.FOG_DETECTION)
            {
                return EVENT_TYPE.FOG_DETECTION;
            }
            if (logInfo.m_nType == LOG_TYPE.STNT_STATION_BUSY ||
                logInfo.m_nType == LOG_TYPE.STNT_STATION_FREE ||
                logInfo.m_nType == LOG_TYPE.STNT_CALL_CONNECT ||
                logInfo.m_nType == LOG_TYPE.STNT_CALL_DISCONNECT ||
                logInfo.m_nType == LOG_TYPE.STNT_CALL_REQUEST ||
                logInfo.m_nType == LOG_TYPE.STNT_IO_STATUS_CHANGE ||
                logInfo.m_nType == LOG_TYPE.STNT_STATION_OFF)
            {
                return EVENT_TYPE.INTERCOM;
            }
            // Compares numeric values, so every type at or above ESM_EVENT returns EXTERNAL here;
            // the access-control checks below only ever see types whose value is below it.
            if ((uint)logInfo.m_nType >= (uint)LOG_TYPE.ESM_EVENT)
            {
                return EVENT_TYPE.EXTERNAL;
            }
            if (logInfo.m_nType == LOG_TYPE.AC_DOOR ||
                logInfo.m_nType == LOG_TYPE.AC_ACCESS_GRANTED ||
                logInfo.m_nType == LOG_TYPE.AC_ACCESS_DENIED ||
                logInfo.m_nType == LOG_TYPE.AC_INVALID_TIME_SCHEDULE ||
                logInfo.m_nType == LOG_TYPE.AC_ANTIPASS_BACK_ENTRY ||
                logInfo.m_nType == LOG_TYPE.AC_ANTIPASS_BACK_EXIT ||
                logInfo.m_nType == LOG_TYPE.AC_INVALID_PASSWORD ||
                logInfo.m_nType == LOG_TYPE.AC_ACCESS_DOOR_ERROR ||
                logInfo.m_nType == LOG_TYPE.AC_BIOMETRIC_ERROR ||
                logInfo.m_nType == LOG_TYPE.AC_ARM ||
                logInfo.m_nType == LOG_TYPE.AC_DISARM ||
                logInfo.m_nType == LOG_TYPE.AC_OVERTIME_DOOR_OPENED ||
                logInfo.m_nType == LOG_TYPE.AC_OVERTIME_DOOR_CLOSED ||
                logInfo.m_nType == LOG_TYPE.AC_FORCED_DOOR_OPENED ||
                logInfo.m_nType == LOG_TYPE.AC_2Men_TIME ||
                logInfo.m_nType == LOG_TYPE.AC_ACCESS_TRIAL_WHILE_ARMED ||
                logInfo.m_nType == LOG_TYPE.AC_DURESS_ALARM ||
                logInfo.m_nType == LOG_TYPE.AC_IO_STATUS_CHANGE ||
                logInfo.m_nType == LOG_TYPE.AC_INPUT_DISCONNECTED ||
                logInfo.m_nType == LOG_TYPE.AC_INPUT_SIGNAL_OCCURED ||
                logInfo.m_nType == LOG_TYPE.AC_INPUT_SIGNAL_RELEASED)
            {
                // All the access-control kinds above share the alarm-out category.
                return EVENT_TYPE.ALARM_OUT_ON;
            }
            if (logInfo.m_nType == LOG_TYPE.VA_ZONE_DWELLTIME)
            {
                return EVENT_TYPE.VA_ZONE_DWELLTIME;
            }
            if (logInfo.m_nType == LOG_TYPE.VA_ZONE_OCCUPANCY)
            {
                return EVENT_TYPE.VA_ZONE_OCCUPANCY;
            }
            return EVENT_TYPE.NONE;
        }



        /// <summary>The registry root of the SVM programs: "SVM(VMM)\\..." names.</summary>
        public static readonly string m_strSVMRoot = "SVM";
        
        /// <summary>The version text with the given version in front of the build date.</summary>
        public static string GetVersion(string strVersion)
        {
            // Keeps the build-date tail from the first underscore on and puts strVersion in front
            // of it, so "v2" gives "v2_" followed by the six date digits. Without an underscore,
            // only strVersion comes back.
            string strFull = GetVersion();
            int idx = strFull.IndexOf('_');
            return idx >= 0 ? strVersion + strFull.Substring(idx) : strVersion;
        }
        
        /// <summary>The value, or strDefault when it cannot be read.</summary>
        public static bool GetRegValue(string strName, ref string strValue, string strDefault)
        {
            // strDefault replaces whatever the failed read left behind, either "" or the "No
            // Value" marker.
            if (GetRegValue(strName, ref strValue))
                return true;
            strValue = strDefault;
            return false;
        }
        
        /// <summary>The text of a failed request's result code (language file), else the code's name.</summary>
        public static string GetFailMessagefromResCode(RES_CODE nResCode)
        {
            // The numeric code is used as the lookup key, so code 5 is looked up as "5". An empty
            // answer, or one that just echoes "5", falls back to the enum member's name.
            string strText = Language.GetInstance().GetTextByErrorCode(((int)nResCode).ToString());
            return string.IsNullOrEmpty(strText) || strText == ((int)nResCode).ToString() ? nResCode.ToString() : strText;
        }
        
        /// <summary>Whether two camera lists hold the same cameras in the same slots (missing slots count as empty).</summary>
        public static bool CompareCameraUuid(Guid[] arrLeft, Guid[] arrRight)
        {
            // n is the longer length, with null counting as length 0, and positions past the end
            // of the shorter array compare as Guid.Empty. So [A, B] equals [A, B, Empty], null
            // equals an array holding only empty uuids, and [A] differs from [A, B].
            int n = Math.Max(arrLeft == null ? 0 : arrLeft.Length, arrRight == null ? 0 : arrRight.Length);
            for (int i = 0; i < n; i++)
            {
                Guid l = arrLeft != null && i < arrLeft.Length ? arrLeft[i] : Guid.Empty;
                Guid r = arrRight != null && i < arrRight.Length ? arrRight[i] : Guid.Empty;
                if (l != r) return false;
            }
            return true;
        }
    } // end of class CommUtil
} // end of namespace CommonLib
