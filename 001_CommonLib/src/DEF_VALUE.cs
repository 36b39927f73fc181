/*
 * Holds process-wide constants and defaults: version numbers, placeholder Uuids, default accounts
 * and identifiers, TCP port numbers, size limits and file names. Most members are static readonly
 * and stay fixed after type initialization. The tile and monitor limits and the default Uuids are
 * plain static fields, so other code can replace them at run time. INI_VALUE.ReadIniConfig does
 * this for MAX_TOTAL_TILE_NUM, MAX_MULTIPLE_MONITOR and MAX_SCREEN_TILE_NUM. The class has no
 * instance state, so its public constructor only yields an empty object.
 */
using System;

namespace CommonLib
{
    /// <summary>
    /// define값 처리 클래스
    /// </summary>
    public class DEF_VALUE
    {
        public DEF_VALUE()
        {

        }

        // server version.
        public static readonly ushort MAJOR_VERSION = 1;
        public static readonly ushort MINOR_VERSION = 0;
        // Uuid of a decoder session opened before the decoder's own Uuid is known.
        public static readonly Guid TEMPORARY_SESSION_ZALNORO_GUID = new Guid("00000000-0000-0000-0000-00000000ffff");

        #region mapping table value

        public static readonly string DEFAULT_USER = "admin";
        public static readonly string DEFAULT_PASSWORD = "4321";

        public static readonly uint DEFAULT_SYSTEM_UID = 0;

        /// <summary>
        /// {0:D32} pads the number with zeros to 32 decimal digits, and Guid parses that as the
        /// 32-digit form without hyphens. For 1 this gives 00000000-0000-0000-0000-000000000001,
        /// and 2, 3 and 4 build the site, user group and user Uuids the same way. These fields are
        /// not readonly, so an assignment elsewhere changes the id that every later reader sees.
        /// </summary>
        public static Guid DEFAULT_MGMT_UID = new Guid(String.Format("{0:D32}", 1));
        public static Guid DEFAULT_SITE_UID = new Guid(String.Format("{0:D32}", 2));
        public static Guid DEFAULT_USER_GROUP_UID = new Guid(String.Format("{0:D32}", 3));
        public static Guid DEFAULT_USER_UID = new Guid(String.Format("{0:D32}", 4));

        public static Guid DEFAULT_CLIENTCONFIG_GUID = new Guid("{ab012345-6789-0123-4567-890123456789}");
        public static Guid DEFAULT_GISSERVER_GUID = new Guid("{abc01234-5678-9012-3456-789012345678}");

        /// <summary>
        /// Starts as Guid.Empty and is writable, so readers see Guid.Empty until some code assigns
        /// another value.
        /// </summary>
        public static Guid LOCAL_SYSTEM_GUID = Guid.Empty;
                
        public static readonly ushort DEFAULT_REMOTE_PORT = 4510;
        public static readonly ushort DEFAULT_REMOTE_SSL_PORT = 4514; // MG REMOTE SSL PORT
        public static readonly ushort DEFAULT_VMD_PORT = 19190;
        public static readonly ushort DEFAULT_VMG_PORT = 19191;
        public static readonly ushort DEFAULT_VMD_SSL_PORT = 19192;   // VMD HTTPS PORT
        public static readonly ushort AUTOSCAN_SERVER_SM_PORT = 9055;
        public static readonly ushort AUTOSCAN_SERVER_MG_PORT = 9056;
        public static readonly ushort AUTOSCAN_SERVER_VMD_PORT = 9057;
        public static readonly ushort AUTOSCAN_SERVER_VMG_PORT = 9058;
        public static readonly ushort AUTOSCAN_SERVER_TS_PORT = 9079;
        public static readonly ushort AUTOSCAN_SERVER_VA_PORT = 9080;
        public static readonly ushort AUTOSCAN_CLIENT_MG_PORT = 9065;
        public static readonly ushort AUTOSCAN_CLIENT_VMD_PORT = 9066;
        public static readonly ushort AUTOSCAN_CLIENT_VMG_PORT = 9067;

        /// <summary>
        /// Not readonly: ReadIniConfig replaces this limit and the next two from the CONSOLE
        /// section of config.ini when their keys are present. Code that reads them before that call
        /// sees these defaults.
        /// </summary>
        public static int MAX_TOTAL_TILE_NUM = 100;		// TLibVmView의 m_pviewect 개수.
        public static int MAX_SCREEN_TILE_NUM = 64;
        public static int MAX_MULTIPLE_MONITOR = 8;
        public static readonly int MAX_TILE_IN_DEC_THREAD = 4;	// thread당 가질 수 있는 최대 tile 개수.

        public static readonly int MAX_SEQUENCE_LAYOUT_NUM = 256;
        public static readonly int MAX_TIMLINE_NUM = 64;
        public static readonly int MAX_VIDEO_SIZE = 29200000;
        public static readonly ushort MAX_SHOW_VIEWER_CNT = 4;	// schedule, sequence에서 show할 수 있는 list수.
		public static readonly ushort MAX_INSTANT_VIEWER_CNT = 6;	// instant viewer에서 show할 수 있는 list수.
        public static readonly ushort MAX_RESERVED_STRING_CNT = 3;	// alaram template에서 사용되는 reserved string 수.

        public static readonly ushort INIT_SM_UNIT_CNT = 13;

        public static readonly int LOGIN_MASTER_SESSION = 0;
        public static readonly uint DEFAULT_SM_KEY = 1;
        public static readonly uint DEFAULT_SM_ZERO = 0;

        public static readonly string CERTIFICATION_FILENAME = "MgCert.pfx";
        public static readonly string CERTIFICATION_VMD_FILENAME = "VMDCert.pfx";

        public static readonly ushort ONETIME_SCHEDULE_BACKUP_SERVER_PORT = 8128;
        public static readonly ushort ONETIME_SCHEDULE_BACKUP_MAX_PROCESS_CNT = 16;

        public static readonly String DDNS_URL = "ddns.elmebex-security.com";

        #endregion
        // The "list" form of the data center's item lists (IDataCenter.SelectItemList).
        public const string SELECT = "list";
        // Uuids of sessions and a camera-group layout that exist before their own Uuid is known.
        public static readonly Guid TEMPORARY_SESSION_VMG_GUID = new Guid("00000000-0000-0000-0000-00000000fffe");
        public static readonly Guid TEMPORARY_SESSION_VMD_GUID = new Guid("00000000-0000-0000-0000-00000000fffd");
        public static readonly Guid TEMPORARY_SESSION_HWDECODER_GUID = new Guid("00000000-0000-0000-0000-00000000fffc");
        public static readonly Guid TEMPORARY_CAMERAGROUP_LAYOUT_GUID = new Guid("00000000-0000-0000-0000-00000000fffb");
    }

}
