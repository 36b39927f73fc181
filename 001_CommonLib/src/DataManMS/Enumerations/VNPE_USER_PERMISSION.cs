/*
 * User permissions as single bits from 0x1 to 0x80000, which can be ORed into one int mask. For
 * example, LIVE_LOGIN | SEARCH_LOGIN | SETUP_LOGIN gives 0x111.
 */
namespace DataManMS.Enumerations
{
    public enum VNPE_USER_PERMISSION
    {
        /// <summary>
        /// USER_PERMISSION_NONE is 0, so HasFlag with it is true for every mask, and a mask of 0
        /// holds no permission bit. All twenty bits together make 0xFFFFF.
        /// </summary>
        USER_PERMISSION_NONE			= 0x00000000,
        LIVE_LOGIN						= 0x00000001,
        LIVE_MONITORING					= 0x00000002,
        LIVE_PTZ						= 0x00000004,
        LIVE_COVERT						= 0x00000008,
        SEARCH_LOGIN					= 0x00000010,
        SEARCH_BACKUP					= 0x00000020,
        SEARCH_COVERT					= 0x00000040,
        BACKUP_MANUAL					= 0x00000080,
        SETUP_LOGIN						= 0x00000100,
        SETUP_HARDWARE					= 0x00000200,
        SETUP_RECORDING					= 0x00000400,
        SETUP_EVENT						= 0x00000800,
        SETUP_BACKUP					= 0x00001000,
        SETUP_NETWORK					= 0x00002000,
        SETUP_SYSTEM					= 0x00004000,
        SETUP_DEVICE_ADD_DEL			= 0x00008000,
        SETUP_USERGROUP_CAMERA_AUTH		= 0x00010000,
        SETUP_USERGROUP_ADD_DEL			= 0x00020000,
        SETUP_INITIALIZE				= 0x00040000,
        SETUP_CONFIGURATION				= 0x00080000,
    };
}
