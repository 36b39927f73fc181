/*
 * Sequential object-kind codes from NONE = 0 to CFG_IMPORT = 0x13 (19); they are not bits, so |
 * merges them into other members, e.g. DEVICE | ALARM_IN = 0x07 = HOLIDAY.
 */
namespace MSLib.Units
{
    /// <summary>
    /// Defines the types of objects in the system.
    /// </summary>
    public enum OBJECT_TYPE
    {
        NONE = 0x00,
        STORAGE_SERVER = 0x01,
        DEVICE = 0x02,
        CAMERA = 0x03,
        CAMERA_VIDEO_INFO = 0x04,
        ALARM_IN = 0x05,
        SCHEDULE = 0x06,
        HOLIDAY = 0x07,
        EMAIL = 0x08,
        BACKUP_SCHEDULE = 0x09,
        USER = 0x0A,
        EVENT_SOUND_FILE = 0x0B,
        DISK_INFO = 0x0C,
        DEVICE_SCAN = 0x0D,
        DEVICE_IP_INSTALL = 0x0E,
        SYSTEM_INIT = 0x0F,
        SYSTEM_LOG = 0x10,
        BACKUP_MANUAL = 0x11,
        CFG_EXPORT = 0x12,
        CFG_IMPORT = 0x13,
    }
}
