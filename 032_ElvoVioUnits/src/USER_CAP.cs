/*
 * User permission bits, grouped by area: LIVE uses bits 0 to 3, SEARCH bits 4 to 6, BACKUP_MANUAL
 * bit 7 and SETUP bits 8 to 19. For example, LIVE_LOGIN | LIVE_PTZ gives 1 + 4 = 5.
 */
namespace ElvoVio.Units
{
    public enum USER_CAP
    {
        NONE = 0,
        LIVE_LOGIN = 1 << 0,
        LIVE_MONITORING = 1 << 1,
        LIVE_PTZ = 1 << 2,
        LIVE_COVERT = 1 << 3,

        SEARCH_LOGIN = 1 << 4,
        SEARCH_BACKUP = 1 << 5,
        SEARCH_COVERT = 1 << 6,

        BACKUP_MANUAL = 1 << 7,

        SETUP_LOGIN = 1 << 8,
        SETUP_HARDWARE = 1 << 9,
        SETUP_RECORDING = 1 << 10,
        SETUP_EVENT = 1 << 11,
        SETUP_BACKUP = 1 << 12,
        SETUP_NETWORK = 1 << 13,
        SETUP_SYSTEM = 1 << 14,
        SETUP_DEVICE_ADD_DEL = 1 << 15,
        SETUP_USERGROUP_CAMERA_AUTH = 1 << 16,
        SETUP_USERGROUP_ADD_DEL = 1 << 17,

        SETUP_INITIALIZE = 1 << 18,
        SETUP_CONFIGURATION = 1 << 19,
    }
}
