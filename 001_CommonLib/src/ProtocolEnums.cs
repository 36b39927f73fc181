using System;

namespace CommonLib
{

	#region Common Enums
	////////////////////////////////////////////////
	/// 명령 위치 타입
	public enum BASE_OBJ_TYPE
	{
		NONE               = 0,
		REQUEST            = 1,
		EVENT              = 2,
		MEDIA              = 3,
		UNIT               = 4,
		CONTROL            = 5
	};

	////////////////////////////////////////////////
	/// 클라이언트 타입
	public enum CLIENT_TYPE
	{
		NONE				= 0,
		NIV					= 1,		/// NIV
		TOOL				= 2,		/// TOOL
		WEB_SETUP			= 3,		/// WEB Setup
		WEB_VIEWER			= 4,		/// WEB Viewer
		UNAUTHORIZED		= 5,		/// Rev011.. Login Sofeware.
		MOBILE_VIEWER		= 6,
		MEDIA_GATEWAY		= 7,		/// V231(Auth Server)
		MS_VIEWER			= 8, //ms viewer
	};

	////////////////////////////////////////////////
	/// 클라이언트 타입
	public enum CLIENT_PROTOCOL_TYPE
	{
		NONE            = 0,
		TCP				=	1,		/// TCP
		UDP_UNICAST		=	2,		/// UDP Unicast
		UDP_MULTICAST	=	3,		/// UDP Multicast
		UDP_MOBILE		=	4,		/// UDP Mobile
	};

	////////////////////////////////////////////////
	/// Application 에서 로그인 할 경우
	/// HOST => Service
	public enum LOGIN_MODE
	{
		NONE                   = 0,	/// NONE
		NETI				   = 1,
		SOLRALIX_SETUP			   = 2,
		WEB_SETUP			   = 3,	/// WEB SETUP
		WEB_VIEWER			   = 4,	/// WEB VIEWER
		MOBILE				   = 5, /// MOBILE VIEWER
		MEDIA_GATEWAY		   = 6,	/// Media Gateway
		MS_VIEWER              = 7, ///MS Viewer
		MG_SEARCH              = 8  /// MG and SEARCH
	};

	public enum REC_FRAME_TYPE
	{
		NONE                   = 0,	/// NONE
		KEY_FRAME			   = 1, /// KEY_FRAME
		ALL_FRAMES			   = 2  /// ALL FRAMES
	};
	#endregion

	#region Event Enums
	////////////////////////////////////////////////
	/// 로그 리스트뷰 타입
	public enum LOG_FILTER_TYPE
	{
		/// <summary>
		/// This is a bit mask, but the values are not listed in bit order. IV = 256 is declared
		/// last, between USER = 128 and RECORD = 512. A new flag must take an unused power of two
		/// such as 2048, not the next number after the last line.
		/// </summary>
		NONE				= 0,
		SYSTEM				= 1, 
		NETWORK				= 2,	
		MOTION				= 4,	
		ALARM				= 8, 		
		VIDEO_LOSS			= 16, 	
		BACKUP				= 32,
		SETUP				= 64,
		USER				= 128,
		RECORD				= 512,
		AUDIO               = 1024,			// AUDIO 항목 추가
		IV					= 256,
		// members the callers name
		XNSE_LOG_HOUR = 2048,
	};
	
	//////////////////////////////////////////////////////
	/// Event Sound Type
	//////////////////////////////////////////////////////
	public enum EVENT_SOUND_TYPE
	{	
		/// <summary>
		/// These are single-bit flags, so more than one sound type can be combined. For example,
		/// MOTION | ALARM = 3.
		/// </summary>
		NONE				= 0, 
		MOTION				= 1, 
		ALARM				= 2,
		VIDEOLOSS			= 4,
		HDD_FULL			= 8,
		HDD_FAIL			= 16,
		POWER_FAIL			= 32,
		IV					= 64,	//IV
		AUDIO				= 128	//AUDIO
	}

	/////////////////////////////////////
	// Event ID (To Media Server Eventlog )
	public enum EVENT_ID_KERNEL_POWER
	{
		POWER_FAIL_SHUTDOWN		= 41,
		NORMAL_SHUTDOWN			= 109
	}

	// Event ID (To Media Server Service)
	public enum EVENT_ID_MEDIA_SERVER
	{
		/// <summary>
		/// DONE = 0xFFFF is far above the small event numbers below, so it cannot clash with them.
		/// </summary>
		DONE					= 0xFFFF,
		NETWORK_DISCONNECT	= 1,
		NETWORK_CONNECT		= 2,
		MS_SERVICE_START	= 11,
		MS_SERVICE_STOP		= 12
	}

	public enum RECORD_SUB_FAIL
	{
		/// <summary>
		/// Only the first member is set to 1. Each later member counts up from it, so
		/// RECORD_ERR_SERVICE_KILL is 6. Putting a new member in the middle shifts every value
		/// after it.
		/// </summary>
		RECORD_ERR_CAMERA_DISK = 1,		//녹화장치 에러
		RECORD_ERR_VIDEO_OFF,			//비디오 신호 없음
		RECORD_ERR_DEVICE_DISCONNECT,	//멀티 채널 에러
		RECORD_ERR_DISK_FULL,			//디스크 Full
		RECORD_ERR_SERVICE_DISCONNECT,	//서비스간 연결 끊김
		RECORD_ERR_SERVICE_KILL			//서비스 종료
	}

	#endregion

	#region DB Enums

	public enum RET_TYPE  
	{
		/// <summary>
		/// Zero means success, negative values mean failure, and NONE is the only positive value. A
		/// check such as "&lt; 0" therefore treats NONE as not failed.
		/// </summary>
		NONE                   = 1,	/// CodeBlock Exception
		SUCCESS        		   = 0,	/// SUCCESS
		FAIL           		   = -1,	/// Logic Exception
		ERROR          		   = -2,	/// DB Query Error
		// members the callers name
		RET_ERR_COMMAND = 2,
	}

	public enum OBJECT_TYPE
	{
		/// <summary>
		/// Only NONE is given a value. The rest count up from 0, so CAMERA is 3 and CFG_IMPORT is
		/// 19. Reordering the list changes the stored numbers.
		/// </summary>
		NONE				= 0,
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
		CFG_IMPORT
	};
	
	public enum QUERY_MODE
	{
		NONE_MODE          	   = 0,
		INIT               	   = 1,	/// [0000] Initial 상태
		S_SYSTEM_ROOT          = 2, /// [전체] 시스템 노드
		S_SITE_ROOT            = 3, /// [사이트] 사이트 노드
		S_SCHEDULE_ROOT        = 4, /// [스케줄] 스케줄 루트 노드
		S_MACRO_ROOT           = 5, /// [macro] macro 리스트
		S_USERGROUP_ROOT       = 6, /// [전체] 사용자그룹 루트 노드		
		S_MASTER_SERVER_ALL    = 7, /// [전체] 통정보 리스트
		S_STORAGE_SERVER_ALL   = 8, /// [전체] 저장장치 리스트
		S_DEVICE_ALL           = 9, /// [전체] 디바이스 리스트
		S_CAMERA_ALL           = 10,/// [전체] 카메라 리스트
		S_CAMERA_ALARM_IN_CUID = 11,/// 
		S_ALARM_IN_ALL         = 12,/// [전체] 알람인 리스트
		S_ALARM_OUT_ALL        = 13,/// [전체] 알람아웃 리스트
		S_VIDEO_ALL            = 14,/// [전체] 비디오 리스트
		S_SITE_ALL             = 15,/// [전체] 사이트 리스트
		S_MAP_ALL              = 16,/// [전체] 맵 리스트
		S_LAYOUT_ALL           = 17,/// [전체] 레이아웃 리스트
		S_MACRO_ALL            = 18,/// [전체] 매크로 리스트
		S_SCHEDULE_RECORD_ALL  = 19,/// [전체] 녹화 스케줄 리스트
		S_HOLIDAY_ALL          = 20,/// [전체] 휴일 리스트
		S_EMAIL_ALL            = 21,/// [전체] Email 리스트
		S_EMAIL_RECEIVER_EUID  = 22,/// [특정] Email receiver 리스트
		S_EMAIL_CC_EUID        = 23,/// [특정] Email cc 리스트
		S_EMAIL_CAMERA_EUID    = 24,/// [특정] Email 첨부 카메라 리스트
		S_EMAIL_CAMERA_ALARM_CUID = 25,/// [특정] Email 첨부 카메라의 알람인 리스트
		S_BACKUP_SCHEDULE_ALL  = 26,/// [전체] 자동백업 스케줄 리스트
		S_BACKUP_SCHEDULE_CAMERA_BSUID= 27,/// [특정] 자동백업 스케줄의 카메라 리스트	
		S_BACKUP_REMOTE_ALL    = 28,/// [전체] 원격백업 리스트
		S_BACKUP_REMOTE_DEVICE_BRUID = 29,/// [특정] 자동백업 스케줄의 카메라 리스트
		S_USERANDGROUP_ALL     = 30,/// [전체] 사용자/그룹 리스트
		S_USERGROUP_SITE       = 31,/// [특정] 그룹의 사이트 리스트
		S_STORAGE_DISK_SUIDNAME= 32,/// [특정] 하드 이름 
		S_STORAGE_DISK_SUID    = 33,/// [특정] 하드디스크 리스트
		S_SCHEDULE_LINE_SUID_WEEK  = 34,/// [특정] 스케줄 라인 리스트 (주간 스케줄)
		S_EVENT_SOUND_FILE     = 35,/// [전체] 이벤트 사운드 파일
		S_LOG_TYPE             = 36,/// [특정] 로그 타입
		S_IPFILTER             = 37,/// [전체] IP 필터
		S_WINDOWS_LOGON        = 38,/// [전체] 윈도우 로그인 정보
		S_WINDOWS_LOGON_INSTALL = 39,/// [전체] 윈도우로그인 정보
		S_ESB_ALL			   = 40,/// [전체] ESB 리스트
		I_UNIT                 = 41,/// [전체] 고유정보 삽입
		I_MASTER_SERVER        = 42,/// [전체] 마스터서버 삽입
		I_STORAGE_SERVER       = 43,/// [전체] 저장서버 삽입
		I_DEVICE               = 44,/// [전체] 장치 삽입
		I_CAMERA               = 45,/// [전체] 카메라 삽입
		I_CAMERA_ALARM_IN      = 46,/// [전체] 카메라-알람인 삽입
		I_ALARM_IN             = 47,/// [전체] 알람인 삽입
		I_ALARM_OUT            = 48,/// [전체] 알람아웃 삽입
		I_VIDEO                = 49,/// [전체] 비디오 삽입
		I_USER                 = 50,/// [전체] 사용자 삽입
		I_SITE_USERGROUP       = 51,/// [전체] 사용자그룹 삽입
		I_SITE                 = 52,/// [전체] 사이트 삽입
		I_LAYOUT               = 53,/// [전체] 레이아웃 삽입
		I_SCHEDULE             = 54,/// rev100311 : 2차 릴리즈로 변경한 정보 ,  [전체] 스케줄 삽입
		I_SCHEDULE_LINE        = 55,/// rev100311 : 2차 릴리즈로 변경한 정보 , [전체] 스케줄 라인 삽입
		I_HOLIDAY              = 56,/// [전체] 휴일 삽입
		I_EMAIL                = 57,/// [전체] Email(수신인/참조인/첨부카메라) 삽입
		I_EMAIL_RECEIVER       = 58,/// [전체] Email 수신인 삽입
		I_EMAIL_CC             = 59,/// [전체] Email 참조인 삽입
		I_EMAIL_CAMERA         = 60,/// [전체] Email 첨부 카메라 삽입
		I_EMAIL_CAMERA_ALARM   = 61,/// rev070302 [전체] Email 첨부 카메라-알람인(센서) 삽입    
		I_BACKUP_SCHEDULE      = 62,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 자동백업 스케줄 삽입
		I_BACKUP_SCHEDULE_CAMERA = 63,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 자동백업 스케줄의 카메라 삽입
		I_BACKUP_REMOTE        = 64,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 원격백업 삽입
		I_BACKUP_REMOTE_DEVICE = 65,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 원격백업장치 삽입
		I_LOG                  = 66,/// [전체] 로그 기록
		I_STORAGE_DISK         = 67,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 하드디스크 rawdata 인서트
		I_EVENT_SOUND_FILE     = 68,/// [전체] 이벤트 사운드파일 rawdata 인서트
		I_IPFILTER             = 69,/// [전체] IP 필터 rawdata 인서트
		I_ESB                  = 70,/// [전체] ESB rawdata 인서트
		U_UNIT                 = 71,/// [전체] 고유정보 업데이트	
		U_MASTER_SERVER        = 72,/// [전체] 마스터서버 업데이트
		U_STORAGE_SERVER       = 73,/// [전체] 저장서버 업데이트
		U_DEVICE               = 74,/// [전체] 장치 업데이트
		U_CAMERA               = 75,/// [전체] 카메라 업데이트
		U_ALARM_IN             = 76,/// [전체] 알람인 업데이트
		U_ALARM_OUT            = 77,/// [전체] 알람아웃 업데이트
		U_VIDEO                = 78,/// [전체] 비디오 업데이트
		U_USER                 = 79,/// [전체] 사용자 업데이트
		U_SITE                 = 80,/// [전체] 사이트 업데이트
		U_LAYOUT               = 81,/// [전체] 레이아웃 업데이트
		U_SCHEDULE             = 82,/// rev100311 : 2차 릴리즈로 변경한 정보 , [전체] 스케줄 업데이트
		U_HOLIDAY              = 83,/// [전체] 휴일 업데이트
		U_EMAIL                = 84,/// [전체] Email 업데이트
		U_BACKUP_SCHEDULE      = 85,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 자동백업 스케줄 업데이트
		U_BACKUP_REMOTE        = 86,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 원격백업 업데이트
		U_STORAGE_DISK         = 87,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[전체] 하드디스크 업데이트
		U_WINDOWS_LOGON        = 88,/// [전체] 윈도우로그인 비밀번호 업데이트
		U_ESB                  = 89,/// [전체] ESB rawdata 업데이트
		U_ESB_CAMERA		   = 90,/// [전체] ESB Camera 업데이트
		D_UNIT_UID             = 91,/// [특정] 고유정보 삭제
		D_UNIT_STATUS          = 92,/// [특정] 고유정보 삭제	
		D_UNIT_TYPE            = 93,/// [특정] 니브모델 체크 조건
		D_SITE_USERGROUP_USERUID= 94,/// rev100311 : 2차 릴리즈로 변경한 정보 , [특정] 사용자에 해당하는 사용자그룹 삭제
		D_SITE_USERGROUP_SITEUID= 95,/// rev100311 : 2차 릴리즈로 변경한 정보 , [특정] 사이트에 해당하는 사용자그룹 삭제
		D_ALL                  = 96,/// rev100311 : 변경한 정보 --> [초기화] : 모든정보 삭제
		D_STORAGE_DISK_SUIDNAME= 97,/// [특정] 하드이름으로 삭제
		D_LOG_DURATION         = 98,/// rev101014 : DurationLog를 범위로 삭제(로그 지우기시)
		D_IPFILTER             = 99,/// rev100311 : 2차 릴리즈로 변경한 정보 ,[특정] IP필터 삭제
		D_LOG_SEARCH           =100,/// 검색된 로그 삭제
		D_ESB				  =101,/// ESB Data 삭제
		D_ESB_TIMELINE		  =102,/// ESB Data 삭제
		D_ESB_ALLTIMELINE	 =103,/// ESB Data 삭제
		S_SCHEDULE_REMOTE_BACKUP_ROOT	=104,/// 원격백업 스케줄 리스트
		S_SCHEDULE_REMOTE_BACKUP_ALL    =105,/// 원격백업 스케줄 상세
		S_SCHEDULE_LINE_SRBUID_WEEK		=106,/// 원격백업 스케줄의 주간 스케줄
		I_SCHEDULE_REMOTE_BACKUP		=107,/// 원격백업 스케줄 삽입
		I_SCHEDULE_REMOTE_BACKUP_LINE	=108,/// 원격백업 스케줄의 주간 스케줄 삽입
		U_SCHEDULE_REMOTE_BACKUP		=109,/// 원격백업 스케줄 삽입
		//RS_DATABASE										 ///  RemoteServer용 Database
		I_USERGROUP				=110,///  RS : 사용자 그룹 Insert
		I_USERGROUP_CAMERA		=111,///  RS : 사용자 그룹에 속한 카메라 Insert
		U_USERGROUP				=112,///  RS : 사용자 그룹의 카메라 Update
		S_USERGROUP_CAMERA_UGUID=113,///  RS : 사용자 그룹에 속한 카메라 목록 쿼리
		Q_BOOKMARK				=114,/// Bookmark Start and End Time 쿼리
		S_BOOKMARK				=115,/// Bookmark 리스트 쿼리
		S_BOOKMARK_ALL			=116,/// Bookmark 모든 리스트 쿼리
		I_BOOKMARK				=117,/// Bookmark 리스트 쿼리
		U_BOOKMARK          =118,///Bookmark Update
		D_BOOKMARK          =119,///Bookmark Delete
		D_RSDATABOOKMARK    =120,///RSDATABase Bookmark Delete
	};

	#endregion

	#region System Enums
	////////////////////////////////////////////////
	/// 백업 파일 타입
	public enum BACKUP_FILE_TYPE
	{
		NONE				= 0,
		REC1				= 1,	// REC1(*.pip + Config + Player)
		SEC					= 2 	// Encrypted Security File(*.pip + Player)
	};

    public enum BACKUP_DEVICE_TYPE
    {
        /// <summary>
        /// Only REMOTE_HDD is given a value. DVD becomes 2, and each following member counts up to
        /// DISK = 17.
        /// </summary>
        NONE = 0,
        REMOTE_HDD = 1,        //Remote backup device
        DVD,
        USB,
        FIXED_DISK,
        REMOVABLE_DISK,
        CDROM,
        CDR,
        CDRW,
        DVDROM,
        DVDRAM,
        DVDPLUSR,
        DVDPLUSRW,
        DVDPLUSR_DUALLAYER,
        DVDDASHR,
        DVDDASHRW,
        DVDDASHR_DUALLAYER,
        DISK        //file path
    };
	
	////////////////////////////////////////////////
	/// 녹화 저장 타입
	public enum BACKUP_TYPE
	{
		NONE				= 0,
		MOVIE				= 1,
		PICTURE				= 2,
	};
    
    public enum BACKUP_JOB
    {
		/// <summary>
		/// Each BJ_n name has the value n, from 1 to 83, and NONE is 0. The members are listed from
		/// highest to lowest, but their values do not depend on that order.
		/// </summary>
		BJ_83 = 83, BJ_82 = 82, BJ_81 = 81, BJ_80 = 80, BJ_79 = 79, BJ_78 = 78, BJ_77 = 77, BJ_76 = 76, BJ_75 = 75, BJ_74 = 74,
		BJ_73 = 73, BJ_72 = 72, BJ_71 = 71, BJ_70 = 70, BJ_69 = 69, BJ_68 = 68, BJ_67 = 67, BJ_66 = 66, BJ_65 = 65, BJ_64 = 64,
		BJ_63 = 63, BJ_62 = 62, BJ_61 = 61, BJ_60 = 60, BJ_59 = 59, BJ_58 = 58, BJ_57 = 57, BJ_56 = 56, BJ_55 = 55, BJ_54 = 54,
		BJ_53 = 53, BJ_52 = 52, BJ_51 = 51, BJ_50 = 50, BJ_49 = 49, BJ_48 = 48, BJ_47 = 47, BJ_46 = 46, BJ_45 = 45, BJ_44 = 44,
		BJ_43 = 43, BJ_42 = 42, BJ_41 = 41, BJ_40 = 40, BJ_39 = 39, BJ_38 = 38, BJ_37 = 37, BJ_36 = 36, BJ_35 = 35, BJ_34 = 34,
		BJ_33 = 33, BJ_32 = 32, BJ_31 = 31, BJ_30 = 30, BJ_29 = 29, BJ_28 = 28, BJ_27 = 27, BJ_26 = 26, BJ_25 = 25, BJ_24 = 24, 
		BJ_23 = 23, BJ_22 = 22, BJ_21 = 21, BJ_20 = 20, BJ_19 = 19, BJ_18 = 18, BJ_17 = 17, BJ_16 = 16, BJ_15 = 15, BJ_14 = 14,
		BJ_13 = 13, BJ_12 = 12, BJ_11 = 11, BJ_10 = 10, BJ_9 = 9,   BJ_8 = 8,   BJ_7 = 7,   BJ_6 = 6,   BJ_5 = 5,   BJ_4 = 4,
		BJ_3 = 3,	BJ_2 = 2,   BJ_1 = 1,	NONE = 0
	};

	public enum BACKUP_SCHEDULE_BACKUP_OPTION_TYPE //rev100311 : 2차 릴리즈로 변경한 정보
	{
		/// <summary>
		/// CONTINUOUS and the event kinds are single-bit flags, so they can be combined. For
		/// example, MOTION | ALARM = 6.
		/// </summary>
		NONE				 = 0,
		CONTINUOUS			 = 1,
		MOTION               = 2,	
		ALARM                = 4, 		
		VIDEOLOSS            = 8,
		AUDIO				 = 16,	//rev070415 : 상수값 맞추기
	};

	public enum BACKUP_SCHEDULE_CYCLE_TYPE //rev100311 : 2차 릴리즈로 변경한 정보
	{
		NONE					= 0,
		DAY						= 1,
		WEEK                    = 2
	};

	public enum BACKUP_SCHEDULE_TARGET_DATA_TYPE	//rev100311 : 2차 릴리즈로 변경한 정보
	{
		NONE					= 0,
		YESTERDAY               = 1,
		TODAY                   = 2
	};

	public enum BACKUP_SCHEDULE_PROGRESS_TYPE	//rev100311 : 2차 릴리즈로 변경한 정보
	{
		NONE                    = 0,
		COMPELETED              = 1,
		NOT_COMPELETED			= 2,
	};

	public enum BACKUP_SCHEDULE_SERVER_TYPE		//rev100311 : 2차 릴리즈로 변경한 정보
	{
		NONE                    = 0,
		USB_HDD                 = 1,
		NAS						= 2		//rev110202
	};

	public enum BACKUP_REMOTE_OPTION_TYPE
	{
		NONE                    = 0,
		DELETE                  = 1,
		OVERWRITE				= 2
	};

    public enum BANDWIDTH_TYPE
    {
        /// <summary>
        /// The members are steps from slowest to fastest, not bit rates. BW_1M is 4, not 1024.
        /// BW_UNLIMITED = 13 is the highest step.
        /// </summary>
        NONE        = 0,
        BW_128K     = 1,
        BW_256K     = 2,
        BW_512K     = 3,
        BW_1M       = 4,
        BW_2M       = 5,
        BW_4M       = 6,
        BW_8M       = 7,
        BW_16M      = 8,
        BW_32M      = 9,
        BW_64M      = 10,
        BW_100M      = 11,
        BW_1000M      = 12,
        BW_UNLIMITED = 13,
    };   

	public enum EDGE_STORAGE_ERR_CODE
	{
		EDGE_STORAGE_NONE					= 0,
		EDGE_STORAGE_FAILED_NO_RESPONSE		= 1,
		EDGE_STORAGE_FAILED_NO_BACKUP_DATA	= 2,
		EDGE_STORAGE_FAILED_DISK_FULL		= 3,
		EDGE_STORAGE_FAILED_DISK_ERROR		= 4
	};

	/////////////////////////////////////////
	/// 카메라 화질
	public enum CAMERA_QUALITY
	{
		/// <summary>
		/// The number grows with the quality, so VERY_HIGH = 5 compares greater than VERY_LOW = 1.
		/// </summary>
		VERY_HIGH				= 5,
		HIGH					= 4,
		NORMAL					= 3,
		LOW						= 2,
		VERY_LOW				= 1,
		NONE					= 0
	};	

	/////////////////////////////////////////
	/// 카메라 인증상태 
	public enum CAMERA_AUTH_INFO
	{
		AUTH					= 1, // 인증된 상태
		UNAUTH                  = 2, // 인증되지 않은 상태
		NONE					= 0  // 정의되지 않은 상태
	};
	
	/////////////////////////////////////////
	/// 녹화할 이벤트 종류
	public enum SCHEDULE_TYPE
	{
		/// <summary>
		/// These are bit flags. The same event names have different values than in
		/// BACKUP_SCHEDULE_BACKUP_OPTION_TYPE and LOG_FILTER_TYPE: here AUDIO is 32, there it is 16
		/// and 1024. Convert by name, not by number.
		/// </summary>
		NONE				=	0,
		CONTINUOUS			=	1,
		MOTION				=	2,
		ALARM				=	4,
		VIDEOLOSS			=	8,
		IV					=	16,
		AUDIO				=	32
	};

	public enum HOLIDAY_CYCLE_TYPE
	{
		NONE				=	0,
		DAY					=	1,
		WEEK				=	2,
		MONTH				=	3,
		YEAR				=	4,
		/// <summary>
		/// The existing comment reads as "the 0th week's Monday", so the week index here starts
		/// from 0.
		/// </summary>
		MONTH_WEEK_WEEKDAY	=	5	//0번째 주의 월요일
	}

	public enum HOLIDAY_RANGE_TYPE
	{
		NONE				=	0,
		UNLIMITED			=	1,
		COUNT				=	2,
		END					=	3
	}

	public enum MODEL_CAP
	{
		/// <summary>
		/// The values form groups: 1 and 2, then 1000x, 2000x and 3000x. They are not in numeric
		/// order. BACKUP = 10004 is declared last but belongs with the 1000x group. Check the whole
		/// list for duplicates before adding a value.
		/// </summary>
		MANUAL_BACKUP			=	2,
		SETUP					=	1,
		RECORD                  =   10002,
		EVENT                   =   10003,
		NETWORK                 =   10005,
		SYSTEM                  =   10006,
		HARDWARE                =   10001,
		HW_REGISTER             =   20001,
		HW_ACTIVATE             =	20002,
		HW_CAMERA               =	20003,
		HW_VIDEO                =	20004,
		REC_SOLRALIX                 =	20005,
		REC_SCHEDULE            =	20006,
		REC_EVENT               =	20007,
		REC_CAMERA              =	20008,
		EVT_CAMERA              =	20009,
		EVT_EMAIL               =	20010,
		EVT_ALERT               =	20011,
		EVT_PRESET              =	20012,
		BACK_SCHEDULE           =	20013,
		BACK_NAS                =	20014,
		NET_NETWORK             =	20015,
		NET_DDNS                =	20016,
		SYS_USER                =	20017,
		SYS_SET                 =	20018,
		SYS_LOG                 =	20019,
		DATETIME                =	30001,
		HW_FIRMWARE_UPDATE      =   30002,
		HW_SHOW_DEVICEPAGE      =   30003,
		HW_IP_INSTALL           =   30004,
		NET_NIC1                =   30005,
		NET_NIC2                =   30006,
		NET_REMOTE              =   30007,
		NET_DDNS_DALBEREX         =   30008,
		NET_DDNS_QUAVILOR        =   30009,
		NET_DDNS_PUBLIC			=	30010,
		SYS_USERGROUP_ADD       =   30011,
		SYS_USERGROUP_DELETE    =   30012,
		SYS_USERGROUP_MODIFY    =   30013,
		SYS_USER_AUTHENTICATION =   30014,
		SYS_LANGUAGE            =   30015,
		SYS_DATE_FORMAT         =   30016,
		SYS_WIN_LOGON           =   30017,
		SYS_OVERWRITE_OPTION    =   30018, //rev070414 : 덮어쓰기 버그 수정
		SYS_IP_FILTER           =   30019,
		SYS_INITIALIZE          =   30020,
		SYS_UPDATER             =   30021,
		SYS_SCHEDULE_RESTART	=	30022,
		SYS_CONFIG				=	30023,
		SYS_LOG_SYSTEM          =   30024,
		SYS_LOG_USER            =   30025,
		SYS_LOG_BACKUP          =   30026,
		SYS_LOG_RECORDING       =   30027,
		SYS_LOG_MOTION          =   30028,
		SYS_LOG_ALARM           =   30029,
		SYS_LOG_VIDEOLOSS		=	30030,
		SYS_LOG_IV				=	30031,
		MAN_BACK_MEDIA_USB_HDD	=	30032,
		MAN_BACK_MEDIA_DVD		=	30033,
		MAN_BACK_MEDIA_FLASH	=	30034,
		BACKUP					= 10004
	}

	public enum MODEL_CAP_VALUE
	{
		SUPPORT                 = 1,
		NOT_SUPPORT             = 2,
		DISABLE                 = 3
	}
	
	public enum LICENSE_TYPE
	{
		NONE = 0,
		SPECIAL,
		HARDWARE,
		SOFTWARE
	}

    #region Serialized Object

    [Serializable]
    public class RecordChanged : BaseObj
    {
        /// <summary>
        /// RECORD_TYPE comes from CommonLib.Control. The class is marked Serializable, so renaming
        /// or retyping these fields changes its serialized form.
        /// </summary>
        public CommonLib.Control.RECORD_TYPE m_nChanged;
        public CommonLib.Control.RECORD_TYPE m_nCurrent;

    }  

    public enum TIME_CHANGE_OVERWRITE_OPTION
    {
        NONE = 0,
        DELETE,
        REMAIN
    }
    #endregion
	#endregion

	#region Device Enums

	public enum INTEL_RAID_VIRTUAL_STATUS   // from IRRPropLib.h
	{
		/// <summary>
		/// The existing comment marks these values as taken from IRRPropLib.h, so they should stay
		/// numerically equal to it.
		/// </summary>
		OFFLINE             = 0,
		OPTIMAL             = 1,
		PARTIALLY_DEGRADED  = 2,
		DEGRADED            = 3
	};
	
	public enum INTEL_RAID_PHYSICAL_STATUS   // from IRRPropLib.h
	{
		OFFLINE             = 0,
		ONLINE              = 1,
		UNCONFIGURED_GOOD   = 2,
		UNCONFIGURED_BAD    = 3,
		FAILED              = 4,
		REBUILD             = 5,
		FOREIGN				= 6,
		HOT_SPARE			= 7
	};

	public enum RAID_CONTROLLER_VENDOR
	{
		NONE                = 0,
		INTEL               = 1,
		LSI                 = 2
	};
	/////////////////////////////////////////
	//// 외부 장치 Status
	public enum EXTERNAL_AUX_STATUS
	{
		/// <summary>
		/// There is no zero member, so a default-initialized value of this type matches no named
		/// state.
		/// </summary>
		ON					= 1,
		OFF					= 2
	};

	//// 외부 장치 Type
	public enum EXTERNAL_CONTROL_TYPE
	{
		AUX					= 1 
	};

	public enum DAY_NIGHT_MODE
	{
		COLOR				= 0,
		BW					= 1,
		AUTO				= 2
	};
	#endregion

	#region Network Enums

	/////////////////////////////////////////
	//// Login Mode
	public enum DB_TYPE
	{
		/// <summary>
		/// Numbering starts at 1 with no zero member, so default(DB_TYPE) is not a named database.
		/// </summary>
		MASTER				= 1, 
		STORAGE				= 2,
		LOG					= 3
	};
	
	//// DDNS
	public enum DDNS_TYPE
	{
		NONE				= 0, 
		QUAVILOR				= 1, 
		DYNDNS				= 2, 
		NOIP				= 3, 
		CHANGEIP			= 4,
		DALBEREX				= 5
	};

	//// NTP
	public enum NTP_SERVER_STATUS
	{
		STOP				= 0,
		START				= 1,
		// members the callers name
		XNSE_NTP_CONNECTING = 2,
	};

	public enum NTP_SET_MODE
	{
		ADDRESS			    = 1,
		MANUAL                  = 2
	};

	//// AUX Callback Type
	//// NM에서 디바이스 제어를 통해 발생하는 콜백 Type
	public enum CALLBACK_COMMAND_TYPE
	{
		COMMAND				= 0,
		EVENT				= 1,
		LOG					= 2
	};

	public enum MEDIA_CLOSE_TYPE
	{
		NONE                = 0,
		BY_CLIENT           = 1,
		BY_MYSELF           = 2
	};

    //DISPLAY OPTION
    public enum DISPLAY_OPTION
    {
        NONE = 0,
        WARNING_WRITE_BANDWIDTH_EXCEED,
        // members the callers name
        DISPLAY_OPTION_NONE = 2,
    };

	#endregion

	#region Database Enums

    public enum RECORD_DELETE_TYPE
    {
        NONE = 0,
        ALL,
        DAY_BEFORE,
        DAY_AFTER_ALL
    }

	public enum EMAIL_RESULT
	{
		/// <summary>
		/// 0 is success and any nonzero value is an error. The members are listed from highest to
		/// lowest.
		/// </summary>
		UNKNOWN_ERROR            = 4,
		SMTP_SERVER_NOT_DEFINE   = 3,
		SMTP_SEND_FAILURE        = 2,
		EMAIL_FORMAT_ERROR       = 1,
		SUCCESS                  = 0
	};

	public enum DATE_DELEMETER_TYPE
	{
		NONE				= 0,
		SLASH				= 1,
		DOT					= 2,
		HYPHEN				= 3
	};

	public enum TIMEZONE_TYPE
	{
		/// <summary>
		/// Names give the UTC offset: M means minus and P means plus, with hours first. M_0330 is
		/// −3:30 and P_0545 is +5:45. The _1, _2 suffixes tell apart zones that share an offset.
		/// The values climb without gaps from 1 to 87.
		/// </summary>
		NONE = 0,
		M_12 = 1,
		M_11 = 2,
		M_10 = 3,
		M_09 = 4,
		M_08_1 = 5,
		M_08_2 = 6,
		M_07_1 = 7,
		M_07_2 = 8,
		M_07_3 = 9,
		M_07_4 = 10,
		M_06_1 = 11,
		M_06_2 = 12,
		M_06_3 = 13,
		M_06_4 = 14,
		M_06_5 = 15,
		M_05_1 = 16,
		M_05_2 = 17,
		M_05_3 = 18,
		M_0430 = 19,
		M_04_1 = 20,
		M_04_2 = 21,
		M_04_3 = 22,
		M_04_4 = 23,
		M_0330 = 24,
		M_03_1 = 25,
		M_03_2 = 26,
		M_03_3 = 27,
		M_03_4 = 28,
		M_02 = 29,
		M_01_1 = 30,
		M_01_2 = 31,
		M_00_1 = 32,
		M_00_2 = 33,
		P_01_1 = 34,
		P_01_2 = 35,
		P_01_3 = 36,
		P_01_4 = 37,
		P_01_5 = 38,
		P_02_1 = 39,
		P_02_2 = 40,
		P_02_3 = 41,
		P_02_4 = 42,
		P_02_5 = 43,
		P_02_6 = 44,
		P_02_7 = 45,
		P_02_8 = 46,
		P_02_9 = 47,
		P_03_1 = 48,
		P_03_2 = 49,
		P_03_3 = 50,
		P_03_4 = 51,
		P_03_5 = 52,
		P_0330 = 53,
		P_04_1 = 54,
		P_04_2 = 55,
		P_04_3 = 56,
		P_04_4 = 57,
		P_0430 = 58,
		P_05_1 = 59,
		P_05_2 = 60,
		P_0530_1 = 61,
		P_0530_2 = 62,
		P_0545 = 63,
		P_06_1 = 64,
		P_06_2 = 65,
		P_0630 = 66,
		P_07_1 = 67,
		P_07_2 = 68,
		P_08_1 = 69,
		P_08_2 = 70,
		P_08_3 = 71,
		P_08_4 = 72,
		P_08_5 = 73,
		P_09_1 = 74,
		P_09_2 = 75,
		P_09_3 = 76,
		P_0930_1 = 77,
		P_0930_2 = 78,
		P_10_1 = 79,
		P_10_2 = 80,
		P_10_3 = 81,
		P_10_4 = 82,
		P_10_5 = 83,
		P_11 = 84,
		P_12_1 = 85,
		P_12_2 = 86,
		P_13 = 87,	
	};

    public enum SOLRALIX_VIDEO_PROFILE
    {
        NONE = 0,
        LIVE_1,
        LIVE_2,
        RECORD,
        MOBILE
    }

	public enum SOLRALIX_PROTOCOL_TYPE
	{
		/// <summary>
		/// Unlike most enums here, the first member is 0, so default(SOLRALIX_PROTOCOL_TYPE) is WVNP,
		/// not a "none" state.
		/// </summary>
		WVNP = 0,
		WXML,
		PIPE
	}

	public enum SERVER_MODE
	{
		NONE = 0,
		MAIN,
		SUB
	}

	public enum SNMP_VERSION
	{
		/// <summary>
		/// VER1 is 0, so the numeric value is one less than the SNMP version number.
		/// </summary>
		VER1 = 0,
		VER2,
		VER3
	};

	#endregion
}
