/*
 * Holds one camera unit's configuration as public fields: capabilities, codecs, talk audio format,
 * on/off switches, recording, archive and edge storage settings, video source choices, email alarm
 * links, resolution and favorites state. The constructor sets the unit type to CAMERA and fills
 * defaults, creating the lists, byte arrays and nested Record, Archive and EdgeStoregeBackup
 * objects so none of them starts null. Copy makes a shallow clone, while CopyData overwrites this
 * instance from another camera with a mix of shared and copied references.
 */
#region

using System;
using System.Collections.Generic;
using CommonLib.Control;

#endregion

namespace CommonLib.Units
{
    [Serializable]
    public class Camera : Unit, IDisposable
    {
        /// <summary>
        /// Identifier bytes of the camera; the constructor allocates 10 bytes, and CopyData takes
        /// the source's array itself rather than copying its bytes.
        /// </summary>
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public PTZ_CAP m_nPtzCap;
        public PLAY_CAP m_nPlayCap;
        public PLAY_SPEED_CAP m_nSpeedCap;
        public PLAY_SPEED_CAP m_nSpeedSlowCap;

        public CODEC_TYPE m_nVideoCodec;

        //------------------------------------------------------------
        // 아래는 보안장비에서만 사용하는 카메라 설정정보. 일반 카메라에서는 사용하지 않음.
        //------------------------------------------------------------
        public CODEC_TYPE m_nAudioDecoder;
        public CODEC_TYPE m_nAudioEncoder;
        public int m_nTalkSampleRate;
        public short m_nTalkBitsPerSample;
        public short m_nTalkChannel;
        public int m_nTalkFrameSize;
        /// <summary>
        /// These switches are stored as int, not bool; the constructor sets video, audio, audio
        /// recording and metadata recording to 1 and covert to 0.
        /// </summary>
        public int m_bVideoOn;
        public int m_bAudioOn;
        public int m_bCovert;
        public int m_bAudioRecOn;
        public int m_bMetaDataRecOn;
        /// <summary>
        /// CopyData fills this object through Record.CopyData instead of replacing the reference,
        /// so it must not be null on this camera when CopyData runs.
        /// </summary>
        public Record m_Record;
        /// <summary>
        /// CopyData assigns the source's list itself, so adding a UID to one camera's list
        /// afterwards changes the other camera's list too.
        /// </summary>
        public List<uint> m_lstLinkedAlarmInUID;
        public int m_nEventDuration;

        public int m_nVideoSourceCount;
        /// <summary>
        /// Defaults put the first live source and the record source on VIDEO_2, and the second live
        /// source and the mobile source on VIDEO_10.
        /// </summary>
        public VIDEO_SOURCE m_LiveVideoSource;
        public VIDEO_SOURCE m_LiveVideoSource2;
        public VIDEO_SOURCE m_RecordVideoSource;
        public VIDEO_SOURCE m_MobileVideoSource;
        /// <summary>
        /// UID counterparts of the four source slots; the constructor leaves them at 0.
        /// </summary>
        public uint m_nLiveVideoSourceUID;
        public uint m_nLiveVideoSource2UID;
        public uint m_nRecordVideoSourceUID;
        public uint m_nMobileVideoSourceUID;

        // added for open camera
        public int m_nCurrentMonitoringLiveVSource; //1: LiveVideoSourse, 2: LiveVideoSource2
        
        //------------------------------------------------------------
        // 아래는 Email Configuration에 사용하는 카메라 설정정보.
        //------------------------------------------------------------
        public CAMERA_EVENT_TYPE m_EmailEventType;
        /// <summary>
        /// Like m_lstLinkedAlarmInUID, this list becomes shared with the source after CopyData.
        /// </summary>
        public List<uint> m_lstEmailAlarmInUID;

        //------------------------------------------------------------
        // 아래는 카메라 해상도 관련 설정 정보.
        //------------------------------------------------------------
        public CAMERA_RESOLUTION m_NormalCamResolution;
        /// <summary>
        /// Resolution and quality start as NONE and frame rate as 0; the three cap fields are left
        /// at their default of 0.
        /// </summary>
        public CAMERA_QUALITY m_NormalCamQuality;
        public int m_NormalCamFrameRate;
        public uint m_nResolutionCap;
        public uint m_nFrameRateCap;
        public uint m_nQualityCap;
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned or copied.
        /// </summary>
        public string m_strMulticastAddress;

        // added for my favorites
        public int m_bActivated;
        public int m_nActivationIndex;

        // added to set a remote_backup schedule per a camera
        public uint m_nScheduleRemoteBackupUID;

        // added for the PTZ
        public byte[] m_byteRemoteOID; // remote camera OID
        
        // added to store the remote camera name. It's query by the backup service of custom.
        public string m_strRemoteName;
        public string m_strRemoteModel;
        
        /// <summary>
        /// Created by the constructor, but CopyData replaces it with the source's reference instead
        /// of copying its contents.
        /// </summary>
        public Archive m_Archive;


        //하위 버전 호환을 위해서 와 보안장비 카메라 구분을 위해 마지막에 만든다.
        public int m_bEdgeStorageBackupOn;
        /// <summary>
        /// CopyData fills this existing object from the source's through
        /// EdgeStoregeBackup.CopyData, so it must be non-null on this camera.
        /// </summary>
        public EdgeStoregeBackup m_EdgeStorageBackup;
        public int m_bUseVA;


        /// <summary>
        /// Only m_nType among the base Unit fields is set here; the others keep whatever Unit's own
        /// initialization gives them.
        /// </summary>
        public Camera()
        {
            m_nType = UNIT_TYPE.CAMERA;
            m_nUnitCap = UNIT_CAP.NONE;
            m_nPtzCap = PTZ_CAP.NONE;
            m_nPlayCap = PLAY_CAP.NONE;
            m_nSpeedCap = PLAY_SPEED_CAP.NONE;
            m_nSpeedSlowCap = PLAY_SPEED_CAP.NONE;
            m_bVideoOn = 1;
            m_bAudioOn = 1;
            m_bMetaDataRecOn = 1;
            m_bCovert = 0;
            m_bAudioRecOn = 1;
            m_byteOID = new byte[10];
            m_Record = new Record();
            m_lstLinkedAlarmInUID = new List<uint>();
            m_nEventDuration = 1;

            m_nVideoSourceCount = 0;
            m_LiveVideoSource = VIDEO_SOURCE.VIDEO_2;
            m_LiveVideoSource2 = VIDEO_SOURCE.VIDEO_10;
            m_RecordVideoSource = VIDEO_SOURCE.VIDEO_2;
            m_MobileVideoSource = VIDEO_SOURCE.VIDEO_10;

            // added for open camera
            m_nCurrentMonitoringLiveVSource = 1;     //1: LiveVideoSourse, 2: LiveVideoSource2

            m_EmailEventType = CAMERA_EVENT_TYPE.NONE;
            m_lstEmailAlarmInUID = new List<uint>();

            m_NormalCamResolution = CAMERA_RESOLUTION.NONE;
            m_NormalCamQuality = CAMERA_QUALITY.NONE;
            m_NormalCamFrameRate = 0;

            // added for my favorites
            m_bActivated = 0;   //num의 경우, List의 index로 사용하지 않고 아래에 추가한 m_nActivationIndex에 선택 순서를 저장하도록 한다.
            m_nActivationIndex = 0;

            // added to set a remote_backup schedule per a camera
            m_nScheduleRemoteBackupUID = 0;

            // added for the PTZ
            m_byteRemoteOID = new byte[10];

            m_strRemoteName = "";
            m_strRemoteModel = "";
            m_Archive = new Archive();
            
            //하위 버전 호환을 위해서 와 보안장비 카메라 구분을 위해 마지막에 만든다.
            m_bEdgeStorageBackupOn = 0;
            m_EdgeStorageBackup = new EdgeStoregeBackup();
            
            m_bUseVA = 0;
        }

        /// <summary>
        /// The clone shares m_Record, both lists, both byte arrays, m_Archive and
        /// m_EdgeStorageBackup with this camera. Because of the new modifier, a call through a
        /// Unit-typed reference does not reach this method.
        /// </summary>
        public new Camera Copy()
        {
            return (Camera) MemberwiseClone();
        }

        /// <summary>
        /// Overwrites this camera field by field, including the Unit fields from m_nUID to
        /// m_nEventType. Value fields and strings end up independent; m_Record and
        /// m_EdgeStorageBackup keep their own objects but take the source's contents; lists, byte
        /// arrays and m_Archive become shared. A null source throws NullReferenceException on the
        /// first read.
        /// </summary>
        public void CopyData(Camera source)
        {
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
            m_bMetaDataRecOn = source.m_bMetaDataRecOn;
            m_Record.CopyData(source.m_Record);
            m_lstLinkedAlarmInUID = source.m_lstLinkedAlarmInUID;
            m_nEventDuration = source.m_nEventDuration;
            m_nVideoSourceCount = source.m_nVideoSourceCount;
            m_LiveVideoSource = source.m_LiveVideoSource;
            m_LiveVideoSource2 = source.m_LiveVideoSource2;
            m_RecordVideoSource = source.m_RecordVideoSource;
            m_MobileVideoSource = source.m_MobileVideoSource;
            m_nLiveVideoSourceUID = source.m_nLiveVideoSourceUID;
            m_nLiveVideoSource2UID = source.m_nLiveVideoSource2UID;
            m_nRecordVideoSourceUID = source.m_nRecordVideoSourceUID;
            m_nMobileVideoSourceUID = source.m_nMobileVideoSourceUID;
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
            m_Archive = source.m_Archive;
            
            //하위 버전 호환을 위해서 와 보안장비 카메라 구분을 위해 마지막에 만든다.
            m_bEdgeStorageBackupOn = source.m_bEdgeStorageBackupOn;
            m_EdgeStorageBackup.CopyData(source.m_EdgeStorageBackup);
            
            m_bUseVA = source.m_bUseVA;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
