/*
 * Keeps a shared, fixed-order table of event-count buckets for a report; each bucket starts with
 * zeroed counters and names the log types it collects. Init rebuilds the 36 buckets in the static
 * list. AddLog routes each log to a bucket, first by its exact type and then by the category
 * checks in EventViewerEventMap, and raises one counter chosen from the log's confirm status and
 * keyword. MatchingCount then copies every bucket's counters into a ReportText by position. Since
 * the list is static, all instances and the static GetLst share the same buckets, and Init must
 * run before AddLog and MatchingCount.
 */
using System.Collections.Generic;
using CommonLib.Control;
using CommonLib.Channels;
using System.Windows.Forms;
using CommonLib;
using CommonCustomControlLib.CustomControls.Event;

namespace ReportLib
{
    /// <summary>
    /// Instances hold no state of their own: every member works on the static fields, so creating a
    /// new CountEventValue does not give a fresh set of counts, and Init on any instance resets the
    /// counts seen by all of them.
    /// </summary>
    public class CountEventValue
    {
        /// <summary>
        /// After Init, indices 0 through 35 hold the buckets in the order Init adds them, and
        /// MatchingCount reads them by those fixed indices. The field is public and writable, so
        /// any code that adds, removes or reorders entries shifts that mapping.
        /// </summary>
        public static List<CountEvent> m_lstCntEvent = new List<CountEvent>();
        public static EventViewerEventMap m_evtMap = new EventViewerEventMap();

        /// <summary>
        /// Returns the live static list itself rather than a copy, so callers see counters change
        /// as AddLog runs, and any change they make to the list also changes what AddLog and
        /// MatchingCount use.
        /// </summary>
        public static List<CountEvent> GetLst
        {
            get
            {
                return m_lstCntEvent;
            }
        }
        /// <summary>
        /// Returns the same static list as GetLst. Despite the name, it does not sum anything; it
        /// is only an instance-level way to reach the shared buckets.
        /// </summary>
        public List<CountEvent> GetTotal
        {
            get
            {
                return m_lstCntEvent;
            }
        }

        /// <summary>
        /// Does no setup. The list starts empty when the type loads and gets its buckets only when
        /// Init runs on some instance.
        /// </summary>
        public CountEventValue()
        {

        }

        /// <summary>
        /// Rebuilds the bucket table in the order MatchingCount expects. Buckets that cover one log
        /// type take their display name from that type's event table entry. Grouped buckets take
        /// their name from Language text, from a fixed literal, or from one member type's entry.
        /// The counters of every bucket start at zero.
        /// </summary>
        public void Init()
        {
            // Clearing first means every call leaves exactly 36 entries at indices 0 to 35.
            // Without it, a second Init would append a new set after the old one, and both
            // AddLog's first-match scan and MatchingCount's fixed indices would keep using the old
            // buckets.
            m_lstCntEvent.Clear();

            // TSM/User
            string strEventName;
            // Every single-type bucket below uses this same lookup: fetch the type's entry from
            // the event table and use its m_strName as the bucket name.
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_USER_NORMAL).m_strName;
            // Index 0, which MatchingCount copies into the TSMUser fields. This constructor form
            // takes one LOG_TYPE, and the six zero arguments start the bucket with nothing
            // counted. It is also the bucket AddLog's IsUserType fallback looks for.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_USER_NORMAL));
                      
            // TSM/System 
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_SYSTEM_NORMAL).m_strName;
            // Index 1, copied into the TSMSystem fields, and the target of AddLog's IsSystemType
            // fallback.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_SYSTEM_NORMAL));
                        
            // Device/System
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_DEVICE_NORMAL).m_strName;
            // Index 2, copied into the DeviceSystem fields. AddLog sends logs here when their type
            // is in no bucket but IsCameraType or IsDeviceType accepts them.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_DEVICE_NORMAL));
                        
            // 장치/카메라/감지(모션)
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VIDEO_MOTION_DETECT).m_strName;
            // Index 3, copied into the DeviceCameraMotionDetect fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VIDEO_MOTION_DETECT));
                       
            // 장치/카메라/감지(오디오)
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_AUDIO_LEVEL_DETECT).m_strName;
            // Index 4, copied into the DeviceCameraAudioDetect fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_AUDIO_LEVEL_DETECT));
                        
            // 장치/카메라/감지(인지) / Video Loss
            List<LOG_TYPE> lstSignalLogType = new List<LOG_TYPE>();           
            // These five signal types form one bucket at index 5, which MatchingCount writes to
            // the DeviceCameraVideoLoss fields. A log of any of the five types lands in the same
            // counters.
            lstSignalLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_DETECT);
            lstSignalLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_DETECT_RESTORE);
            lstSignalLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_DETECT_RESTORE_MANUAL);
            lstSignalLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_NOTDETECT);
            lstSignalLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_NOTDETECT_MANUAL);
            // The grouped bucket is named after the LOG_TYPE_CAMERA_SIGNAL_DETECT entry alone,
            // even though it counts all five types, and it is built with the constructor form that
            // takes a list.
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_CAMERA_SIGNAL_DETECT).m_strName;            
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstSignalLogType));

            // 장치/카메라(VA)/passing
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_PASSING).m_strName;
            // Indices 6 through 12 follow, one VA type each, in this order: passing, entering,
            // exiting, disappear, scene change, tracking, FD. MatchingCount maps them in the same
            // order, from DeviceCameraVAPassing through DeviceCameraVAFD.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_PASSING));
                        
            // 장치/카메라(VA)/Entering
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_ENTRY).m_strName;
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_ENTRY));
                       
            // 장치/카메라(VA)/Exiting
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_EXIT).m_strName;
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_EXIT));
                        
            // 장치/카메라(VA)/Disappear
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_DISAPPEAR).m_strName;
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_DISAPPEAR));
                        
            // 장치/카메라(VA)/Scene Change
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_SCENE_CHANGE).m_strName;
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_SCENE_CHANGE));
                        
            // 장치/카메라(VA)/Tracking
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_TRACKING).m_strName;
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_TRACKING));
                       
            // 장치/카메라(VA)/FD
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_FD).m_strName;
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_FD));
                       
            // 장치/센서
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_SENSOR_MAKE).m_strName;
            // Index 13, copied into the DeviceSensor fields. AddLog's IsSensorType fallback finds
            // it by LOG_TYPE_SENSOR_MAKE.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_SENSOR_MAKE));
                        
            // 장치/알람출력
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_ALARMOUT_MAKE).m_strName;
            // Index 14, copied into the DeviceAlarmOut fields. AddLog's IsAlarmOutType fallback
            // finds it by LOG_TYPE_ALARMOUT_MAKE.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_ALARMOUT_MAKE));
            
            //-----------------------------------------------------------            
            // Camera System            
            List<LOG_TYPE> lstCameraSystemLogType = new List<LOG_TYPE>();
            // These 21 camera connection, config, reboot, firmware, record, storage and stream
            // types share one bucket at index 15, which MatchingCount writes to the CameraSystem
            // fields.
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_CONNECTED);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_NOT_CONNECTED);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_GET_SNAPSHOT);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_PTZ_CONTROLLED);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_COMMAND_CONTROLLED);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_CONFIG_MODIFY_SUCCESS);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_ENCODING_CHANGED);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_CONFIG_MODIFY_FAIL);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_CONFIG_READ_FAIL);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_REBOOT);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_REBOOT_FAIL);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_FIRMWARE_UPGRADE_FAIL);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_FIRMWARE_UPGRADE);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_RECORD_START);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_RECORD_STOP);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_RECORD_FAIL);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_STORAGE_FULL);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_STORAGE_ERROR);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_STREAM_START);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_STREAM_FAIL);
            lstCameraSystemLogType.Add(LOG_TYPE.LOG_TYPE_CAMERA_STREAM_STOP);

            // The group name joins two Language texts with a space instead of reading an event
            // table entry, so it follows the current UI language.
            strEventName = Language.GetInstance().GetText("IDS_CMS_CAMERA") + " " + Language.GetInstance().GetText("IDS_CMS_SYSTEM");
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName,lstCameraSystemLogType));
                       
            // HA
            strEventName = Language.GetInstance().GetText("IDS_CMS_HA");
            // HA types are not listed by hand. They come from every EventInfo the event table
            // holds for UNIT_TYPE_HA_SENSOR_INPUT, so the bucket's coverage follows the table's
            // contents.
            List<EventInfo> iLstEventInfo = DataCenter.GetInstance().EvtTable.GetList(UNIT_TYPE.UNIT_TYPE_HA_SENSOR_INPUT);
            List<LOG_TYPE> lstHaLogType = new List<LOG_TYPE>();
            // Copies each entry's m_nLogType, keeping the table's order and any repeats. If the
            // unit has no entries, the bucket lists no types and only AddLog's fallback can reach
            // it.
            for (int i = 0; i < iLstEventInfo.Count; i++)
            {
                lstHaLogType.Add(iLstEventInfo[i].m_nLogType);
            }
            // Index 16, copied into the HA fields. AddLog's IsHAType fallback finds this bucket
            // only if the unit's list included LOG_TYPE_HA_IN_SIGNAL_DETECT_ON_AUTO.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstHaLogType));
                        
            // Access
            strEventName = Language.GetInstance().GetText("IDS_CMS_ACCESS_CONTROL");
            // This clears the list returned for the HA unit before the variable is pointed at the
            // access control list. lstHaLogType already holds copies of the LOG_TYPE values, so the
            // HA bucket keeps its types.
            iLstEventInfo.Clear();           
            // Builds the access bucket from the table's UNIT_TYPE_ACCESS_CONTROL entries the same
            // way as HA.
            iLstEventInfo = DataCenter.GetInstance().EvtTable.GetList(UNIT_TYPE.UNIT_TYPE_ACCESS_CONTROL);
            List<LOG_TYPE> lstAccessLogType = new List<LOG_TYPE>();
            for (int i = 0; i < iLstEventInfo.Count; i++)
            {
                lstAccessLogType.Add(iLstEventInfo[i].m_nLogType);
            }
            // Index 17, copied into the Acs fields. AddLog's IsAcsType fallback finds it only if
            // the list holds LOG_TYPE_ACS_GRANTED_BY_ID.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstAccessLogType));
                        
            // Door
            strEventName = Language.GetInstance().GetText("IDS_CMS_DOOR");
            iLstEventInfo.Clear();
            // Builds the door bucket from the UNIT_TYPE_DOOR entries, using the same
            // clear-then-reassign step as the access bucket.
            iLstEventInfo = DataCenter.GetInstance().EvtTable.GetList(UNIT_TYPE.UNIT_TYPE_DOOR);
            List<LOG_TYPE> lstDoorLogType = new List<LOG_TYPE>();
            for (int i = 0; i < iLstEventInfo.Count; i++)
            {
                lstDoorLogType.Add(iLstEventInfo[i].m_nLogType);
            }

            // Index 18, copied into the Door fields. AddLog's IsDoorType fallback finds it only if
            // the list holds LOG_TYPE_DOOR_NORMAL.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstDoorLogType));
                        
            // VA_ZONE_DWELLTIME
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_ZONE_DWELLTIME).m_strName;
            // Index 19, copied into the VA_ZONE_DWELLTIME fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_ZONE_DWELLTIME));
                        
            // VA_ZONE_OCCUPANCY
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_ZONE_OCCUPANCY).m_strName;
            // Index 20, copied into the VA_ZONE_OCCUPANCY fields. This bucket is separate from the
            // VA_OCCUPANCY bucket at index 28.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_ZONE_OCCUPANCY));
                       
            // Intrusion Detect
            strEventName = Language.GetInstance().GetText("IDS_CMS_ID_SYSTEM");
            // The intrusion bucket at index 21 holds the two PIR types, is named from Language
            // text, and is copied into the Intrusion fields. AddLog's IsIntrusionDetectType
            // fallback finds it by LOG_TYPE_MW_PIR_DETECT.
            List<LOG_TYPE> lstIntrusionLogType = new List<LOG_TYPE>();
            lstIntrusionLogType.Add(LOG_TYPE.LOG_TYPE_MW_PIR_DETECT);
            lstIntrusionLogType.Add(LOG_TYPE.LOG_TYPE_MW_PIR_NOT_DETECT);                   
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstIntrusionLogType));            
                        
            // Epos
            strEventName = "EPOS";
            iLstEventInfo.Clear();
            iLstEventInfo = DataCenter.GetInstance().EvtTable.GetList(UNIT_TYPE.UNIT_TYPE_EPOS);
            List<LOG_TYPE> lstEposLogType = new List<LOG_TYPE>();
            // The EPOS bucket at index 22 lists only LOG_TYPE_EPOS and is named with the fixed
            // literal "EPOS", not with event table or Language text. It is copied into the Epos
            // fields.
            lstEposLogType.Add(LOG_TYPE.LOG_TYPE_EPOS);
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstEposLogType));
                        
            // Defocused
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_DEFOCUSED_DETECT).m_strName;
            // Index 23, copied into the Defocused fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_DEFOCUSED_DETECT));
                       
            // Asset Protection
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_ASSET_PORTECTION_DETECT).m_strName;
            // Index 24, copied into the AssetProtection fields. The enum member name is used as it
            // is spelled.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_ASSET_PORTECTION_DETECT));
                       
            // Camera Tempering
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_CAMERA_TEMPERING_DETECT).m_strName;
            // Index 25, copied into the CameraTempering fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_CAMERA_TEMPERING_DETECT));
                       
            // VideoAnalytic

            // VA_CROWD_DETECTION
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_CROWD_DETECTION).m_strName;
            // Index 26, copied into the CrowdDetection fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_CROWD_DETECTION));
           
            // VA_LOITERING
            List<LOG_TYPE> lstLoiteringLogType = new List<LOG_TYPE>();
            // Both loitering types share index 27, which is copied into the Loitering fields, so
            // logs of either type add to the same counts.
            lstLoiteringLogType.Add(LOG_TYPE.LOG_TYPE_VA_LOITERING);
            lstLoiteringLogType.Add(LOG_TYPE.LOG_TYPE_VA_IV_LOITERING);
            // The bucket is named from the LOG_TYPE_VA_IV_LOITERING entry, the second of its two
            // types.
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_IV_LOITERING).m_strName;
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstLoiteringLogType));
                        
            // VA_OCCUPANCY
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_OCCUPANCY).m_strName;
            // Index 28, copied into the Occupancy fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_OCCUPANCY));
            
            // VA_STOPPED_VEHICLE
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_STOPPED_VEHICLE).m_strName;
            // Index 29, copied into the StoppedVehicle fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_STOPPED_VEHICLE));
                        
            // VA_SUSPICIOUS_OBJECT
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_SUSPICIOUS_OBJECT).m_strName;
            // Index 30, copied into the SuspiciousObject fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_SUSPICIOUS_OBJECT));
                        
            // VA_THERMAL_CAMERA
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_THERMAL_CAMERA).m_strName;
            // Index 31, copied into the ThermalCamera fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_THERMAL_CAMERA));
                        
            // VA_VEHICLE_TAIL_GATING
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_VEHICLE_TAIL_GATING).m_strName;
            // Index 32, copied into the VehicleTailGating fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_VEHICLE_TAIL_GATING));
                       
            // Intercom (변경 시 반드시 Category Search Bar Form과 함께 검토해볼 것)
            strEventName = "Intercom";
            // The six intercom call-state types share index 33, which is named with the fixed
            // literal "Intercom" and copied into the Intercom fields.
            List<LOG_TYPE> lstIntercomLogType = new List<LOG_TYPE>();
            lstIntercomLogType.Add(LOG_TYPE.LOG_TYPE_INTERCOM_CALL);
            lstIntercomLogType.Add(LOG_TYPE.LOG_TYPE_INTERCOM_ANSWER);
            lstIntercomLogType.Add(LOG_TYPE.LOG_TYPE_INTERCOM_END);
            lstIntercomLogType.Add(LOG_TYPE.LOG_TYPE_INTERCOM_ENDING);
            lstIntercomLogType.Add(LOG_TYPE.LOG_TYPE_INTERCOM_CALLING);
            lstIntercomLogType.Add(LOG_TYPE.LOG_TYPE_INTERCOM_ANSWERING);
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, lstIntercomLogType));

            // VA_FOG_DETECTION
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_FOG_DETECTION).m_strName;
            // Index 34, copied into the FogDetection fields.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_FOG_DETECTION));
           
            // IV_Intrusion Detection
            strEventName = DataCenter.GetInstance().EvtTable.Get(LOG_TYPE.LOG_TYPE_VA_IV_INTRUSION).m_strName;
            // Index 35 is the last bucket MatchingCount reads. A bucket added after this one needs
            // matching lines there, and one inserted earlier shifts every later index.
            m_lstCntEvent.Add(new CountEvent(0, 0, 0, 0, 0, 0, strEventName, LOG_TYPE.LOG_TYPE_VA_IV_INTRUSION));
            
        }

        /// <summary>
        /// Copies each bucket's six counters into the caller's ReportText by fixed index, casting
        /// each to uint. It requires at least 36 entries. If Init has not filled the list, the List
        /// indexer throws ArgumentOutOfRangeException partway through, and the fields assigned
        /// before the throw already hold their new values.
        /// </summary>
        public void MatchingCount(ref ReportText info)
        {
            // Each group of six lines reads New, Normal, Abnormal, Etc, Log and Total from one
            // bucket. The index, not the bucket's name or types, decides which report fields
            // receive it.
            info.TSMUserNew         = (uint)m_lstCntEvent[0].New;
            info.TSMUserNormal      = (uint)m_lstCntEvent[0].Normal;
            info.TSMUserAbnor       = (uint)m_lstCntEvent[0].Abnormal;
            info.TSMUserETC         = (uint)m_lstCntEvent[0].Etc;
            info.TSMUserLog = (uint)m_lstCntEvent[0].Log;
            info.TSMUserTotal       = (uint)m_lstCntEvent[0].Total;

            info.TSMSystemNew       = (uint)m_lstCntEvent[1].New;
            info.TSMSystemNormal    = (uint)m_lstCntEvent[1].Normal;
            info.TSMSystemAbnor     = (uint)m_lstCntEvent[1].Abnormal;
            info.TSMSystemETC       = (uint)m_lstCntEvent[1].Etc;
            info.TSMSystemLog = (uint)m_lstCntEvent[1].Log;
            info.TSMSystemTotal     = (uint)m_lstCntEvent[1].Total;

            info.DeviceSystemNew    = (uint)m_lstCntEvent[2].New;
            info.DeviceSystemNormal     = (uint)m_lstCntEvent[2].Normal;
            info.DeviceSystemAbnor      = (uint)m_lstCntEvent[2].Abnormal;
            info.DeviceSystemETC        = (uint)m_lstCntEvent[2].Etc;
            info.DeviceSystemLog = (uint)m_lstCntEvent[2].Log;
            info.DeviceSystemTotal      = (uint)m_lstCntEvent[2].Total;

            info.DeviceCameraMotionDetectNew = (uint)m_lstCntEvent[3].New;
            info.DeviceCameraMotionDetectNormal = (uint)m_lstCntEvent[3].Normal;
            info.DeviceCameraMotionDetectAbnor = (uint)m_lstCntEvent[3].Abnormal;
            info.DeviceCameraMotionDetectETC = (uint)m_lstCntEvent[3].Etc;
            info.DeviceCameraMotionDetectLog = (uint)m_lstCntEvent[3].Log;
            info.DeviceCameraMotionDetectTotal = (uint)m_lstCntEvent[3].Total;

            info.DeviceCameraAudioDetectNew = (uint)m_lstCntEvent[4].New;
            info.DeviceCameraAudioDetectNormal = (uint)m_lstCntEvent[4].Normal;
            info.DeviceCameraAudioDetectAbnor = (uint)m_lstCntEvent[4].Abnormal;
            info.DeviceCameraAudioDetectETC = (uint)m_lstCntEvent[4].Etc;
            info.DeviceCameraAudioDetectLog = (uint)m_lstCntEvent[4].Log;
            info.DeviceCameraAudioDetectTotal = (uint)m_lstCntEvent[4].Total;

            // Index 5 is the grouped signal bucket, so these video loss fields count all five
            // camera signal types together.
            info.DeviceCameraVideoLossNew = (uint)m_lstCntEvent[5].New;
            info.DeviceCameraVideoLossNormal = (uint)m_lstCntEvent[5].Normal;
            info.DeviceCameraVideoLossAbnor = (uint)m_lstCntEvent[5].Abnormal;
            info.DeviceCameraVideoLossETC = (uint)m_lstCntEvent[5].Etc;
            info.DeviceCameraVideoLossLog = (uint)m_lstCntEvent[5].Log;
            info.DeviceCameraVideoLossTotal = (uint)m_lstCntEvent[5].Total;

            info.DeviceCameraVAPassingNew       = (uint)m_lstCntEvent[6].New;
            info.DeviceCameraVAPassingNormal    = (uint)m_lstCntEvent[6].Normal;
            info.DeviceCameraVAPassingAbnor     = (uint)m_lstCntEvent[6].Abnormal;
            info.DeviceCameraVAPassingETC       = (uint)m_lstCntEvent[6].Etc;
            info.DeviceCameraVAPassingLog       = (uint)m_lstCntEvent[6].Log;
            info.DeviceCameraVAPassingTotal     = (uint)m_lstCntEvent[6].Total;

            info.DeviceCameraVAEnteringNew      = (uint)m_lstCntEvent[7].New;
            info.DeviceCameraVAEnteringNormal   = (uint)m_lstCntEvent[7].Normal;
            info.DeviceCameraVAEnteringAbnor    = (uint)m_lstCntEvent[7].Abnormal;
            info.DeviceCameraVAEnteringETC      = (uint)m_lstCntEvent[7].Etc;
            info.DeviceCameraVAEnteringLog      = (uint)m_lstCntEvent[7].Log;
            info.DeviceCameraVAEnteringTotal    = (uint)m_lstCntEvent[7].Total;
            
            info.DeviceCameraVAExitingNew       = (uint)m_lstCntEvent[8].New;
            info.DeviceCameraVAExitingNormal    = (uint)m_lstCntEvent[8].Normal;
            info.DeviceCameraVAExitingAbnor     = (uint)m_lstCntEvent[8].Abnormal;
            info.DeviceCameraVAExitingETC       = (uint)m_lstCntEvent[8].Etc;
            info.DeviceCameraVAExitingLog       = (uint)m_lstCntEvent[8].Log;
            info.DeviceCameraVAExitingTotal     = (uint)m_lstCntEvent[8].Total;

            info.DeviceCameraVADisappearNew     = (uint)m_lstCntEvent[9].New;
            info.DeviceCameraVADisappearNormal  = (uint)m_lstCntEvent[9].Normal;
            info.DeviceCameraVADisappearAbnor   = (uint)m_lstCntEvent[9].Abnormal;
            info.DeviceCameraVADisappearETC     = (uint)m_lstCntEvent[9].Etc;
            info.DeviceCameraVADisappearLog     = (uint)m_lstCntEvent[9].Log;
            info.DeviceCameraVADisappearTotal   = (uint)m_lstCntEvent[9].Total;

            info.DeviceCameraVASCNew            = (uint)m_lstCntEvent[10].New;
            info.DeviceCameraVASCNormal         = (uint)m_lstCntEvent[10].Normal;
            info.DeviceCameraVASCAbnor          = (uint)m_lstCntEvent[10].Abnormal;
            info.DeviceCameraVASCETC            = (uint)m_lstCntEvent[10].Etc;
            info.DeviceCameraVASCLog            = (uint)m_lstCntEvent[10].Log;
            info.DeviceCameraVASCTotal          = (uint)m_lstCntEvent[10].Total;

            info.DeviceCameraVATrackingNew      = (uint)m_lstCntEvent[11].New;
            info.DeviceCameraVATrackingNormal   = (uint)m_lstCntEvent[11].Normal;
            info.DeviceCameraVATrackingAbnor    = (uint)m_lstCntEvent[11].Abnormal;
            info.DeviceCameraVATrackingETC      = (uint)m_lstCntEvent[11].Etc;
            info.DeviceCameraVATrackingLog      = (uint)m_lstCntEvent[11].Log;
            info.DeviceCameraVATrackingTotal    = (uint)m_lstCntEvent[11].Total;

            info.DeviceCameraVAFDNew            = (uint)m_lstCntEvent[12].New;
            info.DeviceCameraVAFDNormal         = (uint)m_lstCntEvent[12].Normal;
            info.DeviceCameraVAFDAbnor          = (uint)m_lstCntEvent[12].Abnormal;
            info.DeviceCameraVAFDETC            = (uint)m_lstCntEvent[12].Etc;
            info.DeviceCameraVAFDLog            = (uint)m_lstCntEvent[12].Log;
            info.DeviceCameraVAFDTotal          = (uint)m_lstCntEvent[12].Total;

            info.DeviceSensorNew                = (uint)m_lstCntEvent[13].New;
            info.DeviceSensorNormal             = (uint)m_lstCntEvent[13].Normal;
            info.DeviceSensorAbnor              = (uint)m_lstCntEvent[13].Abnormal;
            info.DeviceSensorETC                = (uint)m_lstCntEvent[13].Etc;
            info.DeviceSensorLog                = (uint)m_lstCntEvent[13].Log;
            info.DeviceSensorTotal              = (uint)m_lstCntEvent[13].Total;

            info.DeviceAlarmOutNew              = (uint)m_lstCntEvent[14].New;
            info.DeviceAlarmOutNormal           = (uint)m_lstCntEvent[14].Normal;
            info.DeviceAlarmOutAbnor            = (uint)m_lstCntEvent[14].Abnormal;
            info.DeviceAlarmOutETC              = (uint)m_lstCntEvent[14].Etc;
            info.DeviceAlarmOutLog              = (uint)m_lstCntEvent[14].Log;
            info.DeviceAlarmOutTotal            = (uint)m_lstCntEvent[14].Total;
            //--------------------------------------------------------------------
            info.CameraSystemNew                = (uint)m_lstCntEvent[15].New;
            info.CameraSystemNormal             = (uint)m_lstCntEvent[15].Normal;
            info.CameraSystemAbnor              = (uint)m_lstCntEvent[15].Abnormal;
            info.CameraSystemETC                = (uint)m_lstCntEvent[15].Etc;
            info.CameraSystemLog                = (uint)m_lstCntEvent[15].Log;
            info.CameraSystemTotal              = (uint)m_lstCntEvent[15].Total;

            // Indices 16 to 18 hold the HA, access and door buckets, whose types came from the
            // event table when Init ran.
            info.HANew                          = (uint)m_lstCntEvent[16].New;
            info.HANormal                       = (uint)m_lstCntEvent[16].Normal;
            info.HAAbnor                        = (uint)m_lstCntEvent[16].Abnormal;
            info.HAETC                          = (uint)m_lstCntEvent[16].Etc;
            info.HALog                          = (uint)m_lstCntEvent[16].Log;
            info.HATotal                        = (uint)m_lstCntEvent[16].Total;

            info.AcsNew                         = (uint)m_lstCntEvent[17].New;
            info.AcsNormal                      = (uint)m_lstCntEvent[17].Normal;
            info.AcsAbnor                       = (uint)m_lstCntEvent[17].Abnormal;
            info.AcsETC                         = (uint)m_lstCntEvent[17].Etc;
            info.AcsLog                         = (uint)m_lstCntEvent[17].Log;
            info.AcsTotal                       = (uint)m_lstCntEvent[17].Total;
            
            info.DoorNew                        = (uint)m_lstCntEvent[18].New;
            info.DoorNormal                     = (uint)m_lstCntEvent[18].Normal;
            info.DoorAbnor                      = (uint)m_lstCntEvent[18].Abnormal;
            info.DoorETC                        = (uint)m_lstCntEvent[18].Etc;
            info.DoorLog                        = (uint)m_lstCntEvent[18].Log;
            info.DoorTotal                      = (uint)m_lstCntEvent[18].Total;

            info.VA_ZONE_DWELLTIMENew           = (uint)m_lstCntEvent[19].New;
            info.VA_ZONE_DWELLTIMENormal        = (uint)m_lstCntEvent[19].Normal;
            info.VA_ZONE_DWELLTIMEAbnor         = (uint)m_lstCntEvent[19].Abnormal;
            info.VA_ZONE_DWELLTIMEETC           = (uint)m_lstCntEvent[19].Etc;
            info.VA_ZONE_DWELLTIMELog           = (uint)m_lstCntEvent[19].Log;
            info.VA_ZONE_DWELLTIMETotal         = (uint)m_lstCntEvent[19].Total;

            info.VA_ZONE_OCCUPANCYNew           = (uint)m_lstCntEvent[20].New;
            info.VA_ZONE_OCCUPANCYNormal        = (uint)m_lstCntEvent[20].Normal;
            info.VA_ZONE_OCCUPANCYAbnor         = (uint)m_lstCntEvent[20].Abnormal;
            info.VA_ZONE_OCCUPANCYETC           = (uint)m_lstCntEvent[20].Etc;
            info.VA_ZONE_OCCUPANCYLog           = (uint)m_lstCntEvent[20].Log;
            info.VA_ZONE_OCCUPANCYTotal         = (uint)m_lstCntEvent[20].Total;
            
            info.IntrusionNew                   = (uint)m_lstCntEvent[21].New;
            info.IntrusionNormal                = (uint)m_lstCntEvent[21].Normal;
            info.IntrusionAbnor                 = (uint)m_lstCntEvent[21].Abnormal;
            info.IntrusionETC                   = (uint)m_lstCntEvent[21].Etc;
            info.IntrusionLog                   = (uint)m_lstCntEvent[21].Log;
            info.IntrusionTotal                 = (uint)m_lstCntEvent[21].Total;

            info.EposNew                        = (uint)m_lstCntEvent[22].New;
            info.EposNormal                     = (uint)m_lstCntEvent[22].Normal;
            info.EposAbnor                      = (uint)m_lstCntEvent[22].Abnormal;
            info.EposETC                        = (uint)m_lstCntEvent[22].Etc;
            info.EposLog                        = (uint)m_lstCntEvent[22].Log;
            info.EposTotal                      = (uint)m_lstCntEvent[22].Total;

            info.DefocusedNew                   = (uint)m_lstCntEvent[23].New;
            info.DefocusedNormal                = (uint)m_lstCntEvent[23].Normal;
            info.DefocusedAbnor                 = (uint)m_lstCntEvent[23].Abnormal;
            info.DefocusedETC                   = (uint)m_lstCntEvent[23].Etc;
            info.DefocusedLog                   = (uint)m_lstCntEvent[23].Log;
            info.DefocusedTotal                 = (uint)m_lstCntEvent[23].Total;
            
            info.AssetProtectionNew             = (uint)m_lstCntEvent[24].New;
            info.AssetProtectionNormal          = (uint)m_lstCntEvent[24].Normal;
            info.AssetProtectionAbnor           = (uint)m_lstCntEvent[24].Abnormal;
            info.AssetProtectionETC             = (uint)m_lstCntEvent[24].Etc;
            info.AssetProtectionLog             = (uint)m_lstCntEvent[24].Log;
            info.AssetProtectionTotal           = (uint)m_lstCntEvent[24].Total;

            info.CameraTemperingNew             = (uint)m_lstCntEvent[25].New;
            info.CameraTemperingNormal          = (uint)m_lstCntEvent[25].Normal;
            info.CameraTemperingAbnor           = (uint)m_lstCntEvent[25].Abnormal;
            info.CameraTemperingETC             = (uint)m_lstCntEvent[25].Etc;
            info.CameraTemperingLog             = (uint)m_lstCntEvent[25].Log;
            info.CameraTemperingTotal           = (uint)m_lstCntEvent[25].Total;

            info.CrowdDetectionNew              = (uint)m_lstCntEvent[26].New;
            info.CrowdDetectionNormal           = (uint)m_lstCntEvent[26].Normal;
            info.CrowdDetectionAbnor            = (uint)m_lstCntEvent[26].Abnormal;
            info.CrowdDetectionETC              = (uint)m_lstCntEvent[26].Etc;
            info.CrowdDetectionLog              = (uint)m_lstCntEvent[26].Log;
            info.CrowdDetectionTotal            = (uint)m_lstCntEvent[26].Total;

            // Index 27 combines both loitering types.
            info.LoiteringNew                   = (uint)m_lstCntEvent[27].New;
            info.LoiteringNormal                = (uint)m_lstCntEvent[27].Normal;
            info.LoiteringAbnor                 = (uint)m_lstCntEvent[27].Abnormal;
            info.LoiteringETC                   = (uint)m_lstCntEvent[27].Etc;
            info.LoiteringLog                   = (uint)m_lstCntEvent[27].Log;
            info.LoiteringTotal                 = (uint)m_lstCntEvent[27].Total;

            // These fields come from the VA_OCCUPANCY bucket at index 28, not from the zone
            // occupancy bucket at index 20.
            info.OccupancyNew                   = (uint)m_lstCntEvent[28].New;
            info.OccupancyNormal                = (uint)m_lstCntEvent[28].Normal;
            info.OccupancyAbnor                 = (uint)m_lstCntEvent[28].Abnormal;
            info.OccupancyETC                   = (uint)m_lstCntEvent[28].Etc;
            info.OccupancyLog                   = (uint)m_lstCntEvent[28].Log;
            info.OccupancyTotal                 = (uint)m_lstCntEvent[28].Total;

            info.StoppedVehicleNew              = (uint)m_lstCntEvent[29].New;
            info.StoppedVehicleNormal           = (uint)m_lstCntEvent[29].Normal;
            info.StoppedVehicleAbnor            = (uint)m_lstCntEvent[29].Abnormal;
            info.StoppedVehicleETC              = (uint)m_lstCntEvent[29].Etc;
            info.StoppedVehicleLog              = (uint)m_lstCntEvent[29].Log;
            info.StoppedVehicleTotal            = (uint)m_lstCntEvent[29].Total;

            info.SuspiciousObjectNew            = (uint)m_lstCntEvent[30].New;
            info.SuspiciousObjectNormal         = (uint)m_lstCntEvent[30].Normal;
            info.SuspiciousObjectAbnor          = (uint)m_lstCntEvent[30].Abnormal;
            info.SuspiciousObjectETC            = (uint)m_lstCntEvent[30].Etc;
            info.SuspiciousObjectLog            = (uint)m_lstCntEvent[30].Log;
            info.SuspiciousObjectTotal          = (uint)m_lstCntEvent[30].Total;

            info.ThermalCameraNew               = (uint)m_lstCntEvent[31].New;
            info.ThermalCameraNormal            = (uint)m_lstCntEvent[31].Normal;
            info.ThermalCameraAbnor             = (uint)m_lstCntEvent[31].Abnormal;
            info.ThermalCameraETC               = (uint)m_lstCntEvent[31].Etc;
            info.ThermalCameraLog               = (uint)m_lstCntEvent[31].Log;
            info.ThermalCameraTotal             = (uint)m_lstCntEvent[31].Total;

            info.VehicleTailGatingNew           = (uint)m_lstCntEvent[32].New;
            info.VehicleTailGatingNormal        = (uint)m_lstCntEvent[32].Normal;
            info.VehicleTailGatingAbnor         = (uint)m_lstCntEvent[32].Abnormal;
            info.VehicleTailGatingETC           = (uint)m_lstCntEvent[32].Etc;
            info.VehicleTailGatingLog           = (uint)m_lstCntEvent[32].Log;
            info.VehicleTailGatingTotal         = (uint)m_lstCntEvent[32].Total;

            info.IntercomNew                    = (uint)m_lstCntEvent[33].New;
            info.IntercomNormal                 = (uint)m_lstCntEvent[33].Normal;
            info.IntercomAbnor                  = (uint)m_lstCntEvent[33].Abnormal;
            info.IntercomETC                    = (uint)m_lstCntEvent[33].Etc;
            info.IntercomLog                    = (uint)m_lstCntEvent[33].Log;
            info.IntercomTotal                  = (uint)m_lstCntEvent[33].Total;

            info.FogDetectionNew                = (uint)m_lstCntEvent[34].New;
            info.FogDetectionNormal             = (uint)m_lstCntEvent[34].Normal;
            info.FogDetectionAbnor              = (uint)m_lstCntEvent[34].Abnormal;
            info.FogDetectionETC                = (uint)m_lstCntEvent[34].Etc;
            info.FogDetectionLog                = (uint)m_lstCntEvent[34].Log;
            info.FogDetectionTotal              = (uint)m_lstCntEvent[34].Total;

            // Index 35 is the last entry Init adds, so this block ends the one-to-one mapping.
            info.IVintrusionNew                 = (uint)m_lstCntEvent[35].New;
            info.IVintrusionNormal              = (uint)m_lstCntEvent[35].Normal;
            info.IVintrusionAbnor               = (uint)m_lstCntEvent[35].Abnormal;
            info.IVintrusionETC                 = (uint)m_lstCntEvent[35].Etc;
            info.IVintrusionLog                 = (uint)m_lstCntEvent[35].Log;
            info.IVintrusionTotal               = (uint)m_lstCntEvent[35].Total;
        }

        /// <summary>
        /// Counts one log in two steps. It first finds the bucket that lists the log's exact type,
        /// or else a category bucket, then raises counters chosen by status and keyword. For
        /// example, a LOG_TYPE_VA_EXIT log with status NEW matches index 8 in the first scan, so
        /// that bucket's m_nNew goes up by one. This is the bucket MatchingCount copies into the
        /// DeviceCameraVAExiting fields.
        /// </summary>
        public void AddLog(Log logInfo)
        {
            // bIsExist records whether the exact-type scan succeeded. nLstPos starts at 0 and
            // stays there if no later scan finds its target.
            bool bIsExist = false;
            int nLstPos = 0;
            // A linear scan in which the first accepting bucket wins. A type listed in two buckets
            // is therefore only ever counted in the earlier one, so bucket order matters here as
            // well as in MatchingCount.
            for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
            {
                if (m_lstCntEvent[nCnt].IsLogType(logInfo.m_nType))
                {
                    nLstPos = nCnt;
                    bIsExist = true;
                    break;
                }
            }

            // Reached only when no bucket lists the type. The category checks are tried in the
            // order written, and the first one that returns true decides. Each branch then scans
            // for the bucket holding that category's representative type. If no bucket holds it,
            // nLstPos stays 0 and the count goes to the bucket at index 0.
            if (bIsExist == false)
            {
                // Camera logs and device logs both fall back to the LOG_TYPE_DEVICE_NORMAL bucket,
                // which is index 2 after Init. For example, a confirmed camera log with keyword
                // "1" adds to that bucket's confirmed and normal counts.
                if (EventViewerEventMap.IsCameraType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_DEVICE_NORMAL))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsDeviceType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_DEVICE_NORMAL))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsSensorType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_SENSOR_MAKE))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsAlarmOutType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_ALARMOUT_MAKE))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsUserType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_USER_NORMAL))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsSystemType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_SYSTEM_NORMAL))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsHAType(logInfo.m_nType))
                {
                    // The representative type comes from the HA unit list Init read from the event
                    // table, so this search succeeds only if the table lists that type.
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_HA_IN_SIGNAL_DETECT_ON_AUTO))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsAcsType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_ACS_GRANTED_BY_ID))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsDoorType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_DOOR_NORMAL))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsIntrusionDetectType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_MW_PIR_DETECT))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsEposType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        // The EPOS bucket built in Init lists LOG_TYPE_EPOS.
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_EPOS))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else if (EventViewerEventMap.IsIntercomEventType(logInfo.m_nType))
                {
                    for (int nCnt = 0; nCnt < m_lstCntEvent.Count; nCnt++)
                    {
                        // Accepts a bucket holding any of the six intercom types. Init puts all
                        // six in the Intercom bucket, so the first of these tests already finds
                        // it.
                        if (m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_INTERCOM_CALL) || m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_INTERCOM_CALLING) || m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_INTERCOM_ANSWERING) || m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_INTERCOM_ENDING) || m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_INTERCOM_ANSWER) || m_lstCntEvent[nCnt].IsLogType(LOG_TYPE.LOG_TYPE_INTERCOM_END))
                        {
                            nLstPos = nCnt;
                            break;
                        }
                    }
                }
                else
                {
                    // A log that matches no bucket and no category is dropped, and no counter
                    // changes.
                    return;
                }
            }
            // With an empty list both scans fail and nLstPos is still 0. Returning here keeps the
            // counter updates below from indexing an empty list.
            if (m_lstCntEvent.Count == 0)
            {
                return;
            }
            // A NEW log raises only m_nNew and leaves the confirmed and keyword counts alone.
            if (logInfo.m_nStatus == CONFIRM_STATUS.NEW)
            {
                m_lstCntEvent[nLstPos].m_nNew++;
            }
            else if (logInfo.m_nStatus == CONFIRM_STATUS.CONFIRMED)
            {
                // A confirmed log always raises m_nConfirmed and exactly one of normal, abnormal
                // or etc. For example, keyword "2" adds one to both m_nConfirmed and m_nAbnormal.
                m_lstCntEvent[nLstPos].m_nConfirmed++;

                // This is exact string equality, so a null keyword, an empty keyword or any text
                // other than "1" or "2" falls through to m_nEtc.
                if (logInfo.m_strKeyword == "1")
                {
                    m_lstCntEvent[nLstPos].m_nNormal++;
                }
                else if (logInfo.m_strKeyword == "2")
                {
                    m_lstCntEvent[nLstPos].m_nAbnormal++;
                }
                else
                {
                    m_lstCntEvent[nLstPos].m_nEtc++;
                }
            }
            else
            {
                // Every status other than NEW and CONFIRMED is counted in m_nLog, whichever
                // keyword the log carries.
                m_lstCntEvent[nLstPos].m_nLog++;
            }
        }
    }
}
