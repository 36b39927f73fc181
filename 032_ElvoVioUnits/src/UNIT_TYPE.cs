/*
 * Sequential values from NONE = 0 to NTP = 31. Inserting a member in the middle shifts every later
 * value, so numbers already saved would map to different members.
 */
namespace ElvoVio.Units
{
    public enum UNIT_TYPE
    {
        NONE = 0,
        DVR,
        ENCODER,
        IPCAM,
        CAMERA,
        VIDEO,
        LAYOUT,
        SITE,

        SCHEDULE,
        SCHEDULE_LINE,

        ALARM_IN,
        ALARM_OUT,

        HOLIDAY,

        MACRO,
        MACRO_ROOT,

        MASTER_SERVER,
        STORAGE_SERVER,

        USER,
        USER_GROUP,

        SYSTEM_ROOT,
        SCHEDULE_ROOT,
        USER_ROOT,

        EMAIL,

        BACKUP_SCHEDULE,
        DEVICE,

        EVENT_SOUND_FILE,
        BACKUP_REMOTE,
		
        SCHEDULE_REMOTE_BACKUP,
        SCHEDULE_REMOTE_BACKUP_LINE,		
        SCHEDULE_REMOTE_BACKUP_ROOT,

        SOLRALIX,

		NTP
    }
}
