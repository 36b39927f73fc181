/*
 * Capability bits for a unit: each member other than NONE owns one bit, so a unit's set of
 * capabilities is stored as their bitwise OR. For example, LIVE | PTZ gives 1 + 32 = 33.
 */
namespace ElvoVio.Units
{
    public enum UNIT_CAP : int
    {
        NONE = 0,
        LIVE = 1 << 0,
        SEARCH = 1 << 1,
        SEARCH_DEVICE = 1 << 2,
        LISTEN = 1 << 3,
        TALK = 1 << 4,
        PTZ = 1 << 5,
        REPLAY = 1 << 6,
        SW_UPLOAD = 1 << 7,
        CFG_IMPORT = 1 << 8,
        CFG_EXPORT = 1 << 9,
        ALARM_OUT_CONTROL = 1 << 10,
        TIMEZONE = 1 << 11,
        BACKUP = 1 << 12,
        BACKUP_DEVICE = 1 << 13,
        VIDEO_SETTING = 1 << 14,
        IV = 1 << 15,
        REC_STATUS = 1 << 16,
        REC_CONTROL = 1 << 17,

		PEOPLE_COUNT = 1 << 18,

        PANORAMA = 1 << 19,

        FACE_DETECTION = 1 << 20,
        TRACKING = 1 << 21,

        EXTERNAL_AUX = 1 << 22,

        POWER_RESTART = 1 << 23,

        OVERLAP_TRACK_SEARCH = 1 << 24,

		IV_RULE = 1 << 25,

        GET_VIDEO_INFO_EX = 1 << 26,

        SET_VIDEO_INFO_EX = 1 << 27,

		//Adaptive Transmission Control
		ATC = 1 << 28,

		/// <summary>
		/// AUDIO_DETECTION takes bit 29. With int as the base type, bit 30 is the last one that
		/// stays positive, because 1 &lt;&lt; 31 evaluates to int.MinValue.
		/// </summary>
		AUDIO_DETECTION = 1 << 29
    }
}
