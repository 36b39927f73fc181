namespace CommonLib
{
    /// <summary>
    /// Sizes, counts and limits shared by server and clients. Units are given where known: the two
    /// time-change gaps are in seconds, the disk values in gigabytes.
    /// </summary>
    public enum UNIT_LEN : int
    {
        NAME_LEN = 64,
        DESC_LEN = 50,
        MAC_LEN = 17,
        NIC_LEN = 255,
        IP_LEN = 15,
        URL_LEN = 128,
        MULTI_IP_LEN = 16,
        OID_LEN = 20,
        VENDOR_LEN = 50,
        MODEL_LEN = 50,
        VERSION_LEN = 128,
        DEVICE_ID_LEN = 50,
        DEVICE_PWD_LEN = 50,
        SITE_URL_LEN = 128,
        USER_ID_LEN = 64,
        USER_PWD_LEN = 32,
        ENCRYPT_PWD_LEN = 128,
        LICENSE_LEN = 4000,
        SERIAL_LEN = 16,
        RECORD_TIMETABLE = 336,
        LOG_DESCRIPTION = 128,
        NVR_VERSION = 32,
        DATE_TIME = 50,
        NVR_SYSTEM = 64,
        LAYOUT_CAM_MAX = 16,
        ALLOWED_IP_COUNT = 10,
        SCHEDULE_DAY_COUNT = 8,
        EMAIL_SUBJECT = 128,
        EMAIL_ADDRESS = 64,
        EMAIL_SENDER_ID = 32,
        PATH = 128,
        PHONE_NUMBER = 32,
        LOG_SEND_COUNT = 20000,
        MAX_CAMERA = 512,
        MAX_DEVICE = 512,
        MAX_MS_CAMERA = 128,
        MAX_USER = 32,
        NIC_COUNT = 10,
        TIME_CHANGE_IGNORE_GAP = 3, //seconds,
        TIME_CHANGE_IGNORE_GAP_TO_FUTURE = 30, //seconds,
        MAX_LOG_COUNT = 20000,
        MAX_LOG_DELETE_UNIT = 1000,
        MIN_SYS_DISK_FREE_SPACE = 2, //G
        DELETE_LOG_FILE_COUNT = 200,
        LOG_WHAT_LEN = 64,
        SCHEDULE_REMOTE_BACKUP_DAY_COUNT = 7,
        PROFILE_TOKEN = 64,
        /// <summary>
        /// This is the only negative member, so code that uses UNIT_LEN members directly as buffer
        /// sizes or loop bounds must not use this one unchanged.
        /// </summary>
        TRIAL_CAM_COUNT = -16,
        DALBEREX_DDNS_ID_LEN = 20,
        ID_LEN = 32,
        PWD_LEN = 32,
        TOTAL_RECORD_DISK_MAX_GIGA_SIZE = 9000,  //(unit:GB)
        /// <summary>
        /// This length member has the same name as the UNIT_CAP capability enum below. Qualify it
        /// with its enum type so the two are not mixed up.
        /// </summary>
        UNIT_CAP = 32,
    }
    /// <summary>
    /// root id 정보
    /// </summary>
    public enum UNIT_ROOT_UID : int
    {
        SYSTEM_ROOT = 1,
        SCHEDULE_ROOT = 2,
        MACRO_ROOT = 3,
        USER_ROOT = 4
    }

    public enum UNIT_DEFAULT : int{
        PRE_ALARM = 0,
        POST_ALARM = 10,
    }

    /// <summary>
    /// 단말이 지원하는 기능에 대한 capability 값
    /// </summary>
    public enum UNIT_CAP : long
    {
        /// <summary>
        /// Capability bit set. Each member is a distinct bit, so a device's capabilities are
        /// combined with bitwise OR and tested with AND.
        /// </summary>
        NONE = (long)0,				                /*!< none */
        LIVE = (long)1 << 0,		                /*!< live */
        SEARCH = (long)1 << 1,		                /*!< search */
        SEARCH_DEVICE = (long)1 << 2,		        /*!< search_device */
        LISTEN = (long)1 << 3,		                /*!< listen */
        TALK = (long)1 << 4,		                /*!< talk */
        PTZ = (long)1 << 5,		                    /*!< ptz */
        REPLAY = (long)1 << 6,		                /*!< replay */
        SW_UPLOAD = (long)1 << 7,		            /*!< sw_upload */
        CFG_IMPORT = (long)1 << 8,		            /*!< cfg_import */
        CFG_EXPORT = (long)1 << 9,		            /*!< cfg_export */
        ALARM_OUT_CONTROL = (long)1 << 10,		    /*!< alarmout_control */
        TIMEZONE = (long)1 << 11,		            /*!< timezone */
        BACKUP = (long)1 << 12,		                /*!< backup to this NVR */
        BACKUP_DEVICE = (long)1 << 13,		        /*!< backup device support CD */
        VIDEO_SETTING = (long)1 << 14,		        /*!< video_setting */
        IV = (long)1 << 15,		                    /*!< iv */
        REC_STATUS = (long)1 << 16,		            /*!< rec_status*/
        REC_CONTROL = (long)1 << 17,		        /*!< rec_control*/
        PEOPLE_COUNT = (long)1 << 18,		        /*!< people_count*/
        PANORAMA = (long)1 << 19,		            /*!< panorama */
        FACE_DETECTION = (long)1 << 20,		        /*!< face_detection */
        TRACKING = (long)1 << 21,		            /*!< tracking */
        EXTERNAL_AUX = (long)1 << 22,		        /*!< external_aux */
        POWER_RESTART = (long)1 << 23,		        /*!< power_restart */
        OVERLAP_TRACK_SEARCH = (long)1 << 24,		/*!< overlap track */
        IV_RULE = (long)1 << 25,                    /*!< iv rule */
        GET_VIDEO_INFO_EX = (long)1 << 26,		    /*!< get video info ex */
        SET_VIDEO_INFO_EX = (long)1 << 27,		    /*!< set video info ex */
        ATC = (long)1 << 28,                        /*!< attach to camera */
        AUDIO_DETECTION = (long)1 << 29,		    /*!< audio detection */
        DAY_NIGTH = (long)1 << 30,                  /*!< day_night */
        /// <summary>
        /// The (long) cast before the shift matters from here on. As an int, 1 &lt;&lt; 31 is
        /// negative, and 1 &lt;&lt; 32 wraps back to bit 0 because C# masks int shift counts to
        /// five bits.
        /// </summary>
        FISHEYE = (long)1 << 31,                    /*!< fisheye */
        CAMERA_DEWARPED = (long)1 << 32,            /*!< Dewarped Camera*/
        GET_VIDEO_INFO_EX2 = (long)1 << 33,         /*!< get video info ex ver2*/
        FORENSIC_SEARCH	= (long)1 << 34,		    /*!< forensic search */
        VIDEO_SUMMARY = (long)1 << 35,	            /*!< video_summary */
        EDGE_STORAGE_BACKUP	= (long)1 << 36,		/*!< EdgeStorageBackup */
        MULTI_TALK = (long)1 << 37,                 /*!< multi talk */
        IMAGE_ENHANCEMENT = (long)1 << 38,          /*!< image enhancement */
        IMAGE_CAMERA = (long)1 << 39,               /*!< image camera */
        AUTOTRACKING = (long)1 << 40,               /*!< auto tracking */
        IMAGE_FOCUS = (long)1 << 41,                /*!< image focus */
        DEFOG = (long)1 << 42,                      /*!< defogging */
        /// <summary>
        /// The highest bit used is 43. Further capabilities can go up to bit 62 before the sign bit
        /// of the long is reached.
        /// </summary>
        BOOKMARK = (long)1 << 43,                   /*!< bookmark*/
        // members the callers name
        DEFAULT = 17592186044416,
    }
}
