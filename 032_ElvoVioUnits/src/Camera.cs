using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;
using Unit = MSLib.Units.Unit;
using Record = CommonLib.Units.Record;

namespace ElvoVio.Units
{
    [Serializable]
    public class Camera : Unit
    {
        //Unit Object ID
        public byte[] m_byteOID;            //카메라의 oid (db)
        
        //CAPABILITY
        public UNIT_CAP m_nUnitCap;         //장치의 유닛 기능 셋
        public PTZ_CAP m_nPtzCap;           //PTZ 기능 셋
        public PLAY_CAP m_nPlayCap;         //PLAY 기능 설정 셋
        public PLAY_SPEED_CAP m_nSpeedCap;      //player 배속 기능 셋 RECORDING
        public PLAY_SPEED_CAP m_nSpeedSlowCap;  //player 배속 기능 셋 LIVE

        //CODEC
        public CODEC_TYPE m_nVideoCodec;    //카메라의 비디오 코덱 타입
        public CODEC_TYPE m_nAudioDecoder;  //카메라의 오디오 디코더
        public CODEC_TYPE m_nAudioEncoder;  //카메라의 오디오 인코더

        //ID, PWD, Enc, port 와 같은 정보는 device 에 저장됨.
        public int m_nTalkSampleRate;
        public short m_nTalkBitsPerSample;
        public short m_nTalkChannel;
        public int m_nTalkFrameSize;

        //선택값들
        public int m_bVideoOn;              //Set Camera Enable/Disable        
        public int m_bAudioOn;              //Play 시 Audio 사용여부.
        public int m_bCovert;               //Covert Mode 여부

        public int m_bAudioRecOn;           //Record 시 Audio 사용여부.

        public Record m_Record;             //레코딩 정보

        //recording
        public List<UInt32> m_lstLinkedAlarmInUID;      //링크될 알람이력의 UID
        public int m_nEventDuration;                    //이벤트 지속시간.
        
        //multi source live view
        public int m_nVideoSourceCount;                 //비디오 소스 개수
        public VIDEO_SOURCE m_LiveVideoSource;          //라이브 뷰용 랜더링 비디오 소스
        public VIDEO_SOURCE m_LiveVideoSource2;         //라이브 뷰용 랜더링 비디오 소스2
        public VIDEO_SOURCE m_RecordVideoSource;        //레코딩용 비디오 소스
        public UInt32 m_nLiveVideoSourceUID;            //라이브 뷰용 랜더링 비디오 소스의 UID
        public UInt32 m_nLiveVideoSource2UID;           //라이브 뷰용 랜더링 비디오 소스2의 UID
        public UInt32 m_nRecordVideoSourceUID;          //레코딩용 비디오 소스의 UID
        public int m_nCurrentMonitoringLiveVSource;     //모니터링 중인 라이브 비디오 소스 번호

        //event type Email event
        public CAMERA_EVENT_TYPE m_EmailEventType;          //email event
        public List<UInt32> m_lstEmailAlarmInUID;           //링크될 EMAIL 알람이력의 UID

        //Normal Camera Resolution
        public CAMERA_RESOLUTION m_NormalCamResolution;
        public CAMERA_QUALITY m_NormalCamQuality;
        public int m_NormalCamFrameRate;

        //Capability and Multicast address
        public UInt32 m_nResolutionCap;
        public UInt32 m_nFrameRateCap;
        public UInt32 m_nQualityCap;
        public string m_strMulticastAddress;

        //Activate
        public int m_bActivated;            //카메라가 활성화되었는가?
        public int m_nActivationIndex;      //Activated 될 때 Index 

        //Backup Schedule
        public UInt32 m_nScheduleRemoteBackupUID;

        //reserved
        public byte[] m_byteRemoteOID;      //백업서버의 OID (DB) 
        public string m_strRemoteName;            //백업서버 정보
        public string m_strRemoteModel;           //백업서버 정보
                

        public Camera()
        {
            // The type is fixed here, so every Camera reports UNIT_TYPE.CAMERA unless it is
            // overwritten later, for example by CopyData.
            m_nType = UNIT_TYPE.CAMERA;
            m_nUnitCap = UNIT_CAP.NONE;
            m_nPtzCap = PTZ_CAP.NONE;
            m_nPlayCap = PLAY_CAP.NONE;
            m_nSpeedCap = PLAY_SPEED_CAP.NONE;      //recording
            m_nSpeedSlowCap = PLAY_SPEED_CAP.NONE;  //live

            // These flags are stored as int. Convert.ToInt32 gives 1 for true and 0 for false, so
            // video, live audio and recorded audio start at 1 and covert mode starts at 0.
            m_bVideoOn = Convert.ToInt32( true );
            m_bAudioOn = Convert.ToInt32( true );
            m_bCovert = Convert.ToInt32( false );
            m_bAudioRecOn = Convert.ToInt32( true );
            
            m_byteOID = new byte[10];
            m_Record = new Record();
            // Both alarm UID lists start empty rather than null, so callers can add to them
            // without checking first.
            m_lstLinkedAlarmInUID = new List<UInt32>();
            // The event duration is counted in seconds, with a default of 1.
            m_nEventDuration = 1;                   //1 sec.

            m_nVideoSourceCount = 0;
            // All three sources start as VIDEO_2. The matching source UID fields are not set here
            // and stay at 0.
            m_LiveVideoSource = VIDEO_SOURCE.VIDEO_2;       //라이브용 default
            m_LiveVideoSource2 = VIDEO_SOURCE.VIDEO_2;      //라이브용 source2 default
            m_RecordVideoSource = VIDEO_SOURCE.VIDEO_2;     //레코딩용 default

            m_nCurrentMonitoringLiveVSource = 1;

            m_EmailEventType = CAMERA_EVENT_TYPE.NONE;      //none
            m_lstEmailAlarmInUID = new List<UInt32>();

            //NORMAL RESOLUTION
            m_NormalCamResolution = CAMERA_RESOLUTION.NONE;     //none        
            m_NormalCamQuality = CAMERA_QUALITY.NONE;           //none
            m_NormalCamFrameRate = 0;

            m_bActivated = Convert.ToInt32( false );           //초기기본값 비활성화
            m_nActivationIndex = 0;                 //초기기본값 활성화 인덱스 0
                       
            // A value of 0 marks that no remote backup schedule is linked.
            m_nScheduleRemoteBackupUID = 0;         //NULL
            // The backup server OID uses the same 10-byte size as m_byteOID and is never null
            // after construction.
            m_byteRemoteOID = new byte[10];

            m_strRemoteName = ""; 
            m_strRemoteModel = "";
            
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The copy shares m_byteOID, m_byteRemoteOID, the
        /// m_Record object and both alarm UID lists with this camera. Adding a UID to one list, or
        /// changing the Record, shows up in the other.
        /// </summary>
        public Camera Copy()
        {
            return (Camera)this.MemberwiseClone();
        }

        /// <summary>
        /// Field-by-field copy from source, which must not be null. Value fields and strings are
        /// copied. Both OID arrays and both alarm UID lists are assigned by reference, so
        /// afterwards they are shared with source.
        /// </summary>
        private void CopyData( Camera source )
        {
            //NAME
            m_nUID = source.m_nUID;

            m_nType = source.m_nType;

            m_nDepthP = source.m_nDepthP;
            m_nDepthL = source.m_nDepthL;

            m_nParentPID = source.m_nParentPID;
            m_nParentLID = source.m_nParentLID;

            m_strName = source.m_strName;

            m_nStatus = source.m_nStatus;
            m_strDescription = source.m_strDescription;
            m_nEventType = source.m_nEventType;

            m_byteOID = source.m_byteOID;
            m_nUnitCap = source.m_nUnitCap;
            m_nPtzCap = source.m_nPtzCap;
            m_nPlayCap = source.m_nPlayCap;
            m_nSpeedCap = source.m_nSpeedCap;
            m_nSpeedSlowCap = source.m_nSpeedSlowCap;
            m_nVideoCodec = source.m_nVideoCodec;
            m_nAudioDecoder = source.m_nAudioDecoder;
            m_nAudioEncoder = source.m_nAudioEncoder;

            m_nTalkSampleRate = source.m_nTalkSampleRate;
            m_nTalkBitsPerSample = source.m_nTalkBitsPerSample;
            m_nTalkChannel = source.m_nTalkChannel;
            m_nTalkFrameSize = source.m_nTalkFrameSize;

            m_bVideoOn = source.m_bVideoOn;
            m_bAudioOn = source.m_bAudioOn;
            m_bCovert = source.m_bCovert;
            m_bAudioRecOn = source.m_bAudioRecOn;
            
            // The Record is filled in place rather than reassigned, so this camera keeps its own
            // Record object. This relies on m_Record being non-null, which the constructor
            // guarantees.
            this.m_Record.CopyData( source.m_Record );


            m_lstLinkedAlarmInUID = source.m_lstLinkedAlarmInUID;
            m_nEventDuration = source.m_nEventDuration;

            m_nVideoSourceCount = source.m_nVideoSourceCount;
            m_LiveVideoSource = source.m_LiveVideoSource;
            m_LiveVideoSource2 = source.m_LiveVideoSource2;
            m_RecordVideoSource = source.m_RecordVideoSource;
            m_nLiveVideoSourceUID = source.m_nLiveVideoSourceUID;
            m_nLiveVideoSource2UID = source.m_nLiveVideoSource2UID;
            m_nRecordVideoSourceUID = source.m_nRecordVideoSourceUID;

            m_EmailEventType = source.m_EmailEventType;
            m_lstEmailAlarmInUID = source.m_lstEmailAlarmInUID;

            m_NormalCamResolution = source.m_NormalCamResolution;
            m_NormalCamQuality = source.m_NormalCamQuality;
            m_NormalCamFrameRate = source.m_NormalCamFrameRate;

            m_nResolutionCap = source.m_nResolutionCap;
            m_nFrameRateCap = source.m_nFrameRateCap;
            m_nQualityCap = source.m_nQualityCap;
            m_strMulticastAddress = source.m_strMulticastAddress;


            m_bActivated = source.m_bActivated;
            m_nActivationIndex = source.m_nActivationIndex;


            m_nScheduleRemoteBackupUID = source.m_nScheduleRemoteBackupUID;

            m_byteRemoteOID = source.m_byteRemoteOID;
            m_strRemoteName = source.m_strRemoteName;
            m_strRemoteModel = source.m_strRemoteModel;

            m_nCurrentMonitoringLiveVSource = source.m_nCurrentMonitoringLiveVSource;
        }

        ~Camera() { }


        
    }
}
