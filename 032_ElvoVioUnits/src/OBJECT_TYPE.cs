
/*
 * Object kinds numbered implicitly from NONE = 0 to CFG_IMPORT = 19. Inserting or reordering a
 * member shifts each later value, which changes what any stored integer means.
 */
namespace ElvoVio.Units
{
    public enum OBJECT_TYPE
    {
        NONE,
        STORAGE_SERVER,
        DEVICE,
        CAMERA,
        CAMERA_VIDEO_INFO,
        ALARM_IN,
        SCHEDULE,
        HOLIDAY,
        EMAIL,
        BACKUP_SCHEDULE,
        USER,
        EVENT_SOUND_FILE,
        DISK_INFO,
        DEVICE_SCAN,
        DEVICE_IP_INSTALL,
        SYSTEM_INIT,
        SYSTEM_LOG,
        BACKUP_MANUAL,
        CFG_EXPORT,
        CFG_IMPORT,
    }
}
