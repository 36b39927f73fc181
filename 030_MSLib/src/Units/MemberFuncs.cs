using System.Collections.Generic;
using System.Net.NetworkInformation;


namespace MSLib.Units
{
    #region enum List
    public enum ADDRESS_TYPE
    {
        NONE = 0,
        STATIC,
        PUBLIC_DDNS,
        QUAVILOR_DDNS,
        S1_DDNS,
        DALBEREX_DDNS
    }

    /// <summary>
    /// Values are explicit, so they can be stored and exchanged; renumbering breaks stored data.
    /// </summary>
    public enum BACKUP_DEVICE_TYPE
    {
        NONE = 0,
        REMOTE_HDD = 1,
        DVD = 2,
        USB = 3,
        FIXED_DISK = 4,
        REMOVABLE_DISK = 5,
        CDROM = 6,
        CDR = 7,
        CDRW = 8,
        DVDROM = 9,
        DVDRAM = 10,
        DVDPLUSR = 11,
        DVDPLUSRW = 12,
        DVDPLUSR_DUALLAYER = 13,
        DVDDASHR = 14,
        DVDDASHRW = 15,
        DVDDASHR_DUALLAYER = 16,
        DISK = 17
    }

    public enum BACKUP_FILE_TYPE
    {
        NONE = 0,
        REC1 = 1,
        SEC
    }

    /// <summary>
    /// BJ_n has the value n, so BJ_82 is 82.
    /// </summary>
    public enum BACKUP_JOB
    {
        NONE = 0,
        BJ_1, BJ_2, BJ_3, BJ_4, BJ_5, BJ_6, BJ_7, BJ_8, BJ_9, BJ_10,
        BJ_11, BJ_12, BJ_13, BJ_14, BJ_15, BJ_16, BJ_17, BJ_18, BJ_19, BJ_20,
        BJ_21, BJ_22, BJ_23, BJ_24, BJ_25, BJ_26, BJ_27, BJ_28, BJ_29, BJ_30,
        BJ_31, BJ_32, BJ_33, BJ_34, BJ_35, BJ_36, BJ_37, BJ_38, BJ_39, BJ_40,
        BJ_41, BJ_42, BJ_43, BJ_44, BJ_45, BJ_46, BJ_47, BJ_48, BJ_49, BJ_50,
        BJ_51, BJ_52, BJ_53, BJ_54, BJ_55, BJ_56, BJ_57, BJ_58, BJ_59, BJ_60,
        BJ_61, BJ_62, BJ_63, BJ_64, BJ_65, BJ_66, BJ_67, BJ_68, BJ_69, BJ_70,
        BJ_71, BJ_72, BJ_73, BJ_74, BJ_75, BJ_76, BJ_77, BJ_78, BJ_79, BJ_80,
        BJ_81, BJ_82
    }

    public enum BACKUP_REMOTE_OPTION_TYPE
    {
        NONE = 0,
        DELETE,
        OVERWRITE
    }

    /// <summary>
    /// Bit flags: options combine by OR, for example MOTION|ALARM = 6.
    /// </summary>
    public enum BACKUP_SCHEDULE_BACKUP_OPTION_TYPE
    {
        NONE = 0,
        CONTINUOUS = 1,
        MOTION = 2,
        ALARM = 4,
        VIDEOLOSS = 8,
        AUDIO = 16
    }

    public enum BACKUP_SCHEDULE_CYCLE_TYPE
    {
        NONE = 0,
        DAY,
        WEEK
    }

    public enum BACKUP_SCHEDULE_PROGRESS_TYPE
    {
        NONE = 0,
        COMPELETED,
        NOT_COMPELETED
    }

    public enum BACKUP_SCHEDULE_SERVER_TYPE
    {
        NONE = 0,
        USB_HDD,
        NAS
    }

    public enum BACKUP_SCHEDULE_TARGET_DATA_TYPE
    {
        NONE = 0,
        YESTERDAY,
        TODAY
    }

    public enum BACKUP_TYPE
    {
        NONE = 0,
        MOVIE,
        PICTURE
    }

    public enum BANDWIDTH_TYPE
    {
        NONE = 0,
        /// <summary>
        /// Values count up from 1 and do not scale with bandwidth; BW_UNLIMITED is 13.
        /// </summary>
        BW_128K,
        BW_256K,
        BW_512K,
        BW_1M,
        BW_2M,
        BW_4M,
        BW_8M,
        BW_16M,
        BW_32M,
        BW_64M,
        BW_100M,
        BW_1000M,
        BW_UNLIMITED
    }

#if MSLIB_OWN_BASEOBJ // BASE_OBJ_TYPE went with BaseObj into CommonLib (the one copy)
    public enum BASE_OBJ_TYPE
    {
        NONE = 0,
        REQUEST,
        EVENT,
        MEDIA,
        UNIT,
        CONTROL
    }
#endif

    public enum CAMERA_AUTH_INFO
    {
        NONE = 0,
        AUTH,
        UNAUTH
    }

    /// <summary>
    /// Bit flags; several events combine in one value, for example MOTION|VIDEOLOSS = 5.
    /// </summary>
    public enum CAMERA_EVENT_TYPE
    {
        NONE = 0,
        MOTION = 1,
        ALARM = 2,
        VIDEOLOSS = 4,
        IV_PASSING = 8,
        IV_ENTERING = 16,
        IV_EXITING = 32,
        IV_APPEARING = 64,
        IV_DISAPPEARING = 128,
        IV_SCENE_CHANGE = 256,
        FACE_DETECTION = 512,
        AUDIO = 1024
    }

    public enum CAMERA_QUALITY
    {
        NONE = 0,
        VERY_LOW = 1,
        LOW = 2,
        NORMAL = 3,
        HIGH = 4,
        VERY_HIGH = 5
    }

    /// <summary>
    /// Ordered from smallest to largest, so comparisons on these values follow frame size.
    /// </summary>
    public enum CAMERA_RESOLUTION
    {
        NONE = 0,
        QCIF = 1,
        CIF = 2,
        HALF_D1 = 3,
        VGA = 4,
        D1 = 5,
        SXGA = 6,
        UXGA = 7,
        QXGA = 8
    }

    /// <summary>
    /// Bit flags choosing which parts of a configuration to import; all six together give 63.
    /// </summary>
    public enum CFG_IMPORT_TYPE
    {
        NONE = 0,
        HARDWARE = 1,
        RECORDING = 2,
        EVENT = 4,
        BACKUP = 8,
        NETWORK = 16,
        SYSTEM = 32
    }

    public enum CLIENT_TYPE
    {
        NONE = 0,
        NIV,
        TOOL,
        WEB_SETUP,
        WEB_VIEWER,
        UNAUTHORIZED
    }

    public enum CODEC_TYPE
    {
        NONE = 0,
        JPEG,
        MJPEG,
        MPEG,
        MPEG_ASP,
        MPEG_PENTA,
        MPEG_SOLO,
        H264,
        /// <summary>
        /// Audio codecs start at 4097 (0x1001) so they never collide with the video codecs below.
        /// They count on from there, so G726_VER is 4106.
        /// </summary>
        PCM = 4097,
        ADPCM,
        G711_PENTA,
        G711_IPCAM,
        G723_SOLO,
        G726_4XXX,
        G726_504X,
        ADPCM_IMA,
        G726_VER
    }

    public enum DATE_DELEMETER_TYPE
    {
        NONE = 0,
        SLASH,
        DOT,
        HYPHEN
    }

    public enum DATE_FORMAT_TYPE
    {
        NONE = 0,
        YYYYMMDD,
        MMDDYYYY,
        DDMMYYYY
    }

    public enum DAY_WEEK_TYPE
    {
        NONE = 0,
        MON,
        TUE,
        WED,
        THU,
        FRI,
        SAT,
        SUN
    }

    /// <summary>
    /// Starts at 1 and has no NONE, so a default of 0 matches no member.
    /// </summary>
    public enum DB_TYPE
    {
        MASTER = 1,
        STORAGE,
        LOG
    }

    public enum DDNS_TYPE
    {
        NONE = 0,
        QUAVILOR,
        DYNDNS,
        NOIP,
        CHANGEIP,
        DALBEREX
    }

    public enum DISK_STATUS
    {
        DISK_STATUS_NONE = 0,
        ALLOCATE,
        RELEASE,
        FREE,
        SYSTEM
    }

    public enum DISPLAY_OPTION
    {
        NONE = 0,
        WARNING_WRITE_BANDWIDTH_EXCEED = 1
    }

    /// <summary>
    /// One bit per drive letter: A is bit 0 and Z is bit 25. A drive set is an OR of these, for
    /// example C|D = 0x0C.
    /// </summary>
    public enum DRIVE_INDEX
    {
        NONE = 0x00,
        A = 0x01,
        B = 0x02,
        C = 0x04,
        D = 0x08,
        E = 0x10,
        F = 0x20,
        G = 0x40,
        H = 0x80,
        I = 0x100,
        J = 0x200,
        K = 0x400,
        L = 0x800,
        M = 0x1000,
        N = 0x2000,
        O = 0x4000,
        P = 0x8000,
        Q = 0x10000,
        R = 0x20000,
        S = 0x40000,
        T = 0x80000,
        U = 0x100000,
        V = 0x200000,
        W = 0x400000,
        X = 0x800000,
        Y = 0x1000000,
        Z = 0x2000000
    }

    /// <summary>
    /// Implicit values 0 to 6, in the same order as the Win32 drive type codes. Reordering changes
    /// them.
    /// </summary>
    public enum DRIVE_TYPE
    {
        UNKNOWN,
        NO_ROOT_DIRECTORY,
        REMOVABLE_DISK,
        LOCAL_DISK,
        NETWORK_DRIVE,
        COMPACT_DISC,
        RAM_DISK
    }

    /// <summary>
    /// Bit flags like CAMERA_EVENT_TYPE, but IV here is 64 while in CAMERA_EVENT_TYPE 64 is
    /// IV_APPEARING.
    /// </summary>
    public enum EVENT_SOUND_TYPE
    {
        NONE = 0,
        MOTION = 1,
        ALARM = 2,
        VIDEOLOSS = 4,
        HDD_FULL = 8,
        HDD_FAIL = 16,
        POWER_FAIL = 32,
        IV = 64
    }

    #endregion
}
