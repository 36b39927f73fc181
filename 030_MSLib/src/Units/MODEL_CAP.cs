/*
 * Numeric capability codes and the values reported for them. MODEL_CAP members are plain
 * identifiers, not bits, grouped by decimal band: 1 and 2, then 10001 to 10006, 20001 to 20019 and
 * 30001 to 30034, each hex literal matching the decimal in its trailing comment. Neither enum has
 * a member for 0, so a default value names no member.
 */
namespace MSLib.Units
{
    /// <summary>
    /// Defines the capabilities for different models.
    /// </summary>
    public enum MODEL_CAP
    {
        SETUP = 0x01,
        MANUAL_BACKUP = 0x02,
        /// <summary>
        /// The 1xxxx band holds HARDWARE, RECORD, EVENT, BACKUP, NETWORK and SYSTEM, and later
        /// names reuse their prefixes HW_, REC_, EVT_, BACK_, NET_ and SYS_; for example 0x2711 =
        /// 10000 + 1.
        /// </summary>
        HARDWARE = 0x2711,				/* 10001 */
        RECORD = 0x2712,				/* 10002 */
        EVENT = 0x2713,				    /* 10003 */
        BACKUP = 0x2714,				/* 10004 */
        NETWORK = 0x2715,				/* 10005 */
        SYSTEM = 0x2716,				/* 10006 */
        /// <summary>
        /// The 2xxxx band starts at 0x4E21 = 20000 + 1 and runs without gaps to 0x4E33 = 20019.
        /// </summary>
        HW_REGISTER = 0x4E21,			/* 20001 */
        HW_ACTIVATE = 0x4E22,			/* 20002 */
        HW_CAMERA = 0x4E23,				/* 20003 */
        HW_VIDEO = 0x4E24,				/* 20004 */
        REC_SOLRALIX = 0x4E25,				/* 20005 */
        REC_SCHEDULE = 0x4E26,			/* 20006 */
        REC_EVENT = 0x4E27,				/* 20007 */
        REC_CAMERA = 0x4E28,			/* 20008 */
        EVT_CAMERA = 0x4E29,			/* 20009 */
        EVT_EMAIL = 0x4E2A,				/* 20010 */
        EVT_ALERT = 0x4E2B,				/* 20011 */
        EVT_PRESET = 0x4E2C,			/* 20012 */
        BACK_SCHEDULE = 0x4E2D,			/* 20013 */
        BACK_NAS = 0x4E2E,				/* 20014 */
        NET_NETWORK = 0x4E2F,			/* 20015 */
        NET_DDNS = 0x4E30,				/* 20016 */
        SYS_USER = 0x4E31,				/* 20017 */
        SYS_SET = 0x4E32,				/* 20018 */
        SYS_LOG = 0x4E33,				/* 20019 */
        /// <summary>
        /// The 3xxxx band starts at 0x7531 = 30001 and runs without gaps to 0x7552 = 30034.
        /// </summary>
        DATETIME = 0x7531,				/* 30001 */
        HW_FIRMWARE_UPDATE = 0x7532,	/* 30002 */
        HW_SHOW_DEVICEPAGE = 0x7533,	/* 30003 */
        HW_IP_INSTALL = 0x7534,			/* 30004 */
        NET_NIC1 = 0x7535,				/* 30005 */
        NET_NIC2 = 0x7536,				/* 30006 */
        NET_REMOTE = 0x7537,			/* 30007 */
        NET_DDNS_DALBEREX = 0x7538,		/* 30008 */
        NET_DDNS_QUAVILOR = 0x7539,		/* 30009 */
        NET_DDNS_PUBLIC = 0x753A,		/* 30010 */
        SYS_USERGROUP_ADD = 0x753B,		/* 30011 */
        SYS_USERGROUP_DELETE = 0x753C,	/* 30012 */
        SYS_USERGROUP_MODIFY = 0x753D,	/* 30013 */
        SYS_USER_AUTHENTICATION = 0x753E,/* 30014 */
        SYS_LANGUAGE = 0x753F,			/* 30015 */
        SYS_DATE_FORMAT = 0x7540,		/* 30016 */
        SYS_WIN_LOGON = 0x7541,			/* 30017 */
        SYS_OVERWRITE_OPTION = 0x7542, 	/* 30018 */
        SYS_IP_FILTER = 0x7543,			/* 30019 */
        SYS_INITIALIZE = 0x7544,		/* 30020 */
        SYS_UPDATER = 0x7545,			/* 30021 */
        SYS_SCHEDULE_RESTART = 0x7546,	/* 30022 */
        SYS_CONFIG = 0x7547,			/* 30023 */
        SYS_LOG_SYSTEM = 0x7548,		/* 30024 */
        SYS_LOG_USER = 0x7549,			/* 30025 */
        SYS_LOG_BACKUP = 0x754A,		/* 30026 */
        SYS_LOG_RECORDING = 0x754B,		/* 30027 */
        SYS_LOG_MOTION = 0x754C,		/* 30028 */
        SYS_LOG_ALARM = 0x754D,			/* 30029 */
        SYS_LOG_VIDEOLOSS = 0x754E,		/* 30030 */
        SYS_LOG_IV = 0x754F,			/* 30031 */
        MAN_BACK_MEDIA_USB_HDD = 0x7550,/* 30032 */
        MAN_BACK_MEDIA_DVD = 0x7551,	/* 30033 */
        MAN_BACK_MEDIA_FLASH = 0x7552,	/* 30034 */
    }

    /// <summary>
    /// Defines the possible values for model capabilities.
    /// </summary>
    public enum MODEL_CAP_VALUE
    {
        /// <summary>
        /// SUPPORT, NOT_SUPPORT and DISABLE are separate states 1 to 3, not bits to combine.
        /// </summary>
        SUPPORT = 0x01,
        NOT_SUPPORT = 0x02,
        DISABLE = 0x03,
    }
}
