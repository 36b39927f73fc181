/*
 * Declares number codes and fixed byte layouts for records in a binary format. These are
 * sub-command IDs, response codes, bit sets for system init and media request types, search
 * sub-commands, and 27 record classes. No methods run here. The record classes are plain field
 * holders whose sequential Pack = 1 layout lets the interop marshaller turn them into raw bytes
 * and back. Each record's fields come after those of SOLVIVIK_BASE_UNIT, so every byte offset in
 * the comments below counts from the end of the base fields. Most enum values come from their
 * position, so member order is part of the format.
 */
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.IO;

namespace CommonLib.Network
{
    #region SOLVIVIK Enum
    /// <summary>
    /// Only CMD_SUB_NONE has an explicit value, and every later member takes its position counted
    /// from zero. So CMD_SUB_NVR_REGISTER is 16, CMD_SUB_CAMERA is 22 and CMD_SUB_DISK_CHANGED is
    /// 48. Inserting, removing or reordering a member renumbers everything after it.
    /// </summary>
    public enum VNPE_SUB_COMMAND_ID
    {
        CMD_SUB_NONE                         = 0,
        CMD_SUB_SINGLE_OBJ,      
        CMD_SUB_SINGLE_OBJ_SUBSET,
        CMD_SUB_SINGLE_OBJ_LIST, 
        CMD_SUB_ALL_OBJ_LIST,    
        CMD_SUB_SERVER_MODE,     
        CMD_SUB_NVR,             
        CMD_SUB_DEVICE,
        CMD_SUB_SITE,
        CMD_SUB_LAYOUT,
        CMD_SUB_USERGROUP,
        CMD_SUB_USER,
        CMD_SUB_SCHEDULE,
        CMD_SUB_HOLIDAY,
        CMD_SUB_EMAIL,
        CMD_SUB_BACKUP_SCHEDULE,
        CMD_SUB_NVR_REGISTER,             // NVR에 저장되거나 할당된 Project Object를 볼 수 있는 권한.
        CMD_SUB_NVR_DISK_ALLOC,
        CMD_SUB_NVR_RECORD,
        CMD_SUB_NVR_NETWORK,
        CMD_SUB_NVR_DDNS,
        CMD_SUB_DEVICE_REGISTER,          // Device에 저장되거나 할당된 Project Object를 볼 수 있는 권한.
        CMD_SUB_CAMERA,
        CMD_SUB_CAMERA_AV,
        CMD_SUB_CAMERA_REC_EVENT,         // 단말 동작 방식.
        CMD_SUB_CAMERA_SCHEDULE,
        CMD_SUB_CAMERA_EVENT,
        CMD_SUB_CAMERA_RECORD,
        CMD_SUB_CAMERA_DISK,
        CMD_SUB_CAMERA_ACTIVATE,
        CMD_SUB_ALARM_OUT_ACTIVATE,
        CMD_SUB_EVENT_SOUND,              // Event Sound.
        CMD_SUB_EVENT_SOUND_FILE,         // Event Sound File Name.
        /// <summary>
        /// These three take 33, 34 and 35, one after another in declaration order.
        /// </summary>
        CMD_SUB_SYSTEM_INFORMATION_START, // 시스템 정보 start.
        CMD_SUB_SYSTEM_INFORMATION,       // 시스템 정보 전체.
        CMD_SUB_SYSTEM_INFORMATION_END,   // 시스템 정보 end.
        CMD_SUB_SYSTEM_SETTING,
        CMD_SUB_SYSTEM_RAID,
        CMD_SUB_SYSTEM_UPS,
        CMD_SUB_SYSTEM_LOG,
        CMD_SUB_BACKUP_REMOTE,
        CMD_SUB_SYSTEM_IPFILTER,
        CMD_SUB_VIDEO_INFO,
        CMD_SUB_BACKUP_COMMON,
        CMD_SUB_EVENT_ALARM_PRESET,
        CMD_SUB_SCHEDULE_REMOTE_BACKUP,
        CMD_SUB_CAMERA_SCHEDULE_REMOTE_BACKUP ,
        CMD_SUB_SCHEDULE_REMOTE_BACKUP_COMMON ,
        CMD_SUB_DISK_CHANGED          // 추가 _ RCI. 
    }

    /// <summary>
    /// Values come in blocks. Each explicit anchor (0, 0x200, 0x300, 0x400, 0x500, 0x1001, 0x1006)
    /// restarts the count, and the members after it go up by one each. From 0x1101 on, every value
    /// is written out.
    /// </summary>
    public enum VNPE_RESPONSE_CODE
    {
        RES_NOERR                           =  0,

        // local error
        RES_WAITING_RESPONSE                = RES_NOERR + 1,
        /// <summary>
        /// RES_WAITING_RESPONSE is RES_NOERR + 1 = 1, so this member is 2. The next member jumps to
        /// 0x200.
        /// </summary>
        RES_NO_OBJECT,
        RES_DISCONNECTED                    = 0x200, // 0x200=512
        RES_NOTCONNECT,
        RES_NVR_NOTCONNECT,
        RES_NETWORK,

        // packet error
        RES_SEND_PACKET                     = 0x300, // 0x300=768
        RES_RECV_PACKET,    // 0x301
        RES_INVALID_HEADER,
        RES_INVALID_DATA,
        RES_INVALID_PARAMETER,
        RES_INVALID_RESPONSE,
        RES_INVALID_REQUEST,
        RES_INVALID_OBJECT,
        /// <summary>
        /// Counting on from 0x400, this block ends at RES_UPLOAD_ING = 0x40C.
        /// </summary>
        RES_NO_RESPONSE                     =     0x400, // 0x400=1024
        RES_PEND_REQUEST,
        RES_ADDRESS,
        RES_MAC_ADDRESS,
        RES_LOGOUT_BY_ADMIN,
        RES_AUTHORITY,
        RES_ADDRESS_CONFLICTED,
        RES_MAC_CONFLICTED,
        RES_INVALID_MAC,
        RES_NO_HEARTBEAT,
        RES_UPLOAD_FILESIZE,
        RES_UPLOAD_DEVICE_FAIL,
        RES_UPLOAD_ING,
        /// <summary>
        /// Each value in this block is 0x500 plus its position after RES_MEDIA_USER_FULL. So
        /// RES_DISK_FULL is 0x50D, RES_SYSTEM is 0x51C and RES_IV_NOT_SUPPORTED_RESOLUTION ends the
        /// block at 0x52C (1324). A member inserted in the middle renumbers every later one up to
        /// the next anchor, 0x1001.
        /// </summary>
        RES_MEDIA_USER_FULL                 =      0x500, // 0x500=1280
        RES_MEDIA_AUTHORITY,
        RES_MEDIA_LIMIT_FULL,
        RES_DEVICE_NOT_SUPPORTED,
        RES_DB_ERROR,                        // vc
        RES_SEND_EVENT,                      // vc, SendEvent
        RES_FILEOPEN,                        // vc, fileOpen
        RES_INVALID_FILE,                    // vc, deice file check
        RES_INVALID_VERSION,                 // vc, version check
        RES_UPLOAD,                          // vc, Upoload process
        RES_IMPORT,                          // vc, Import process
        RES_EXPORT,                          // vc, Export process
        RES_NO_OLDEST_FILE,                  // vc, RCI, Recording file check
        RES_DISK_FULL,                       // vc, RCI, Disk full check //기존 DISK FULL과 동일
        RES_DISK_SPACE_INSUFFICIENT,         // vc, RCI, CreateRecFile Fail
        RES_CREATE_DIRECTORY,                // vc, RCI, CreateRecFile Fail
        RES_CREATE_FILE,                     // vc, RCI, CreateRecFile Fail
        RES_BEYOND_FILE_START,               // ES, File Start
        RES_BEYOND_FILE_END,                 // VC , File END 
        RES_FILE_ERROR,                      // ES , File 자체 Error , DataBase Error
        RES_NO_FILE_END,                     // VC, File 시작/끝에 도달 
        RES_TRUE,                            // VC, 정상 진행중 
        RES_FALSE,                           // VC, 녹화 중이 아님 
        RES_NO_FILE,                         // VC, 검색 결과 없음 
        RES_FILE_NOT_FOUND,                  // VC, Export시 지정 디렉토리에 파일이 없는 경우
        RES_PTZ_NOT_SUPPORTED,               // VC
        RES_PTZ_ACCESS_CONFLICTED,           // VC (k node vs ac node)
        RES_PTZ_ACCESS_CONFLICTED2,          // VC (ac vs ac)
        RES_SYSTEM,                          // VC , System Error //params error..., STL Exception ...
        RES_LICENSE_ACTIVATION_SYSTEM,       // VC , NET, DISK, MEDIA ERROR 
        RES_LICENSE_ACTIVATION_EXPIRED,      // VC , License가 만료됨 
        RES_LICENSE_ACTIVATION_INVALID,      // VC , License(RegistCode)가 잘못됨
        RES_OBJECT_LIST_FAILED,              // VC , 명시된 object list를 얻을 수 없는 경우 
        RES_INSERT_STORAGE_FAILED,           // VC , StorageServer Insert Failed 
        RES_INSERT_DEVICE_FAILED,            // VC , CameraSvc Insert Failed 
        RES_MEDIA_OPEN_FAILED,               // VC, MediaInstanceOpen Fail
        RES_MEDIA_CLOSE_FAILED,              // VC, MediaInstanceClose Fail
        RES_REMOVE_STORAGE_FAILED,           // VC , StorageServer Remove Failed 
        RES_REMOVE_DEVICE_FAILED,            // VC , CameraSvc Remove Failed 
        RES_DISCONNECT_STORAGE_SERVER_FAILED,// VC, disconnect StorageServer Fail
        RES_DISCONNECT_DEVICE_FAILED,        // VC, disconnect Device Fail
        RES_DEVICE_MODEL_MISMATCH,           // VC , Device 모델 불일치
        RES_IV_NOT_ACTIVATED,                // VC
        RES_IV_NOT_SUPPORTED_FUNCTION,       // VC
        RES_IV_NOT_SUPPORTED_RESOLUTION,     // VC
        //end
        // Command Parsing Error
        RES_INVALID_PACKET_LENGTH           = 0x1001, // 0x1001=4097,
        /// <summary>
        /// The parsing codes run from 0x1001 to RES_INVALID_COMMAND at 0x1005, so the explicit
        /// 0x1006 below carries on with no gap and no overlap.
        /// </summary>
        RES_INVALID_CRC_HEADER,
        RES_INVALID_CRC_DATA,
        RES_INVALID_FORMAT,
        RES_INVALID_COMMAND,

        // error code (since 2013-01-19)
        RES_VERSION_NOT_SUPPORTED           = 0x1006,
        /// <summary>
        /// RES_CONTINUE is 0x1007, and counting on gives RES_SEARCH_TOKEN_FAILED the value 0x1010.
        /// </summary>
        RES_CONTINUE,
        RES_BAD_REQUEST,
        RES_UNAUTHORIZED,
        RES_NOT_ALLOWED,
        RES_RESPONSE_TIMEOUT,
        RES_INVALID_RANGE,
        RES_INTERNAL_SERVER_ERROR ,
        RES_SERVICE_UNAVAILABLE ,
        RES_SEARCH_TOKEN_ALREADY_EXIST,     // 0x100f
        RES_SEARCH_TOKEN_FAILED,
		
		// add response error code 
        RES_LOGIN_INVAILID_ID               =0x1101, 
        RES_LOGIN_INVAILID_PASSWORD         =0x1102,  
        RES_LOGIN_FULL                      =0x1103,  
        RES_LOGIN_CONFLICT                  =0x1104, 
        RES_LOGIN_NEW_SESSION               =0x1105, 
        RES_LOGIN_IPFILTER                  =0x1106, 
        RES_LOGOUT_INVAILID_ID              =0x1111, 
        RES_LOGOUT_INVAILID_PASSWORD        =0x1112,  
        RES_LOGOUT_NOT_EXIST                =0x1113, 
        RES_UNSUPPORTED_MEDIA_TYPE          =0x1151,
        RES_NOT_ENOUGH_BANDWIDTH            =0x1152,
        /// <summary>
        /// RES_REQUEST_VLOSS (0x1202) is declared before RES_UNKNOWN (0x1201). Both are explicit,
        /// so their order changes neither value. The 0x12xx run then goes on to 0x121A with no
        /// repeated value.
        /// </summary>
        RES_REQUEST_VLOSS                   =0x1202,
        RES_UNKNOWN                         =0x1201,
        RES_FILE_TRANSFERRING               =0x1203, // for com_09_add(VN300to400)
        RES_DISK_FORMATTING                 =0x1204, // for com_09_add(VN300to400)
        RES_BANNED                          =0x1205, // for VRF_VN410 (login->communicationtask)
        RES_DEVICE_FULL                     =0x1206,
        RES_CONNECT_DENIED                  =0x1207,
        RES_BACKUP_FAIL                     =0x1208,
        RES_USER_CANCEL                     =0x1209,
        RES_CANCEL_DENIED                   =0x120A,
        RES_BACKUP_NOT_ENOUGH_SPACE         =0x120B,
        RES_USER_GROUP_FULL                 =0x120C,
        RES_USER_FULL                =0x120D,
        RES_CONFLICT_NAME            =0x120E, 
        RES_MINIMUM_REC_TIME         =0x120F,
        RES_DUPLICATE_OBJECT         =0x1210,
        RES_LOGIN_PERMISSION_FAIL    =0x1211,
        RES_LOGIN_COM_VERSION_FAIL   =0x1212,
        RES_REC_START_NO_DISK        =0x1213,
        RES_WINDOWS_LOGON_FAIL       =0x1214,
        RES_EMAIL_SEND_FAIL          =0x1215,
        RES_SYSTEM_RESTART           =0x1216,
        RES_MEDIA_SERVICE_UNAVAILABLE=0x1217,
        RES_UPLOAD_USER_FULL         =0x1218,
        RES_MIN_DISK_SPACE_INSUFFICIENT=0x1219,
        RES_DISK_NO_MORE_FREE_SPACE  =0x121A,

    };

    /// <summary>
    /// Each member is its own bit, so members can be combined with the | operator. For example,
    /// SYSTEM_INIT_HARDWARE | SYSTEM_INIT_NETWORK gives 0x11, and (value &amp; SYSTEM_INIT_EVENT)
    /// != 0 tests a single part. No [Flags] attribute is applied, so ToString on a combined value
    /// such as 0x11 gives its number.
    /// </summary>
    public enum VNPE_SYSTEM_INIT_TYPE
    {
        SYSTEM_INIT_NONE =       0x0000,
        SYSTEM_INIT_HARDWARE =   0x0001,
        SYSTEM_INIT_RECORDING =  0x0002,
        SYSTEM_INIT_EVENT =      0x0004,
        SYSTEM_INIT_BACKUP =     0x0008,
        SYSTEM_INIT_NETWORK =    0x0010,
        SYSTEM_INIT_SYSTEM =     0x0020,
    } ;
    /// <summary>
    /// All values are explicit. The four search kinds take 1 to 4, and the token pair jumps to 0x10
    /// and 0x11. Since 3 is not a single bit, these are plain codes and not combinable bits.
    /// </summary>
    public enum VNPE_SEARCH_SUBCMD
    {
       CALENDAR_SEARCH = 0x0001,
       DAYTIME_SEARCH = 0x0002,
       EVENT_SEARCH = 0x0003,
       MOTION_SEARCH = 0x0004,
       TOKEN_REQUEST = 0x0010,
       TOKEN_RETURN = 0x0011,
    };
    #endregion

    #region Media manager Structures Enum
    /// <summary>
    /// The : int base is the default anyway, and it fixes a 4-byte value. Open is 0 and close is 1.
    /// </summary>
    public enum SOLVIVIK_MREQ_COMMAND : int 
    {
        MREQ_OPEN = 0,
        MREQ_CLOSE = 1,        
    }

    /// <summary>
    /// Each media type is a separate bit from 1 to 0x10, so values can be OR-combined: MREQ_LIVE |
    /// MREQ_SEARCH = 3.
    /// </summary>
    public enum SOLVIVIK_MREQ_MTYPE : int
    {
        MREQ_LIVE           =	0x1,	// Live
        MREQ_SEARCH         =	0x2,	// Search
        MREQ_BACKUP         =	0x4,	// Backup
        MREQ_SEARCH_DEVICE	=	0x8,	// Media in camera for player
        MREQ_BACKUP_DEVICE	=	0x10,	// Media in camera for Backup
    }
    #endregion

    #region Netsurv Manager Structures

    /// <summary>
    /// Every record below uses Pack = 1 with sequential layout. Fields follow one another with no
    /// padding, in declaration order, after the fields of SOLVIVIK_BASE_UNIT. The byte layout is
    /// therefore defined entirely by the order and types of the fields. Reordering a field, or
    /// changing for example Int32 to UInt16, shifts every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_ALARM_IN :SOLVIVIK_BASE_UNIT
    {
        /// <summary>
        /// These fields take 20 bytes after the base: oid at 0 to 9, unit_cap at 10 and preset at
        /// 18. ByValArray puts the array inline, so the marshaller copies exactly 10 bytes for oid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] oid;
        public Int64 unit_cap;
        public Int16  preset;
    };

    /// <summary>
    /// Shares the oid and unit_cap of SOLVIVIK_ALARM_IN at the same offsets. It then ends in a
    /// 4-byte event_status instead of a 2-byte preset, for 22 bytes after the base.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_ALARM_OUT : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] oid;
        public Int64 unit_cap;
        public Int32 event_status;
    };

    /// <summary>
    /// Takes 6 bytes after the base, with retry_count at offset 1 and autodel_duration at offset 4.
    /// SOLVIVIK_SCHEDULE_REMOTE_BACKUP_COMMON also has retry_cycle and autodel_duration, but at
    /// other offsets, so one record's bytes cannot be read as the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_BACKUP_COMMON : SOLVIVIK_BASE_UNIT
    {
        public Byte  retry_cycle;
        public UInt16 retry_count;
        public Byte  use_autodel;
        public UInt16 autodel_duration;
    };

    /// <summary>
    /// Its first 7 bytes (cycle_type, start_dayweek and a 4-byte start_time) match the start of
    /// SOLVIVIK_BACKUP_SCHEDULE and SOLVIVIK_SCHEDULE_REMOTE_BACKUP. ftp_address starts at offset
    /// 7, ftp_port at 136, path at 204, option at 844 and dev_uid at 848, for 2896 bytes after the
    /// base.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_BACKUP_REMOTE : SOLVIVIK_BASE_UNIT
    {
        public Byte      cycle_type;
        public Byte      start_dayweek;
        public Int32 start_time;
        public Byte      server_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[]   ftp_address;
        public UInt16    ftp_port;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[]   ftp_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[]   ftp_password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public Byte[]   path;
        public UInt32     option;
        /// <summary>
        /// dev_uid is 512 UInt32 slots, or 2048 bytes, and all of them are copied however many hold
        /// values.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public UInt32[] dev_uid;
    };

    /// <summary>
    /// Takes 3411 bytes after the base. Each of the three day/time pairs is a 1-byte day followed
    /// by a 4-byte time, with the days at offsets 1, 6 and 11. drive_path starts at 17, path at
    /// 657, nas_id at 1297, nas_pwd at 1330 and cam_uid at 1363.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_BACKUP_SCHEDULE : SOLVIVIK_BASE_UNIT
    {
        public Byte      cycle_type;
        public Byte      start_dayweek;
        public Int32 start_time;
        public Byte      range_start_dayweek;
        public Int32 range_start_time;
        public Byte      range_end_dayweek;
        public Int32 range_end_time;
        public Byte      server_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public Byte[] drive_path;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public Byte[] path;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[] nas_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[] nas_pwd;
        /// <summary>
        /// cam_uid has the same 512-slot, 2048-byte shape as dev_uid in SOLVIVIK_BACKUP_REMOTE.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public UInt32[] cam_uid;
    };

    /// <summary>
    /// Takes 249 bytes after the base. A second 10-byte noid comes after oid, which moves unit_cap
    /// to offset 20 instead of the offset 10 it has in SOLVIVIK_ALARM_IN, SOLVIVIK_ALARM_OUT and
    /// SOLVIVIK_DEVICE.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_CAMERA : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] oid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] noid;
        public Int64 unit_cap;
        public Int32 ptz_cap;
        public Int32 play_cap;
        public Int32 speed_cap;
        public Int32 speedslow_cap;
        public UInt32 schedule_uid;
        public Byte rec_type;
        public Byte is_start_manual;
        public Byte video_on;
        public Byte audio_on;
        public Byte covert_on;
        /// <summary>
        /// The UInt16 pre/post values run from motion_pre at offset 53 to iv_post at 65. vloss has
        /// only a pre value, so iv_pre comes right after vloss_pre.
        /// </summary>
        public UInt16 motion_pre;
        public UInt16 motion_post;
        public UInt16 alarm_pre;
        public UInt16 alarm_post;
        public UInt16 vloss_pre;
        public UInt16 iv_pre;
        public UInt16 iv_post;
        public Byte usable_alarm_in_count;
        public UInt16 event_duration;
        public Byte video_source_count;
        public Byte live_video_source;
        public Byte record_video_source;
        public Byte normal_resolution;
        public Byte normal_quality;
        public Byte normal_framerate;
        /// <summary>
        /// The three UInt32 capability fields are at offsets 76, 80 and 84, after the single-byte
        /// normal_resolution, normal_quality and normal_framerate at 73 to 75.
        /// </summary>
        public UInt32 resolution_cap;
        public UInt32 framerate_cap;
        public UInt32 quality_cap;
        public Byte normal_rec_frame_type;
        public Byte normal_rec_fps;
        public Byte event_rec_frame_type;
        public Byte event_rec_fps;
        public Byte normal_rec_max_frame_type;
        public Byte normal_rec_max_fps;
        public Byte event_rec_max_frame_type;
        public Byte event_rec_max_fps;
        /// <summary>
        /// disk is at 96. The 1-byte is_activated at 100 puts activate_index, the codec fields and
        /// the talk fields at odd offsets from 101 on, and none of them is padded.
        /// </summary>
        public Int32 disk;
        public Byte is_activated;
        public Int32 activate_index;
        public Int32 video_codec;
        public Int32 audio_codec;
        public Int32 talk_sample_rate;
        public Int16 talk_bits_per_sample;
        public Int16 talk_channel;
        public Int32 talk_frame_size;
        public UInt32 schedule_remote_backup_uid;
        //For RCI
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] remote_name;
        /// <summary>
        /// remote_name fills offsets 129 to 193 and remote_model fills 194 to 244. current_disk
        /// then ends the record at 245.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public Byte[] remote_model;
        public UInt32 current_disk;
    };

    /// <summary>
    /// Takes 152 bytes after the base: host name at 2, ddns_id at 67, password at 100, update
    /// duration at 133 and mac_addr at 134. This ddns_id is 33 bytes, while the one in
    /// SOLVIVIK_DEVICE is 21, so a value cannot be copied across at full length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_DDNS_INFO : SOLVIVIK_BASE_UNIT
    {
        public Byte use_ddns;
        public Byte ddns_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] ddns_host_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[] ddns_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[] ddns_password;
        public Byte ddns_update_duration;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public Byte[] mac_addr;
    };

    /// <summary>
    /// Takes 534 bytes after the base. Its two ports at 397 and 401 are Int32, unlike the UInt16
    /// ports of SOLVIVIK_NETWORK_INFO. Its user_id is 51 bytes, against 65 in SOLVIVIK_NVR.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_DEVICE : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] oid;
        public Int64 unit_cap;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public Byte[] vendor_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public Byte[] model_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public Byte[] mac_addr;
        /// <summary>
        /// addr_type is at offset 267, and the 129-byte address right after it spans 268 to 396.
        /// </summary>
        public Byte addr_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] address;
        public Int32 device_port;
        public Int32 http_port;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public Byte[] user_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public Byte[] password;
        public Int32 enc;
        public Byte priority;
        public Byte reconnect;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public Byte[] ddns_id;
    };

    /// <summary>
    /// Takes 641 bytes after the base: a 1-byte id, then a 640-byte path. That path has the same
    /// width as the paths in SOLVIVIK_BACKUP_REMOTE and SOLVIVIK_BACKUP_SCHEDULE.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_DEVICE_SP : SOLVIVIK_BASE_UNIT
    {
        public Byte  device_sp_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public Byte[]  device_sp_path;
    };

    /// <summary>
    /// Takes 87 bytes after the base. The three space counters are UInt32 at 66, 70 and 74, so each
    /// tops out at 4294967295 in whatever unit fills it. The 1-byte disk_status at 78 puts
    /// write_bandwidth at 79 and display_option at 83.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_DISK_INFO : SOLVIVIK_BASE_UNIT
    {
        public Byte    disk_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] disk_name;
        public UInt32  free_space;
        public UInt32  used_space;
        public UInt32  total_space;
        public Byte    disk_status;
        public UInt32  write_bandwidth;
        public UInt32  display_option;
    };

    /// <summary>
    /// Takes 462 bytes after the base. receiver_count and cc_count are single bytes (0 to 255), and
    /// camera_count is a UInt16 (up to 65535). The receiver and cc addresses are not in this
    /// record; SOLVIVIK_EMAIL_RECEIVER and SOLVIVIK_EMAIL_CC each hold one 65-byte address, the
    /// same width as sender_address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_EMAIL : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] subject;
        public Byte         receiver_count;
        public Byte         cc_count;
        public UInt16        camera_count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] sender_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] sender_address;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] sender_server;
        public Byte         use_sender_authentication;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[] sender_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[] sender_password;
        /// <summary>
        /// smtp_port is at offset 459, and smtp_use_ssl is the last byte, at 461.
        /// </summary>
        public UInt16        smtp_port;
        public Byte   smtp_use_ssl;
    };

    /// <summary>
    /// Takes 9 bytes after the base: camera_uid at 0, event_type at 4 and a 1-byte alarm_in_count
    /// at 8, which can hold 0 to 255.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_EMAIL_CAMERA : SOLVIVIK_BASE_UNIT
    {
        public UInt32 camera_uid;
        public Int32 event_type;
        public Byte alarm_in_count;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_EMAIL_CAMERA_ALARM : SOLVIVIK_BASE_UNIT
    {
        public UInt32 email_uid;
    };

    /// <summary>
    /// Holds one 65-byte field, so the record is 65 bytes after the base.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_EMAIL_CC : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] cc_address;
    };

    /// <summary>
    /// Has the same byte layout as SOLVIVIK_EMAIL_CC; only the class and field names differ.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_EMAIL_RECEIVER : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] receiver_address;
    };

    /// <summary>
    /// Takes 199 bytes after the base: three 65-byte names at offsets 0, 65 and 130, then
    /// use_event_sound_type at 195. Each name is as wide as file_name in SOLVIVIK_EVENT_SOUND_FILE.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_EVENT_SOUND : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[]  device_event_sound;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[]  record_event_sound;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[]  system_event_sound;
        public Int32 use_event_sound_type;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_EVENT_SOUND_FILE : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[]  file_name;
    } ;

    /// <summary>
    /// Takes 18 bytes after the base: date at 0, cycle_type at 4, cycle_count at 5, range_start at
    /// 7, range_type at 11, range_count at 12 and range_end at 14.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_HOLIDAY : SOLVIVIK_BASE_UNIT
    {
      public Int32 date;
      public Byte cycle_type;
      public UInt16 cycle_count;
      public Int32 range_start;
      public Byte range_type;
      public UInt16 range_count;
      public Int32 range_end;
    };

    /// <summary>
    /// Takes 78 bytes after the base. count is a UInt32 at offset 10. list_cam is always 16 UInt32
    /// slots (64 bytes from offset 14), and all of them are copied whatever count holds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_LAYOUT : SOLVIVIK_BASE_UNIT
    {
        public UInt32 monitor_id;
        public UInt32 pattern_id;
        public Byte bloaded;
        public Byte bselected;
        public UInt32 count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public UInt32[] list_cam;
    };

    /// <summary>
    /// Takes 70 bytes after the base. The first NIC's mac and bandwidth are at 1 and 19, and the
    /// second's at 20 and 38. The five UInt16 ports start at 39, so each holds 0 to 65535.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_NETWORK_INFO : SOLVIVIK_BASE_UNIT
    {
        public Byte      nic_use_count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public Byte[]   mac1;
        public Byte      bandwidth1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public Byte[]   mac2;
        public Byte      bandwidth2;
        public UInt16     storage_remote_port;
        public UInt16     master_control_port;
        public UInt16     storage_control_port;
        public UInt16     storage_media_port;
        public UInt16     reserved_port;
        public Byte      accept_user_count;
        public Byte   client_connection_type;
        /// <summary>
        /// multicast_addr is 16 bytes at offset 51, followed by multicast_port at 67 and
        /// multicast_ttl at 69.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public Byte[]   multicast_addr;
        public UInt16     multicast_port;
        public Byte      multicast_ttl;
    };

    /// <summary>
    /// Takes 2965 bytes after the base. The five 129-byte addresses run from 109 to 753. Then come
    /// three Int32 ports at 754, 758 and 762, which are 4 bytes wide where the storage ports of the
    /// same names in SOLVIVIK_NETWORK_INFO are 2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_NVR : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] oid;
        public Byte  server_mode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public Byte[] user_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public Byte[] password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] address;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] address2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] address3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] address4;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] address5;
        public Int32 storage_remote_port;
        public Int32 storage_control_port;
        public Int32 storage_media_port;
        /// <summary>
        /// camera_activate is 512 UInt32 slots, 2048 bytes starting at 766, which puts version at
        /// 2814 and model at 2943.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public UInt32[] camera_activate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public Byte[] version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public Byte[] model;
    };

    /// <summary>
    /// Takes 13 bytes after the base. min_free_space is a UInt32 at offset 6, the same type as
    /// min_free_space in SOLVIVIK_SCHEDULE_REMOTE_BACKUP.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_RECORD_INFO : SOLVIVIK_BASE_UNIT
    {
        public Byte use_autodel_recfile;
        public UInt16 rec_file_size;
        public UInt16 rec_autodel_duration;
        public Byte use_overwrite;
        public UInt32 min_free_space;
        public Byte max_pre_rec;
        public Byte forced_del_rec_file;
        public Byte use_recover_rec;
    };

    /// <summary>
    /// The array is the only field here, so the record is 16 bytes after the base.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_SCHEDULE : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7+1)]
        public UInt16[] line_count;
    };

    /// <summary>
    /// Takes 9 bytes after the base: five single bytes for the day and the start and end times,
    /// then the Int32 type at offset 5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_SCHEDULE_LINE : SOLVIVIK_BASE_UNIT
    {
        public Byte dayofweek;
        public Byte start_hour;
        public Byte start_minute;
        public Byte end_hour;
        public Byte end_minute;
        public Int32 type;
    };

    /// <summary>
    /// Takes 37 bytes after the base. backup_duration is at 6, backup_target_data at 7, line_count
    /// fills 8 to 21, file_size is at 22, min_free_space at 24 and drive at 33.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_SCHEDULE_REMOTE_BACKUP : SOLVIVIK_BASE_UNIT
    {
        public Byte cycle_type;
        public Byte start_dayweek;
        public Int32 start_time;
        public Byte backup_duration;
        public Byte backup_target_data;
        /// <summary>
        /// This array holds 7 UInt16 entries (14 bytes). SOLVIVIK_SCHEDULE's line_count holds 8 entries,
        /// so the two arrays are not interchangeable.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public UInt16[] line_count;
        public UInt16 file_size;
        public UInt32 min_free_space;
        public Byte use_autodel_backupfile;
        public UInt16 autodel_duration;
        public Byte use_overwrite;
        public Byte retry_cycle;
        public Int32 drive;
    };

    /// <summary>
    /// These are the same fields, with the same types and order, as the tail of
    /// SOLVIVIK_SCHEDULE_REMOTE_BACKUP from file_size to retry_cycle. That record then has an extra
    /// Int32 drive that this one lacks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_SCHEDULE_REMOTE_BACKUP_COMMON : SOLVIVIK_BASE_UNIT
    {
        /// <summary>
        /// Offsets after the base are file_size 0, min_free_space 2, use_autodel_backupfile 6,
        /// autodel_duration 7, use_overwrite 9 and retry_cycle 10, for 11 bytes in all.
        /// </summary>
        public UInt16 file_size;
        public UInt32 min_free_space;
        public Byte use_autodel_backupfile;
        public UInt16 autodel_duration;
        public Byte use_overwrite;
        public Byte retry_cycle;

    };

    /// <summary>
    /// This matches SOLVIVIK_SCHEDULE_LINE apart from the trailing Int32 type, so this record is 4 bytes
    /// shorter (5 bytes after the base).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_SCHEDULE_REMOTE_BACKUP_LINE : SOLVIVIK_BASE_UNIT
    {
        /// <summary>
        /// Each day and time part is one Byte, so it stores 0 to 255, and this record applies no
        /// range check to it.
        /// </summary>
        public Byte dayofweek;
        public Byte start_hour;
        public Byte start_minute;
        public Byte end_hour;
        public Byte end_minute;
    };
    #endregion
}
