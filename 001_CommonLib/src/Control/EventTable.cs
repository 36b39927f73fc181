/*
 * Keeps one EventInfo per LOG_TYPE in a SortedList keyed by log type, guarded by locking on that
 * list. Init empties the table and registers a fixed set of types through the eight-argument Add,
 * which fills in each name and description by calling GetDefaultEventName and
 * GetDefaultEventDescription. Those two switches map a log type to Language text, a composed text,
 * a literal string or the empty string. RefreshLanguage re-reads the texts after a language
 * change, while Get, GetList, Update and Delete read or change stored entries in place. Lookups
 * find nothing until Init or an Add overload has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace CommonLib.Control
{
    /// <summary>
    /// Event 정보를 관리 한다.
    /// </summary>
    public class EventTable : BaseObj
    {
        //Event 정보
        private SortedList<LOG_TYPE, EventInfo> m_lstEventInfo = new SortedList<LOG_TYPE, EventInfo>();

        /// <summary>
        /// Leaves the table empty, so until Init or an Add overload runs, Get returns null and both
        /// GetList overloads return empty lists.
        /// </summary>
        public EventTable() { }
        /// <summary>
        /// Rebuilds the default table. Every call below goes through the eight-argument Add, so
        /// each entry gets its name and description from the two GetDefault switches in the
        /// language active at that moment, with bDefaultDescription set to true and an empty
        /// external key. Each call passes EVENT_USE_TYPE.USE and false for bExternal; what varies
        /// is the unit type, the priority, the color, bEventAction and bDisplay. Calling Init again
        /// discards any Update changes and any entries that other callers added.
        /// </summary>
        public void Init()
        {
            // Clearing first matters because Add refuses a log type that is already present:
            // without it, a second Init would get false from every Add and leave the old entries,
            // including names and colors changed through Update, in place. Clear and each Add take
            // the lock separately, so another thread can see the table empty or partly filled
            // while Init is running.
            this.Clear();
            #region SYSTEM
            // Arguments after the log type are, in order: unit type, use type, priority, color,
            // bEventAction, bExternal, bDisplay. USER is grouped under UNIT_TYPE.USER and, unlike
            // LOG_IN and LOG_OUT below, passes true for bDisplay. Its name and description both
            // come from the IDS_CMS_USER text, so the two strings start out identical.
            this.Add(LOG_TYPE.USER, UNIT_TYPE.USER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            // LOG_IN and LOG_OUT get an empty name, because GetDefaultEventName returns "" for
            // them, but a description from IDS_CMS_LOG_LOGIN and IDS_CMS_LOG_LOGOUT. A name later
            // given through Update is set back to "" the next time RefreshLanguage runs.
            this.Add(LOG_TYPE.LOG_IN, UNIT_TYPE.USER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.LOG_OUT, UNIT_TYPE.USER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            //작동
            this.Add(LOG_TYPE.SYSTEM, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            // SYSTEM_START takes its name and its description from the same key,
            // IDS_CMS_LOG_SYSTEM_START, and SYSTEM_STOP likewise uses IDS_CMS_LOG_SYSTEM_STOP for
            // both. These entries and the SYSTEM row above are grouped under
            // UNIT_TYPE.MGMT_SERVER, the value GetList(UNIT_TYPE) filters on.
            this.Add(LOG_TYPE.SYSTEM_START, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.SYSTEM_STOP, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            // The five CONFIG_ types have an empty default name and a translated description;
            // CONFIG_INITIALIZE, for example, takes its description from IDS_CMS_LOG_SYTEM_INIT.
            this.Add(LOG_TYPE.CONFIG_ENTER, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.CONFIG_EXIT, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.CONFIG_INITIALIZE, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.CONFIG_IMPORT, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.CONFIG_EXPORT, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            // COMPOSITE_EVENT and SYSTEM_MESSAGE_EVENT have empty names and fixed English
            // descriptions, "Composite Event" and "System Message". These come from literals
            // rather than Language, so they do not change when RefreshLanguage runs under another
            // language.
            this.Add(LOG_TYPE.COMPOSITE_EVENT, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            this.Add(LOG_TYPE.SYSTEM_MESSAGE_EVENT, UNIT_TYPE.MGMT_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            #endregion
            #region DEVICE
            //작동
            this.Add(LOG_TYPE.DEVICE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            // From here, entries use UNIT_TYPE.DEVICE. CONNECT gets an empty name and its
            // description from IDS_CMS_LOG_CONNECT. The DEVICE row just above has the reverse
            // shape: a name from IDS_CMS_SYSTEM, the same key SYSTEM uses, and an empty
            // description.
            this.Add(LOG_TYPE.CONNECT, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // Unlike CONNECT, DISCONNECT passes true for both bEventAction and bDisplay. Its name
            // comes from IDS_CMS_DISCONNECTED and its description from a different key,
            // IDS_CMS_LOG_DISCONNECT, so the two texts can differ.
            this.Add(LOG_TYPE.DISCONNECT, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.TIME_CHANGED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // DISK_FULL and DISK_FAIL pass true for bEventAction but false for bDisplay, the
            // opposite of POWER_FAIL further down. The flags are stored as given and no method in
            // this class reads them, so their effect lies with the code that consumes EventInfo.
            this.Add(LOG_TYPE.DISK_FULL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.DISK_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);

            //작동
            this.Add(LOG_TYPE.RECORD_START, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 255, 90, 90), false, false, false);
            // RECORD_START and RECORD_STOP carry their own colors. Color.FromArgb(220, r, g, b)
            // takes alpha first, so 220 of 255 gives about 86 percent opacity. RECORD_STOP's 180,
            // 70, 70 has lower channel values than RECORD_START's 255, 90, 90. Every other device
            // entry is white except ARB_START and ARB_STOP.
            this.Add(LOG_TYPE.RECORD_STOP, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 180, 70, 70), false, false, false);
            // BACKUP_START and BACKUP_STOP, like most device entries from here to REBOOT_UPGRADE,
            // get an empty name but a translated description. MEDIA_COVERT's description, for
            // example, comes from IDS_CMS_COVERT and NO_HDD's from IDS_CMS_NO_HDD.
            this.Add(LOG_TYPE.BACKUP_START, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.BACKUP_STOP, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.MEDIA_COVERT, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.CAMERA_OFF, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.NO_HDD, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.BEING_UPDATED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // The description of RECORDING_FILTERING_START joins two texts with a space: if
            // IDS_CMS_RECORD_FILTERING resolves to A and IDS_CMS_START to B, the result is "A B".
            // RECORDING_FILTERING_END uses IDS_CMS_STOP as the second part. Both parts are looked
            // up on every call, so the joined text follows the current language.
            this.Add(LOG_TYPE.RECORDING_FILTERING_START, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RECORDING_FILTERING_END, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // FAN_STATUS_FAIL reverses the usual device shape: it has a name from
            // IDS_CMS_FAN_FAIL, an empty description, and true for bEventAction.
            // FAN_STATUS_RECOVER gets "" in both switches, so its entry starts with no name and no
            // description.
            this.Add(LOG_TYPE.FAN_STATUS_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.FAN_STATUS_RECOVER, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.BATTERY_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.NETWORK_TRAFFIC_OVERFLOW, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.NETWORK_TRAFFIC_RECOVER, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.OVERWRITE_DECODING, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            // RECORD_ERROR passes true for bEventAction, with an empty name and a description from
            // IDS_CMS_RECORD_ERR. That is the same key that gives RECORD_FAIL its name further
            // down, while RECORD_FAIL's description is the enum name itself.
            this.Add(LOG_TYPE.RECORD_ERROR, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.SYSTEM_SHUTDOWN, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.REBOOT_MANUALLY, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.REBOOT_UPGRADE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            // DEVICE_CONNECT_FAIL's name is the plain IDS_CMS_MSG_FAIL_CONNECTION text, but its
            // description appends the IDS_CMS_DEVICE text in parentheses: texts A and B give the
            // name "A" and the description "A(B)". CAMERA_CONNECT_FAIL is built the same way with
            // IDS_CMS_CAMERA, so both share a name and differ only in description.
            this.Add(LOG_TYPE.DEVICE_CONNECT_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // POWER_FAIL passes true only for bDisplay. POWER_RECOVERY and NETWORK_RECOVERY pass
            // true only for bEventAction, and NETWORK_FAIL passes false for both. These four read
            // the same key in both switches, so each starts with name and description equal.
            this.Add(LOG_TYPE.POWER_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            this.Add(LOG_TYPE.POWER_RECOVERY, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.NETWORK_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.NETWORK_RECOVERY, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            // SERVER_SERVICE_START through DISK_ERASE have empty names and descriptions from their
            // own keys; SYSTEM_RESTART, for example, reads IDS_CMS_SCHEDULE_SYSTEM_RESTART and
            // DISK_ERASE reads IDS_CMS_REMOVE_DISK.
            this.Add(LOG_TYPE.SERVER_SERVICE_START, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.SERVER_SERVICE_STOP, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.SYSTEM_TIME_CHANGED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.SYSTEM_RESTART, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.SYSTEM_RESET, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.PROFILE_CHANGED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.DISK_ADD, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.DISK_ERASE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // RECORD_FAIL gets its name from IDS_CMS_RECORD_ERR. Its description is
            // LOG_TYPE.RECORD_FAIL.ToString(), which for an enum member is the member name
            // "RECORD_FAIL", the same text in every language.
            this.Add(LOG_TYPE.RECORD_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // DISK_THROUGHPUT_EXCEEDED takes its name from IDS_CMS_DISK_THROUGHPUT_EXCEEDED and
            // its description from a separate key, IDS_CMS_HA_DISK_THROUGHPUT_EXCEEDED.
            this.Add(LOG_TYPE.DISK_THROUGHPUT_EXCEEDED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            //ARB LOG 메시지
            this.Add(LOG_TYPE.ARB_FAILED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // The ARB_FAILED_ entries pass false for all three flags and sit under
            // UNIT_TYPE.DEVICE. All but the last of them read one key per type in both the name
            // and description switches.
            this.Add(LOG_TYPE.ARB_FAILED_NO_RESPONSE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.ARB_FAILED_NO_BACKUP_DATA, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.ARB_FAILED_DISK_FULL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.ARB_FAILED_NO_SERVICE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // ARB_FAILED_DEVICE_DISCONNECT has no key of its own. Both switches concatenate the
            // IDS_CMS_ARB_FAILED text, "(", the IDS_CMS_DISCONNECTED text and ")", so texts A and
            // B give "A(B)" with no space before the parenthesis.
            this.Add(LOG_TYPE.ARB_FAILED_DEVICE_DISCONNECT, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            // RAID_SETUP_CHANGE is the only RAID entry with an empty default name; its description
            // comes from IDS_CMS_RAID_SETUP_CANCEL. The other RAID types read the same key in both
            // switches.
            this.Add(LOG_TYPE.RAID_MODE_ENABLE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RAID_MODE_DISABLE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RAID_SETUP_CHANGE, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RAID_BUILD_CANCEL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RAID_BUILD_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RAID_REBUILD_START, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RAID_REBUILD_END, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // Among the RAID entries, only RAID_REBUILD_FAIL and RAID_ERROR pass true for
            // bEventAction; RAID_BUILD_FAIL and RAID_DEGRADED pass false.
            this.Add(LOG_TYPE.RAID_REBUILD_FAIL, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.RAID_DEGRADED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.RAID_ERROR, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);

            // ISCSI_CONNECTED and ISCSI_DISCONNECTED read matching keys in both switches and pass
            // false for all three flags.
            this.Add(LOG_TYPE.ISCSI_CONNECTED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.ISCSI_DISCONNECTED, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            // ARB_START and ARB_STOP are registered under UNIT_TYPE.DEVICE with the translucent
            // color most camera entries use. Their text joins IDS_CMS_AUTO_RECOVERY_BACKUP and a
            // second word with a space: IDS_CMS_START for ARB_START and STRING_FINISHED for
            // ARB_STOP. ARB_RECORD_START and ARB_RECORD_STOP have switch cases returning "" but
            // are not added here.
            this.Add(LOG_TYPE.ARB_START, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.ARB_STOP, UNIT_TYPE.DEVICE, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            #endregion
            #region CAMERA
            //작동
            this.Add(LOG_TYPE.CAMERA, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            // From here, entries use UNIT_TYPE.CAMERA. MOTION_DETECT, AUDIO_DETECTION and
            // VIDEO_LOSS each have their own color at alpha 220 and pass true for both
            // bEventAction and bDisplay. MOTION_DETECT's name uses IDS_CMS_MOTION_DETECT, but its
            // description uses IDS_CMS_LOG_MOTION.
            this.Add(LOG_TYPE.MOTION_DETECT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 116, 200, 233), true, false, true);
            this.Add(LOG_TYPE.AUDIO_DETECTION, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 56, 225, 255), true, false, true);
            // VIDEO_LOSS likewise reads IDS_CMS_VIDEO_LOSS for its name and IDS_CMS_LOG_VEIDOLOSS
            // for its description, so the two can hold different text.
            this.Add(LOG_TYPE.VIDEO_LOSS, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 255, 166, 252), true, false, true);
            //IV EVENT LOG
            this.Add(LOG_TYPE.IV_DETECT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            // The IV_ entries from IV_DETECT to IV_FACE_DETECTING share color 220, 121, 131, 223
            // and pass true for bEventAction and bDisplay. IV_APPEARING, IV_ILLEGAL_PARKING,
            // IV_CROWDING and IV_WRONG_WAY have switch cases returning "" but are never added by
            // Init, so Get returns null for them unless a caller adds them.
            this.Add(LOG_TYPE.IV_PASSING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.IV_ENTERING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.IV_EXITING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            // IV_DISAPPEARING's name and description both join the appearing and disappearing
            // texts with a slash, so texts A and B give "A/B". The name switch builds it with
            // string.Format and the description switch with +, which yields the same string.
            this.Add(LOG_TYPE.IV_DISAPPEARING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.IV_SCENE_CHANGE, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.IV_TRACKING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.IV_FACE_DETECTING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);

            // CAMERA_CONNECT_FAIL and CAMERA_CONNECT pass false for every flag.
            // CAMERA_CONNECT_FAIL's description is the connection-failure text with the
            // IDS_CMS_CAMERA text appended in parentheses.
            this.Add(LOG_TYPE.CAMERA_CONNECT_FAIL, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.CAMERA_CONNECT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            // Unlike the two connect entries just above, CAMERA_DISCONNECT passes true for
            // bEventAction and bDisplay.
            this.Add(LOG_TYPE.CAMERA_DISCONNECT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);

            // VA_ZONE_DWELLTIME and VA_ZONE_OCCUPANCY get fixed English names, "VA Dwell Time" and
            // "VA Occupancy". Their description is empty because GetDefaultEventDescription has no
            // case for either and falls through to its final return.
            this.Add(LOG_TYPE.VA_ZONE_DWELLTIME, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.VA_ZONE_OCCUPANCY, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);

            // The USER_CAMERA_ entries read the same key in both switches and pass false for every
            // flag, so each starts with name and description equal.
            this.Add(LOG_TYPE.USER_CAMERA_CAPTURE, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.USER_CAMERA_PRINT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.USER_CAMERA_BACKUP_START, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.USER_CAMERA_BACKUP_END, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.USER_CAMERA_LOCALRECORDING_START, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.USER_CAMERA_LOCALRECORDING_END, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.USER_CAMERA_PTZ, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            // NO_SDCARD and the SD_CARD_ and NAS_ entries after it pass false for every flag and
            // read one key per type in both switches. The NAS_ keys carry the prefix
            // IDS_CMS_SD_NAS_.
            this.Add(LOG_TYPE.NO_SDCARD, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.SD_CARD_STORAGE_ERR, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.SD_CARD_RECORDING_ERR, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.SD_CARD_ADD, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.SD_CARD_REMOVE, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.SD_CARD_FORMAT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.NAS_FORMAT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.NAS_FAIL, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.NAS_FULL, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.NAS_CONNECT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.NAS_DISCONNECT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            // SDCARD_FULL and SDCARD_FAIL are separate log types from the SD_CARD_ ones above.
            // They read IDS_CMS_SDCARD_FULL and IDS_CMS_SDCARD_FAIL in both switches.
            this.Add(LOG_TYPE.SDCARD_FULL, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            this.Add(LOG_TYPE.SDCARD_FAIL, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), false, false, false);
            // DEFOCUSED through VEHICLE_TAILGATING take fixed English strings in both switches
            // rather than Language keys, so RefreshLanguage writes back the same text in every
            // language. DEFOCUSED's name and description are both "DeFocused". The others pair a
            // short name with a longer sentence; ASSET_PROTECTION, for example, has the name
            // "Asset Protection" and the description "Removal of protected asset detected".
            this.Add(LOG_TYPE.DEFOCUSED, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.ASSET_PROTECTION, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.CAMERA_TEMPERING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.CROWD_DETECTION, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.LOITERING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.OCCUPANCY, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.STOPPED_VEHICLE, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.SUSPICIOUS_OBJECT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            // THERMAL_CAMERA's description "Moving person detected" equals STERILE_ZONE's apart
            // from the "(STERILE ZONE)" suffix. STERILE_ZONE has cases in both switches but is not
            // added here.
            this.Add(LOG_TYPE.THERMAL_CAMERA, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            this.Add(LOG_TYPE.VEHICLE_TAILGATING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);
            // IV_INTRUSION and IV_LOITERING pass true for bEventAction but, unlike the other IV_
            // entries, false for bDisplay. LOITERING above is a separate log type with a literal
            // name, while IV_LOITERING reads IDS_CMS_LOITERING.
            this.Add(LOG_TYPE.IV_INTRUSION, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, false);
            this.Add(LOG_TYPE.IV_LOITERING, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, false);
            // FOG_DETECTION reads IDS_CMS_FOG_DETECTION for both texts and passes true for
            // bEventAction and bDisplay.
            this.Add(LOG_TYPE.FOG_DETECTION, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, true);

            // The four AUDIO_ANALYTICS_ entries build both texts as the IDS_CMS_AUDIO_DETECT text
            // followed by a sound-specific text in parentheses. With A for the audio-detect text
            // and B for IDS_CMS_GUNSHOT, AUDIO_ANALYTICS_GUNSHOT gets "A(B)". The GLASSBREACK
            // member maps to the key IDS_CMS_GLASSBREAK. All four pass true for bEventAction and
            // false for bDisplay.
            this.Add(LOG_TYPE.AUDIO_ANALYTICS_SCREAM, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, false);
            this.Add(LOG_TYPE.AUDIO_ANALYTICS_GUNSHOT, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, false);
            this.Add(LOG_TYPE.AUDIO_ANALYTICS_EXPLOSION, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, false);
            this.Add(LOG_TYPE.AUDIO_ANALYTICS_GLASSBREACK, UNIT_TYPE.CAMERA, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, false);
            #endregion
            #region ALARM
            // SENSOR and ALARM_IN are both grouped under UNIT_TYPE.ALARM_IN and both take name and
            // description from IDS_CMS_SENSOR, so their text starts identical. Only ALARM_IN has a
            // color and true for bEventAction, and only SENSOR passes true for bDisplay.
            this.Add(LOG_TYPE.SENSOR, UNIT_TYPE.ALARM_IN, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            this.Add(LOG_TYPE.ALARM_IN, UNIT_TYPE.ALARM_IN, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 253, 183, 125), true, false, false);
            // ALARM_OUT, ALARM_OUT_ON and ALARM_OUT_OFF use UNIT_TYPE.ALARM_OUT. ALARM_OUT has a
            // name from IDS_CMS_ALARM_OUT. The ON and OFF entries have empty names and
            // descriptions from IDS_CMS_ALARM_OUT_ON and IDS_CMS_ALARM_OUT_OFF.
            this.Add(LOG_TYPE.ALARM_OUT, UNIT_TYPE.ALARM_OUT, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            this.Add(LOG_TYPE.ALARM_OUT_ON, UNIT_TYPE.ALARM_OUT, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.ALARM_OUT_OFF, UNIT_TYPE.ALARM_OUT, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            #endregion
            #region HIGH_AVAILABILITY
            // Entries from here to HA_RECOVERY_FAIL use UNIT_TYPE.HA_SERVER. HIGH_AVAILABILITY
            // passes true for bEventAction as well as bDisplay, whereas the USER, SYSTEM, DEVICE
            // and CAMERA rows pass false for bEventAction.
            this.Add(LOG_TYPE.HIGH_AVAILABILITY, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);

            this.Add(LOG_TYPE.HA_SERVICE_START, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_SERVICE_STOP, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);

            // HA_NO_STANDBY_CLIENT and HA_STANDBY_CLIENT_BROKEN pass true for bEventAction, and
            // each reads the same key in the name and description switches.
            this.Add(LOG_TYPE.HA_NO_STANDBY_CLIENT, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.HA_STANDBY_CLIENT_BROKEN, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);

            this.Add(LOG_TYPE.HA_FAILOVER_REQUEST, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            // Among the failover and failback entries, the SUCCEEDED and FAILED ones pass true for
            // bEventAction and the REQUEST ones pass false. None of them passes true for bDisplay.
            this.Add(LOG_TYPE.HA_FAILOVER_SUCCEEDED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.HA_FAILOVER_FAILED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);

            this.Add(LOG_TYPE.HA_FAILBACK_REQUEST, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_FAILBACK_SUCCEEDED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);
            this.Add(LOG_TYPE.HA_FAILBACK_FAILED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, true, false, false);

            // The client enable/disable and recovery entries read keys with the prefix IDS_HA_
            // rather than IDS_CMS_, use the same key in both switches, and pass false for every
            // flag.
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_ENABLED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_DISABLED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_STANDBY_CLIENT_ENABLED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_STANDBY_CLIENT_DISABLED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_REQUEST, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_SUCCEEDED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISCONNECTED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISK_FULL, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_NO_RESPONSE, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_USER_CANCEL, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_RESPONSE, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_DISCONNECCTED, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_STOPPED_BY_USER_CANCEL, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_NOT_EXIST_FILE, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_NO_SETTING_RESTORE_DISK, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            this.Add(LOG_TYPE.HA_RECOVERY_FAIL, UNIT_TYPE.HA_SERVER, EVENT_USE_TYPE.USE, 5, Color.White, false, false, false);
            #endregion
            #region ACCESS_CONTROL
            // ACCESS_CONTROL and the AC_INPUT_ and WAC_ entries up to
            // WAC_INPUT_POINT_ALARM_CLEARED use UNIT_TYPE.ACS. The door entries below use
            // UNIT_TYPE.DOOR and the intrusion entries use UNIT_TYPE.INTRUSION_DETECTION_SYSTEM,
            // so GetList(UNIT_TYPE.ACS) returns none of those, even though they sit in this
            // region.
            this.Add(LOG_TYPE.ACCESS_CONTROL, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);

            // AC_INPUT_SIGNAL_OCCURED through AC_INPUT_DISCONNECTED pass true for bEventAction and
            // bDisplay. AC_INPUT_DISCONNECTED reads IDS_CMS_INPUT_DISCONNECT in both switches.
            this.Add(LOG_TYPE.AC_INPUT_SIGNAL_OCCURED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_INPUT_SIGNAL_RELEASED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_SYSTEM_SETUP_MODE, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_INPUT_DISCONNECTED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);

            // The WAC_ entries in this block pass priority 2 instead of the 5 used almost
            // everywhere else in Init. Several of their keys end in OCCURRED while the enum
            // members end in OCCURED, so each key is a literal that has to be kept in step with
            // its case by hand.
            this.Add(LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_OCCURED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_RELEASED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_TAMPERSWITCH_ALARM_OCCURED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_TAMPERSWITCH_ALARM_CLEARED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_FAILURE_SIGNAL_OCCURED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_FAILURE_SIGNAL_RELEASED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_FAILURE_ALARM_OCCURED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_FAILURE_ALARM_CLEARED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_OCCURED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_RELEASED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_OCCURED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_CLEARED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_CONNECTED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            // WAC_ACESS_CONTROL_DEVICE_DISCONNECTED and WAC_INPUT_POINT_ALARM_CLEARED pass
            // priority 1, the only entries in Init below 2. What the priority values mean is
            // decided by the code that reads m_nPriority.
            this.Add(LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_DISCONNECTED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 1, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_INPUT_POINT_ALARM_CLEARED, UNIT_TYPE.ACS, EVENT_USE_TYPE.USE, 1, Color.White, true, false, true);

            // AC_DOOR begins the UNIT_TYPE.DOOR entries. Its name comes from IDS_CMS_DOOR, but
            // GetDefaultEventDescription has no AC_DOOR case, so its description starts as "".
            // Unlike the door entries after it, it passes false for bEventAction.
            this.Add(LOG_TYPE.AC_DOOR, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            // AC_ACCESS_GRANTED through AC_IO_STATUS_CHANGE pass true for bEventAction and
            // bDisplay and read the same key in both switches; AC_2Men_TIME, for example, reads
            // IDS_CMS_2MEN_TIMEOUT.
            this.Add(LOG_TYPE.AC_ACCESS_GRANTED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_ACCESS_DENIED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_INVALID_TIME_SCHEDULE, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_ANTIPASS_BACK_ENTRY, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_ANTIPASS_BACK_EXIT, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_INVALID_PASSWORD, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_ACCESS_DOOR_ERROR, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_BIOMETRIC_ERROR, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_DURESS_ALARM, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_ARM, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_DISARM, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_OVERTIME_DOOR_OPENED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_OVERTIME_DOOR_CLOSED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_FORCED_DOOR_OPENED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_2Men_TIME, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_ACCESS_TRIAL_WHILE_ARMED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.AC_IO_STATUS_CHANGE, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);

            // The WAC_ door entries also pass priority 2 and true for both flags. Their keys
            // repeat the enum member spelling, such as IDS_CMS_WAC_REX_SWITCH_ALARAM_OCCURED for
            // WAC_REX_SWITCH_ALARAM_OCCURED.
            this.Add(LOG_TYPE.WAC_GRANT_ACCESS_EXTENDED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_GRANT_ELEVATOR_ACCESS, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DENY_ACCESS_UNKNOWN_READER, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DENY_ACCESS_CARDORPIN_DELETED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DENY_ACCESS_DOOR_GROUP_OR_SCHEDULE_NOT_CONFIGURED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DENY_ACCESS_CARD_NOT_ACTIVE, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_ANTIPASSBACK_VIOLATED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_REX_SWITCH_SIGNAL_OCCURED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_REX_SWITCH_SIGNAL_RELEASED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_REX_SWITCH_ALARAM_OCCURED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_REX_SWITCH_ALARAM_CLEARED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_OCCURED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_RELEASED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_OCCURED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_CLEARED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);
            this.Add(LOG_TYPE.WAC_DOOR_FORCED_ALARAM_RELEASED, UNIT_TYPE.DOOR, EVENT_USE_TYPE.USE, 2, Color.White, true, false, true);

            //INTRUSION DETECTION SYSTEM
            this.Add(LOG_TYPE.INTRUSION_DETECT, UNIT_TYPE.INTRUSION_DETECTION_SYSTEM, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            // INTRUSION_DETECT and ID_BURGLARY_ALARM use UNIT_TYPE.INTRUSION_DETECTION_SYSTEM.
            // INTRUSION_DETECT has a name from IDS_CMS_ID_SYSTEM but no description case, so its
            // description is "". ID_BURGLARY_ALARM reads IDS_CMS_BURGLARY_ALARM in both switches.
            this.Add(LOG_TYPE.ID_BURGLARY_ALARM, UNIT_TYPE.INTRUSION_DETECTION_SYSTEM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            #endregion
            #region INTERCOM
            // The intercom entries use UNIT_TYPE.INTERCOM and fixed English strings beginning
            // "INTERCOM", and each passes true for bEventAction and bDisplay. STENTOFON's name and
            // description are both "INTERCOM".
            this.Add(LOG_TYPE.STENTOFON, UNIT_TYPE.INTERCOM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.STNT_STATION_FREE, UNIT_TYPE.INTERCOM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.STNT_STATION_BUSY, UNIT_TYPE.INTERCOM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.STNT_CALL_REQUEST, UNIT_TYPE.INTERCOM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.STNT_CALL_CONNECT, UNIT_TYPE.INTERCOM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            this.Add(LOG_TYPE.STNT_CALL_DISCONNECT, UNIT_TYPE.INTERCOM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            // STNT_IO_STATUS_CHANGE is the one intercom entry whose two texts differ: its name is
            // "INTERCOM STATUS CHANGE" and its description "STENTOFON IO STATUS CHANGE".
            this.Add(LOG_TYPE.STNT_IO_STATUS_CHANGE, UNIT_TYPE.INTERCOM, EVENT_USE_TYPE.USE, 5, Color.White, true, false, true);
            #endregion
            #region EPOS
            // EPOS and EPOS_OCCUR both have the name "EPOS". EPOS_OCCUR's description is "Receipt
            // Printed" and EPOS's is "EPOS". EPOS_OCCUR has the translucent color and passes true
            // for bEventAction, while EPOS passes true only for bDisplay.
            this.Add(LOG_TYPE.EPOS, UNIT_TYPE.EPOS, EVENT_USE_TYPE.USE, 5, Color.White, false, false, true);
            this.Add(LOG_TYPE.EPOS_OCCUR, UNIT_TYPE.EPOS, EVENT_USE_TYPE.USE, 5, Color.FromArgb(220, 121, 131, 223), true, false, false);
            #endregion
        }

        /// <summary>
        /// Event Log Type 에 대한 Default Name 을 반환한다.
        /// </summary>
        public string GetDefaultEventName(LOG_TYPE nLogType)
        {
            // Maps each log type to the text used as EventInfo.m_strName: a Language lookup, a
            // composed lookup, a fixed English string or "". Language.GetInstance().GetText is
            // called afresh on each call, so the result follows whatever language is current then;
            // Add and RefreshLanguage(LOG_TYPE) both rely on this. Case order has no effect, and a
            // type missing from the switch reaches the return "" at the end.
            switch (nLogType)
            {
                //시스템
                case LOG_TYPE.USER: return Language.GetInstance().GetText("IDS_CMS_USER");//사용자
                // For LOG_IN, LOG_OUT and many types below, the name is "". A name given later
                // through Update is replaced with "" the next time RefreshLanguage covers the
                // type.
                case LOG_TYPE.LOG_IN: return "";
                case LOG_TYPE.LOG_OUT: return "";
                case LOG_TYPE.SYSTEM: return Language.GetInstance().GetText("IDS_CMS_SYSTEM");//시스템
                //작동
                case LOG_TYPE.SYSTEM_START: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_START");//시스템 시작
                case LOG_TYPE.SYSTEM_STOP: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_STOP");
                case LOG_TYPE.CONFIG_ENTER: return "";
                case LOG_TYPE.CONFIG_EXIT: return "";
                case LOG_TYPE.CONFIG_INITIALIZE: return "";
                case LOG_TYPE.CONFIG_IMPORT: return "";
                case LOG_TYPE.CONFIG_EXPORT: return "";
                case LOG_TYPE.COMPOSITE_EVENT: return "";//복합 이벤트(서버)
                case LOG_TYPE.SYSTEM_MESSAGE_EVENT: return "";//시스템 메시지(서버 ,Nms Manager, N-Site Setup)
                //장치
                case LOG_TYPE.DEVICE: return Language.GetInstance().GetText("IDS_CMS_SYSTEM");//시스템
                //작동
                case LOG_TYPE.CONNECT: return "";
                // DISCONNECT's name reads IDS_CMS_DISCONNECTED, the same key
                // ARB_FAILED_DEVICE_DISCONNECT uses for its parenthesised part.
                case LOG_TYPE.DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_DISCONNECTED");
                case LOG_TYPE.TIME_CHANGED: return "";
                case LOG_TYPE.DISK_FULL: return Language.GetInstance().GetText("IDS_CMS_DISK_FULL");
                case LOG_TYPE.DISK_FAIL: return Language.GetInstance().GetText("IDS_CMS_DISK_FAIL");
                //작동
                case LOG_TYPE.RECORD_START: return Language.GetInstance().GetText("IDS_CMS_LOG_RECORDINGSTART");
                case LOG_TYPE.RECORD_STOP: return Language.GetInstance().GetText("IDS_CMS_LOG_RECORDINGEND");
                case LOG_TYPE.BACKUP_START: return "";
                case LOG_TYPE.BACKUP_STOP: return "";
                case LOG_TYPE.MEDIA_COVERT: return "";
                case LOG_TYPE.CAMERA_OFF: return "";
                case LOG_TYPE.NO_HDD: return "";
                case LOG_TYPE.BEING_UPDATED: return "";
                case LOG_TYPE.RECORDING_FILTERING_START: return "";
                case LOG_TYPE.RECORDING_FILTERING_END: return "";
                case LOG_TYPE.FAN_STATUS_FAIL: return Language.GetInstance().GetText("IDS_CMS_FAN_FAIL");
                case LOG_TYPE.FAN_STATUS_RECOVER: return "";
                case LOG_TYPE.BATTERY_FAIL: return "";
                case LOG_TYPE.NETWORK_TRAFFIC_OVERFLOW: return "";
                case LOG_TYPE.NETWORK_TRAFFIC_RECOVER: return "";
                case LOG_TYPE.OVERWRITE_DECODING: return "";
                case LOG_TYPE.RECORD_ERROR: return "";
                case LOG_TYPE.SYSTEM_SHUTDOWN: return "";
                case LOG_TYPE.REBOOT_MANUALLY: return "";
                case LOG_TYPE.REBOOT_UPGRADE: return "";

                // DEVICE_CONNECT_FAIL and CAMERA_CONNECT_FAIL share this name key; only their
                // descriptions tell the two apart.
                case LOG_TYPE.DEVICE_CONNECT_FAIL: return Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION");
                case LOG_TYPE.POWER_FAIL: return Language.GetInstance().GetText("IDS_CMS_POWER_FAIL");
                case LOG_TYPE.POWER_RECOVERY: return Language.GetInstance().GetText("IDS_CMS_POWER_RECOVER");
                case LOG_TYPE.NETWORK_FAIL: return Language.GetInstance().GetText("IDS_CMS_NETWOR_FAIL");
                case LOG_TYPE.NETWORK_RECOVERY: return Language.GetInstance().GetText("IDS_CMS_NW_RECOVER");
                case LOG_TYPE.SERVER_SERVICE_START: return "";
                case LOG_TYPE.SERVER_SERVICE_STOP: return "";
                case LOG_TYPE.SYSTEM_TIME_CHANGED: return "";
                case LOG_TYPE.SYSTEM_RESTART: return "";
                case LOG_TYPE.SYSTEM_RESET: return "";
                case LOG_TYPE.PROFILE_CHANGED: return "";
                case LOG_TYPE.DISK_ADD: return "";
                case LOG_TYPE.DISK_ERASE: return "";
                case LOG_TYPE.RECORD_FAIL: return Language.GetInstance().GetText("IDS_CMS_RECORD_ERR");
                case LOG_TYPE.DISK_THROUGHPUT_EXCEEDED: return Language.GetInstance().GetText("IDS_CMS_DISK_THROUGHPUT_EXCEEDED");
                //ARB LOG 메시지
                case LOG_TYPE.ARB_FAILED: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED");
                case LOG_TYPE.ARB_FAILED_NO_RESPONSE: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_NO_RESPONSE");
                case LOG_TYPE.ARB_FAILED_NO_BACKUP_DATA: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_NO_BACKUP_DATA");
                case LOG_TYPE.ARB_FAILED_DISK_FULL: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_DISK_FULL");
                case LOG_TYPE.ARB_FAILED_NO_SERVICE: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_NO_SERVICE");
                // The plus signs build the text at call time, so A + "(" + B + ")" gives "A(B)".
                // The same expression appears in GetDefaultEventDescription, so this type starts
                // with name and description equal.
                case LOG_TYPE.ARB_FAILED_DEVICE_DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED") + "(" + Language.GetInstance().GetText("IDS_CMS_DISCONNECTED") + ")";

                case LOG_TYPE.RAID_MODE_ENABLE: return Language.GetInstance().GetText("IDS_CMS_RAID_MODE_ENABLE");
                case LOG_TYPE.RAID_MODE_DISABLE: return Language.GetInstance().GetText("IDS_CMS_RAID_MODE_DISABLE");
                case LOG_TYPE.RAID_SETUP_CHANGE: return "";
                case LOG_TYPE.RAID_BUILD_CANCEL: return Language.GetInstance().GetText("IDS_CMS_RAID_BUILD_CANCEL");
                case LOG_TYPE.RAID_BUILD_FAIL: return Language.GetInstance().GetText("IDS_CMS_RAID_BUILD_FAIL");
                case LOG_TYPE.RAID_REBUILD_START: return Language.GetInstance().GetText("IDS_CMS_RAID_REBUILD_STRART");
                case LOG_TYPE.RAID_REBUILD_END: return Language.GetInstance().GetText("IDS_CMS_RAID_REBUILD_END");
                case LOG_TYPE.RAID_REBUILD_FAIL: return Language.GetInstance().GetText("IDS_CMS_RAID_REBUILD_FAIL");
                case LOG_TYPE.RAID_DEGRADED: return Language.GetInstance().GetText("IDS_CMS_RAID_DEGRADED");
                case LOG_TYPE.RAID_ERROR: return Language.GetInstance().GetText("IDS_CMS_RAID_ERR");

                case LOG_TYPE.ISCSI_CONNECTED: return Language.GetInstance().GetText("IDS_CMS_ISCSI_CONNECTED");
                case LOG_TYPE.ISCSI_DISCONNECTED: return Language.GetInstance().GetText("IDS_CMS_ISCSI_DISCONNECTED");
                //카메라
                case LOG_TYPE.CAMERA: return Language.GetInstance().GetText("IDS_CMS_CAMERA");//영상기기
                //작동
                case LOG_TYPE.MOTION_DETECT: return Language.GetInstance().GetText("IDS_CMS_MOTION_DETECT");//모션 검출
                case LOG_TYPE.AUDIO_DETECTION: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT");//오디오 검출
                case LOG_TYPE.VIDEO_LOSS: return Language.GetInstance().GetText("IDS_CMS_VIDEO_LOSS");//비디오 소실
                //IV
                case LOG_TYPE.IV_DETECT: return Language.GetInstance().GetText("IDS_CMS_IV");//Intelligent Video
                case LOG_TYPE.IV_PASSING: return Language.GetInstance().GetText("IDS_CMS_PASSING");//통과
                case LOG_TYPE.IV_ENTERING: return Language.GetInstance().GetText("IDS_CMS_ENTERING");//입장
                case LOG_TYPE.IV_EXITING: return Language.GetInstance().GetText("IDS_CMS_EXTING");//퇴장
                // IV_APPEARING returns "" here and in the description switch and is not added by
                // Init; IV_DISAPPEARING below carries the combined appearing/disappearing text
                // instead.
                case LOG_TYPE.IV_APPEARING: return "";//출현
                // string.Format("{0}/{1}", A, B) yields "A/B", matching the + concatenation used
                // for this type in GetDefaultEventDescription.
                case LOG_TYPE.IV_DISAPPEARING: return string.Format("{0}/{1}", Language.GetInstance().GetText("IDS_CMS_APPEARING"), Language.GetInstance().GetText("IDS_CMS_DISAPPEARING"));//출현/사라짐
                case LOG_TYPE.IV_SCENE_CHANGE: return Language.GetInstance().GetText("IDS_CMS_SCENE_CHANGE");//화면전환
                case LOG_TYPE.IV_TRACKING: return Language.GetInstance().GetText("IDS_CMS_TRACKING");//추적
                case LOG_TYPE.IV_FACE_DETECTING: return Language.GetInstance().GetText("IDS_CMS_FACE_DETECTING");//얼굴인식
                case LOG_TYPE.IV_ILLEGAL_PARKING: return "";//불법주차
                case LOG_TYPE.IV_CROWDING: return "";//과밀
                case LOG_TYPE.IV_WRONG_WAY: return "";//역주행
                //cms - autonomy network video server
                case LOG_TYPE.CAMERA_CONNECT_FAIL: return Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION");//"연결오류";
                case LOG_TYPE.CAMERA_CONNECT: return Language.GetInstance().GetText("IDS_CMS_CAMERA_CONNECT");//"연결";
                case LOG_TYPE.CAMERA_DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_CAMERA_DISCONNECT");//"연결끊김";
                //cms - backup
                case LOG_TYPE.ARB_RECORD_START: return "";
                case LOG_TYPE.ARB_RECORD_STOP: return "";
                // The ARB_START and ARB_STOP names are two texts separated by a single space, so
                // with A and B as the looked-up texts the name is "A B". The description switch
                // returns the identical expression.
                case LOG_TYPE.ARB_START: return Language.GetInstance().GetText("IDS_CMS_AUTO_RECOVERY_BACKUP") + " " + Language.GetInstance().GetText("IDS_CMS_START");//"자동회복백업 시작";
                case LOG_TYPE.ARB_STOP: return Language.GetInstance().GetText("IDS_CMS_AUTO_RECOVERY_BACKUP") + " " + Language.GetInstance().GetText("STRING_FINISHED");//"자동회복백업 완료";
                case LOG_TYPE.USER_CAMERA_CAPTURE: return Language.GetInstance().GetText("IDS_CMS_CAMERA_SAVE");//"캡쳐 저장";
                case LOG_TYPE.USER_CAMERA_PRINT: return Language.GetInstance().GetText("IDS_CMS_CAMERA_PRINTLOG");//"캡쳐 출력";
                case LOG_TYPE.USER_CAMERA_BACKUP_START: return Language.GetInstance().GetText("IDS_CMS_CAMERA_BACKUP_START");//"영상 반출 시작";
                case LOG_TYPE.USER_CAMERA_BACKUP_END: return Language.GetInstance().GetText("IDS_CMS_CAMERA_BACKUP_END");//"영상 반출 완료";
                case LOG_TYPE.USER_CAMERA_LOCALRECORDING_START: return Language.GetInstance().GetText("IDS_CMS_LOCAL_RECORDING_START");//"로컬저장 시작";
                case LOG_TYPE.USER_CAMERA_LOCALRECORDING_END: return Language.GetInstance().GetText("IDS_CMS_LOCAL_RECORDING_END");//"로컬저장 종료";
                case LOG_TYPE.USER_CAMERA_PTZ: return Language.GetInstance().GetText("IDS_CMS_PTZ_CONTROLLOG");//"PTZ제어";
                case LOG_TYPE.NO_SDCARD: return Language.GetInstance().GetText("IDS_CMS_NO_SDCARD ");
                case LOG_TYPE.SD_CARD_STORAGE_ERR: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_STORAGE_ERR");
                case LOG_TYPE.SD_CARD_RECORDING_ERR: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_RECORDING_ERR");
                case LOG_TYPE.SD_CARD_ADD: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_ADD");
                case LOG_TYPE.SD_CARD_REMOVE: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_REMOVE");
                case LOG_TYPE.SD_CARD_FORMAT: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_FORMAT");
                case LOG_TYPE.NAS_FORMAT: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_FORMAT");
                case LOG_TYPE.NAS_FAIL: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_FAIL");
                case LOG_TYPE.NAS_FULL: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_FULL");
                case LOG_TYPE.NAS_CONNECT: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_CONNECT");
                case LOG_TYPE.NAS_DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_DISCONNECT");
                case LOG_TYPE.SDCARD_FAIL: return Language.GetInstance().GetText("IDS_CMS_SDCARD_FAIL");
                case LOG_TYPE.SDCARD_FULL: return Language.GetInstance().GetText("IDS_CMS_SDCARD_FULL");
                // From DEFOCUSED to VEHICLE_TAILGATING the names are literal English and bypass
                // Language, so they are the same in every language and RefreshLanguage cannot
                // change them.
                case LOG_TYPE.DEFOCUSED: return "DeFocused";
                case LOG_TYPE.ASSET_PROTECTION: return "Asset Protection";
                case LOG_TYPE.CAMERA_TEMPERING: return "Camera Tempering";
                case LOG_TYPE.CROWD_DETECTION: return "Crowd Detection";
                case LOG_TYPE.LOITERING: return "Loitering";
                case LOG_TYPE.OCCUPANCY: return "Occupancy";
                case LOG_TYPE.STERILE_ZONE: return "Sterile Zone";
                case LOG_TYPE.STOPPED_VEHICLE: return "Stopped Vehicle";
                case LOG_TYPE.SUSPICIOUS_OBJECT: return "Suspicious Object";
                case LOG_TYPE.THERMAL_CAMERA: return "Thermal Camera";
                case LOG_TYPE.VEHICLE_TAILGATING: return "Vehicle Tailgating";
                // DAT_START, DAT_STOP and STERILE_ZONE have cases here but no Add in Init. These
                // names only take effect if a caller registers the type through the eight-argument
                // Add or refreshes it after adding it another way.
                case LOG_TYPE.DAT_START: return "";
                case LOG_TYPE.DAT_STOP: return "";
                case LOG_TYPE.IV_INTRUSION: return Language.GetInstance().GetText("IDS_CMS_INTRUSION");
                case LOG_TYPE.IV_LOITERING: return Language.GetInstance().GetText("IDS_CMS_LOITERING");
                case LOG_TYPE.FOG_DETECTION: return Language.GetInstance().GetText("IDS_CMS_FOG_DETECTION");
                // Each AUDIO_ANALYTICS_ name reads the IDS_CMS_AUDIO_DETECT text once per call and
                // appends the sound text in parentheses, so A and B give "A(B)".
                case LOG_TYPE.AUDIO_ANALYTICS_SCREAM: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_SCREAM") + ")";
                case LOG_TYPE.AUDIO_ANALYTICS_GUNSHOT: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_GUNSHOT") + ")";
                case LOG_TYPE.AUDIO_ANALYTICS_EXPLOSION: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_EXPLOSION") + ")";
                case LOG_TYPE.AUDIO_ANALYTICS_GLASSBREACK: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_GLASSBREAK") + ")";
                //VA
                case LOG_TYPE.VA_ZONE_DWELLTIME: return "VA Dwell Time";
                // Both VA_ZONE_ names are literals, so language changes leave them as they are;
                // their descriptions come from the empty fallthrough in the other switch.
                case LOG_TYPE.VA_ZONE_OCCUPANCY: return "VA Occupancy";
                //센서입력
                case LOG_TYPE.SENSOR: return Language.GetInstance().GetText("IDS_CMS_SENSOR");//센서입력
                // ALARM_IN returns the same IDS_CMS_SENSOR text as SENSOR, so the two entries
                // cannot be told apart by default name alone.
                case LOG_TYPE.ALARM_IN: return Language.GetInstance().GetText("IDS_CMS_SENSOR");//센서입력
                //경보출력
                case LOG_TYPE.ALARM_OUT: return Language.GetInstance().GetText("IDS_CMS_ALARM_OUT");//경보출력
                //작동
                case LOG_TYPE.ALARM_OUT_ON: return "";
                case LOG_TYPE.ALARM_OUT_OFF: return "";
                //이중화
                case LOG_TYPE.HIGH_AVAILABILITY: return Language.GetInstance().GetText("IDS_CMS_HA");//이중화
                //작동
                case LOG_TYPE.HA_SERVICE_START: return Language.GetInstance().GetText("IDS_CMS_HASERVICE_START");//HA 서비스 시작
                case LOG_TYPE.HA_SERVICE_STOP: return Language.GetInstance().GetText("IDS_CMS_HASERVICE_STOP");
                case LOG_TYPE.HA_NO_STANDBY_CLIENT: return Language.GetInstance().GetText("IDS_CMS_NO_STANDBY_CLIENT");//대기 클라이언트 없음
                case LOG_TYPE.HA_STANDBY_CLIENT_BROKEN: return Language.GetInstance().GetText("IDS_CMS_STANDBY_CLEINT_BROKEN");
                case LOG_TYPE.HA_FAILOVER_REQUEST: return Language.GetInstance().GetText("IDS_CMS_FAILOVER_REQEUST");
                case LOG_TYPE.HA_FAILOVER_SUCCEEDED: return Language.GetInstance().GetText("IDS_CMS_FAILOVER_SUCCEEDED");
                case LOG_TYPE.HA_FAILOVER_FAILED: return Language.GetInstance().GetText("IDS_CMS_FAILOVER_FAILED");
                case LOG_TYPE.HA_FAILBACK_REQUEST: return Language.GetInstance().GetText("IDS_CMS_FAILBACK_REQEUST");
                case LOG_TYPE.HA_FAILBACK_SUCCEEDED: return Language.GetInstance().GetText("IDS_CMS_FAILBACK_SUCCEEDED");
                case LOG_TYPE.HA_FAILBACK_FAILED: return Language.GetInstance().GetText("IDS_CMS_FAILBACK_FAILED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_ENABLED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_ENABLED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_DISABLED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_DISABLED");
                case LOG_TYPE.HA_STANDBY_CLIENT_ENABLED: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_ENABLED");
                case LOG_TYPE.HA_STANDBY_CLIENT_DISABLED: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_DISABLED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_REQUEST: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_REQUEST");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_SUCCEEDED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_SUCCEEDED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISCONNECTED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISCONNECTED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISK_FULL: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISK_FULL");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_NO_RESPONSE: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_NO_RESPONSE");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_USER_CANCEL: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_USER_CANCEL");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_RESPONSE: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_RESPONSE");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_DISCONNECCTED: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_DISCONNECCTED");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_STOPPED_BY_USER_CANCEL: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_STOPPED_BY_USER_CANCEL");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_NOT_EXIST_FILE: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_NOT_EXIST_FILE");
                case LOG_TYPE.HA_NO_SETTING_RESTORE_DISK: return Language.GetInstance().GetText("IDS_HA_NO_SETTING_RESTORE_DISK");
                case LOG_TYPE.HA_RECOVERY_FAIL: return Language.GetInstance().GetText("IDS_HA_RECOVERY_FAIL");
                //출입제어&보안
                case LOG_TYPE.ACCESS_CONTROL: return Language.GetInstance().GetText("IDS_CMS_ACCESS_CONTROL");//출입제어
                case LOG_TYPE.AC_INPUT_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_INPUT_SIGNAL_OCCURED");
                case LOG_TYPE.AC_INPUT_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_INPUT_SIGNAL_RELEASED");
                case LOG_TYPE.AC_SYSTEM_SETUP_MODE: return Language.GetInstance().GetText("IDS_CMS_SYSTEM_SETUP_MODE");
                case LOG_TYPE.AC_INPUT_DISCONNECTED: return Language.GetInstance().GetText("IDS_CMS_INPUT_DISCONNECT");
                case LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_SIGNAL_OCCURRED");//Tamperswitch에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_SIGNAL_RELEASED");//Tamperswitch에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_TAMPERSWITCH_ALARM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_ALARM_OCCURRED");//Tamperswitch에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_TAMPERSWITCH_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_ALARM_CLEARED");//Tamperswitch에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_FAILURE_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_SIGNAL_OCCURRED");//장비 고장에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_FAILURE_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_SIGNAL_RELEASED");//장비 고장에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_FAILURE_ALARM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_ALARM_OCCURRED");//장비 고장에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_FAILURE_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_ALARM_CLEARED");//장비 고장에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_SIGNAL_OCCURRED");//배터리 고장에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_SIGNAL_RELEASED");//배터리 고장에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_ALARM_OCCURRED");//배터리 고장에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_ALARM_CLEARED");//배터리 고장에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_CONNECTED: return Language.GetInstance().GetText("IDS_CMS_WAC_ACESS_CONTROL_DEVICE_CONNECTED");//출입제어장치가 연결되었을 경우
                case LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_DISCONNECTED: return Language.GetInstance().GetText("IDS_CMS_WAC_ACESS_CONTROL_DEVICE_DISCONNECTED");//출입제어장치의 연결이 끊겼을 경우
                case LOG_TYPE.WAC_INPUT_POINT_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_INPUT_POINT_ALARM_CLEARED");//입력접점 점검 알람이 해제된 경우
                case LOG_TYPE.WAC_GRANT_ACCESS_EXTENDED: return Language.GetInstance().GetText("IDS_CMS_WAC_GRANT_ACCESS_EXTENDED");//Grant Access(Extended) 출입통제정보 
                case LOG_TYPE.WAC_GRANT_ELEVATOR_ACCESS: return Language.GetInstance().GetText("IDS_CMS_WAC_GRANT_ELEVATOR_ACCESS");//엘리베이터 출입통제정보
                case LOG_TYPE.WAC_DENY_ACCESS_UNKNOWN_READER: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_UNKNOWN_READER");//알려지지 않은 출입리더기로부터 출입 정보를 받은 경우
                case LOG_TYPE.WAC_DENY_ACCESS_CARDORPIN_DELETED: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_CARDORPIN_DELETED");//삭제된 출입카드 또는 PIN번호가 감지된 경우
                case LOG_TYPE.WAC_DENY_ACCESS_DOOR_GROUP_OR_SCHEDULE_NOT_CONFIGURED: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_DOOR_GROUP_OR_SCHEDULE_NOT_CONFIGURED");//출입리더기의 통제 그룹 또는 스케줄이 설정되지 않음
                case LOG_TYPE.WAC_DENY_ACCESS_CARD_NOT_ACTIVE: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_CARD_NOT_ACTIVE");//비활성화된 출입카드의 제어를 시도함
                case LOG_TYPE.WAC_ANTIPASSBACK_VIOLATED: return Language.GetInstance().GetText("IDS_CMS_WAC_ANTIPASSBACK_VIOLATED");//안티패스백 위반 발생
                case LOG_TYPE.WAC_REX_SWITCH_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_SIGNAL_OCCURED");//REX 스위치에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_REX_SWITCH_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_SIGNAL_RELEASED");//REX 스위치에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_REX_SWITCH_ALARAM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_ALARAM_OCCURED");//REX 스위치에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_REX_SWITCH_ALARAM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_ALARAM_CLEARED");//REX 스위치에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_SIGNAL_OCCURED");//DOOR 스위치에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_SIGNAL_RELEASED");//DOOR 스위치에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_ALARAM_OCCURED");//DOOR 스위치에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_ALARAM_CLEARED");//DOOR 스위치에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_DOOR_FORCED_ALARAM_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_FORCED_ALARAM_RELEASED");//DOOR의 강제 열림에 대한 알람이 해제된 경우
                // AC_DOOR sits after the WAC_ cases; its position inside the switch does not
                // matter because C# switch sections cannot fall through.
                case LOG_TYPE.AC_DOOR: return Language.GetInstance().GetText("IDS_CMS_DOOR");//출입문
                //작동
                case LOG_TYPE.AC_ACCESS_GRANTED: return Language.GetInstance().GetText("IDS_CMS_ACCESS_GRANTED");//출입 허가
                case LOG_TYPE.AC_ACCESS_DENIED: return Language.GetInstance().GetText("IDS_CMS_ACCESS_DENIED");//출입 거부
                case LOG_TYPE.AC_INVALID_TIME_SCHEDULE: return Language.GetInstance().GetText("IDS_CMS_INVALID_TIME_SHCEDULE");//유효하지 않는 Time Schedule
                case LOG_TYPE.AC_ANTIPASS_BACK_ENTRY: return Language.GetInstance().GetText("IDS_CMS_ANTIPASSBACK_ENTRY");//진입 위반
                case LOG_TYPE.AC_ANTIPASS_BACK_EXIT: return Language.GetInstance().GetText("IDS_CMS_ANTIPASSBACK_EXIT");//진출 위반
                case LOG_TYPE.AC_INVALID_PASSWORD: return Language.GetInstance().GetText("IDS_CMS_INVALID_PASSWORD");//PIN 틀림
                case LOG_TYPE.AC_ACCESS_DOOR_ERROR: return Language.GetInstance().GetText("IDS_CMS_ACCESS_DOOR_ERROR");//문 열림 오류
                case LOG_TYPE.AC_BIOMETRIC_ERROR: return Language.GetInstance().GetText("IDS_CMS_BIO_ERROR");//생체 정보 오류
                case LOG_TYPE.AC_DURESS_ALARM: return Language.GetInstance().GetText("IDS_CMS_DURESS_ALARM");//강제 경보
                case LOG_TYPE.AC_ARM: return Language.GetInstance().GetText("IDS_CMS_ACCESS_ARM");//경계
                case LOG_TYPE.AC_DISARM: return Language.GetInstance().GetText("IDS_CMS_ACCESS_DISARM");//경계 해제
                case LOG_TYPE.AC_OVERTIME_DOOR_OPENED: return Language.GetInstance().GetText("IDS_CMS_OVERTIME_DOOR_OPENED");//문 열림 시간 초과
                case LOG_TYPE.AC_OVERTIME_DOOR_CLOSED: return Language.GetInstance().GetText("IDS_CMS_OVERTIME_DOOR_CLOSED");//문 닫힘 시간 초과
                case LOG_TYPE.AC_FORCED_DOOR_OPENED: return Language.GetInstance().GetText("IDS_CMS_FORCED_DOOR_OPENED");//강제 문 열림
                case LOG_TYPE.AC_2Men_TIME: return Language.GetInstance().GetText("IDS_CMS_2MEN_TIMEOUT");//2인 규칙 Timeout
                case LOG_TYPE.AC_ACCESS_TRIAL_WHILE_ARMED: return Language.GetInstance().GetText("IDS_CMS_ACCESS_TRIAL_WHILE_ARMED");//경계시 출입인증
                case LOG_TYPE.AC_IO_STATUS_CHANGE: return Language.GetInstance().GetText("IDS_CMS_AC_IO_STATUS_CHANGE");
                //작동
                case LOG_TYPE.INTRUSION_DETECT: return Language.GetInstance().GetText("IDS_CMS_ID_SYSTEM");//침입감지시스템
                case LOG_TYPE.ID_BURGLARY_ALARM: return Language.GetInstance().GetText("IDS_CMS_BURGLARY_ALARM");
                //상동(Stentofone)
                case LOG_TYPE.STENTOFON: return "INTERCOM";
                case LOG_TYPE.STNT_STATION_FREE: return "INTERCOM FREE";
                case LOG_TYPE.STNT_STATION_BUSY: return "INTERCOM BUSY";
                case LOG_TYPE.STNT_CALL_REQUEST: return "INTERCOM CALL REQUEST";
                case LOG_TYPE.STNT_CALL_CONNECT: return "INTERCOM CONNECT";
                case LOG_TYPE.STNT_CALL_DISCONNECT: return "INTERCOM DISCONNECT";
                case LOG_TYPE.STNT_IO_STATUS_CHANGE: return "INTERCOM STATUS CHANGE";
                //EPOS
                case LOG_TYPE.EPOS: return "EPOS";
                // EPOS_OCCUR shares the name "EPOS" with EPOS; only GetDefaultEventDescription
                // gives it distinct text.
                case LOG_TYPE.EPOS_OCCUR: return "EPOS";
            }
            // Reached for any LOG_TYPE value without a case above, including values outside the
            // enum's declared members. The caller then stores an empty name rather than failing.
            return "";
        }

        /// <summary>
        /// Event Log Type 에 대한 Default Description 을 반환한다.
        /// </summary>
        public string GetDefaultEventDescription(LOG_TYPE nLogType)
        {
            // Maps each log type to the default EventInfo.m_strDescription, built like the name
            // switch from Language keys, composed texts, literals or "". The two switches are not
            // mirror images: many types with an empty name have a translated description here,
            // DEVICE and CAMERA reverse that, and some types use different keys for name and
            // description. RefreshLanguage(LOG_TYPE) calls this only for entries whose
            // m_bDefaultDescription is true.
            switch (nLogType)
            {
                //시스템
                case LOG_TYPE.USER: return Language.GetInstance().GetText("IDS_CMS_USER");//사용자
                // LOG_IN's description is the only text its entry gets by default, since the name
                // switch returns "" for it.
                case LOG_TYPE.LOG_IN: return Language.GetInstance().GetText("IDS_CMS_LOG_LOGIN"); ;
                case LOG_TYPE.LOG_OUT: return Language.GetInstance().GetText("IDS_CMS_LOG_LOGOUT");
                case LOG_TYPE.SYSTEM: return Language.GetInstance().GetText("IDS_CMS_SYSTEM");//시스템
                //작동
                case LOG_TYPE.SYSTEM_START: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_START");//시스템 시작
                case LOG_TYPE.SYSTEM_STOP: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_STOP");
                case LOG_TYPE.CONFIG_ENTER: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_ENTER");//환경설정 시작
                case LOG_TYPE.CONFIG_EXIT: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_LEAVE");//환경설정 종료
                case LOG_TYPE.CONFIG_INITIALIZE: return Language.GetInstance().GetText("IDS_CMS_LOG_SYTEM_INIT");//환경설정 초기화
                case LOG_TYPE.CONFIG_IMPORT: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_CONFIG_IMPORT");//환경설정 가져오기
                case LOG_TYPE.CONFIG_EXPORT: return Language.GetInstance().GetText("IDS_CMS_LOG_SYSTEM_CONFIG_EXPORT");//환경설정 내보내기
                // COMPOSITE_EVENT and SYSTEM_MESSAGE_EVENT return fixed English text, so these
                // descriptions stay the same after RefreshLanguage.
                case LOG_TYPE.COMPOSITE_EVENT: return "Composite Event";//복합 이벤트(서버)
                case LOG_TYPE.SYSTEM_MESSAGE_EVENT: return "System Message";//시스템 메시지(서버 ,Nms Manager, N-Site Setup)
                //장치
                case LOG_TYPE.DEVICE: return "";
                //작동
                case LOG_TYPE.CONNECT: return Language.GetInstance().GetText("IDS_CMS_LOG_CONNECT");//연결
                // DISCONNECT's description uses IDS_CMS_LOG_DISCONNECT, a different key from the
                // IDS_CMS_DISCONNECTED used for its name.
                case LOG_TYPE.DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_LOG_DISCONNECT");//연결끊김
                case LOG_TYPE.TIME_CHANGED: return "";
                case LOG_TYPE.DISK_FULL: return Language.GetInstance().GetText("IDS_CMS_LOG_DISKFULL");//디스크 용량 부족
                case LOG_TYPE.DISK_FAIL: return Language.GetInstance().GetText("IDS_CMS_LOG_DISKFAIL");//디스크 고장
                //작동
                case LOG_TYPE.RECORD_START: return Language.GetInstance().GetText("IDS_CMS_LOG_RECORDINGSTART");//녹화 시작
                case LOG_TYPE.RECORD_STOP: return Language.GetInstance().GetText("IDS_CMS_LOG_RECORDINGEND");//녹화 종료
                case LOG_TYPE.BACKUP_START: return Language.GetInstance().GetText("IDS_CMS_LOG_BACKUPSTART");
                case LOG_TYPE.BACKUP_STOP: return Language.GetInstance().GetText("IDS_CMS_LOG_BACKUPEND");
                case LOG_TYPE.MEDIA_COVERT: return Language.GetInstance().GetText("IDS_CMS_COVERT");//은닉
                case LOG_TYPE.CAMERA_OFF: return Language.GetInstance().GetText("IDS_CMS_CAMEAR_OFF");//카메라 꺼짐
                case LOG_TYPE.NO_HDD: return Language.GetInstance().GetText("IDS_CMS_NO_HDD");//HDD 없음
                case LOG_TYPE.BEING_UPDATED: return Language.GetInstance().GetText("IDS_CMS_BEING_UPDATE");//업데이트 중
                case LOG_TYPE.RECORDING_FILTERING_START: return Language.GetInstance().GetText("IDS_CMS_RECORD_FILTERING") + " " + Language.GetInstance().GetText("IDS_CMS_START");//녹화 필터링 시작
                case LOG_TYPE.RECORDING_FILTERING_END: return Language.GetInstance().GetText("IDS_CMS_RECORD_FILTERING") + " " + Language.GetInstance().GetText("IDS_CMS_STOP");//녹화 필터링 종료
                // FAN_STATUS_FAIL and FAN_STATUS_RECOVER return "" here; FAN_STATUS_FAIL still
                // gets a name from IDS_CMS_FAN_FAIL in the other switch.
                case LOG_TYPE.FAN_STATUS_FAIL: return "";//팬 고장
                case LOG_TYPE.FAN_STATUS_RECOVER: return "";//팬 정상
                case LOG_TYPE.BATTERY_FAIL: return Language.GetInstance().GetText("IDS_CMS_BATTERY_FAIL");//배터리 고장
                case LOG_TYPE.NETWORK_TRAFFIC_OVERFLOW: return Language.GetInstance().GetText("IDS_CMS_NETWORK_TRAFFIC_OVERFLOW");//네트워크 부하
                case LOG_TYPE.NETWORK_TRAFFIC_RECOVER: return Language.GetInstance().GetText("IDS_CMS_NETWORK_TRAFFIC_RECOVERED");//네트워크 정상
                case LOG_TYPE.OVERWRITE_DECODING: return Language.GetInstance().GetText("IDS_CMS_OVERWRITE_DECODING");//덮어쓰기 디코딩 구간
                case LOG_TYPE.RECORD_ERROR: return Language.GetInstance().GetText("IDS_CMS_RECORD_ERR");//녹화오류
                case LOG_TYPE.SYSTEM_SHUTDOWN: return Language.GetInstance().GetText("IDS_CMS_SYSTEM_SHUTDOWN");//시스템 종료
                case LOG_TYPE.REBOOT_MANUALLY: return Language.GetInstance().GetText("IDS_CMS_REBOOT_MANUALLY");//수동 재부팅
                case LOG_TYPE.REBOOT_UPGRADE: return Language.GetInstance().GetText("IDS_CMS_REBOOT_UPGRADE");//업그레이드 재부팅

                case LOG_TYPE.DEVICE_CONNECT_FAIL: return Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + Language.GetInstance().GetText("IDS_CMS_DEVICE") + ")"; //연결실패(장치)
                case LOG_TYPE.POWER_FAIL: return Language.GetInstance().GetText("IDS_CMS_POWER_FAIL");//전원 오류
                case LOG_TYPE.POWER_RECOVERY: return Language.GetInstance().GetText("IDS_CMS_POWER_RECOVER");//전원 정상
                case LOG_TYPE.NETWORK_FAIL: return Language.GetInstance().GetText("IDS_CMS_NETWOR_FAIL");//네트워크 오류
                case LOG_TYPE.NETWORK_RECOVERY: return Language.GetInstance().GetText("IDS_CMS_NW_RECOVER");//네트워크 정상
                case LOG_TYPE.SERVER_SERVICE_START: return Language.GetInstance().GetText("IDS_CMS_SERVICE_START");//서비스 시작
                case LOG_TYPE.SERVER_SERVICE_STOP: return Language.GetInstance().GetText("IDS_CMS_SERVICE_STOP");//서비스 종료
                case LOG_TYPE.SYSTEM_TIME_CHANGED: return Language.GetInstance().GetText("IDS_CMS_SYSTEM_TIME_CHANGED");//시스템 
                case LOG_TYPE.SYSTEM_RESTART: return Language.GetInstance().GetText("IDS_CMS_SCHEDULE_SYSTEM_RESTART");//시스템 스케줄 결과
                case LOG_TYPE.SYSTEM_RESET: return Language.GetInstance().GetText("IDS_CMS_SYSTEM_RESET");//시스템 
                case LOG_TYPE.PROFILE_CHANGED: return Language.GetInstance().GetText("IDS_CMS_VIDEO_PROFILE_CHANGED_VIDEO_SOURCE");//비디오 Profile 변경
                case LOG_TYPE.DISK_ADD: return Language.GetInstance().GetText("IDS_CMS_ADD_DISK");//디스크 추가
                case LOG_TYPE.DISK_ERASE: return Language.GetInstance().GetText("IDS_CMS_REMOVE_DISK");//디스크 제거
                // ToString on an enum member returns its identifier, so this yields "RECORD_FAIL"
                // without any Language lookup, and the description does not change with the
                // language.
                case LOG_TYPE.RECORD_FAIL: return LOG_TYPE.RECORD_FAIL.ToString();
                case LOG_TYPE.DISK_THROUGHPUT_EXCEEDED: return Language.GetInstance().GetText("IDS_CMS_HA_DISK_THROUGHPUT_EXCEEDED");
                //ARB LOG 메시지
                case LOG_TYPE.ARB_FAILED: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED");
                case LOG_TYPE.ARB_FAILED_NO_RESPONSE: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_NO_RESPONSE");
                case LOG_TYPE.ARB_FAILED_NO_BACKUP_DATA: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_NO_BACKUP_DATA");
                case LOG_TYPE.ARB_FAILED_DISK_FULL: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_DISK_FULL");
                case LOG_TYPE.ARB_FAILED_NO_SERVICE: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED_NO_SERVICE");
                case LOG_TYPE.ARB_FAILED_DEVICE_DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_ARB_FAILED") + "(" + Language.GetInstance().GetText("IDS_CMS_DISCONNECTED") + ")";
                
                case LOG_TYPE.RAID_MODE_ENABLE: return Language.GetInstance().GetText("IDS_CMS_RAID_MODE_ENABLE");
                case LOG_TYPE.RAID_MODE_DISABLE: return Language.GetInstance().GetText("IDS_CMS_RAID_MODE_DISABLE");
                case LOG_TYPE.RAID_SETUP_CHANGE: return Language.GetInstance().GetText("IDS_CMS_RAID_SETUP_CANCEL");
                case LOG_TYPE.RAID_BUILD_CANCEL: return Language.GetInstance().GetText("IDS_CMS_RAID_BUILD_CANCEL");
                case LOG_TYPE.RAID_BUILD_FAIL: return Language.GetInstance().GetText("IDS_CMS_RAID_BUILD_FAIL");
                case LOG_TYPE.RAID_REBUILD_START: return Language.GetInstance().GetText("IDS_CMS_RAID_REBUILD_STRART");
                case LOG_TYPE.RAID_REBUILD_END: return Language.GetInstance().GetText("IDS_CMS_RAID_REBUILD_END");
                case LOG_TYPE.RAID_REBUILD_FAIL: return Language.GetInstance().GetText("IDS_CMS_RAID_REBUILD_FAIL");
                case LOG_TYPE.RAID_DEGRADED: return Language.GetInstance().GetText("IDS_CMS_RAID_DEGRADED");
                case LOG_TYPE.RAID_ERROR: return Language.GetInstance().GetText("IDS_CMS_RAID_ERR");
                
                case LOG_TYPE.ISCSI_CONNECTED: return Language.GetInstance().GetText("IDS_CMS_ISCSI_CONNECTED");
                case LOG_TYPE.ISCSI_DISCONNECTED: return Language.GetInstance().GetText("IDS_CMS_ISCSI_DISCONNECTED");
                //카메라
                case LOG_TYPE.CAMERA: return "";
                //카메라 작동
                case LOG_TYPE.MOTION_DETECT: return Language.GetInstance().GetText("IDS_CMS_LOG_MOTION");//모션 검출
                // AUDIO_DETECTION reads IDS_CMS_AUDIO_DETECT here as in the name switch; that same
                // text is also the leading part of every AUDIO_ANALYTICS_ description.
                case LOG_TYPE.AUDIO_DETECTION: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT");//오디오 검출
                case LOG_TYPE.VIDEO_LOSS: return Language.GetInstance().GetText("IDS_CMS_LOG_VEIDOLOSS");//비디오 소실
                //IV
                case LOG_TYPE.IV_DETECT: return Language.GetInstance().GetText("IDS_CMS_IV");//이벤트 생성 주체 -Intelligent Video
                case LOG_TYPE.IV_PASSING: return Language.GetInstance().GetText("IDS_CMS_PASSING");//정보포맷 IvPassingInfo //통과
                case LOG_TYPE.IV_ENTERING: return Language.GetInstance().GetText("IDS_CMS_ENTERING");//정보포맷 IvEnteringInfo //입장
                case LOG_TYPE.IV_EXITING: return Language.GetInstance().GetText("IDS_CMS_EXTING");//정보포맷 IvExitingInfo //퇴장
                case LOG_TYPE.IV_APPEARING: return "";//정보포맷 IvIntelligentInfo //출현
                // Uses + where the name switch uses string.Format; both produce "A/B" from the two
                // looked-up texts.
                case LOG_TYPE.IV_DISAPPEARING: return Language.GetInstance().GetText("IDS_CMS_APPEARING") + "/" + Language.GetInstance().GetText("IDS_CMS_DISAPPEARING");//정보포맷 IvIntelligentInfo //출현/사라짐
                case LOG_TYPE.IV_SCENE_CHANGE: return Language.GetInstance().GetText("IDS_CMS_SCENE_CHANGE");//정보포맷 IvSceneChangeInfo //장면전환
                case LOG_TYPE.IV_TRACKING: return Language.GetInstance().GetText("IDS_CMS_TRACKING");//정보포맷 IvTrackingInfo //추적
                case LOG_TYPE.IV_FACE_DETECTING: return Language.GetInstance().GetText("IDS_CMS_FACE_DETECTING");//정보포맷 IvFaceDetectingInfo //얼굴 검색
                case LOG_TYPE.IV_ILLEGAL_PARKING: return "";
                case LOG_TYPE.IV_CROWDING: return "";
                case LOG_TYPE.IV_WRONG_WAY: return "";
                //cms - autonomy network video server
                case LOG_TYPE.CAMERA_CONNECT_FAIL: return Language.GetInstance().GetText("IDS_CMS_MSG_FAIL_CONNECTION") + "(" + Language.GetInstance().GetText("IDS_CMS_CAMERA") + ")"; //연결오류(카메라) FAIL CONNECTION
                case LOG_TYPE.CAMERA_CONNECT: return Language.GetInstance().GetText("IDS_CMS_CAMERA_CONNECT");//"카메라 연결"; 
                case LOG_TYPE.CAMERA_DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_CAMERA_DISCONNECT");  //"카메라 연결끊김";  
                //cms - backup
                case LOG_TYPE.ARB_RECORD_START: return "";
                case LOG_TYPE.ARB_RECORD_STOP: return "";
                case LOG_TYPE.ARB_START: return Language.GetInstance().GetText("IDS_CMS_AUTO_RECOVERY_BACKUP") + " " + Language.GetInstance().GetText("IDS_CMS_START");//"자동회복백업 시작";
                case LOG_TYPE.ARB_STOP: return Language.GetInstance().GetText("IDS_CMS_AUTO_RECOVERY_BACKUP") + " " + Language.GetInstance().GetText("STRING_FINISHED");//"자동회복백업 완료";

                case LOG_TYPE.USER_CAMERA_CAPTURE: return Language.GetInstance().GetText("IDS_CMS_CAMERA_SAVE");//"캡쳐 저장";
                case LOG_TYPE.USER_CAMERA_PRINT: return Language.GetInstance().GetText("IDS_CMS_CAMERA_PRINTLOG");//"캡쳐 출력";
                case LOG_TYPE.USER_CAMERA_BACKUP_START: return Language.GetInstance().GetText("IDS_CMS_CAMERA_BACKUP_START");//"영상 반출 시작";
                case LOG_TYPE.USER_CAMERA_BACKUP_END: return Language.GetInstance().GetText("IDS_CMS_CAMERA_BACKUP_END");//"영상 반출 완료";
                case LOG_TYPE.USER_CAMERA_LOCALRECORDING_START: return Language.GetInstance().GetText("IDS_CMS_LOCAL_RECORDING_START");//"로컬저장 시작";
                case LOG_TYPE.USER_CAMERA_LOCALRECORDING_END: return Language.GetInstance().GetText("IDS_CMS_LOCAL_RECORDING_END");//"로컬저장 종료";
                case LOG_TYPE.USER_CAMERA_PTZ: return Language.GetInstance().GetText("IDS_CMS_PTZ_CONTROLLOG");//"PTZ제어";
                case LOG_TYPE.NO_SDCARD: return Language.GetInstance().GetText("IDS_CMS_NO_SDCARD ");
                case LOG_TYPE.SD_CARD_STORAGE_ERR: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_STORAGE_ERR");
                case LOG_TYPE.SD_CARD_RECORDING_ERR: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_RECORDING_ERR");
                case LOG_TYPE.SD_CARD_ADD: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_ADD");
                case LOG_TYPE.SD_CARD_REMOVE: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_REMOVE");
                case LOG_TYPE.SD_CARD_FORMAT: return Language.GetInstance().GetText("IDS_CMS_SD_CARD_FORMAT");
                case LOG_TYPE.NAS_FORMAT: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_FORMAT");
                case LOG_TYPE.NAS_FAIL: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_FAIL");
                case LOG_TYPE.NAS_FULL: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_FULL");
                case LOG_TYPE.NAS_CONNECT: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_CONNECT");
                case LOG_TYPE.NAS_DISCONNECT: return Language.GetInstance().GetText("IDS_CMS_SD_NAS_DISCONNECT");
                case LOG_TYPE.SDCARD_FAIL: return Language.GetInstance().GetText("IDS_CMS_SDCARD_FAIL");  // FAIL
                case LOG_TYPE.SDCARD_FULL: return Language.GetInstance().GetText("IDS_CMS_SDCARD_FULL");   // FULL
                case LOG_TYPE.DEFOCUSED: return "DeFocused";
                // ASSET_PROTECTION to VEHICLE_TAILGATING return English sentences that differ from
                // their short names; LOITERING, for example, gives "Loitering person detected"
                // while its name is "Loitering".
                case LOG_TYPE.ASSET_PROTECTION: return "Removal of protected asset detected";
                case LOG_TYPE.CAMERA_TEMPERING: return "Camera scene blocked";
                case LOG_TYPE.CROWD_DETECTION: return "Densely crowded area detected";
                case LOG_TYPE.LOITERING: return "Loitering person detected";
                case LOG_TYPE.OCCUPANCY: return "Grouped people detected";
                // STERILE_ZONE's description is only reached if a caller has registered that type,
                // because Init does not add it.
                case LOG_TYPE.STERILE_ZONE: return "Moving person detected(STERILE ZONE)";
                case LOG_TYPE.STOPPED_VEHICLE: return "Stopped vehicle detected";
                case LOG_TYPE.SUSPICIOUS_OBJECT: return "Suspicious object detected";
                case LOG_TYPE.THERMAL_CAMERA: return "Moving person detected";
                case LOG_TYPE.VEHICLE_TAILGATING: return "Tailgating vehicle detected";
                case LOG_TYPE.DAT_START: return "";
                case LOG_TYPE.DAT_STOP: return "";
                case LOG_TYPE.IV_INTRUSION: return Language.GetInstance().GetText("IDS_CMS_INTRUSION");
                case LOG_TYPE.IV_LOITERING: return Language.GetInstance().GetText("IDS_CMS_LOITERING");
                case LOG_TYPE.FOG_DETECTION: return Language.GetInstance().GetText("IDS_CMS_FOG_DETECTION");
                case LOG_TYPE.AUDIO_ANALYTICS_SCREAM: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_SCREAM") + ")";
                case LOG_TYPE.AUDIO_ANALYTICS_GUNSHOT: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_GUNSHOT") + ")";
                case LOG_TYPE.AUDIO_ANALYTICS_EXPLOSION: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_EXPLOSION") + ")";
                case LOG_TYPE.AUDIO_ANALYTICS_GLASSBREACK: return Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT") + "(" + Language.GetInstance().GetText("IDS_CMS_GLASSBREAK") + ")";
                //센서 입력
                case LOG_TYPE.SENSOR: return Language.GetInstance().GetText("IDS_CMS_SENSOR");//센서입력  (이벤트 생성 정보)
                // ALARM_IN repeats SENSOR's IDS_CMS_SENSOR text, as in the name switch.
                case LOG_TYPE.ALARM_IN: return Language.GetInstance().GetText("IDS_CMS_SENSOR");
                //경보 출력
                case LOG_TYPE.ALARM_OUT: return Language.GetInstance().GetText("IDS_CMS_ALARM_OUT");//경보출력
                //작동
                case LOG_TYPE.ALARM_OUT_ON: return Language.GetInstance().GetText("IDS_CMS_ALARM_OUT_ON");//경보출력 ON
                // ALARM_OUT_ON and ALARM_OUT_OFF get descriptions from their own keys, although
                // their names are "".
                case LOG_TYPE.ALARM_OUT_OFF: return Language.GetInstance().GetText("IDS_CMS_ALARM_OUT_OFF");//경보출력 OFF
                //이중화
                case LOG_TYPE.HIGH_AVAILABILITY: return Language.GetInstance().GetText("IDS_CMS_HA");//이중화 이벤트 로그
                //작동
                case LOG_TYPE.HA_SERVICE_START: return Language.GetInstance().GetText("IDS_CMS_HASERVICE_START");//HA 서비스 시작
                case LOG_TYPE.HA_SERVICE_STOP: return Language.GetInstance().GetText("IDS_CMS_HASERVICE_STOP");//HA 서비스 종료
                case LOG_TYPE.HA_NO_STANDBY_CLIENT: return Language.GetInstance().GetText("IDS_CMS_NO_STANDBY_CLIENT");//대기 클라이언트 없음
                case LOG_TYPE.HA_STANDBY_CLIENT_BROKEN: return Language.GetInstance().GetText("IDS_CMS_STANDBY_CLEINT_BROKEN");//대기 클라이언트 장애
                case LOG_TYPE.HA_FAILOVER_REQUEST: return Language.GetInstance().GetText("IDS_CMS_FAILOVER_REQEUST");//페일오버 요청
                case LOG_TYPE.HA_FAILOVER_SUCCEEDED: return Language.GetInstance().GetText("IDS_CMS_FAILOVER_SUCCEEDED");//페일오버 성공
                case LOG_TYPE.HA_FAILOVER_FAILED: return Language.GetInstance().GetText("IDS_CMS_FAILOVER_FAILED");//페일오버 실패
                case LOG_TYPE.HA_FAILBACK_REQUEST: return Language.GetInstance().GetText("IDS_CMS_FAILBACK_REQEUST");//페일백 요청
                case LOG_TYPE.HA_FAILBACK_SUCCEEDED: return Language.GetInstance().GetText("IDS_CMS_FAILBACK_SUCCEEDED");//페일백 성공 
                case LOG_TYPE.HA_FAILBACK_FAILED: return Language.GetInstance().GetText("IDS_CMS_FAILBACK_FAILED");//페일백 실패
                case LOG_TYPE.HA_ACTIVE_CLIENT_ENABLED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_ENABLED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_DISABLED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_DISABLED");
                case LOG_TYPE.HA_STANDBY_CLIENT_ENABLED: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_ENABLED");
                case LOG_TYPE.HA_STANDBY_CLIENT_DISABLED: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_DISABLED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_REQUEST: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_REQUEST");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_SUCCEEDED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_SUCCEEDED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISCONNECTED: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISCONNECTED");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISK_FULL: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISK_FULL");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_NO_RESPONSE: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_NO_RESPONSE");
                case LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_USER_CANCEL: return Language.GetInstance().GetText("IDS_HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_USER_CANCEL");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_RESPONSE: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_RESPONSE");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_DISCONNECCTED: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_DISCONNECCTED");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_STOPPED_BY_USER_CANCEL: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_STOPPED_BY_USER_CANCEL");
                case LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_NOT_EXIST_FILE: return Language.GetInstance().GetText("IDS_HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_NOT_EXIST_FILE");
                case LOG_TYPE.HA_NO_SETTING_RESTORE_DISK: return Language.GetInstance().GetText("IDS_HA_NO_SETTING_RESTORE_DISK");
                case LOG_TYPE.HA_RECOVERY_FAIL: return Language.GetInstance().GetText("IDS_HA_RECOVERY_FAIL");
                //출입제어&보안
                case LOG_TYPE.ACCESS_CONTROL: return Language.GetInstance().GetText("IDS_CMS_ACCESS_CONTROL");//출입제어
                case LOG_TYPE.AC_INPUT_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_INPUT_SIGNAL_OCCURED");
                case LOG_TYPE.AC_INPUT_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_INPUT_SIGNAL_RELEASED");
                case LOG_TYPE.AC_SYSTEM_SETUP_MODE: return Language.GetInstance().GetText("IDS_CMS_SYSTEM_SETUP_MODE");
                case LOG_TYPE.AC_INPUT_DISCONNECTED: return Language.GetInstance().GetText("IDS_CMS_INPUT_DISCONNECT");
                case LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_SIGNAL_OCCURRED");//Tamperswitch에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_SIGNAL_RELEASED");//Tamperswitch에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_TAMPERSWITCH_ALARM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_ALARM_OCCURRED");//Tamperswitch에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_TAMPERSWITCH_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_TAMPERSWITCH_ALARM_CLEARED");//Tamperswitch에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_FAILURE_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_SIGNAL_OCCURRED");//장비 고장에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_FAILURE_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_SIGNAL_RELEASED");//장비 고장에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_FAILURE_ALARM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_ALARM_OCCURRED");//장비 고장에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_FAILURE_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_FAILURE_ALARM_CLEARED");//장비 고장에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_SIGNAL_OCCURRED");//배터리 고장에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_SIGNAL_RELEASED");//배터리 고장에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_ALARM_OCCURRED");//배터리 고장에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_BATTERY_FAILURE_ALARM_CLEARED");//배터리 고장에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_CONNECTED: return Language.GetInstance().GetText("IDS_CMS_WAC_ACESS_CONTROL_DEVICE_CONNECTED");//출입제어장치가 연결되었을 경우
                case LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_DISCONNECTED: return Language.GetInstance().GetText("IDS_CMS_WAC_ACESS_CONTROL_DEVICE_DISCONNECTED");//출입제어장치의 연결이 끊겼을 경우
                case LOG_TYPE.WAC_INPUT_POINT_ALARM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_INPUT_POINT_ALARM_CLEARED");//입력접점 점검 알람이 해제된 경우
                case LOG_TYPE.WAC_GRANT_ACCESS_EXTENDED: return Language.GetInstance().GetText("IDS_CMS_WAC_GRANT_ACCESS_EXTENDED");//Grant Access(Extended) 출입통제정보 
                case LOG_TYPE.WAC_GRANT_ELEVATOR_ACCESS: return Language.GetInstance().GetText("IDS_CMS_WAC_GRANT_ELEVATOR_ACCESS");//엘리베이터 출입통제정보
                case LOG_TYPE.WAC_DENY_ACCESS_UNKNOWN_READER: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_UNKNOWN_READER");//알려지지 않은 출입리더기로부터 출입 정보를 받은 경우
                case LOG_TYPE.WAC_DENY_ACCESS_CARDORPIN_DELETED: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_CARDORPIN_DELETED");//삭제된 출입카드 또는 PIN번호가 감지된 경우
                case LOG_TYPE.WAC_DENY_ACCESS_DOOR_GROUP_OR_SCHEDULE_NOT_CONFIGURED: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_DOOR_GROUP_OR_SCHEDULE_NOT_CONFIGURED");//출입리더기의 통제 그룹 또는 스케줄이 설정되지 않음
                case LOG_TYPE.WAC_DENY_ACCESS_CARD_NOT_ACTIVE: return Language.GetInstance().GetText("IDS_CMS_WAC_DENY_ACCESS_CARD_NOT_ACTIVE");//비활성화된 출입카드의 제어를 시도함
                case LOG_TYPE.WAC_ANTIPASSBACK_VIOLATED: return Language.GetInstance().GetText("IDS_CMS_WAC_ANTIPASSBACK_VIOLATED");//안티패스백 위반 발생
                case LOG_TYPE.WAC_REX_SWITCH_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_SIGNAL_OCCURED");//REX 스위치에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_REX_SWITCH_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_SIGNAL_RELEASED");//REX 스위치에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_REX_SWITCH_ALARAM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_ALARAM_OCCURED");//REX 스위치에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_REX_SWITCH_ALARAM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_REX_SWITCH_ALARAM_CLEARED");//REX 스위치에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_SIGNAL_OCCURED");//DOOR 스위치에 대한 signal이 감지된 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_SIGNAL_RELEASED");//DOOR 스위치에 대한 signal이 사라진 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_OCCURED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_ALARAM_OCCURED");//DOOR 스위치에 대한 알람이 발생한 경우
                case LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_CLEARED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_SWITCH_ALARAM_CLEARED");//DOOR 스위치에 대한 알람이 해제된 경우
                case LOG_TYPE.WAC_DOOR_FORCED_ALARAM_RELEASED: return Language.GetInstance().GetText("IDS_CMS_WAC_DOOR_FORCED_ALARAM_RELEASED");//DOOR의 강제 열림에 대한 알람이 해제된 경우
                // No AC_DOOR case precedes AC_ACCESS_GRANTED here, so an AC_DOOR entry gets its
                // description from the final return "".
                case LOG_TYPE.AC_ACCESS_GRANTED: return Language.GetInstance().GetText("IDS_CMS_ACCESS_GRANTED");//출입 허가
                case LOG_TYPE.AC_ACCESS_DENIED: return Language.GetInstance().GetText("IDS_CMS_ACCESS_DENIED");//출입 거부
                case LOG_TYPE.AC_INVALID_TIME_SCHEDULE: return Language.GetInstance().GetText("IDS_CMS_INVALID_TIME_SHCEDULE");//유효하지 않는 Time Schedule
                case LOG_TYPE.AC_ANTIPASS_BACK_ENTRY: return Language.GetInstance().GetText("IDS_CMS_ANTIPASSBACK_ENTRY");//진입 위반  IDS_CMS_ANTIPASSBACK_ENTRY
                case LOG_TYPE.AC_ANTIPASS_BACK_EXIT: return Language.GetInstance().GetText("IDS_CMS_ANTIPASSBACK_EXIT");//진출 위반  IDS_CMS_ANTIPASSBACK_EXIT
                case LOG_TYPE.AC_INVALID_PASSWORD: return Language.GetInstance().GetText("IDS_CMS_INVALID_PASSWORD");//PIN 틀림
                case LOG_TYPE.AC_ACCESS_DOOR_ERROR: return Language.GetInstance().GetText("IDS_CMS_ACCESS_DOOR_ERROR");//문 열림 오류  IDS_CMS_ACCESS_DOOR_ERROR
                case LOG_TYPE.AC_BIOMETRIC_ERROR: return Language.GetInstance().GetText("IDS_CMS_BIO_ERROR");//생체 정보 오류
                // ID_BURGLARY_ALARM appears among the access-control cases; its position has no
                // effect on the result.
                case LOG_TYPE.ID_BURGLARY_ALARM: return Language.GetInstance().GetText("IDS_CMS_BURGLARY_ALARM");
                case LOG_TYPE.AC_DURESS_ALARM: return Language.GetInstance().GetText("IDS_CMS_DURESS_ALARM");//강제 경보
                case LOG_TYPE.AC_ARM: return Language.GetInstance().GetText("IDS_CMS_ACCESS_ARM");//경계
                case LOG_TYPE.AC_DISARM: return Language.GetInstance().GetText("IDS_CMS_ACCESS_DISARM");//경계 해제
                case LOG_TYPE.AC_OVERTIME_DOOR_OPENED: return Language.GetInstance().GetText("IDS_CMS_OVERTIME_DOOR_OPENED");//문 열림 시간 초과  IDS_CMS_OVERTIME_DOOR_OPENED
                case LOG_TYPE.AC_OVERTIME_DOOR_CLOSED: return Language.GetInstance().GetText("IDS_CMS_OVERTIME_DOOR_CLOSED");//문 닫힘 시간 초과  IDS_CMS_OVERTIME_DOOR_CLOSED
                case LOG_TYPE.AC_FORCED_DOOR_OPENED: return Language.GetInstance().GetText("IDS_CMS_FORCED_DOOR_OPENED");//강제 문 열림
                case LOG_TYPE.AC_2Men_TIME: return Language.GetInstance().GetText("IDS_CMS_2MEN_TIMEOUT");//2인 규칙 Timeout
                case LOG_TYPE.AC_ACCESS_TRIAL_WHILE_ARMED: return Language.GetInstance().GetText("IDS_CMS_ACCESS_TRIAL_WHILE_ARMED");//경계시 출입인증
                case LOG_TYPE.AC_IO_STATUS_CHANGE: return Language.GetInstance().GetText("IDS_CMS_AC_IO_STATUS_CHANGE");
                //상동(Stentofone)
                case LOG_TYPE.STENTOFON: return "INTERCOM";
                case LOG_TYPE.STNT_STATION_FREE: return "INTERCOM FREE";
                case LOG_TYPE.STNT_STATION_BUSY: return "INTERCOM BUSY";
                case LOG_TYPE.STNT_CALL_REQUEST: return "INTERCOM CALL REQUEST";
                case LOG_TYPE.STNT_CALL_CONNECT: return "INTERCOM CONNECT";
                case LOG_TYPE.STNT_CALL_DISCONNECT: return "INTERCOM DISCONNECT";
                // This description uses "STENTOFON" where the matching name uses "INTERCOM", so
                // the two texts of this entry start out different.
                case LOG_TYPE.STNT_IO_STATUS_CHANGE: return "STENTOFON IO STATUS CHANGE";
                //EPOS
                case LOG_TYPE.EPOS: return "EPOS";
                // EPOS_OCCUR is the only EPOS type whose description differs from its name.
                case LOG_TYPE.EPOS_OCCUR: return "Receipt Printed";
            }
            // Reached by every type without a case, including AC_DOOR, INTRUSION_DETECT,
            // VA_ZONE_DWELLTIME and VA_ZONE_OCCUPANCY, which Init registers, so their default
            // description is "".
            return "";
        }

        /// <summary>
        /// 다국어를 갱신한다.
        /// </summary>
        public void RefreshLanguage()
        {
            // Re-resolves names and descriptions for a fixed list of log types after the active
            // language changes, by calling the single-type overload once per type. Its boolean
            // result is ignored, so a type absent from the table is skipped silently. A type that
            // is registered but not listed here keeps the text it was given when added, so a
            // LOG_TYPE newly added to Init needs a line here as well to follow language changes.
            this.RefreshLanguage(LOG_TYPE.USER);
            // Each call below takes and releases the lock on its own, so another thread reading
            // between two calls can see some entries in the new language and others still in the
            // old one.
            this.RefreshLanguage(LOG_TYPE.LOG_IN);
            this.RefreshLanguage(LOG_TYPE.LOG_OUT);
            this.RefreshLanguage(LOG_TYPE.SYSTEM);
            this.RefreshLanguage(LOG_TYPE.SYSTEM_START);
            this.RefreshLanguage(LOG_TYPE.SYSTEM_STOP);
            this.RefreshLanguage(LOG_TYPE.CONFIG_ENTER);
            this.RefreshLanguage(LOG_TYPE.CONFIG_EXIT);
            this.RefreshLanguage(LOG_TYPE.CONFIG_INITIALIZE);
            this.RefreshLanguage(LOG_TYPE.CONFIG_IMPORT);
            this.RefreshLanguage(LOG_TYPE.CONFIG_EXPORT);
            this.RefreshLanguage(LOG_TYPE.COMPOSITE_EVENT);
            this.RefreshLanguage(LOG_TYPE.SYSTEM_MESSAGE_EVENT);
            this.RefreshLanguage(LOG_TYPE.DEVICE);
            this.RefreshLanguage(LOG_TYPE.CONNECT);
            this.RefreshLanguage(LOG_TYPE.DISCONNECT);
            this.RefreshLanguage(LOG_TYPE.TIME_CHANGED);
            this.RefreshLanguage(LOG_TYPE.DISK_FULL);
            this.RefreshLanguage(LOG_TYPE.DISK_FAIL);
            this.RefreshLanguage(LOG_TYPE.RECORD_START);
            this.RefreshLanguage(LOG_TYPE.RECORD_STOP);
            this.RefreshLanguage(LOG_TYPE.BACKUP_START);
            this.RefreshLanguage(LOG_TYPE.BACKUP_STOP);
            this.RefreshLanguage(LOG_TYPE.MEDIA_COVERT);
            this.RefreshLanguage(LOG_TYPE.CAMERA_OFF);
            this.RefreshLanguage(LOG_TYPE.NO_HDD);
            this.RefreshLanguage(LOG_TYPE.BEING_UPDATED);
            this.RefreshLanguage(LOG_TYPE.RECORDING_FILTERING_START);
            this.RefreshLanguage(LOG_TYPE.RECORDING_FILTERING_END);
            this.RefreshLanguage(LOG_TYPE.FAN_STATUS_FAIL);
            this.RefreshLanguage(LOG_TYPE.FAN_STATUS_RECOVER);
            this.RefreshLanguage(LOG_TYPE.BATTERY_FAIL);
            this.RefreshLanguage(LOG_TYPE.NETWORK_TRAFFIC_OVERFLOW);
            this.RefreshLanguage(LOG_TYPE.NETWORK_TRAFFIC_RECOVER);
            this.RefreshLanguage(LOG_TYPE.OVERWRITE_DECODING);
            this.RefreshLanguage(LOG_TYPE.RECORD_ERROR);
            this.RefreshLanguage(LOG_TYPE.SYSTEM_SHUTDOWN);
            this.RefreshLanguage(LOG_TYPE.REBOOT_MANUALLY);
            this.RefreshLanguage(LOG_TYPE.REBOOT_UPGRADE);
            this.RefreshLanguage(LOG_TYPE.DEVICE_CONNECT_FAIL);
            this.RefreshLanguage(LOG_TYPE.POWER_FAIL);
            this.RefreshLanguage(LOG_TYPE.POWER_RECOVERY);
            this.RefreshLanguage(LOG_TYPE.NETWORK_FAIL);
            this.RefreshLanguage(LOG_TYPE.NETWORK_RECOVERY);
            this.RefreshLanguage(LOG_TYPE.SERVER_SERVICE_START);
            this.RefreshLanguage(LOG_TYPE.SERVER_SERVICE_STOP);
            this.RefreshLanguage(LOG_TYPE.SYSTEM_TIME_CHANGED);
            this.RefreshLanguage(LOG_TYPE.SYSTEM_RESTART);
            this.RefreshLanguage(LOG_TYPE.SYSTEM_RESET);
            this.RefreshLanguage(LOG_TYPE.PROFILE_CHANGED);
            this.RefreshLanguage(LOG_TYPE.DISK_ADD);
            this.RefreshLanguage(LOG_TYPE.DISK_ERASE);
            this.RefreshLanguage(LOG_TYPE.RECORD_FAIL);
            this.RefreshLanguage(LOG_TYPE.DISK_THROUGHPUT_EXCEEDED);
            //ARB LOG 메시지
            this.RefreshLanguage(LOG_TYPE.ARB_FAILED);
            this.RefreshLanguage(LOG_TYPE.ARB_FAILED_NO_RESPONSE);
            this.RefreshLanguage(LOG_TYPE.ARB_FAILED_NO_BACKUP_DATA);
            this.RefreshLanguage(LOG_TYPE.ARB_FAILED_DISK_FULL);
            this.RefreshLanguage(LOG_TYPE.ARB_FAILED_NO_SERVICE);
            this.RefreshLanguage(LOG_TYPE.ARB_FAILED_DEVICE_DISCONNECT);
            this.RefreshLanguage(LOG_TYPE.RAID_MODE_ENABLE);
            this.RefreshLanguage(LOG_TYPE.RAID_MODE_DISABLE);
            this.RefreshLanguage(LOG_TYPE.RAID_SETUP_CHANGE);
            this.RefreshLanguage(LOG_TYPE.RAID_BUILD_CANCEL);
            this.RefreshLanguage(LOG_TYPE.RAID_BUILD_FAIL);
            this.RefreshLanguage(LOG_TYPE.RAID_REBUILD_START);
            this.RefreshLanguage(LOG_TYPE.RAID_REBUILD_END);
            this.RefreshLanguage(LOG_TYPE.RAID_REBUILD_FAIL);
            this.RefreshLanguage(LOG_TYPE.RAID_DEGRADED);
            this.RefreshLanguage(LOG_TYPE.RAID_ERROR);
            this.RefreshLanguage(LOG_TYPE.ISCSI_CONNECTED);
            this.RefreshLanguage(LOG_TYPE.ISCSI_DISCONNECTED);

            // Camera types follow. The order of calls has no effect, because each call touches
            // only its own entry.
            this.RefreshLanguage(LOG_TYPE.CAMERA);
            this.RefreshLanguage(LOG_TYPE.MOTION_DETECT);
            this.RefreshLanguage(LOG_TYPE.AUDIO_DETECTION);
            this.RefreshLanguage(LOG_TYPE.VIDEO_LOSS);
            this.RefreshLanguage(LOG_TYPE.IV_DETECT);
            this.RefreshLanguage(LOG_TYPE.IV_PASSING);
            this.RefreshLanguage(LOG_TYPE.IV_ENTERING);
            this.RefreshLanguage(LOG_TYPE.IV_EXITING);
            this.RefreshLanguage(LOG_TYPE.IV_DISAPPEARING);
            this.RefreshLanguage(LOG_TYPE.IV_SCENE_CHANGE);
            this.RefreshLanguage(LOG_TYPE.IV_TRACKING);
            this.RefreshLanguage(LOG_TYPE.IV_FACE_DETECTING);
            this.RefreshLanguage(LOG_TYPE.CAMERA_CONNECT_FAIL);
            this.RefreshLanguage(LOG_TYPE.CAMERA_CONNECT);
            this.RefreshLanguage(LOG_TYPE.CAMERA_DISCONNECT);
            this.RefreshLanguage(LOG_TYPE.ARB_START);
            this.RefreshLanguage(LOG_TYPE.ARB_STOP);
            this.RefreshLanguage(LOG_TYPE.USER_CAMERA_CAPTURE);
            this.RefreshLanguage(LOG_TYPE.USER_CAMERA_PRINT);
            this.RefreshLanguage(LOG_TYPE.USER_CAMERA_BACKUP_START);
            this.RefreshLanguage(LOG_TYPE.USER_CAMERA_BACKUP_END);
            this.RefreshLanguage(LOG_TYPE.USER_CAMERA_LOCALRECORDING_START);
            this.RefreshLanguage(LOG_TYPE.USER_CAMERA_LOCALRECORDING_END);
            this.RefreshLanguage(LOG_TYPE.USER_CAMERA_PTZ);
            this.RefreshLanguage(LOG_TYPE.NO_SDCARD);
            this.RefreshLanguage(LOG_TYPE.SD_CARD_STORAGE_ERR);
            this.RefreshLanguage(LOG_TYPE.SD_CARD_RECORDING_ERR);
            this.RefreshLanguage(LOG_TYPE.SD_CARD_ADD);
            this.RefreshLanguage(LOG_TYPE.SD_CARD_REMOVE);
            this.RefreshLanguage(LOG_TYPE.SD_CARD_FORMAT);
            this.RefreshLanguage(LOG_TYPE.NAS_FORMAT);
            this.RefreshLanguage(LOG_TYPE.NAS_FAIL);
            this.RefreshLanguage(LOG_TYPE.NAS_FULL);
            this.RefreshLanguage(LOG_TYPE.NAS_CONNECT);
            this.RefreshLanguage(LOG_TYPE.NAS_DISCONNECT);
            this.RefreshLanguage(LOG_TYPE.DEFOCUSED);
            this.RefreshLanguage(LOG_TYPE.ASSET_PROTECTION);
            this.RefreshLanguage(LOG_TYPE.CAMERA_TEMPERING);
            this.RefreshLanguage(LOG_TYPE.CROWD_DETECTION);
            this.RefreshLanguage(LOG_TYPE.LOITERING);
            this.RefreshLanguage(LOG_TYPE.OCCUPANCY);
            // STERILE_ZONE is not added by Init, so unless a caller has added it, this call finds
            // nothing and returns false, which is ignored here.
            this.RefreshLanguage(LOG_TYPE.STERILE_ZONE);
            this.RefreshLanguage(LOG_TYPE.STOPPED_VEHICLE);
            this.RefreshLanguage(LOG_TYPE.SUSPICIOUS_OBJECT);
            this.RefreshLanguage(LOG_TYPE.THERMAL_CAMERA);
            this.RefreshLanguage(LOG_TYPE.VEHICLE_TAILGATING);
            this.RefreshLanguage(LOG_TYPE.SENSOR);
            this.RefreshLanguage(LOG_TYPE.ALARM_IN);
            this.RefreshLanguage(LOG_TYPE.ALARM_OUT);
            this.RefreshLanguage(LOG_TYPE.ALARM_OUT_ON);
            this.RefreshLanguage(LOG_TYPE.ALARM_OUT_OFF);
            this.RefreshLanguage(LOG_TYPE.HIGH_AVAILABILITY);
            this.RefreshLanguage(LOG_TYPE.HA_SERVICE_START);
            this.RefreshLanguage(LOG_TYPE.HA_SERVICE_STOP);
            this.RefreshLanguage(LOG_TYPE.HA_NO_STANDBY_CLIENT);
            this.RefreshLanguage(LOG_TYPE.HA_STANDBY_CLIENT_BROKEN);
            this.RefreshLanguage(LOG_TYPE.HA_FAILOVER_REQUEST);
            this.RefreshLanguage(LOG_TYPE.HA_FAILOVER_SUCCEEDED);
            this.RefreshLanguage(LOG_TYPE.HA_FAILOVER_FAILED);
            this.RefreshLanguage(LOG_TYPE.HA_FAILBACK_REQUEST);
            this.RefreshLanguage(LOG_TYPE.HA_FAILBACK_SUCCEEDED);
            this.RefreshLanguage(LOG_TYPE.HA_FAILBACK_FAILED);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_ENABLED);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_DISABLED);
            this.RefreshLanguage(LOG_TYPE.HA_STANDBY_CLIENT_ENABLED);
            this.RefreshLanguage(LOG_TYPE.HA_STANDBY_CLIENT_DISABLED);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_REQUEST);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_SUCCEEDED);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISCONNECTED);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_DISK_FULL);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_NO_RESPONSE);
            this.RefreshLanguage(LOG_TYPE.HA_ACTIVE_CLIENT_RECOVERY_FAILED_BY_USER_CANCEL);
            this.RefreshLanguage(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_RESPONSE);
            this.RefreshLanguage(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_DISCONNECCTED);
            this.RefreshLanguage(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_STOPPED_BY_USER_CANCEL);
            this.RefreshLanguage(LOG_TYPE.HA_STANDBY_CLIENT_RECOVERY_FAILED_BY_NOT_EXIST_FILE);
            this.RefreshLanguage(LOG_TYPE.HA_NO_SETTING_RESTORE_DISK);
            this.RefreshLanguage(LOG_TYPE.HA_RECOVERY_FAIL);
            this.RefreshLanguage(LOG_TYPE.ACCESS_CONTROL);
            this.RefreshLanguage(LOG_TYPE.AC_INPUT_SIGNAL_OCCURED);
            this.RefreshLanguage(LOG_TYPE.AC_INPUT_SIGNAL_RELEASED);
            this.RefreshLanguage(LOG_TYPE.AC_SYSTEM_SETUP_MODE);
            this.RefreshLanguage(LOG_TYPE.AC_INPUT_DISCONNECTED);
            this.RefreshLanguage(LOG_TYPE.AC_ACCESS_GRANTED);
            this.RefreshLanguage(LOG_TYPE.AC_ACCESS_DENIED);
            this.RefreshLanguage(LOG_TYPE.AC_INVALID_TIME_SCHEDULE);
            this.RefreshLanguage(LOG_TYPE.AC_ANTIPASS_BACK_ENTRY);
            this.RefreshLanguage(LOG_TYPE.AC_ANTIPASS_BACK_EXIT);
            this.RefreshLanguage(LOG_TYPE.AC_INVALID_PASSWORD);
            this.RefreshLanguage(LOG_TYPE.AC_ACCESS_DOOR_ERROR);
            this.RefreshLanguage(LOG_TYPE.AC_BIOMETRIC_ERROR);
            this.RefreshLanguage(LOG_TYPE.AC_DURESS_ALARM);
            this.RefreshLanguage(LOG_TYPE.AC_ARM);
            this.RefreshLanguage(LOG_TYPE.AC_DISARM);
            this.RefreshLanguage(LOG_TYPE.AC_OVERTIME_DOOR_OPENED);
            this.RefreshLanguage(LOG_TYPE.AC_OVERTIME_DOOR_CLOSED);
            this.RefreshLanguage(LOG_TYPE.AC_FORCED_DOOR_OPENED);
            this.RefreshLanguage(LOG_TYPE.AC_2Men_TIME);
            this.RefreshLanguage(LOG_TYPE.AC_ACCESS_TRIAL_WHILE_ARMED);
            this.RefreshLanguage(LOG_TYPE.AC_IO_STATUS_CHANGE);

            // WAC_ entries get both name and description re-read, because the eight-argument Add
            // in Init sets m_bDefaultDescription to true for them.
            this.RefreshLanguage(LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_TAMPERSWITCH_SIGNAL_RELEASED);
            this.RefreshLanguage(LOG_TYPE.WAC_TAMPERSWITCH_ALARM_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_TAMPERSWITCH_ALARM_CLEARED);
            this.RefreshLanguage(LOG_TYPE.WAC_FAILURE_SIGNAL_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_FAILURE_SIGNAL_RELEASED);
            this.RefreshLanguage(LOG_TYPE.WAC_FAILURE_ALARM_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_FAILURE_ALARM_CLEARED);
            this.RefreshLanguage(LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_BATTERY_FAILURE_SIGNAL_RELEASED);
            this.RefreshLanguage(LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_BATTERY_FAILURE_ALARM_CLEARED);
            this.RefreshLanguage(LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_CONNECTED);
            this.RefreshLanguage(LOG_TYPE.WAC_ACESS_CONTROL_DEVICE_DISCONNECTED);
            this.RefreshLanguage(LOG_TYPE.WAC_INPUT_POINT_ALARM_CLEARED);
            this.RefreshLanguage(LOG_TYPE.WAC_GRANT_ACCESS_EXTENDED);
            this.RefreshLanguage(LOG_TYPE.WAC_GRANT_ELEVATOR_ACCESS);
            this.RefreshLanguage(LOG_TYPE.WAC_DENY_ACCESS_UNKNOWN_READER);
            this.RefreshLanguage(LOG_TYPE.WAC_DENY_ACCESS_CARDORPIN_DELETED);
            this.RefreshLanguage(LOG_TYPE.WAC_DENY_ACCESS_DOOR_GROUP_OR_SCHEDULE_NOT_CONFIGURED);
            this.RefreshLanguage(LOG_TYPE.WAC_DENY_ACCESS_CARD_NOT_ACTIVE);
            this.RefreshLanguage(LOG_TYPE.WAC_ANTIPASSBACK_VIOLATED);
            this.RefreshLanguage(LOG_TYPE.WAC_REX_SWITCH_SIGNAL_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_REX_SWITCH_SIGNAL_RELEASED);
            this.RefreshLanguage(LOG_TYPE.WAC_REX_SWITCH_ALARAM_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_REX_SWITCH_ALARAM_CLEARED);
            this.RefreshLanguage(LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_DOOR_SWITCH_SIGNAL_RELEASED);
            this.RefreshLanguage(LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_OCCURED);
            this.RefreshLanguage(LOG_TYPE.WAC_DOOR_SWITCH_ALARAM_CLEARED);
            this.RefreshLanguage(LOG_TYPE.WAC_DOOR_FORCED_ALARAM_RELEASED);
            this.RefreshLanguage(LOG_TYPE.AC_DOOR);
            this.RefreshLanguage(LOG_TYPE.INTRUSION_DETECT);
            this.RefreshLanguage(LOG_TYPE.ID_BURGLARY_ALARM);
            //Stentofon
            this.RefreshLanguage(LOG_TYPE.STENTOFON);
            // The Stentofon calls list STNT_STATION_FREE last rather than in Init's order, which
            // makes no difference to the result.
            this.RefreshLanguage(LOG_TYPE.STNT_STATION_BUSY);
            this.RefreshLanguage(LOG_TYPE.STNT_CALL_REQUEST);
            this.RefreshLanguage(LOG_TYPE.STNT_CALL_CONNECT);
            this.RefreshLanguage(LOG_TYPE.STNT_CALL_DISCONNECT);
            this.RefreshLanguage(LOG_TYPE.STNT_STATION_FREE);
            this.RefreshLanguage(LOG_TYPE.STNT_IO_STATUS_CHANGE);
            //VA
            this.RefreshLanguage(LOG_TYPE.VA_ZONE_DWELLTIME);
            // For the VA_ZONE_ entries, the refresh writes back "VA Dwell Time" or "VA Occupancy"
            // as the name and, while the default flag is set, "" as the description.
            this.RefreshLanguage(LOG_TYPE.VA_ZONE_OCCUPANCY);
            //EPOS
            this.RefreshLanguage(LOG_TYPE.EPOS);
            this.RefreshLanguage(LOG_TYPE.EPOS_OCCUR);            
            //Audio Analytics
            this.RefreshLanguage(LOG_TYPE.IV_INTRUSION);
            this.RefreshLanguage(LOG_TYPE.IV_LOITERING);
            this.RefreshLanguage(LOG_TYPE.AUDIO_ANALYTICS_EXPLOSION);
            this.RefreshLanguage(LOG_TYPE.AUDIO_ANALYTICS_GLASSBREACK);
            this.RefreshLanguage(LOG_TYPE.AUDIO_ANALYTICS_GUNSHOT);
            this.RefreshLanguage(LOG_TYPE.AUDIO_ANALYTICS_SCREAM);
            //FOD
            this.RefreshLanguage(LOG_TYPE.FOG_DETECTION);
        }

        /// <summary>
        /// Resets one entry's texts from the default switches. The name is always replaced, even
        /// one set through Update or the twelve-argument Add, while the description is replaced
        /// only when m_bDefaultDescription is true. Returns false, changing nothing, when the type
        /// is not in the table.
        /// </summary>
        public bool RefreshLanguage(LOG_TYPE nLogType)
        {
            // Locks on the list itself, as Clear, Get, GetList, Add, Update and Delete do. The
            // field must keep referring to the same list object, which is why Clear empties it
            // rather than replacing it; otherwise callers would lock different objects.
            lock (m_lstEventInfo)
            {
                EventInfo evtInfo = null;
                // TryGetValue leaves evtInfo null when the key is absent, which the next check
                // turns into a false result instead of an exception.
                m_lstEventInfo.TryGetValue(nLogType, out evtInfo);
                if (evtInfo == null)
                    return false;

                // GetDefaultEventName runs inside the lock, so its Language lookups happen while
                // other callers of the table wait.
                evtInfo.m_strName = GetDefaultEventName(nLogType);
                // A description the user chose survives only if Update stored it with
                // bDefaultDescription false; with true, this line replaces it with the default
                // text.
                if (evtInfo.m_bDefaultDescription)
                    evtInfo.m_strDescription = GetDefaultEventDescription(nLogType);
            }

            return true;
        }

        /// <summary>
        /// 모든 이벤트를 클리어 한다.
        /// </summary>
        public void Clear()
        {
            // Empties the list in place under the lock. EventInfo objects already handed out by
            // Get or GetList stay usable by their holders but are no longer reachable through the
            // table.
            lock (m_lstEventInfo)
            {
                m_lstEventInfo.Clear();
            }
        }

        /// <summary>
        /// Event 정보를 반환한다.
        /// </summary>
        public EventInfo Get(LOG_TYPE nLogType)
        {
            // Returns the stored EventInfo itself rather than a copy, so a caller that changes its
            // fields changes the table's entry without taking the lock.
            lock (m_lstEventInfo)
            {
                EventInfo evtInfo = null;
                m_lstEventInfo.TryGetValue(nLogType, out evtInfo);

                // A missing type leaves evtInfo null and ends at the return null below, so callers
                // must test the result before using it.
                if (evtInfo != null)
                    return evtInfo;
            }

            return null;
        }

        /// <summary>
        /// 모든 Event 정보 리스트를 반환한다.
        /// </summary> 
        public List<EventInfo> GetList()
        {
            // Builds a new list on each call, so adding or removing elements does not affect the
            // table, although the elements are the live EventInfo objects.
            List<EventInfo> lstEvtInfo = null;

            lock (m_lstEventInfo)
            {
                // SortedList enumerates in ascending key order, so the list follows the numeric
                // order of LOG_TYPE values rather than the order in which Init added them. An
                // empty table gives an empty list, never null.
                lstEvtInfo = m_lstEventInfo.Select(kv => kv.Value).ToList();
            }

            return lstEvtInfo;
        }

        /// <summary>
        /// 해당 UnitType Event 정보 리스트를 반환한다.
        /// </summary>
        public List<EventInfo> GetList(UNIT_TYPE nUnitType)
        {
            List<EventInfo> lstEvtInfo = null;

            lock (m_lstEventInfo)
            {
                // Keeps entries whose m_nUnitType equals the argument, again in LOG_TYPE order.
                // Update never changes the unit type, so it stays as set at Add; after Init alone,
                // GetList(UNIT_TYPE.ALARM_IN) returns SENSOR and ALARM_IN, while ALARM_OUT and its
                // ON and OFF entries fall under UNIT_TYPE.ALARM_OUT.
                lstEvtInfo = m_lstEventInfo.Where(kv => (kv.Value.m_nUnitType == nUnitType)).Select(kv => kv.Value).ToList();
            }

            return lstEvtInfo;
        }

        /// <summary>
        /// Event 정보를 추가한다.
        /// </summary>
        public bool Add(LOG_TYPE nLogType, UNIT_TYPE nUnitType, EVENT_USE_TYPE nUseType, int nPriority, Color color, bool bEventAction, bool bExternal, bool bDisplay)
        {
            // Registers a type with default texts. If the type is already present, it returns
            // false and leaves the existing entry untouched, so it never replaces one; use Update
            // to change an entry, or Delete followed by Add to replace it.
            lock (m_lstEventInfo)
            {
                EventInfo evtInfo = null;
                m_lstEventInfo.TryGetValue(nLogType, out evtInfo);

                if (evtInfo != null)
                    return false;

                // Both texts are resolved now, in the current language; a later language change
                // reaches this entry only through RefreshLanguage.
                string strName = GetDefaultEventName(nLogType);
                string strDescription = GetDefaultEventDescription(nLogType);

                // bDefaultDescription is passed as true so RefreshLanguage may overwrite the
                // description later, and the external key starts as "". The constructor takes
                // type, unit, use type, priority, color, name, description, default flag and
                // external key, then the three booleans in the same order as this method's
                // parameters.
                evtInfo = new EventInfo(nLogType, nUnitType, nUseType, nPriority, color, strName, strDescription, true, "", bEventAction, bExternal, bDisplay);
                m_lstEventInfo.Add(nLogType, evtInfo);
            }

            return true;
        }
        /// <summary>
        /// Follows the same duplicate rule as the overload above, but the caller supplies the name,
        /// description, default-description flag and external key. Passing bDefaultDescription
        /// false keeps strDescription through RefreshLanguage; the name is replaced there
        /// regardless.
        /// </summary>
        public bool Add(LOG_TYPE nLogType, UNIT_TYPE nUnitType, EVENT_USE_TYPE nUseType, int nPriority, Color color, string strName, string strDescription, bool bDefaultDescription, string strExtKey, bool bEventAction, bool bExternal, bool bDisplay)
        {
            lock (m_lstEventInfo)
            {
                EventInfo evtInfo = null;
                m_lstEventInfo.TryGetValue(nLogType, out evtInfo);

                if (evtInfo != null)
                    return false;

                // No GetDefault lookup runs on this path, so strName and strDescription reach the
                // EventInfo constructor as the caller gave them.
                evtInfo = new EventInfo(nLogType, nUnitType, nUseType, nPriority, color, strName, strDescription, bDefaultDescription, strExtKey, bEventAction, bExternal, bDisplay);
                m_lstEventInfo.Add(nLogType, evtInfo);
            }

            return true;
        }
        /// <summary>
        /// Stores the caller's EventInfo object itself under its own m_nLogType, so the caller and
        /// the table share it from then on. A null argument throws a NullReferenceException when
        /// m_nLogType is read, and the lock is released as the exception leaves the block.
        /// </summary>
        public bool Add(EventInfo evtInfo)
        {
            lock (m_lstEventInfo)
            {
                EventInfo evtExisting = null;
                m_lstEventInfo.TryGetValue(evtInfo.m_nLogType, out evtExisting);

                if (evtExisting != null)
                    return false;

                m_lstEventInfo.Add(evtInfo.m_nLogType, evtInfo);
            }

            return true;
        }
        /// <summary>
        /// Event 정보를 변경한다.
        /// </summary>
        public bool Update(LOG_TYPE nLogType, EVENT_USE_TYPE nUseType, int nPriority, Color color, string strName, string strDescription, bool bDefaultDescription, string strExtKey)
        {
            // Changes an existing entry in place and returns false when the type is absent; it
            // never creates an entry. All assignments happen under one lock, so other methods of
            // this class never see half of them applied, although holders of the object from Get
            // read it without the lock.
            lock (m_lstEventInfo)
            {
                EventInfo evtInfo = null;
                m_lstEventInfo.TryGetValue(nLogType, out evtInfo);

                if (evtInfo == null)
                    return false;

                // Only these seven fields are assigned. m_nUnitType, bEventAction, bExternal and
                // bDisplay keep the values set at Add, so moving an entry to another unit type
                // takes Delete and Add.
                evtInfo.m_nUseType = nUseType;
                evtInfo.m_nPriority = nPriority;
                evtInfo.m_Color = color;
                evtInfo.m_strName = strName;
                evtInfo.m_strDescription = strDescription;
                // Storing true here lets the next RefreshLanguage overwrite the description just
                // set; the name set above is overwritten by that call in any case.
                evtInfo.m_bDefaultDescription = bDefaultDescription;
                evtInfo.m_strExtKey = strExtKey;
            }
            return true;
        }

        /// <summary>
        /// Event 정보를 삭제한다.
        /// </summary>
        public bool Delete(LOG_TYPE nLogType)
        {
            // Removes the entry and returns true, or returns false if the type is absent. The
            // lookup before Remove only decides the return value, since SortedList.Remove does
            // nothing for a missing key.
            lock (m_lstEventInfo)
            {
                EventInfo evtInfo = null;
                m_lstEventInfo.TryGetValue(nLogType, out evtInfo);

                if (evtInfo == null)
                    return false;

                // The removed EventInfo object is not altered; callers still holding it keep a
                // detached object that later Update or RefreshLanguage calls no longer reach.
                m_lstEventInfo.Remove(nLogType);
            }

            return true;
        }
        /// <summary>A copy of the whole table.</summary>
        public EventTable DeepCopy() { return DeepCloner.Clone(this); }
    }
}
