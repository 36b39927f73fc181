/*
 * Bit-valued codes for logs: LOG_FILTER_TYPE selects log categories and LOG_TYPE names single
 * events, so members combine with | and are tested with &, e.g. SYSTEM | ALARM = 0x09.
 */
namespace MSLib.Units
{
    /// <summary>
    /// Defines the log filter types for system logging.
    /// </summary>
    public enum LOG_FILTER_TYPE
    {
        NONE = 0x00,
        SYSTEM = 0x01,
        NETWORK = 0x02,
        MOTION = 0x04,
        ALARM = 0x08,
        VIDEO_LOSS = 0x10,
        BACKUP = 0x20,
        SETUP = 0x40,
        USER = 0x80,
        IV = 0x0100,
        RECORD = 0x0200,
    }

    /// <summary>
    /// Defines the types of log events.
    /// </summary>
    public enum LOG_TYPE
    {
        NONE = 0x00,
        LOG_IN = 0x01,
        LOG_OUT = 0x02,
        /// <summary>
        /// VIDEO_LOSS is 0x04 here but 0x10 in LOG_FILTER_TYPE, so a cast between the two enums
        /// does not keep its meaning.
        /// </summary>
        VIDEO_LOSS = 0x04,
        MOTION_DETECT = 0x08,
        ALARM = 0x10,
        ALARM_IN = 0x20,
        ALARM_OUT = 0x40,
        SERVICE_START = 0x80,
        SERVICE_STOP = 0x0100,
        SERVICE_FAIL = 0x0200,
        SERVICE_SHUTDOWN = 0x0400,
        DISK_FULL = 0x0800,
        DISK_FAIL = 0x1000,
        RECORD_START = 0x2000,
        RECORD_STOP = 0x4000,
        BACKUP_START = 0x8000,
        BACKUP_STOP = 0x010000,
        TIME_CHANGED = 0x020000,
        BACKUP_FAIL = 0x040000,
        SYSTEM_RESET = 0x080000,
        DEVICE_CONNECT = 0x100000,
        DEVICE_DISCONNECT = 0x200000,
        RECORD_FAIL = 0x400000,
        IV = 0x800000,
        SCHEDULE_SYS_RESTART = 0x01000000,
        /// <summary>
        /// TEST_DB is not a single bit: 0x01000001 = SCHEDULE_SYS_RESTART | LOG_IN, so an &amp;
        /// test for either of those also matches it.
        /// </summary>
        TEST_DB = 0x01000001,
    }
}
