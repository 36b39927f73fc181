/*
 * Supplies the caption texts and the grouped event counts used to build an event report.
 * ReportText holds each caption as a mutable string field with a Korean or English default and
 * exposes it through a get/set property. ApplyMultipleLanguage overwrites most captions from
 * Language lookups and from the confirm-type names in DataCenter's SysInfo. InitText clears the
 * per-search values between reports. CountEvent holds the New, Confirmed and Log counts, plus a
 * normal/abnormal/etc breakdown, for one named event together with its log types. CALDAVIOEvent,
 * DeviceEvent, CameraEvent and AllEvent each build a fresh list by filtering the shared
 * CountEventValue.GetLst entries on those log types.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Channels;
using System.Windows.Forms;
using CommonCustomControlLib.CustomControls.Event;

namespace ReportLib
{
    /// <summary>
    /// Caption store for one report. Fields start with built-in defaults, so the report has text
    /// even if ApplyMultipleLanguage is never called. After that call, values come from Language
    /// lookups except where a literal is reassigned. Setters let callers override a single caption,
    /// but a later ApplyMultipleLanguage call overwrites most of those overrides again.
    /// </summary>
    public class ReportText : ReportInfo
    {
        /// <summary>
        /// CALDAVIO is reassigned to this same literal by ApplyMultipleLanguage, so it never
        /// changes with the language. The user, system and HA captions are localized.
        /// </summary>
        private string CALDAVIO = "CALDAVIO";
        private string CALDAVIO_User = "사용자";
        private string CALDAVIO_System = "시스템";
        private string CALDAVIO_HA = "고가용성";

        /// <summary>
        /// Acs_Event, Door_Event and Intrusion_Detect are localized by ApplyMultipleLanguage. The
        /// two VA zone captions are not touched there and keep their English defaults unless set
        /// through their properties.
        /// </summary>
        private string Acs_Event = "AccessControl";
        private string Door_Event = "Door";
        private string Intrusion_Detect = "Intrusion_Detect";
        private string VA_ZONE_DWELLTIME_Event = "VA Dwell Time";
        private string VA_ZONE_OCCUPANCY_Event = "VA Occupancy";

        /// <summary>
        /// Device and camera captions. Device_Camera_system has no language key of its own;
        /// ApplyMultipleLanguage rebuilds it from Device_Camera and Device_System.
        /// </summary>
        private string Device = "디바이스";
        private string Device_System = "시스템";
        private string Device_Camera = "카메라";
        private string Device_Camera_system = "카메라 시스템";
        private string Device_Camera_VideoLoss = "비디오 로스";
        private string Device_Camera_Motion = "움직임 감지";
        private string Device_Camera_Pass = "통과";
        private string Device_Camera_In = "들어감";
        private string Deviec_Camera_Out = "나감";
        private string Device_Camera_Income_Outcome = "나타남/사라짐";
        private string Device_Camera_Tempering = "탬퍼링";
        private string Device_Camera_Face = "얼굴인식";
        private string Device_Camera_IV = "지능형 영상 분석";
        private string Device_Camera_Audio_Detect = "오디오 감지";
        private string Device_Camera_Tracking = "추적";
        /// <summary>
        /// ApplyMultipleLanguage resets Defocused and the analytics captions from AssetProtection
        /// to VehicleTailGating to these English literals on every call. The one exception is
        /// Device_Camera_Loitering, which is localized.
        /// </summary>
        private string Device_Camera_Defocused = "Defocused";
        private string Device_Sensor = "센서";
        private string Device_AlarmOut = "알람아웃";
        private string Device_Camera_AssetProtection = "AssetProtection";
        private string Device_CameraTempering = "CameraTempering";
        private string Device_Camera_CrowdDection = "CrowdDection";
        private string Device_Camera_Loitering = "Loitering";
        private string Device_Camera_Occupany = "Occupany";
        private string Device_Camera_StoppedVehicle = "StoppedVehicle";
        private string Device_Camera_SuspiciousObject = "SuspiciousObject";
        private string Device_Camera_ThermalCamera = "ThermalCamera";
        private string Device_Camera_VehicleTailGating = "VehicleTailGating";

        /// <summary>
        /// Event and the New and Confirmed state captions are all localized by
        /// ApplyMultipleLanguage.
        /// </summary>
        private string Event = "Event";
        private string New = "New";
        private string Confirmed = "Confirmed";

        /// <summary>
        /// ApplyMultipleLanguage fills these either from language texts or from the first three
        /// configured confirm types, so their final values depend on system configuration.
        /// </summary>
        private string Normal = "정상";
        private string AbNormal = "비정상";
        private string Etc = "기타";

        /// <summary>
        /// Log and Total are localized. Epos is reset to its literal through StrEpos. The Intercom
        /// captions are not touched by ApplyMultipleLanguage and keep whatever was set.
        /// </summary>
        private string Log = "로그";
        private string Total = "전체";
        private string Epos = "EPOS";
        private string Intercom = "Intercom";
        private string Intercom_Call_Connect = "Intercom call connect";
        private string Intercom_Call_Disonnect = "Intercom call disconnect";
        private string Intercom_Call_Request = "Intercom call request";
        private string Intercom_Busy = "Intercom busy";
        private string Intercom_Free = "Intercom free";

        private string DAT_START = "DAT 시작";
        private string DAT_END = "DAT 종료";

        private string Fog_Detection = "Fog Detection";

        private string IV_intrusion = "IV_intrusion";

        /// <summary>
        /// Each Str* property is a plain get/set over the field above. A set value is overwritten
        /// if ApplyMultipleLanguage runs afterwards and that caption is one it assigns.
        /// </summary>
        public string StrCALDAVIO
        {
            get { return CALDAVIO; }
            set { CALDAVIO = value; }
        }

        public string StrCALDAVIO_User
        {
            get { return CALDAVIO_User; }
            set { CALDAVIO_User = value; }
        }

        public string StrCALDAVIO_System
        {
            get { return CALDAVIO_System; }
            set { CALDAVIO_System = value; }
        }
        /// <summary>
        /// Str_HA wraps the CALDAVIO_HA field even though the property name drops the CALDAVIO
        /// prefix.
        /// </summary>
        public string Str_HA
        {
            get { return CALDAVIO_HA; }
            set { CALDAVIO_HA = value; }
        }

        public string Str_ACS
        {
            get { return Acs_Event; }
            set { Acs_Event = value; }
        }

        public string Str_Door
        {
            get { return Door_Event; }
            set { Door_Event = value; }
        }

        public string Str_Intrusion_Detect
        {
            get { return Intrusion_Detect; }
            set { Intrusion_Detect = value; }
        }

        public string Str_Intercom
        {
            get { return Intercom; }
            set { Intercom = value; }
        }

        public string Str_Intercom_Call_Connect
        {
            get { return Intercom_Call_Connect; }
            set { Intercom_Call_Connect = value; }
        }

        public string Str_Intercom_Call_Disonnect
        {
            get { return Intercom_Call_Disonnect; }
            set { Intercom_Call_Disonnect = value; }
        }

        public string Str_Intercom_Call_Request
        {
            get { return Intercom_Call_Request; }
            set { Intercom_Call_Request = value; }
        }

        public string Str_Intercom_Busy
        {
            get { return Intercom_Busy; }
            set { Intercom_Busy = value; }
        }

        public string Str_Intercom_Free
        {
            get { return Intercom_Free; }
            set { Intercom_Free = value; }
        }

        public string Str_DAT_START
        {
            get { return DAT_START; }
            set { DAT_START = value; }
        }

        public string Str_DAT_END
        {
            get { return DAT_END; }
            set { DAT_END = value; }
        }

        public string Str_Fog_Detection
        {
            get { return Fog_Detection; }
            set { Fog_Detection = value; }
        }

        public string Str_IV_Intrusion
        {
            get { return IV_intrusion; }
            set { IV_intrusion = value; }
        }

        public string Str_VA_ZONE_DWELLTIME_Event
        {
            get { return VA_ZONE_DWELLTIME_Event; }
            set { VA_ZONE_DWELLTIME_Event = value; }
        }

        public string Str_VA_ZONE_OCCUPANCY_Event
        {
            get { return VA_ZONE_OCCUPANCY_Event; }
            set { VA_ZONE_OCCUPANCY_Event = value; }
        }

        public string StrDevice
        {
            get { return Device; }
            set { Device = value; }
        }

        /// <summary>
        /// StrDevice_System and StrCALDAVIO_System use separate fields, so setting one does not
        /// change the other, even though ApplyMultipleLanguage gives both the same text.
        /// </summary>
        public string StrDevice_System
        {
            get { return Device_System; }
            set { Device_System = value; }
        }
        public string StrDevice_Camera
        {
            get { return Device_Camera; }
            set { Device_Camera = value; }
        }
        /// <summary>
        /// After ApplyMultipleLanguage this holds Device_Camera, a space and Device_System. A value
        /// set here directly is replaced on the next language pass.
        /// </summary>
        public string StrDevice_Camera_System
        {
            get { return Device_Camera_system; }
            set { Device_Camera_system = value; }
        }
        public string StrDevice_Camera_VideoLoss
        {
            get { return Device_Camera_VideoLoss; }
            set { Device_Camera_VideoLoss = value; }
        }
        public string StrDevice_Camera_Motion
        {
            get { return Device_Camera_Motion; }
            set { Device_Camera_Motion = value; }
        }
        public string StrDevice_Camera_Pass
        {
            get { return Device_Camera_Pass; }
            set { Device_Camera_Pass = value; }
        }
        public string StrDevice_Camera_In
        {
            get { return Device_Camera_In; }
            set { Device_Camera_In = value; }
        }
        public string StrDeviec_Camera_Out
        {
            get { return Deviec_Camera_Out; }
            set { Deviec_Camera_Out = value; }
        }
        /// <summary>
        /// After ApplyMultipleLanguage this is the appearing and disappearing texts joined with
        /// nothing between them, unlike the slash in the Korean default.
        /// </summary>
        public string StrDevice_Camera_Income_Outcome
        {
            get { return Device_Camera_Income_Outcome; }
            set { Device_Camera_Income_Outcome = value; }
        }
        public string StrDevice_Camera_Tempering
        {
            get { return Device_Camera_Tempering; }
            set { Device_Camera_Tempering = value; }
        }
        public string StrDevice_Camera_Face
        {
            get { return Device_Camera_Face; }
            set { Device_Camera_Face = value; }
        }
        public string StrDevice_Camera_IV
        {
            get { return Device_Camera_IV; }
            set { Device_Camera_IV = value; }
        }
        public string StrDevice_Camera_Audio_Detect
        {
            get { return Device_Camera_Audio_Detect; }
            set { Device_Camera_Audio_Detect = value; }
        }
        public string StrDevice_Camera_Tracking
        {
            get { return Device_Camera_Tracking; }
            set { Device_Camera_Tracking = value; }
        }

        public string StrDevice_Sensor
        {
            get { return Device_Sensor; }
            set { Device_Sensor = value; }
        }


        public string StrDevice_AlarmOut
        {
            get { return Device_AlarmOut; }
            set { Device_AlarmOut = value; }
        }


        public string StrEvent
        {
            get { return Event; }
            set { Event = value; }
        }

        public string StrNew
        {
            get { return New; }
            set { New = value; }
        }

        public string StrConfirmed
        {
            get { return Confirmed; }
            set { Confirmed = value; }
        }

        /// <summary>
        /// StrNormal, StrAbNormal and StrEtc return whichever source ApplyMultipleLanguage last
        /// used: the language texts or the configured confirm-type names.
        /// </summary>
        public string StrNormal
        {
            get { return Normal; }
            set { Normal = value; }
        }

        public string StrAbNormal
        {
            get { return AbNormal; }
            set { AbNormal = value; }
        }

        public string StrEtc
        {
            get { return Etc; }
            set { Etc = value; }
        }

        public string StrLog
        {
            get { return Log; }
            set { Log = value; }
        }

        public string StrTotal
        {
            get { return Total; }
            set { Total = value; }
        }

        public string StrEpos
        {
            get { return Epos; }
            set { Epos = value; }
        }

        /// <summary>
        /// StrDefocused through StrVehicleTailGating read the Device_Camera_* fields. They do not
        /// read the inherited Defocused…VehicleTailGating members that ApplyMultipleLanguage also
        /// assigns, so the two sets can differ if one is changed alone.
        /// </summary>
        public string StrDefocused
        {
            get { return Device_Camera_Defocused; }
            set { Device_Camera_Defocused = value; }
        }

        public string StrAssetProtection
        {
            get { return Device_Camera_AssetProtection; }
            set { Device_Camera_AssetProtection = value; }
        }

        public string StrCameraTempering
        {
            get { return Device_CameraTempering; }
            set { Device_CameraTempering = value; }
        }

        public string StrCrowdDection
        {
            get { return Device_Camera_CrowdDection; }
            set { Device_Camera_CrowdDection = value; }
        }

        public string StrLoitering
        {
            get { return Device_Camera_Loitering; }
            set { Device_Camera_Loitering = value; }
        }

        public string StrOccupany
        {
            get { return Device_Camera_Occupany; }
            set { Device_Camera_Occupany = value; }
        }

        public string StrStoppedVehicle
        {
            get { return Device_Camera_StoppedVehicle; }
            set { Device_Camera_StoppedVehicle = value; }
        }

        public string StrSuspiciousObject
        {
            get { return Device_Camera_SuspiciousObject; }
            set { Device_Camera_SuspiciousObject = value; }
        }

        public string StrThermalCamera
        {
            get { return Device_Camera_ThermalCamera; }
            set { Device_Camera_ThermalCamera = value; }
        }

        public string StrVehicleTailGating
        {
            get { return Device_Camera_VehicleTailGating; }
            set { Device_Camera_VehicleTailGating = value; }
        }


        //////////////////////////////////////////////////////////////////////////
        public string ReportTitle
        {
            // ReportTitle and the properties after it wrap the m_str* fields declared further
            // down. Heading labels are localized, while the *Value and search-word fields hold
            // per-search input that InitText clears.
            get { return m_strReportTitle; }
            set { m_strReportTitle = value; }
        }
        public string CreateDate
        {
            get { return m_strCreateDate; }
            set { m_strCreateDate = value; }
        }
        public string SearchCondition
        {
            get { return m_strSearchCondition; }
            set { m_strSearchCondition = value; }
        }
        /// <summary>
        /// TimeCondition and TimeConditionValue start empty and are emptied again by InitText, so
        /// they stay empty for a report unless a caller sets them after the reset.
        /// </summary>
        public string TimeCondition
        {
            get { return m_strTimeCondition; }
            set { m_strTimeCondition = value; }
        }
        public string TimeConditionValue
        {
            get { return m_strTimeConditionValue; }
            set { m_strTimeConditionValue = value; }
        }
        /// <summary>
        /// Between and And are separator strings ("~" and "/"). Neither InitText nor
        /// ApplyMultipleLanguage touches them.
        /// </summary>
        public string Between
        {
            get { return m_strBetween; }
            set { m_strBetween = value; }
        }
        public string UserSearch
        {
            get { return m_strUserSearch; }
            set { m_strUserSearch = value; }
        }
        public string InsertedUserSearchWord
        {
            get { return m_strInsertedUserSearchWord; }
            set { m_strInsertedUserSearchWord = value; }
        }
        public string SearchStatus
        {
            get { return m_strSearchStatus; }
            set { m_strSearchStatus = value; }
        }
        public string SearchStatusValue
        {
            get { return m_strSearchStatusValue; }
            set { m_strSearchStatusValue = value; }
        }
        public string SearchSituation
        {
            get { return m_strSearchSituation; }
            set { m_strSearchSituation = value; }
        }
        public string SearchSituationValue
        {
            get { return m_strSearchSituationValue; }
            set { m_strSearchSituationValue = value; }
        }
        public string EventType
        {
            get { return m_strEventType; }
            set { m_strEventType = value; }
        }
        public string EventTypeValue
        {
            get { return m_strEventTypeValue; }
            set { m_strEventTypeValue = value; }
        }
        public string And
        {
            get { return m_strAnd; }
            set { m_strAnd = value; }
        }
        public string SearchResult
        {
            get { return m_strSearchResult; }
            set { m_strSearchResult = value; }
        }
        public string TotalResult
        {
            get { return m_strTotalResult; }
            set { m_strTotalResult = value; }
        }
        /// <summary>
        /// Of the event section headings, only this one is not reassigned by ApplyMultipleLanguage,
        /// so it keeps its English default unless set here.
        /// </summary>
        public string CALDAVIOEvent
        {
            get { return m_strCALDAVIOEvent; }
            set { m_strCALDAVIOEvent = value; }
        }
        public string DeviceEvent
        {
            get { return m_strDeviceEvent; }
            set { m_strDeviceEvent = value; }
        }
        public string CamEvent
        {
            get { return m_strCamEvent; }
            set { m_strCamEvent = value; }
        }
        public string ConfirmedEventResult
        {
            get { return m_strConfirmedEventResult; }
            set { m_strConfirmedEventResult = value; }
        }
        public string CALDAVIOConfirmedEvent
        {
            get { return m_strCALDAVIOConfirmedEvent; }
            set { m_strCALDAVIOConfirmedEvent = value; }
        }
        public string DeviceConfirmedEvent
        {
            get { return m_strDeviceConfirmedEvent; }
            set { m_strDeviceConfirmedEvent = value; }
        }
        public string CameraConfirmedEvent
        {
            get { return m_strCameraConfirmedEvent; }
            set { m_strCameraConfirmedEvent = value; }
        }
        /// <summary>
        /// First, Second, SecondDot1 and SecondDot2 are read-only section numbers. Nothing in this
        /// class writes their private fields after initialization, so they always return their
        /// initial values.
        /// </summary>
        public string First
        {
            get { return m_StrFirst; }
        }
        public string Second
        {
            get { return m_StrSecond; }
        }
        public string SecondDot1
        {
            get { return m_strSecond1; }
        }
        public string SecondDot2
        {
            get { return m_strSecond2; }
        }



        /// <summary>
        /// Defaults used until ApplyMultipleLanguage runs. The empty ones are per-search values
        /// that stay empty until a caller fills them.
        /// </summary>
        private string m_strReportTitle = "이벤트 리포트";
        private string m_strCreateDate = "생성 날짜";
        private string m_strSearchCondition = "검색 조건";
        private string m_strTimeCondition = "";
        private string m_strTimeConditionValue = "";
        private string m_strBetween = "~";
        private string m_strUserSearch = "사용자 검색";
        private string m_strInsertedUserSearchWord = "";
        private string m_strSearchStatus = "상태별 검색";
        private string m_strSearchStatusValue = "";
        private string m_strSearchSituation = "경보 상황 내역 검색";
        private string m_strSearchSituationValue = "";
        private string m_strEventType = "이벤트 종류";
        private string m_strEventTypeValue = "";
        private string m_strAnd = "/";
        private string m_strSearchResult = "검색 결과";
        private string m_strTotalResult = "전체 결과";
        private string m_strCALDAVIOEvent = "CALDAVIO Event";
        private string m_strDeviceEvent = "Devie Event";
        private string m_strCamEvent = "Camera Event";
        private string m_strConfirmedEventResult = "Comfirmed Event 결과";
        private string m_strCALDAVIOConfirmedEvent = "CALDAVIO Confirmed Event";
        private string m_strDeviceConfirmedEvent = "Device Confirmed Event";
        private string m_strCameraConfirmedEvent = "Camera Confirmed Event";

        private string m_StrFirst = "1.";
        private string m_StrSecond = "2.";
        private string m_strSecond1 = "2.1";
        private string m_strSecond2 = "2.2";





        #region public method
        /// <summary>
        /// Clears only the per-search values (time condition, user search word, status, situation
        /// and event type values) so the instance can be reused for the next report. Localized
        /// captions and separators are kept. Calling it twice has the same effect as calling it
        /// once.
        /// </summary>
        public void InitText()
        {
            m_strSearchStatusValue = "";
            m_strSearchSituationValue = "";
            m_strEventTypeValue = "";
            m_strInsertedUserSearchWord = "";
            m_strTimeConditionValue = "";
            m_strTimeCondition = "";
        }

        /// <summary>
        /// Reloads captions from Language.GetInstance() and from the confirm types in DataCenter's
        /// SysInfo, and can be run again after a language change. Each call overwrites the
        /// localized captions, including values set earlier through properties. It also resets
        /// several analytics captions to fixed literals.
        /// </summary>
        public void ApplyMultipleLanguage()
        {
            // CALDAVIO
            CALDAVIO = "CALDAVIO";
            // CALDAVIO_System and Device_System both come from IDS_CMS_SYSTEM, so they always show the
            // same text after this call.
            CALDAVIO_User = Language.GetInstance().GetText("IDS_CMS_USER");
            CALDAVIO_System = Language.GetInstance().GetText("IDS_CMS_SYSTEM");
            CALDAVIO_HA = Language.GetInstance().GetText("IDS_CMS_HA");

            // Device
            Device = Language.GetInstance().GetText("IDS_CMS_DEVICE");
            Device_System = Language.GetInstance().GetText("IDS_CMS_SYSTEM");
            Device_Camera = Language.GetInstance().GetText("IDS_CMS_CAMERA");
            Device_Camera_VideoLoss = Language.GetInstance().GetText("IDS_CMS_VIDEO_LOSS");
            Device_Camera_Motion = Language.GetInstance().GetText("IDS_CMS_MOTION_DETECT");
            Device_Camera_Pass = Language.GetInstance().GetText("IDS_CMS_PASSING");
            Device_Camera_In = Language.GetInstance().GetText("IDS_CMS_ENTERING");
            Deviec_Camera_Out = Language.GetInstance().GetText("IDS_CMS_EXTING");
            // No separator is inserted: if the two texts were "Appear" and "Disappear", the
            // caption would be "AppearDisappear".
            Device_Camera_Income_Outcome = Language.GetInstance().GetText("IDS_CMS_APPEARING") + Language.GetInstance().GetText("IDS_CMS_DISAPPEARING");
            Device_Camera_Tempering = Language.GetInstance().GetText("IDS_CMS_SCENE_CHANGE");
            Device_Camera_Face = Language.GetInstance().GetText("IDS_CMS_FACE_DETECTING");
            Device_Camera_IV = Language.GetInstance().GetText("IDS_CMS_IV");
            Device_Camera_Audio_Detect = Language.GetInstance().GetText("IDS_CMS_AUDIO_DETECT");
            Device_Camera_Tracking = Language.GetInstance().GetText("IDS_CMS_TRACKING");
            // These captions are reset to literals on every call, so a value set through
            // StrDefocused and the like is lost. Only Loitering is taken from the language.
            Device_Camera_Defocused = "Defocused";
			Device_Camera_AssetProtection = "AssetProtection";
            Device_CameraTempering = "CameraTempering";
            Device_Camera_CrowdDection = "CrowdDection";
            Device_Camera_Loitering = Language.GetInstance().GetText("IDS_CMS_LOITERING");
            Device_Camera_Occupany = "Occupany";
            Device_Camera_StoppedVehicle = "StoppedVehicle";
            Device_Camera_SuspiciousObject = "SuspiciousObject";
            Device_Camera_ThermalCamera = "ThermalCamera";
            Device_Camera_VehicleTailGating = "VehicleTailGating";
            Device_Sensor = Language.GetInstance().GetText("IDS_CMS_SENSOR");
            Device_AlarmOut = Language.GetInstance().GetText("IDS_CMS_ALARM_OUT");

            // event
            Event = Language.GetInstance().GetText("IDS_CMS_EVENT");
            New = Language.GetInstance().GetText("IDS_CMS_NEW");
            Confirmed = Language.GetInstance().GetText("IDS_CMS_EVENT_CONFIRMED");
            #region LANGUAGE_MULTI_COUNTORY

            // The confirm-type collection decides where Normal, AbNormal and Etc come from. An
            // empty collection falls back to the three language texts; otherwise the configured
            // names replace them by position.
            if (DataCenter.GetInstance().SysInfo.m_dicConfirmTypeItem.Count == 0)
            {
                Normal = Language.GetInstance().GetText("IDS_CMS_EVENT_NORMAL");
                AbNormal = Language.GetInstance().GetText("IDS_CMS_EVENT_ABNORMAL");
                Etc = Language.GetInstance().GetText("IDS_CMS_EVENT_ETC");
            }
            else
            {
                // Position counter over the enumeration: index 0 fills Normal, 1 fills AbNormal
                // and 2 fills Etc, and later items are skipped. With only two items, for example,
                // Etc is not assigned and keeps "기타" or whatever an earlier call or setter left in
                // it. Positions follow the collection's enumeration order, not the uint keys.
                int i = 0;
                foreach (KeyValuePair<uint, string> item in DataCenter.GetInstance().SysInfo.m_dicConfirmTypeItem)
                {
                    if (i == 0)
                    {
                        Normal = item.Value;
                    }
                    else if (i == 1)
                    {
                        AbNormal = item.Value;
                    }
                    else if (i == 2)
                    {
                        Etc = item.Value;
                    }
                    i++;
                }
                
            }

            #endregion

            Log = Language.GetInstance().GetText("IDS_CMS_LOG");
            Total = Language.GetInstance().GetText("IDS_CMS_ALL");
            // Report heading and search labels. These replace the Korean defaults held in the
            // m_str* fields.
            m_strReportTitle = Language.GetInstance().GetText("IDS_CMS_EVEN_REPORT");
            m_strCreateDate = Language.GetInstance().GetText("IDS_CMS_CREATE_DATE");
            m_strSearchCondition = Language.GetInstance().GetText("IDS_CMS_SEARCH_CONDITION");
            m_strUserSearch = Language.GetInstance().GetText("IDS_CMS_SEARCH_USER");
            m_strSearchStatus = Language.GetInstance().GetText("IDS_CMS_SEARCH_STATUS");
            m_strSearchSituation = Language.GetInstance().GetText("IDS_CMS_SEARCH_SITUATION");
            m_strEventType = Language.GetInstance().GetText("IDS_CMS_EVENT_TYPE");
            m_strSearchResult = Language.GetInstance().GetText("IDS_CMS_SEARCH_RESULT");
            m_strTotalResult = Language.GetInstance().GetText("IDS_CMS_ENTIRE_RESULT");
            m_strDeviceEvent = Language.GetInstance().GetText("IDS_CMS_DEVICE_EVENT");
            m_strCamEvent = Language.GetInstance().GetText("IDS_CMS_CAMERA_EVENT");
            m_strConfirmedEventResult = Language.GetInstance().GetText("IDS_CMS_CONFIRMED_EVENT_RESULT");
            m_strCALDAVIOConfirmedEvent = Language.GetInstance().GetText("IDS_CMS_CALDAVIO_CONFIRMED_EVENT");
            m_strDeviceConfirmedEvent = Language.GetInstance().GetText("IDS_CMS_DEVICE_CONFIRMED_EVENT");
            m_strCameraConfirmedEvent = Language.GetInstance().GetText("IDS_CMS_CAMERA_CONFIRMED_EVENT");
            // Built after Device_Camera and Device_System are looked up, so it uses this call's
            // texts; placed above those lines it would combine the previous values. For example,
            // "Camera" and "System" give "Camera System".
            Device_Camera_system = Device_Camera + " " + Device_System;

            // Access Control
            Acs_Event = Language.GetInstance().GetText("IDS_CMS_ACCESS_CONTROL");
            Door_Event = Language.GetInstance().GetText("IDS_CMS_DOOR");
            Intrusion_Detect = Language.GetInstance().GetText("IDS_CMS_ID_SYSTEM");

            // Epos
            StrEpos = "EPOS";
            // Defocused through VehicleTailGating here are not fields of this class, so they
            // resolve to members inherited from ReportInfo. They are set alongside, and separately
            // from, the Device_Camera_* fields above that the Str* properties read.
            Defocused = "Defocused";
            AssetProtection = "AssetProtection";
            CameraTempering = "CamearTempering";
            CrowdDetection = "CrowdDection";
            Loitering = Language.GetInstance().GetText("IDS_CMS_LOITERING");
            Occupancy = "Occupany";
            StoppedVehicle = "StoppedVehicle";
            SuspiciousObject = "SuspiciousObject";
            ThermalCamera = "ThermalCamera";
            VehicleTailGating = "VehicleTailGating";
            DAT_START = Language.GetInstance().GetText("IDS_DAT_START_EVENT_NAME");
            DAT_END = Language.GetInstance().GetText("IDS_DAT_FINISH_EVENT_NAME");
            Fog_Detection = Language.GetInstance().GetText("IDS_CMS_FOG_DETECTION");
            IV_intrusion = Language.GetInstance().GetText("IDS_CMS_INTRUSION");
        }
        #endregion
    }


    /// <summary>
    /// Counts for one named event across one or more log types. Total is New + Confirmed + Log, so
    /// the Normal, Abnormal and Etc counts are not added into it. For example, New 3, Confirmed 5,
    /// Log 2 and Normal 4 give Total 10.
    /// </summary>
    public class CountEvent
    {
        /// <summary>
        /// The count fields are public and writable while the matching properties are read-only, so
        /// any change after construction has to go through these fields. Total reflects such a
        /// change on its next read.
        /// </summary>
        public int m_nNew = 0;

        public int m_nConfirmed = 0;

        public int m_nLog = 0;

        public int m_nNormal = 0;

        public int m_nAbnormal = 0;

        public int m_nEtc = 0;

        public int New
        {
            get
            {
                return m_nNew;
            }
        }

        public int Confirmed
        {
            get
            {
                return m_nConfirmed;
            }
        }

        public int Log
        {
            get
            {
                return m_nLog;
            }
        }

        public int Normal
        {
            get
            {
                return m_nNormal;
            }
        }

        public int Abnormal
        {
            get
            {
                return m_nAbnormal;
            }
        }

        public int Etc
        {
            get
            {
                return m_nEtc;
            }
        }

        public int Total
        {
            get
            {
                return m_nNew + m_nConfirmed + m_nLog;
            }
        }

        string m_strEventName = "";

        /// <summary>
        /// Log types this entry answers to. The first one is its unit type for the Is*Type group
        /// checks, so insertion order matters.
        /// </summary>
        List<LOG_TYPE> m_lstLogType = new List<LOG_TYPE>();
        /// <summary>
        /// Stores exactly one log type, which GetUnitType then returns.
        /// </summary>
        public CountEvent(int nNew, int nConfirmed, int nLog, int nNormal, int nAbnormal, int Etc, string EventName, LOG_TYPE nLogType)
        {
            m_nNew = nNew;
            m_nConfirmed = nConfirmed;
            m_nLog = nLog;
            m_nNormal = nNormal;
            m_nAbnormal = nAbnormal;
            m_nEtc = Etc;
            m_strEventName = EventName;
            m_lstLogType.Add(nLogType);
        }

        /// <summary>
        /// Copies the caller's log types element by element, so later changes to that list do not
        /// affect this entry, and duplicates are kept. An empty list leaves no types, so
        /// GetUnitType returns LOG_TYPE.NONE and IsLogType is false for every type. A null list
        /// throws at nLogType.Count.
        /// </summary>
        public CountEvent(int nNew, int nConfirmed, int nLog, int nNormal, int nAbnormal, int Etc, string EventName, List<LOG_TYPE> nLogType)
        {
            m_nNew = nNew;
            m_nConfirmed = nConfirmed;
            m_nLog = nLog;
            m_nNormal = nNormal;
            m_nAbnormal = nAbnormal;
            m_nEtc = Etc;
            m_strEventName = EventName;
            for (int i=0; i<nLogType.Count; i++)
            {
                m_lstLogType.Add(nLogType[i]);
            }
        }

        public string EventName
        {
            get
            {
                return m_strEventName;
            }
        }

        /// <summary>
        /// Searches every stored type, not just the first, so an entry built from several types
        /// matches each of them. The grouping classes below use this for specific messages and use
        /// GetUnitType for type families.
        /// </summary>
        public bool IsLogType(LOG_TYPE nLogType)
        {
            if (m_lstLogType.Contains(nLogType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first stored log type, which the Is*Type checks use to place an event in a
        /// group. With no stored types it returns LOG_TYPE.NONE.
        /// </summary>
        public LOG_TYPE GetUnitType()
        {
            if (m_lstLogType.Count != 0)
            {
                return m_lstLogType[0];
            }
            return LOG_TYPE.NONE;
        }
    }

    /// <summary>
    /// Picks CALDAVIO-level entries from CountEventValue.GetLst: CALDAVIO start, failed login, and entries
    /// whose unit type is an HA type.
    /// </summary>
    public class CALDAVIOEvent
    {
        /// <summary>
        /// Builds a new list from the shared CountEventValue.GetLst on every read. The three checks
        /// are separate ifs, so an entry matching more than one (for example, one holding both the
        /// start and failed-login types) is added once per match.
        /// </summary>
        public List<CountEvent> GetCALDAVIOEvent
        {
            get
            {
                List<CountEvent> lstEvent = new List<CountEvent>();

                for (int i = 0; i < CountEventValue.GetLst.Count; i++)
                {
                    // The CALDAVIO start and failed-login checks look at every stored log type. The HA
                    // check looks only at the first one.
                    if (CountEventValue.GetLst[i].IsLogType(LOG_TYPE.MSG_CALDAVIO_START))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }
                    if (CountEventValue.GetLst[i].IsLogType(LOG_TYPE.MSG_AUDIT_FAIL_LOGIN))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }

                    if (EventViewerEventMap.IsHAType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }
                    
                }

                return lstEvent;
            }
        }
    }

    /// <summary>
    /// Collects device-level entries: the device family, connect and disconnect messages, and
    /// access control, door, intrusion detection, EPOS and intercom types. The connect and
    /// disconnect checks search all stored log types, while the family checks look only at the
    /// first.
    /// </summary>
    public class DeviceEvent
    {
        /// <summary>
        /// A new list is built on each read, so callers may change it without touching GetLst, but
        /// the CountEvent objects in it are shared with GetLst.
        /// </summary>
        public List<CountEvent> GetDeviceEvent
        {
            get
            {
                List<CountEvent> lstEvent = new List<CountEvent>();

                // The else-if chain adds each entry at most once; the first matching check ends
                // the tests for that entry, and an entry matching none is skipped.
                for (int i = 0; i < CountEventValue.GetLst.Count; i++)
                {
                    if (EventViewerEventMap.IsDeviceType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }

                    else if (CountEventValue.GetLst[i].IsLogType(LOG_TYPE.MSG_DEVICE_CONNECT))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }
                    else if (CountEventValue.GetLst[i].IsLogType(LOG_TYPE.MSG_DEVICE_DISCONNECT))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }

                    else if (EventViewerEventMap.IsAcsType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }

                    else if (EventViewerEventMap.IsDoorType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }

                    else if (EventViewerEventMap.IsIntrusionDetectType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }

                    else if (EventViewerEventMap.IsEposType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }

                    else if (EventViewerEventMap.IsIntercomEventType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }
                }

                return lstEvent;
            }
        }
    }

    /// <summary>
    /// Keeps entries whose first log type is a camera type. An entry's other stored types play no
    /// part here.
    /// </summary>
    public class CameraEvent
    {
        public List<CountEvent> GetCameraEvent
        {
            get
            {
                List<CountEvent> lstEvent = new List<CountEvent>();

                for (int i = 0; i < CountEventValue.GetLst.Count; i++)
                {
                    if (EventViewerEventMap.IsCameraType(CountEventValue.GetLst[i].GetUnitType()))
                    {
                        lstEvent.Add(CountEventValue.GetLst[i]);
                    }
                }

                return lstEvent;
            }
        }
    }

    /// <summary>
    /// Returns every GetLst entry, in its original order, in a fresh list; an empty GetLst gives an
    /// empty list. The list is new, but its CountEvent items are the same objects, so changing a
    /// count field through it changes the shared entry.
    /// </summary>
    public class AllEvent
    {
        public List<CountEvent> GetAllEvent
        {
            get
            {
                List<CountEvent> lstEvent = new List<CountEvent>();

                for (int i = 0; i < CountEventValue.GetLst.Count; i++)
                {
                    lstEvent.Add(CountEventValue.GetLst[i]);
                }

                return lstEvent;
            }
        }
    }
    
}
