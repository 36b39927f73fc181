using CommonLib;
using CommonLib.Channels;
using CommonLib.Control;

namespace CommonCustomControlLib.CustomControls.Event
{
    /// <summary>
    /// Sorts log types into the event viewer's families (user, system, device, camera, sensor,
    /// alarm out, HA, access control, door, intrusion detection, EPOS, intercom). A type the event
    /// table holds belongs to the family of its unit type; any other type by the range of its code
    /// (LOG_TYPE: USER 1000, SYSTEM 2000, DEVICE 3000, CAMERA 4000, SENSOR 5000 with INTRUSION_DETECT
    /// from 5500, ALARM_OUT 6000, HIGH_AVAILABILITY 7000, ACCESS_CONTROL 8000 with AC_DOOR from 8100
    /// and the STENTOFON intercom from 8200, VA 9000 (camera analytics), EPOS from 9100).
    /// </summary>
    public class EventViewerEventMap
    {
        private enum Family { None, User, System, Device, Camera, Sensor, AlarmOut, HA, Acs, Door, IntrusionDetect, Epos, Intercom }

        private static Family GetFamily(LOG_TYPE nLogType)
        {
            EventInfo info = DataCenter.GetInstance().EvtTable.Get(nLogType);
            if (info != null)
            {
                switch (info.m_nUnitType)
                {
                    case UNIT_TYPE.USER: return Family.User;
                    case UNIT_TYPE.MGMT_SERVER:
                    case UNIT_TYPE.SYSTEM: return Family.System;
                    case UNIT_TYPE.DEVICE: return Family.Device;
                    case UNIT_TYPE.CAMERA:
                    case UNIT_TYPE.VIDEO:
                    case UNIT_TYPE.UNIT_CAMERA:
                    case UNIT_TYPE.EVENT_CAMERA: return Family.Camera;
                    case UNIT_TYPE.ALARM_IN:
                    case UNIT_TYPE.SENSOR:
                    case UNIT_TYPE.UNIT_SENSOR:
                    case UNIT_TYPE.EVENT_SENSOR: return Family.Sensor;
                    case UNIT_TYPE.ALARM_OUT: return Family.AlarmOut;
                    case UNIT_TYPE.HA_SERVER:
                    case UNIT_TYPE.UNIT_TYPE_HA_SENSOR_INPUT: return Family.HA;
                    case UNIT_TYPE.ACS:
                    case UNIT_TYPE.UNIT_TYPE_ACCESS_CONTROL: return Family.Acs;
                    case UNIT_TYPE.DOOR:
                    case UNIT_TYPE.UNIT_TYPE_DOOR: return Family.Door;
                    case UNIT_TYPE.INTRUSION_DETECTION_SYSTEM: return Family.IntrusionDetect;
                    case UNIT_TYPE.EPOS:
                    case UNIT_TYPE.UNIT_TYPE_EPOS:
                    case UNIT_TYPE.EVENT_EPOS: return Family.Epos;
                    case UNIT_TYPE.INTERCOM: return Family.Intercom;
                }
            }

            uint code = (uint)nLogType;
            if (code >= 1000 && code < 2000) return Family.User;
            if (code >= 2000 && code < 3000) return Family.System;
            if (code >= 3000 && code < 4000) return Family.Device;
            if (code >= 4000 && code < 5000) return Family.Camera;
            if (code >= 5000 && code < 5500) return Family.Sensor;
            if (code >= 5500 && code < 6000) return Family.IntrusionDetect;
            if (code >= 6000 && code < 7000) return Family.AlarmOut;
            if (code >= 7000 && code < 8000) return Family.HA;
            if (code >= 8000 && code < 8100) return Family.Acs;
            if (code >= 8100 && code < 8200) return Family.Door;
            if (code >= 8200 && code < 8300) return Family.Intercom;
            if (code >= 9000 && code < 9100) return Family.Camera;
            if (code >= 9100 && code < 9200) return Family.Epos;
            return Family.None;
        }

        public static bool IsUserType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.User; }
        public static bool IsSystemType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.System; }
        public static bool IsDeviceType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.Device; }
        public static bool IsCameraType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.Camera; }
        public static bool IsSensorType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.Sensor; }
        public static bool IsAlarmOutType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.AlarmOut; }
        public static bool IsHAType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.HA; }
        public static bool IsAcsType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.Acs; }
        public static bool IsDoorType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.Door; }
        public static bool IsIntrusionDetectType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.IntrusionDetect; }
        public static bool IsEposType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.Epos; }
        public static bool IsIntercomEventType(LOG_TYPE nLogType) { return GetFamily(nLogType) == Family.Intercom; }
    }
}
