/*
 * Builds the System element of the XML database as a list of named string entries. The constructor
 * sets the element title and then fills the entries straight away. InitElements takes most values
 * from a newly created SystemInfo. The version comes from CommUtil.GetVersion instead, and the
 * capture, record and sound paths are built from a console folder read through
 * CommUtil.GetRegValue. The nested Field struct supplies the key text for every entry, so the keys
 * written are those constant strings, not the SystemInfo member names. Flags mostly become text
 * through Utill.ConvString or an explicit "1"/"0" choice, and values cast to int are written as
 * their numbers.
 */
using System;
using CommonLib;
using CommonLib.Channels;

namespace CommonLib.XMLDataBaseLib.XMLElements
{
    /// <summary>
    /// Uses the m_listXMLElement list and SetElementTitle inherited from BaseXMLElement to hold its
    /// entries and its element name.
    /// </summary>
    public class XMLSystem : BaseXMLElement
    {
        /// <summary>
        /// Sets the title and then calls InitElements, so the element already holds all of its
        /// entries as soon as it is constructed.
        /// </summary>
        public XMLSystem()
        {
            SetElementTitle("System");

            InitElements();
        }

        /// <summary>
        /// Adds entries without clearing m_listXMLElement first. The constructor has already called
        /// it once, so a further call adds the same keys a second time.
        /// </summary>
        public override void InitElements()
        {
            // A fresh SystemInfo is created on each call, so the entries hold whatever values that
            // object has right after construction.
            SystemInfo sysInfo = new SystemInfo();
            string strConsolePath = string.Empty;
            // Reads the console folder by reference into strConsolePath. The capture, record and
            // sound paths below are built by plain string joining, so a folder of D:\App yields
            // D:\App\Capture; if the value stays empty, they start with a bare backslash, such as
            // \Capture.
            CommUtil.GetRegValue("Console\\Path", ref strConsolePath);
            
             m_listXMLElement.Add(Field.UID, sysInfo.Uuid.ToString());
             m_listXMLElement.Add(Field.VERSION, CommUtil.GetVersion());                    // 1007.75 Added
             // Casting to int stores the setting's numeric value instead of its name, so a member
             // whose underlying value is 2 is written as "2". The same holds for every (int) cast
             // below.
             m_listXMLElement.Add(Field.LANGUAGE, ((int)sysInfo.m_nLanguage).ToString());
             m_listXMLElement.Add(Field.KEEP_ASPECTRATIO, Utill.ConvString(sysInfo.m_bKeepAspectRatio));
             m_listXMLElement.Add(Field.KEEP_LAST_ENVIRONMENT, Utill.ConvString(sysInfo.m_bKeepLastEnvironment));
             m_listXMLElement.Add(Field.USE_INSTANTVIEWER, Utill.ConvString(sysInfo.m_bUseInstantViewer));
             m_listXMLElement.Add(Field.VIEW_DISCONNECTED_CAMERA, Utill.ConvString(sysInfo.m_bViewDisconnectedCamera));
             // This key is filled from m_bViewCamName2, so the key text and the member name do not
             // match.
             m_listXMLElement.Add(Field.VIEW_CAMERA_NAME_OF_DEIVCE, Utill.ConvString(sysInfo.m_bViewCamName2));          // 1007.59 Added
             m_listXMLElement.Add(Field.FULL_SCREEN, Utill.ConvString(sysInfo.m_bFullScreen));                              // 1007.41 Modified
             m_listXMLElement.Add(Field.FULL_DEC_CHANNEL, sysInfo.m_nFullDecChannel.ToString());
             m_listXMLElement.Add(Field.USE_LOW_VIDEO_UID, sysInfo.m_nUseLowVideoUID.ToString());
             m_listXMLElement.Add(Field.DATE_FORMAT,      ((int)sysInfo.m_nDateFormat).ToString());                         // 1007.41 Modified
             m_listXMLElement.Add(Field.TIME_FORMAT,      ((int)sysInfo.m_nTimeFormat).ToString());                         // 1007.41 Modified
             m_listXMLElement.Add(Field.DISPLAY_OSD,      ((int)sysInfo.m_nDisplayOSD).ToString());                         // 1007.41 Modified
             // Unlike the ShowCapturePath flag that follows, the path itself comes from the
             // console folder rather than from SystemInfo; the record path below is built the same
             // way.
             m_listXMLElement.Add(Field.CAPTURE_PATH,     strConsolePath + "\\Capture");                                    // 1007.40 Modified
             m_listXMLElement.Add(Field.SHOW_CAPTURE_PATH, Utill.ConvString(sysInfo.m_bShowCapturePath));                  // 1007.50 Modified
             m_listXMLElement.Add(Field.RECORD_PATH,      strConsolePath + "\\Record");                                     // 1007.40 Modified
             m_listXMLElement.Add(Field.SHOW_RECORD_PATH, Utill.ConvString(sysInfo.m_bShowRecordPath));                    // 1007.50 Modified
             m_listXMLElement.Add(Field.RECORD_DURATION,  sysInfo.m_nRecordDuration.ToString());
             m_listXMLElement.Add(Field.EVENT_SINGLE_MODE, sysInfo.m_nEventSingleMode.ToString());                         // 1007.59 Added
             m_listXMLElement.Add(Field.PRINT_FORMAT,     ((int)sysInfo.m_nPrintFormat).ToString());                        // 1007.41 Modified
             m_listXMLElement.Add(Field.RECORD_FILE_TYPE, ((int)sysInfo.m_nRecFileType).ToString());                        // 1007.41 Modified
             m_listXMLElement.Add(Field.SEC_BACKUP_PASSWORD, Utill.ConvString(sysInfo.m_bSecBackupPassword));               // 1007.41 Modified
             m_listXMLElement.Add(Field.AUTOLOCK,                 sysInfo.m_nAutoLock.ToString());                          // Added 2008.11.11
             m_listXMLElement.Add(Field.AUTOLOCKTYPE,             sysInfo.m_nAutoLockType.ToString());                      // Added 2009.08.26
             m_listXMLElement.Add(Field.INSTANT_VIEWER_COUNT, sysInfo.m_nInstantViewerCount.ToString());
             m_listXMLElement.Add(Field.INSTANT_DISCARD_DURATION, sysInfo.m_nInstantDiscardDuration.ToString());
             m_listXMLElement.Add(Field.INSTANT_PLAY_DURATION, sysInfo.m_nInstantPlayDuration.ToString());
             m_listXMLElement.Add(Field.INSTANT_AUTO_RECORD, sysInfo.m_nInstantAutoRecord.ToString());
             m_listXMLElement.Add(Field.INSTANT_LOCATION, sysInfo.m_nInstantLocation.ToString());
             m_listXMLElement.Add(Field.INSTANT_SIZE, sysInfo.m_nInstantSize.ToString());
             // SoundLoop holds the integer of the loop type. The sound file entry that follows is
             // always alarm.wav under the console's Sound folder, not a SystemInfo value.
             m_listXMLElement.Add(Field.SOUND_LOOP, ((int)sysInfo.m_nSoundLoopType).ToString());                           // 1007.41 Modified
             // 2008.06.25. 대소문자 이슈 sound -> Sound             
             m_listXMLElement.Add(Field.SOUND_FILE_NAME, strConsolePath + "\\Sound\\alarm.wav");                           // 1007.41 Modified
             // These flags are written as "1" or "0" by a direct choice rather than through
             // Utill.ConvString, as are the flags for map icon moves, auto sequence, controller
             // enable, multicast, digital signature and docking further down.
             m_listXMLElement.Add(Field.DISPLAY_PLAY_IV_RULE, sysInfo.m_bDisplayIVRule == true ? "1" : "0");               // 1007.29 Added
             m_listXMLElement.Add(Field.DISPLAY_PLAY_IV_RESULT, sysInfo.m_bDisplayIVResult == true ? "1" : "0");           // 1007.29 Added
             m_listXMLElement.Add(Field.MEDIA_CLOSE_IN_SINGLE, Utill.ConvString(sysInfo.m_bMediaCloseInSingle));           // 1007.41 Modified
             m_listXMLElement.Add(Field.EVENT_MAP_LINK, Utill.ConvString(sysInfo.m_bEventMapLink));                        // 1007.5 Added
             m_listXMLElement.Add(Field.BUFFERRING_SEC, sysInfo.m_nBufferingSec.ToString());
             m_listXMLElement.Add(Field.USE_CUDA_DECODER, sysInfo.m_bUseCUDADecoder.ToString());                                    // 1008.96 Added
             m_listXMLElement.Add(Field.CUDA_DEC_CHANNEL_CNT, sysInfo.m_nCUDADecChannelCnt.ToString());                                    // 1008.96 Added
             m_listXMLElement.Add(Field.DEBLOCKING_CHANNEL, sysInfo.m_nDeblockingChannel.ToString());                                    // 1007 12 Added
             m_listXMLElement.Add(Field.RECORD_MIN_FREE_SPACE, sysInfo.m_nRecordMinFreeSpace.ToString());                                    // 1009.17 .. Added
             m_listXMLElement.Add(Field.EVENT_MOVE_MAP_ICON, sysInfo.m_bEventMoveMapIcon == true ? "1" : "0"); 	// 1008.97 Added
             // These five values are passed to Add with no conversion here, so how they become
             // text depends on their own type and on the Add overload used. The PlaybackPreTime
             // key among them is filled from m_nInstantPlayPreTime.
             m_listXMLElement.Add(Field.SEQ_PLAY_PRE_TIME, sysInfo.m_nSeqPlayPreTime);
             m_listXMLElement.Add(Field.SEQ_PLAY_POST_TIME, sysInfo.m_nSeqPlayPostTime);
             m_listXMLElement.Add(Field.PLAY_BACK_PRE_TIME, sysInfo.m_nInstantPlayPreTime);
             m_listXMLElement.Add(Field.ENABLE_MINIMAP_MODE, sysInfo.m_bEnableMiniMapMode);                             // 1010.16  Added
             m_listXMLElement.Add(Field.MINIMAP_SIZE_RATIO, sysInfo.m_fMiniMapSizeRatio);                             // 1010.16 Added
             m_listXMLElement.Add(Field.MINIMAP_POS, ((int)sysInfo.m_nMiniMapPos).ToString());                             // 1010.16 Added
             m_listXMLElement.Add(Field.AUTO_SEQUENCE, sysInfo.m_bAtuoSequence == true ? "1" : "0");                       // 1011.18 Added
             m_listXMLElement.Add(Field.CONTROLLER_MODEL, ((int)sysInfo.m_nControllerModel).ToString());                   // 1011.18 Added
             m_listXMLElement.Add(Field.CONTROLLER_ENABLE, sysInfo.m_bControllerEnable == true ? "1" : "0");               // 1011.18 Added
             m_listXMLElement.Add(Field.NEW_EVENT_DISCARD_TIME, sysInfo.m_nNewEventDiscardTime.ToString());
             m_listXMLElement.Add(Field.MULTICAST, sysInfo.m_bMulticast == true ? "1" : "0");       // 1012 14 Added 멀티캐스트 사용 여부
			 m_listXMLElement.Add(Field.USE_DIGITSIGNITURE, sysInfo.m_bUseDigitSignature == true ? "1" : "0");                            // 1012.71 Added
			 m_listXMLElement.Add(Field.USE_DOCKING, sysInfo.m_bUseDocking == true ? "1" : "0");                                        // 1012.71 Added
        }

        #region Field
        /// <summary>
        /// Holds the key text for each System entry. The stored string, not the constant's name, is
        /// what is written, so MULTICAST writes bMultiCast and VIEW_CAMERA_NAME_OF_DEIVCE writes
        /// ViewCameraNameOfDevice. Changing a value here changes the key written under this
        /// element.
        /// </summary>
        public struct Field
        {
            /// <summary>
            /// Has the same key text as UID in XMLUnit.Field, although the two constants are
            /// separate.
            /// </summary>
            public const string UID = "UID";
            public const string VERSION = "Version";
            public const string LANGUAGE = "Language";
            public const string KEEP_ASPECTRATIO = "KeepAspectRatio";
            public const string KEEP_LAST_ENVIRONMENT = "KeepLastEnvironment";
            public const string USE_INSTANTVIEWER = "UseInstantViewer";
            public const string VIEW_DISCONNECTED_CAMERA = "ViewDisconnectedCamera";
            public const string VIEW_CAMERA_NAME_OF_DEIVCE = "ViewCameraNameOfDevice";          // 1007.59 Added
            public const string FULL_SCREEN         = "FullScreen";                             // 1007.41 Modified
            public const string FULL_DEC_CHANNEL    = "FullDecChannel";
            public const string USE_LOW_VIDEO_UID   = "UseLowVideoUID";
            public const string DATE_FORMAT         = "DateFormat";                             // 1007.41 Modified
            public const string TIME_FORMAT         = "TimeFormat";                             // 1007.41 Modified
            public const string DISPLAY_OSD         = "DisplayOSD";                             // 1007.41 Modified
            public const string CAPTURE_PATH        = "CapturePath";
            public const string SHOW_CAPTURE_PATH   = "ShowCapturePath";                        // 1007.50 Modified
            public const string RECORD_PATH         = "RecordPath";
            public const string SHOW_RECORD_PATH   = "ShowRecordPath";                        // 1007.50 Modified
            public const string RECORD_DURATION     = "RecordDuration";
            public const string EVENT_SINGLE_MODE   = "EventSingleMode";                        // 1007.59 Added
            public const string PRINT_FORMAT        = "PrintFormat";                            // 1007.41 Modified
            public const string RECORD_FILE_TYPE    = "RecordFileType";                         // 1007.41 Modified
            public const string SEC_BACKUP_PASSWORD = "SecBackupPassword";                      // 1007.41 Modified

            public const string AUTOLOCK            ="AutoLock";                                // 2008.11.11 Added
            public const string AUTOLOCKTYPE            ="AutoLockType";                                // 2009.08.26 Added

            public const string BUFFERRING_SEC      = "BufferringSec";

            public const string USE_CUDA_DECODER    = "UseCUDADecoder";
            public const string CUDA_DEC_CHANNEL_CNT    = "CUDADecChannelCnt";

            public const string INSTANT_VIEWER_COUNT = "InstantViewerCount";
            public const string INSTANT_DISCARD_DURATION = "InstantDiscardDuration";
            public const string INSTANT_PLAY_DURATION = "InstantPlayDuration";
            public const string INSTANT_AUTO_RECORD = "InstantAutoRecord";
            public const string INSTANT_LOCATION = "InstantLocation";
            public const string INSTANT_SIZE = "InstantSize";
            public const string SOUND_LOOP          = "SoundLoop";                              // 1007.41 Modified
            public const string SOUND_FILE_NAME     = "SoundFileName";                          // 1007.41 Modified
            public const string DISPLAY_PLAY_IV_RULE = "DisplayIVRule";                         // 1007.29 Added
            public const string DISPLAY_PLAY_IV_RESULT = "DisplayIVResult";                     // 1007.29 Added
            public const string MEDIA_CLOSE_IN_SINGLE  = "MediaCloseInSingle";                  // 1007.41 Modified
            public const string EVENT_MAP_LINK      = "EventMapLink";                           // 1007.5 Added
            public const string DEBLOCKING_CHANNEL  = "DeblockingChannel";                      // 1007.12 Added
            public const string RECORD_MIN_FREE_SPACE = "RecordMinFreeSpace";                   // 1009.17 .. Added

            public const string EVENT_MOVE_MAP_ICON			= "EventMoveMapIcon";               // 1008.97 Added
            public const string SEQ_PLAY_PRE_TIME			= "SeqPlayPreTime";
            public const string SEQ_PLAY_POST_TIME			= "SeqPlayPostTime";
            /// <summary>
            /// The key text is PlaybackPreTime, and InitElements fills it from the instant-play
            /// pre-time member.
            /// </summary>
            public const string PLAY_BACK_PRE_TIME = "PlaybackPreTime";

            public const string ENABLE_MINIMAP_MODE = "EnableMiniMapMode";                      // 1010.16
            public const string MINIMAP_SIZE_RATIO = "MiniMapSizeRatio";                      // 1010.16
            public const string MINIMAP_POS = "MiniMapPos";                      // 1010.16

            public const string AUTO_SEQUENCE = "AutoSequence";                        // 1011.18
            public const string CONTROLLER_MODEL ="ControllerModel";                        // 1011.18
            public const string CONTROLLER_ENABLE ="ControllerEnable";                     // 1011.18

            public const string NEW_EVENT_DISCARD_TIME = "NewEventDiscardTime";               // 2012.06.28, Added
            /// <summary>
            /// Only this key and the two below carry a lower-case b prefix in their stored text.
            /// </summary>
            public const string MULTICAST = "bMultiCast";           // 멀티캐스트 사용 여부 1012 14 Added

			public const string USE_DIGITSIGNITURE = "bUseDigitSigniture";    // 전자서명 데이터 사용 여부 1012.71 Added
			public const string USE_DOCKING = "bUseDocking";    // 뷰영역 분할 활성화 여부 1012.71 Added
		}
        #endregion
    }
}
