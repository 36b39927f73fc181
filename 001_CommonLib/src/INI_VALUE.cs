/*
 * Loads program settings from config.ini in the install directory into public static fields, and
 * reads or writes single keys in the current product's section. ReadIniConfig walks the COMMON,
 * CONFIGURATION, CONSOLE and SERVICE_MANAGER sections through GetInitValue, which calls the Win32
 * GetPrivateProfileString and returns a trimmed string, or an empty one on failure. Until
 * ReadIniConfig runs, every field holds the default written here; the same call also overwrites
 * three limits in DEF_VALUE. GetIniValue and SetIniValue take the section from the model type
 * through GetModelSection, and SystemConfig builds on them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonLib
{
    /// <summary>
    /// config.ini 정보를 처리하기 위함.
    /// </summary>
    public class INI_VALUE
    {
        /// <summary>
        /// Copies the value of key in section of the file at path into retVal, using at most size
        /// characters including the terminator, and falls back to def when the key or the file is
        /// missing.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = ("GetPrivateProfileString"))]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string path);
        /// <summary>
        /// Writes or replaces one key; SetIniValue passes the result of this Win32 call back to its
        /// caller unchanged.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string path);

        public static int RECOVER_SESSION_TIME = 0;

        public static bool CONFIG_REGISTER_MORE_MG = false;
        public static bool CONFIG_REGISTER_MORE_FREE_SOLRALIX = false;
        
        public static bool CONFIG_CAMERA_POSITION_ID = false;
        public static bool CONFIG_USE_ABS_POSITION = false;
        public static int CONFIG_CAN_LOAD_NIV_SMV_DB = 0;
        public static int CONFIG_INSTANTVIEWER_SPLIT = 1;
        public static bool CONFIG_LOGSAVEDAY_3YEAR = false;
        public static int TILE_OSD_FONT_SIZE = 9;
        public static int TILE_DEFAULT_SIZE_ON_MAP = 2;
        public static bool DISPLAY_IPS = false;
        public static bool CHECK_MEDIA_STATUS = false;
        public static bool DEFOG = false;
        public static bool STABILIZER = false;
        public static bool SCHEDULE_REPORT = false;
        public static bool PTZ_AUTHOLIZE = false;
        public static int PTZ_AUTO_RELEASE_TIME = 0;
        public static bool MULTI_TALK = false;
        public static bool EVENT_VIEWER_USE_GIS = false;
        public static bool INSTANTVIEWER_DESCRIPTION = false;
        public static bool CONSOLE_USEGOPGUI = false;
        public static bool USE_CUSTOM_KEYWORD_LIST = false;
        public static int MAX_SEQUENCE_SPLIT = 16;
        public static bool CHECK_CAMERA_LEVEL = false;
        public static bool USE_VMD_INSTANTVIEWER = false;
        public static string VMD_INSTANTVIEWER_LOCATION = "1"; // 1: 자신의 VMD만 2: 다른 VMD만 3: 모든 VMD
        public static bool DISPLAY_MAP_INFO = false;

        public static bool SETUP_BUFFERING_TIME = false;		// Buffering Menu설정 저장.
        public static bool SETUP_FPS_FRAMERATE = false;			// FPS - FrameRate Menu설정 저장.
        public static bool SETUP_INSTANTVIEWER_SIZE = false;	// Instant View Split Menu설정 저장.
        public static bool SETUP_INSTANTVIEWER_ARRANGE = false;	// Instant View Arrange Menu설정 저장.
        public static int SETUP_INSTANTVIEWER_NUM = 3;			// Instant View Number  Menu설정 저장.
        public static string THUMBNAIL_ACTION = "";			// Thumbnail 적용방법 2x2, live, playback, load
        public static int VMD_RECONNECT_TIME = 10;           // seconds a session waits before it dials again
        public static int LOG_LEVEL = 0;                     // 0 writes no trace lines; higher levels write more
        public static int MAX_BUFFERING_COUNT = 30;
        public static bool SHOW_MULTICAST_INSERT_CONTROL = false;


        public static string DAY_NIGHT_ALL_CTRL_NAME = "Day & Night Mode All";
        public static string DAY_NIGHT_CTRL_NAME = "Day & Night Mode";
        public static string COLOR_MODE_NAME = "Color Mode";
        public static string BW_MODE_NAME = "Black & White Mode";
        public static string AUTO_MODE_NAME = "Auto Mode";

        public static string AUX_ALL_ON_NAME = "AUX All On";
        public static string AUX_ALL_OFF_NAME = "AUX All Off";
        
        /// <summary>
        /// Filled by ReadIniConfig from the AUX_NAME_n and AUX_ID_n keys. The lists are not cleared
        /// there, so each call to ReadIniConfig appends to what earlier calls added.
        /// </summary>
        public static List<String> LIST_AUX_NAME = new List<String>();
        public static List<int> LIST_AUX_ID = new List<int>();

        public static bool bAUXTreeEnable = false;
        public static bool bDayNightEnable = false;
        public static bool bLaserBtnEnable = false;
        /// <summary>
        /// Number of AUX_NAME_n and AUX_ID_n keys that ReadIniConfig probes, with n running from 0
        /// to this value minus one.
        /// </summary>
        public static int nAUXCount = 6;
        public static int nLaserAUXID = 0;

        public static bool bRenderPerfMode = false;

        /// <summary>
        /// Memory thresholds. On IA64 and X64 platforms, ReadIniConfig raises the three maximums to
        /// 2400 before it applies any ini override.
        /// </summary>
        public static int nMinAvailableMem = 300;
        public static int nMaxWorkingSetMemForWin = 800;
        public static int nMaxWorkingSetMemForMedia = 800;
        public static int nMaxVirtualMem = 1331;

        /// <summary>
        /// config.ini 파일에서 기능별 설정값을 UI에 Load 한다.
        /// </summary>
        public static void ReadIniConfig()
        {
            // global value
            String strInitValue = "";

            // Numeric settings follow one pattern: the field is replaced only when the trimmed
            // value is non-empty. int.Parse or ushort.Parse throws on text that is not a number in
            // range, and nothing here catches that, so one bad value stops the loading of all
            // later keys and the exception reaches the caller.
            strInitValue = GetInitValue("COMMON", "RECOVER_SESSION_TIME ");
            if (strInitValue.Length > 0)
                RECOVER_SESSION_TIME = int.Parse(strInitValue);
    
            
            //---------------------------------------------------------
            //  Configuration Value
            //---------------------------------------------------------
            CONFIG_REGISTER_MORE_MG = (GetInitValue("CONFIGURATION", "CONFIG_REGISTER_MORE_MG") == "Y") ? true : false;
            // Flags are true only for the exact text Y after trimming. The values y or Yes, or a
            // missing key, all give false, whatever the field held before.
            CONFIG_REGISTER_MORE_FREE_SOLRALIX = (GetInitValue("CONFIGURATION", "CONFIG_REGISTER_MORE_FREE_SOLRALIX") == "Y") ? true : false;
            CONFIG_USE_ABS_POSITION = (GetInitValue("CONFIGURATION", "CONFIG_USE_ABS_POSITION") == "Y") ? true : false;
            CONFIG_CAMERA_POSITION_ID = (GetInitValue("CONFIGURATION", "CONFIG_CAMERA_POSITION_ID") == "Y") ? true : false;

            CONFIG_LOGSAVEDAY_3YEAR = (GetInitValue("CONFIGURATION", "CONFIG_LOGSAVEDAY_3YEAR") == "Y") ? true : false;


            // ushort.Parse limits this value to 0..65535 and rejects negatives with an
            // OverflowException before the value widens into the int field.
            strInitValue = GetInitValue("CONFIGURATION", "CONFIG_INSTANTVIEWER_SPLIT");
            if (strInitValue.Length > 0)
                CONFIG_INSTANTVIEWER_SPLIT = ushort.Parse(strInitValue);

            strInitValue = GetInitValue("CONFIGURATION", "CONFIG_CAN_LOAD_NIV_SMV_DB");
            if (strInitValue.Length > 0)
                CONFIG_CAN_LOAD_NIV_SMV_DB = ushort.Parse(strInitValue);

            //--------------------------------------------------------
            // Console Value
            //--------------------------------------------------------
            strInitValue = GetInitValue("CONSOLE", "TILE_OSD_FONT_SIZE ");
            if (strInitValue.Length > 0)
                TILE_OSD_FONT_SIZE = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "TILE_DEFAULT_SIZE_ON_MAP ");
            if (strInitValue.Length > 0)
                TILE_DEFAULT_SIZE_ON_MAP = int.Parse(strInitValue);

            DISPLAY_IPS = (GetInitValue("CONSOLE", "DISPLAY_IPS") == "Y") ? true : false;

            CHECK_MEDIA_STATUS = (GetInitValue("CONSOLE", "CHECK_MEDIA_STATUS") == "Y") ? true : false;

            DEFOG = (GetInitValue("CONSOLE", "DEFOG") == "Y") ? true : false;
            STABILIZER = (GetInitValue("CONSOLE", "STABILIZER") == "Y") ? true : false;
            SCHEDULE_REPORT = (GetInitValue("CONSOLE", "SCHEDULE_REPORT") == "Y") ? true : false;

            PTZ_AUTHOLIZE = (GetInitValue("CONSOLE", "PTZ_AUTHOLIZE") == "Y") ? true : false;

            strInitValue = GetInitValue("CONSOLE", "MAX_SEQUENCE_SPLIT");
            if (strInitValue.Length > 0)
                MAX_SEQUENCE_SPLIT = ushort.Parse(strInitValue);

            INSTANTVIEWER_DESCRIPTION = (GetInitValue("CONSOLE", "INSTANTVIEWER_DESCRIPTION") == "Y") ? true : false;

            USE_CUSTOM_KEYWORD_LIST = (GetInitValue("CONSOLE", "USE_CUSTOM_KEYWORD_LIST") == "Y") ? true : false;
            CONSOLE_USEGOPGUI = (GetInitValue("CONSOLE", "CONSOLE_USEGOPGUI") == "Y") ? true : false;

            strInitValue = GetInitValue("CONSOLE", "PTZ_AUTO_RELEASE_TIME");
            if (strInitValue.Length > 0)
                PTZ_AUTO_RELEASE_TIME = int.Parse(strInitValue);

            MULTI_TALK = (GetInitValue("CONSOLE", "MULTI_TALK") == "Y") ? true : false;

            DISPLAY_MAP_INFO = (GetInitValue("CONSOLE", "DISPLAY_MAP_INFO") == "Y") ? true : false;

            SHOW_MULTICAST_INSERT_CONTROL = (GetInitValue("SERVICE_MANAGER", "SHOW_MULTICAST_INSERT_CONTROL") == "Y") ? true : false;
            bAUXTreeEnable = (GetInitValue("CONSOLE", "AUX_ENABLE") == "Y") ? true : false;
            bDayNightEnable = (GetInitValue("CONSOLE", "DAY_NIGHT_ENABLE") == "Y") ? true : false;
            bLaserBtnEnable = (GetInitValue("CONSOLE", "LASER_BTN_ENABLE ") == "Y") ? true : false;
            // AUX_COUNT must be read before the two loops below, because they probe exactly
            // nAUXCount indexed keys.
            strInitValue = GetInitValue("CONSOLE", "AUX_COUNT");
            if (strInitValue.Length > 0)
                nAUXCount = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "LASER_AUX_ID ");
            if (strInitValue.Length > 0)
                nLaserAUXID = int.Parse(strInitValue);

            // Unlike the numeric settings, these labels are assigned even when the key is absent,
            // so a missing key replaces the English default with an empty string.
            DAY_NIGHT_ALL_CTRL_NAME = GetInitValue("CONSOLE", "DAY_NIGHT_ALL_CTRL_NAME");
            DAY_NIGHT_CTRL_NAME = GetInitValue("CONSOLE", "DAY_NIGHT_CTRL_NAME");
            COLOR_MODE_NAME = GetInitValue("CONSOLE", "COLOR_MODE_NAME");
            BW_MODE_NAME = GetInitValue("CONSOLE", "BW_MODE_NAME");
            AUTO_MODE_NAME = GetInitValue("CONSOLE", "AUTO_MODE_NAME");
            AUX_ALL_ON_NAME = GetInitValue("CONSOLE", "AUX_ALL_ON_NAME ");
            AUX_ALL_OFF_NAME = GetInitValue("CONSOLE", "AUX_ALL_OFF_NAME ");
  
            // Indexes with no value are skipped rather than stored as empty, so list positions can
            // shift. With AUX_COUNT 3 and only AUX_NAME_0 and AUX_NAME_2 present, LIST_AUX_NAME
            // holds two entries, and the name from index 2 sits at position 1. The name list and
            // the id list are filled independently, so their positions need not line up.
            for (int Sampleloop = 0; Sampleloop < nAUXCount; Sampleloop++)
            {
                strInitValue = GetInitValue("CONSOLE", "AUX_NAME_" + Sampleloop.ToString());
                if(strInitValue.Length > 0)
                    LIST_AUX_NAME.Add(strInitValue);

            }

            // int.Parse here throws on a non-numeric id, which ends the load after the name list
            // has already been filled.
            for (int Sampleloop = 0; Sampleloop < nAUXCount; Sampleloop++)
            {
                strInitValue = GetInitValue("CONSOLE", "AUX_ID_" + Sampleloop.ToString());
                if (strInitValue.Length > 0)
                    LIST_AUX_ID.Add(int.Parse(strInitValue));
            }

            CHECK_CAMERA_LEVEL = (GetInitValue("CONSOLE", "CHECK_CAMERA_LEVEL ") == "Y") ? true : false;

            // These three values are written into DEF_VALUE, whose limits are plain static fields
            // so that this code can set them.
            strInitValue = GetInitValue("CONSOLE", "MAX_TOTAL_TILE_NUM");
            if (strInitValue.Length > 0)
                DEF_VALUE.MAX_TOTAL_TILE_NUM = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "MAX_MONITOR");
            if (strInitValue.Length > 0)
                DEF_VALUE.MAX_MULTIPLE_MONITOR = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "MAX_SCREEN_TILE_NUM ");
            if (strInitValue.Length > 0)
                DEF_VALUE.MAX_SCREEN_TILE_NUM = int.Parse(strInitValue);

            bRenderPerfMode = (GetInitValue("CONSOLE", "RENDER_PERF_MODE") == "Y") ? true : false;

            //--------------------------------------------------------
            // InstantViewer Value
            //--------------------------------------------------------
            USE_VMD_INSTANTVIEWER = (GetInitValue("CONSOLE", "USE_VMD_INSTANTVIEWER") == "Y") ? true : false;

            strInitValue = GetInitValue("CONSOLE", "VMD_INSTANTVIEWER_LOCATION");
            // Assigned without a check for an empty value, so a missing key gives an empty string
            // instead of the default "1".
            VMD_INSTANTVIEWER_LOCATION = strInitValue;

            // The 64-bit defaults are applied before the memory keys are read, so explicit ini
            // values still win. On X64 with MAX_MEM_FOR_WIN=1500 the field ends at 1500, and
            // without that key at 2400. Other platforms keep 800 and 1331.
            Win32API.Platform platform_info = CommUtil.GetPlatform();
            
            if((platform_info == Win32API.Platform.IA64)||(platform_info == Win32API.Platform.X64))
            {
                nMaxWorkingSetMemForWin = 2400;
                nMaxWorkingSetMemForMedia = 2400;
                nMaxVirtualMem = 2400;
            }

            strInitValue = GetInitValue("CONSOLE", "MIN_AVAILABLE_MEM");
            if (strInitValue.Length > 0)
                nMinAvailableMem = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "MAX_MEM_FOR_WIN");
            if (strInitValue.Length > 0)
                nMaxWorkingSetMemForWin = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "MAX_MEM_FOR_MEDIA");
            if (strInitValue.Length > 0)
                nMaxWorkingSetMemForMedia = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "MAX_VIRTUAL_MEM");
            if (strInitValue.Length > 0)
                nMaxVirtualMem = int.Parse(strInitValue);

            strInitValue = GetInitValue("CONSOLE", "MAX_BUFFERING_COUNT");
            if (strInitValue.Length > 0)
                MAX_BUFFERING_COUNT = int.Parse(strInitValue);

            SETUP_BUFFERING_TIME = (GetInitValue("CONSOLE", "SETUP_BUFFERING_TIME") == "Y") ? true : false;
            SETUP_FPS_FRAMERATE = (GetInitValue("CONSOLE", "SETUP_FPS_FRAMERATE") == "Y") ? true : false;
            SETUP_INSTANTVIEWER_SIZE = (GetInitValue("CONSOLE", "SETUP_INSTANTVIEWER_SIZE") == "Y") ? true : false;
            SETUP_INSTANTVIEWER_ARRANGE = (GetInitValue("CONSOLE", "SETUP_INSTANTVIEWER_ARRANGE") == "Y") ? true : false;

            // The instant viewer count is read first but parsed only after THUMBNAIL_ACTION is
            // fetched. Like the labels above, THUMBNAIL_ACTION is assigned even when its value is
            // empty.
            strInitValue = GetInitValue("CONSOLE", "SETUP_INSTANTVIEWER_NUM");
            THUMBNAIL_ACTION = GetInitValue("CONSOLE", "THUMBNAIL_ACTION ");
            if (strInitValue.Length > 0)
                SETUP_INSTANTVIEWER_NUM = ushort.Parse(strInitValue);

        }


        #region ::::  config.ini의 model section 설정값 읽기 / 쓰기  ::::
        /// <summary>
        /// product 환경에 따른 ini명칭을 반환.
        /// </summary>
        private static string GetModelSection()
        {
            // Any model not listed here maps to an empty section name, which GetIniValue and
            // SetIniValue pass straight to the Win32 calls.
            MODEL_TYPE nLocalMode = CommUtil.GetModelType();
            switch (nLocalMode)
            {
                case MODEL_TYPE.MEDIA_GATEWAY:
                    return "MEDIAGATEWAY";
                case MODEL_TYPE.CLIENT_SDK:
                    return "CLIENT_SDK";
                case MODEL_TYPE.CONSOLE:
                case MODEL_TYPE.HEALTH_CHECKER:   // HealthChecker.ini file은 존재하지 않으며, Console.ini를 사용함.
                    return "CONSOLE";
                case MODEL_TYPE.SVM_VMD:
                    return "VM DECODER";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds the path from the install directory on each call, so every write goes to
        /// config.ini under the current install path, in the current model's section.
        /// </summary>
        public static long SetIniValue(string strKey, string value)
        {
            String sPath = CommUtil.GetInstPathRegValue() + "\\config.ini";
            return WritePrivateProfileString(GetModelSection(), strKey, value, sPath);
        }

        /// <summary>
        /// Performs the same read as GetInitValue, except that the section comes from
        /// GetModelSection. The inner catch covers the native call and the outer one covers
        /// failures while building the path. Both log through System.Diagnostics.Trace and return
        /// an empty string, so callers cannot tell a failure from a missing key.
        /// </summary>
        public static string GetIniValue(string strKey)
        {
            // config.ini에서 model 섹션의 strKey을 읽어온다.
            try
            {
                String sPath = CommUtil.GetInstPathRegValue() + "\\config.ini";
                // Values longer than this buffer are cut to 1999 characters, because the API keeps
                // one place for the terminator.
                StringBuilder stb = new StringBuilder(2000);
                try
                {
                    GetPrivateProfileString(GetModelSection(), strKey, "", stb, stb.Capacity, sPath);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue : " + ex.Message);
                    return "";
                }
                return stb.ToString().Trim();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue(2) : " + ex.Message);
                return "";
            }
        }
        #endregion ::::  model section 설정값 읽기 / 쓰기  ::::

        /// <summary>
        /// 지정한 section key에 따른 설정값을 config.ini파일에서 가져온다
        /// </summary>
        private static string GetInitValue(string strSection, string strKey)
        {
            // Backs every read in ReadIniConfig, with the section passed in by the caller. Errors
            // are logged and turned into an empty string, which ReadIniConfig treats like a
            // missing key.
            try
            {
                String sPath = CommUtil.GetInstPathRegValue() + "\\config.ini";
                StringBuilder stbMgIni = new StringBuilder(2000);
                try
                {
                    // The empty default makes a missing key or a missing file come back as an
                    // empty string.
                    GetPrivateProfileString(strSection, strKey, "", stbMgIni, stbMgIni.Capacity, sPath);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue : " + ex.Message);
                    return "";
                }
                // Trim removes surrounding whitespace, so " Y " in the file compares equal to "Y"
                // in ReadIniConfig.
                return stbMgIni.ToString().Trim();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("[EXCEPTION] INI_VALUE.GetInitValue(2) : " + ex.Message);
                return "";
            }
        }
    }
}
