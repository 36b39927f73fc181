/*
 * Stores the numbers and label texts for an event report as plain mutable state behind get/set
 * properties. Forty event categories each own seven uint counters, with the suffixes Total, New,
 * Log, Confirm, Normal, Abnor and ETC. A separate set of string properties holds label and column
 * texts. CleanAllCountToZero is the only method. It writes 0 into every counter field and leaves
 * every string as it was, so one instance can be refilled for another report and keep its labels.
 * Nothing is computed here: no Total is summed from its siblings and no setter checks its input,
 * so callers supply every value that is later read back.
 */
using System;
using System.Windows.Forms;


namespace ReportLib
{
    /// <summary>
    /// A new instance starts with every counter at 0 and every string at the empty string, which is
    /// the same counter state CleanAllCountToZero restores. Each counter is its own named field,
    /// not an entry in an array or dictionary. A new category therefore needs seven fields, seven
    /// properties and seven reset lines written by hand, and nothing at compile time checks that
    /// the three stay in step. Reads and writes take no lock, so an instance shared between threads
    /// needs coordination from its callers.
    /// </summary>
    public class ReportInfo
    {
        #region 항목별 카운트 초기화
        /// <summary>
        /// 모든 항목에 대한 카운터를 0으로 초기화 시키는 함수
        /// </summary>
        public void CleanAllCountToZero()
        {
            // Resets every counter category of the class. All label strings keep their values
            // across a call. A counter added to the class is not cleared here unless a line for it
            // is added below.
            m_nDeviceAlarmOutAbnor = 0;
            // Each statement stores 0 into one field and reads nothing, so the order of the lines
            // has no effect on the result. The Device and TSM groups list their suffixes
            // alphabetically, Abnor through Total. The groups from Defocused onward follow the
            // declaration order Total, New, Log, Confirm, Normal, Abnor, ETC.
            m_nDeviceAlarmOutConfirm = 0;
            m_nDeviceAlarmOutETC = 0;
            m_nDeviceAlarmOutLog = 0;
            m_nDeviceAlarmOutNew = 0;
            m_nDeviceAlarmOutNormal = 0;
            m_nDeviceAlarmOutTotal = 0;

            // The reset writes the backing fields directly and does not go through the properties.
            // Any logic later put into a setter such as DeviceCameraMotionDetectTotal would
            // therefore not run during a reset.
            m_nDeviceCameraMotionDetectAbnor = 0;
            m_nDeviceCameraMotionDetectConfirm = 0;
            m_nDeviceCameraMotionDetectETC = 0;
            m_nDeviceCameraMotionDetectLog = 0;
            m_nDeviceCameraMotionDetectNew = 0;
            m_nDeviceCameraMotionDetectNormal = 0;
            m_nDeviceCameraMotionDetectTotal = 0;

            // A group with only six lines here would keep the seventh counter from the previous
            // fill. For example, if DeviceCameraAudioDetectLog held 12 and had no line, a report
            // built after the reset would show 12 beside six zeros. Any group added later should
            // be checked for all seven suffixes.
            m_nDeviceCameraAudioDetectAbnor = 0;
            m_nDeviceCameraAudioDetectConfirm = 0;
            m_nDeviceCameraAudioDetectETC = 0;
            m_nDeviceCameraAudioDetectLog = 0;
            m_nDeviceCameraAudioDetectNew = 0;
            m_nDeviceCameraAudioDetectNormal = 0;
            m_nDeviceCameraAudioDetectTotal = 0;

            // The camera groups are cleared in a different order from their declarations.
            // Appearing comes first here, while Motion Detect and Audio Detect come first in the
            // class. This is harmless because each line names its field, but when editing a group,
            // search for it by name rather than by position.
            m_nDeviceCameraVAAppearingAbnor = 0;
            m_nDeviceCameraVAAppearingConfirm = 0;
            m_nDeviceCameraVAAppearingETC = 0;
            m_nDeviceCameraVAAppearingLog = 0;
            m_nDeviceCameraVAAppearingNew = 0;
            m_nDeviceCameraVAAppearingNormal = 0;
            m_nDeviceCameraVAAppearingTotal = 0;

            // The fields of this group end in Disappear, while the label string property is named
            // Disappearing, so a text search for one spelling will not find the other.
            m_nDeviceCameraVADisappearAbnor = 0;
            m_nDeviceCameraVADisappearConfirm = 0;
            m_nDeviceCameraVADisappearETC = 0;
            m_nDeviceCameraVADisappearLog = 0;
            m_nDeviceCameraVADisappearNew = 0;
            m_nDeviceCameraVADisappearNormal = 0;
            m_nDeviceCameraVADisappearTotal = 0;
            
            // Zeroing is unconditional. A counter already at 0 is written again, and prior values
            // are never inspected, so calling the method twice in a row leaves exactly the state
            // that one call leaves.
            m_nDeviceCameraVAEnteringAbnor = 0;
            m_nDeviceCameraVAEnteringConfirm = 0;
            m_nDeviceCameraVAEnteringETC = 0;
            m_nDeviceCameraVAEnteringLog = 0;
            m_nDeviceCameraVAEnteringNew = 0;
            m_nDeviceCameraVAEnteringNormal = 0;
            m_nDeviceCameraVAEnteringTotal = 0;

            // The method takes no argument, so it cannot clear one category alone. To reset only
            // the VA Exiting counters, a caller assigns 0 through the seven DeviceCameraVAExiting
            // properties one by one.
            m_nDeviceCameraVAExitingAbnor = 0;
            m_nDeviceCameraVAExitingConfirm = 0;
            m_nDeviceCameraVAExitingETC = 0;
            m_nDeviceCameraVAExitingLog = 0;
            m_nDeviceCameraVAExitingNew = 0;
            m_nDeviceCameraVAExitingNormal = 0;
            m_nDeviceCameraVAExitingTotal = 0;

            // The reset changes only the fields. A caller that read DeviceCameraVAFDTotal into a
            // local before the call keeps that number, because uint is a value type and the
            // property returns a copy of the value, not a reference to the field.
            m_nDeviceCameraVAFDAbnor = 0;
            m_nDeviceCameraVAFDConfirm = 0;
            m_nDeviceCameraVAFDETC = 0;
            m_nDeviceCameraVAFDLog = 0;
            m_nDeviceCameraVAFDNew = 0;
            m_nDeviceCameraVAFDNormal = 0;
            m_nDeviceCameraVAFDTotal = 0;

            // Only the fields of this instance are touched. The counters are instance fields, not
            // static ones, so any other ReportInfo object keeps its own numbers through this call.
            m_nDeviceCameraVAPassingAbnor = 0;
            m_nDeviceCameraVAPassingConfirm = 0;
            m_nDeviceCameraVAPassingETC = 0;
            m_nDeviceCameraVAPassingLog = 0;
            m_nDeviceCameraVAPassingNew = 0;
            m_nDeviceCameraVAPassingNormal = 0;
            m_nDeviceCameraVAPassingTotal = 0;
            
            // Every counter goes back to 0 and to nothing else. A category that should begin a
            // report with a preset value must be assigned after this method returns, since
            // assigning before the call would be overwritten.
            m_nDeviceCameraVASCAbnor = 0;
            m_nDeviceCameraVASCConfirm = 0;
            m_nDeviceCameraVASCETC = 0;
            m_nDeviceCameraVASCLog = 0;
            m_nDeviceCameraVASCNew = 0;
            m_nDeviceCameraVASCNormal = 0;
            m_nDeviceCameraVASCTotal = 0;

            // Nothing is returned and no record is kept of which counters were non-zero. A caller
            // that needs the previous numbers, for example to compare two reports, must read them
            // before calling this method.
            m_nDeviceCameraVATrackingAbnor = 0;
            m_nDeviceCameraVATrackingConfirm = 0;
            m_nDeviceCameraVATrackingETC = 0;
            m_nDeviceCameraVATrackingLog = 0;
            m_nDeviceCameraVATrackingNew = 0;
            m_nDeviceCameraVATrackingNormal = 0;
            m_nDeviceCameraVATrackingTotal = 0;

            m_nDeviceCameraVADetectAbnor = 0;
            m_nDeviceCameraVADetectConfirm = 0;
            m_nDeviceCameraVADetectETC = 0;
            m_nDeviceCameraVADetectLog = 0;
            m_nDeviceCameraVADetectNew = 0;
            m_nDeviceCameraVADetectNormal = 0;
            m_nDeviceCameraVADetectTotal = 0;

            // Video Loss is cleared after the VA groups here but is declared right after Audio
            // Detect. The reset reaches fields by name, so where a group sits in the class does
            // not matter to it.
            m_nDeviceCameraVideoLossAbnor = 0;
            m_nDeviceCameraVideoLossConfirm = 0;
            m_nDeviceCameraVideoLossETC = 0;
            m_nDeviceCameraVideoLossLog = 0;
            m_nDeviceCameraVideoLossNew = 0;
            m_nDeviceCameraVideoLossNormal = 0;
            m_nDeviceCameraVideoLossTotal = 0;

            // Sensor and Alarm Out are declared together but cleared at opposite ends of the
            // device section. Each group still gets its own seven stores.
            m_nDeviceSensorAbnor = 0;
            m_nDeviceSensorConfirm = 0;
            m_nDeviceSensorETC = 0;
            m_nDeviceSensorLog = 0;
            m_nDeviceSensorNew = 0;
            m_nDeviceSensorNormal = 0;
            m_nDeviceSensorTotal = 0;

            m_nDeviceSystemAbnor = 0;
            m_nDeviceSystemConfirm = 0;
            m_nDeviceSystemETC = 0;
            m_nDeviceSystemLog = 0;
            m_nDeviceSystemNew = 0;
            m_nDeviceSystemNormal = 0;
            m_nDeviceSystemTotal = 0;

            // TSM System is cleared before TSM User, although TSM User is declared first. The two
            // groups share no field, so neither reset depends on the other.
            m_nTSMSystemAbnor = 0;
            m_nTSMSystemConfirm = 0;
            m_nTSMSystemETC = 0;
            m_nTSMSystemLog = 0;
            m_nTSMSystemNew = 0;
            m_nTSMSystemNormal = 0;
            m_nTSMSystemTotal = 0;

            m_nTSMUserAbnor = 0;
            m_nTSMUserConfirm = 0;
            m_nTSMUserETC = 0;
            m_nTSMUserLog = 0;
            m_nTSMUserNew = 0;
            m_nTSMUserNormal = 0;
            m_nTSMUserTotal = 0;

            // From here on each block lists Total first, in the order the properties are declared.
            // This lets a block be compared line by line with its seven declarations when a group
            // is changed.
            m_nDefocusedTotal = 0;
            m_nDefocusedNew = 0;
            m_nDefocusedLog = 0;
            m_nDefocusedConfirm = 0;
            m_nDefocusedNormal = 0;
            m_nDefocusedAbnor = 0;
            m_nDefocusedETC = 0;

            m_nAssetProtectionTotal = 0;
            m_nAssetProtectionNew = 0;
            m_nAssetProtectionLog = 0;
            m_nAssetProtectionConfirm = 0;
            m_nAssetProtectionNormal = 0;
            m_nAssetProtectionAbnor = 0;
            m_nAssetProtectionETC = 0;

            m_nCameraTemperingTotal = 0;
            m_nCameraTemperingNew = 0;
            m_nCameraTemperingLog = 0;
            m_nCameraTemperingConfirm = 0;
            m_nCameraTemperingNormal = 0;
            m_nCameraTemperingAbnor = 0;
            m_nCameraTemperingETC = 0;

            m_nCrowdDetectionTotal = 0;
            m_nCrowdDetectionNew = 0;
            m_nCrowdDetectionLog = 0;
            m_nCrowdDetectionConfirm = 0;
            m_nCrowdDetectionNormal = 0;
            m_nCrowdDetectionAbnor = 0;
            m_nCrowdDetectionETC = 0;

            m_nLoiteringTotal = 0;
            m_nLoiteringNew = 0;
            m_nLoiteringLog = 0;
            m_nLoiteringConfirm = 0;
            m_nLoiteringNormal = 0;
            m_nLoiteringAbnor = 0;
            m_nLoiteringETC = 0;

            m_nOccupancyTotal = 0;
            m_nOccupancyNew = 0;
            m_nOccupancyLog = 0;
            m_nOccupancyConfirm = 0;
            m_nOccupancyNormal = 0;
            m_nOccupancyAbnor = 0;
            m_nOccupancyETC = 0;

            m_nStoppedVehicleTotal = 0;
            m_nStoppedVehicleNew = 0;
            m_nStoppedVehicleLog = 0;
            m_nStoppedVehicleConfirm = 0;
            m_nStoppedVehicleNormal = 0;
            m_nStoppedVehicleAbnor = 0;
            m_nStoppedVehicleETC = 0;

            m_nSuspiciousObjectTotal = 0;
            m_nSuspiciousObjectNew = 0;
            m_nSuspiciousObjectLog = 0;
            m_nSuspiciousObjectConfirm = 0;
            m_nSuspiciousObjectNormal = 0;
            m_nSuspiciousObjectAbnor = 0;
            m_nSuspiciousObjectETC = 0;

            m_nThermalCameraTotal = 0;
            m_nThermalCameraNew = 0;
            m_nThermalCameraLog = 0;
            m_nThermalCameraConfirm = 0;
            m_nThermalCameraNormal = 0;
            m_nThermalCameraAbnor = 0;
            m_nThermalCameraETC = 0;

            m_nVehicleTailGatingTotal = 0;
            m_nVehicleTailGatingNew = 0;
            m_nVehicleTailGatingLog = 0;
            m_nVehicleTailGatingConfirm = 0;
            m_nVehicleTailGatingNormal = 0;
            m_nVehicleTailGatingAbnor = 0;
            m_nVehicleTailGatingETC = 0;

            m_nCameraSystemTotal = 0;
            m_nCameraSystemNew = 0;
            m_nCameraSystemLog = 0;
            m_nCameraSystemConfirm = 0;
            m_nCameraSystemNormal = 0;
            m_nCameraSystemAbnor = 0;
            m_nCameraSystemETC = 0;

            // After the call, HATotal reads 0 even if it read 250 just before, and the same holds
            // for the six other HA counters. No counter carries a running value across a reset.
            m_nHATotal = 0;
            m_nHANew = 0;
            m_nHALog = 0;
            m_nHAConfirm = 0;
            m_nHANormal = 0;
            m_nHAAbnor = 0;
            m_nHAETC = 0;

            m_nAcsTotal = 0;
            m_nAcsNew = 0;
            m_nAcsLog = 0;
            m_nAcsConfirm = 0;
            m_nAcsNormal = 0;
            m_nAcsAbnor = 0;
            m_nAcsETC = 0;

            m_nVA_ZONE_DWELLTIMETotal = 0;
            m_nVA_ZONE_DWELLTIMENew = 0;
            m_nVA_ZONE_DWELLTIMELog = 0;
            m_nVA_ZONE_DWELLTIMEConfirm = 0;
            m_nVA_ZONE_DWELLTIMENormal = 0;
            m_nVA_ZONE_DWELLTIMEAbnor = 0;
            m_nVA_ZONE_DWELLTIMEETC = 0;

            m_nVA_ZONE_OCCUPANCYTotal = 0;
            m_nVA_ZONE_OCCUPANCYNew = 0;
            m_nVA_ZONE_OCCUPANCYLog = 0;
            m_nVA_ZONE_OCCUPANCYConfirm = 0;
            m_nVA_ZONE_OCCUPANCYNormal = 0;
            m_nVA_ZONE_OCCUPANCYAbnor = 0;
            m_nVA_ZONE_OCCUPANCYETC = 0;

            m_nDoorTotal = 0;
            m_nDoorNew = 0;
            m_nDoorLog = 0;
            m_nDoorConfirm = 0;
            m_nDoorNormal = 0;
            m_nDoorAbnor = 0;
            m_nDoorETC = 0;

            m_nIntercomTotal = 0;
            m_nIntercomNew = 0;
            // The Log counter of the Intercom group is stored in a field spelled m_nInteromLog,
            // and this line uses that exact spelling. Renaming the field means renaming it here
            // and inside the IntercomLog property as well.
            m_nInteromLog = 0;
            m_nIntercomConfirm = 0;
            m_nIntercomNormal = 0;
            m_nIntercomAbnor = 0;
            m_nIntercomETC = 0;

            m_nIntrusionTotal = 0;
            m_nIntrusionNew = 0;
            m_nIntrusionLog = 0;
            m_nIntrusionConfirm = 0;
            m_nIntrusionNormal = 0;
            m_nIntrusionAbnor = 0;
            m_nIntrusionETC = 0;

            m_nEposTotal = 0;
            m_nEposNew = 0;
            m_nEposLog = 0;
            m_nEposConfirm = 0;
            m_nEposNormal = 0;
            m_nEposAbnor = 0;
            m_nEposETC = 0;

            // DatStart and DatEnd are two independent groups. Clearing them together does not pair
            // them, and after callers refill them DatStartTotal and DatEndTotal can hold any two
            // unrelated numbers.
            m_nDatStartTotal = 0;
            m_nDatStartNew = 0;
            m_nDatStartLog = 0;
            m_nDatStartConfirm = 0;
            m_nDatStartNormal = 0;
            m_nDatStartAbnor = 0;
            m_nDatStartETC = 0;

            m_nDatEndTotal = 0;
            m_nDatEndNew = 0;
            m_nDatEndLog = 0;
            m_nDatEndConfirm = 0;
            m_nDatEndNormal = 0;
            m_nDatEndAbnor = 0;
            m_nDatEndETC = 0;

            m_nFogDetectionTotal = 0;
            m_nFogDetectionNew = 0;
            m_nFogDetectionLog = 0;
            m_nFogDetectionConfirm = 0;
            m_nFogDetectionNormal = 0;
            m_nFogDetectionAbnor = 0;
            m_nFogDetectionETC = 0;

            // Assigning a constant to a uint field cannot throw, so this last block ends a method
            // that has no failure path. Once it returns, all seven suffixes of every group read 0.
            m_nIVintrusionTotal = 0;
            m_nIVintrusionNew = 0;
            m_nIVintrusionLog = 0;
            m_nIVintrusionConfirm = 0;
            m_nIVintrusionNormal = 0;
            m_nIVintrusionAbnor = 0;
            m_nIVintrusionETC = 0;
        }
        #endregion

        #region TSM
        // TSM User
        private uint m_nTSMUserTotal = 0;
        /// <summary>
        /// TSMUserTotal is a stored value, not a computed one. Setting TSMUserNew to 5 and
        /// TSMUserLog to 3 leaves TSMUserTotal at whatever was last assigned, which is 0 on a fresh
        /// instance, so any sum must be worked out and stored by the caller.
        /// </summary>
        public uint TSMUserTotal
        {
            // The getter returns the field unchanged. On a new instance, or right after
            // CleanAllCountToZero, it yields 0.
            get {return m_nTSMUserTotal;}
            // Any uint from 0 to 4294967295 is accepted without a range check. An int argument
            // needs an explicit cast, and (uint)(-1) in an unchecked context stores 4294967295.
            set { m_nTSMUserTotal = value; }
        }
        /// <summary>
        /// Counters are uint, so TSMUserNew-- from 0 leaves 4294967295 rather than -1 in an
        /// unchecked context, and throws OverflowException in a checked one. The same holds for
        /// every counter in the class.
        /// </summary>
        private uint m_nTSMUserNew = 0;
        public uint TSMUserNew
        {
            get { return m_nTSMUserNew; }
            set { m_nTSMUserNew = value; }
        }
        /// <summary>
        /// The wrap also works upward: TSMUserLog at 4294967295 plus 1 becomes 0 in an unchecked
        /// context, with no error raised by the property.
        /// </summary>
        private uint m_nTSMUserLog = 0;
        public uint TSMUserLog
        {
            get { return m_nTSMUserLog; }
            set { m_nTSMUserLog = value; }
        }
        /// <summary>
        /// A change meant to touch two counters, such as lowering TSMUserNew by 1 and raising
        /// TSMUserConfirm by 1, takes two separate property writes. A reader between them sees the
        /// first change without the second.
        /// </summary>
        private uint m_nTSMUserConfirm = 0;
        public uint TSMUserConfirm
        {
            get { return m_nTSMUserConfirm; }
            set { m_nTSMUserConfirm = value; }
        }
        private uint m_nTSMUserNormal = 0;
        public uint TSMUserNormal
        {
            get { return m_nTSMUserNormal; }
            set { m_nTSMUserNormal = value; }
        }
        private uint m_nTSMUserAbnor = 0;
        public uint TSMUserAbnor
        {
            get { return m_nTSMUserAbnor; }
            set { m_nTSMUserAbnor = value; }
        }
        private uint m_nTSMUserETC = 0;
        public uint TSMUserETC
        {
            get { return m_nTSMUserETC; }
            set { m_nTSMUserETC = value; }
        }

// TSM System
        private uint m_nTSMSystemTotal = 0;
        /// <summary>
        /// The TSM System counters are stored apart from the TSM User counters. A combined figure,
        /// such as 4 user plus 6 system giving 10, must be added up by whoever builds the report.
        /// </summary>
        public uint TSMSystemTotal
        {
            // A compound assignment such as TSMSystemTotal += 3 runs the getter, adds 3, then runs
            // the setter, so a value of 7 becomes 10. These three steps are not atomic, so two
            // threads doing this on one instance at the same time can lose one addition.
            get { return m_nTSMSystemTotal; }
            set { m_nTSMSystemTotal = value; }
        }
        private uint m_nTSMSystemNew = 0;
        public uint TSMSystemNew
        {
            get { return m_nTSMSystemNew; }
            set { m_nTSMSystemNew = value; }
        }
        private uint m_nTSMSystemLog = 0;
        public uint TSMSystemLog
        {
            get { return m_nTSMSystemLog; }
            set { m_nTSMSystemLog = value; }
        }
        private uint m_nTSMSystemConfirm = 0;
        public uint TSMSystemConfirm
        {
            get { return m_nTSMSystemConfirm; }
            set { m_nTSMSystemConfirm = value; }
        }
        private uint m_nTSMSystemNormal = 0;
        public uint TSMSystemNormal
        {
            get { return m_nTSMSystemNormal; }
            set { m_nTSMSystemNormal = value; }
        }
        private uint m_nTSMSystemAbnor = 0;
        public uint TSMSystemAbnor
        {
            get { return m_nTSMSystemAbnor; }
            set { m_nTSMSystemAbnor = value; }
        }
        private uint m_nTSMSystemETC = 0;
        public uint TSMSystemETC
        {
            get { return m_nTSMSystemETC; }
            set { m_nTSMSystemETC = value; }
        }
#endregion

        #region Device System(SVC)
        // Device System
        private uint m_nDeviceSystemTotal = 0;
        /// <summary>
        /// DeviceSystemTotal has no link to the camera, sensor or alarm out totals declared after
        /// it. Each category's Total is set on its own and none is the sum of the others.
        /// </summary>
        public uint DeviceSystemTotal
        {
            get { return m_nDeviceSystemTotal; }
            set { m_nDeviceSystemTotal = value; }
        }
        private uint m_nDeviceSystemNew = 0;
        public uint DeviceSystemNew
        {
            get { return m_nDeviceSystemNew; }
            set { m_nDeviceSystemNew = value; }
        }
        private uint m_nDeviceSystemLog = 0;
        public uint DeviceSystemLog
        {
            get { return m_nDeviceSystemLog; }
            set { m_nDeviceSystemLog = value; }
        }
        private uint m_nDeviceSystemConfirm = 0;
        public uint DeviceSystemConfirm
        {
            get { return m_nDeviceSystemConfirm; }
            set { m_nDeviceSystemConfirm = value; }
        }
        private uint m_nDeviceSystemNormal = 0;
        public uint DeviceSystemNormal
        {
            get { return m_nDeviceSystemNormal; }
            set { m_nDeviceSystemNormal = value; }
        }
        private uint m_nDeviceSystemAbnor = 0;
        public uint DeviceSystemAbnor
        {
            get { return m_nDeviceSystemAbnor; }
            set { m_nDeviceSystemAbnor = value; }
        }
        private uint m_nDeviceSystemETC = 0;
        public uint DeviceSystemETC
        {
            get { return m_nDeviceSystemETC; }
            set { m_nDeviceSystemETC = value; }
        }
#endregion

        #region Device Camera(CHS)
        // Device Camera Motion Detect
        private uint m_nDeviceCameraMotionDetectTotal = 0;
        /// <summary>
        /// Total is never checked against its parts. With New 4, Log 2 and Confirm 1 and the other
        /// parts at 0, the parts sum to 7, yet DeviceCameraMotionDetectTotal still reads whatever
        /// was stored, which is 0 on a fresh instance.
        /// </summary>
        public uint DeviceCameraMotionDetectTotal
        {
            get { return m_nDeviceCameraMotionDetectTotal; }
            set { m_nDeviceCameraMotionDetectTotal = value; }
        }
        private uint m_nDeviceCameraMotionDetectNew = 0;
        public uint DeviceCameraMotionDetectNew
        {
            get { return m_nDeviceCameraMotionDetectNew; }
            set { m_nDeviceCameraMotionDetectNew = value; }
        }
        private uint m_nDeviceCameraMotionDetectLog = 0;
        public uint DeviceCameraMotionDetectLog
        {
            get { return m_nDeviceCameraMotionDetectLog; }
            set { m_nDeviceCameraMotionDetectLog = value; }
        }
        private uint m_nDeviceCameraMotionDetectConfirm = 0;
        public uint DeviceCameraMotionDetectConfirm
        {
            get { return m_nDeviceCameraMotionDetectConfirm; }
            set { m_nDeviceCameraMotionDetectConfirm = value; }
        }
        private uint m_nDeviceCameraMotionDetectNormal = 0;
        public uint DeviceCameraMotionDetectNormal
        {
            get { return m_nDeviceCameraMotionDetectNormal; }
            set { m_nDeviceCameraMotionDetectNormal = value; }
        }
        private uint m_nDeviceCameraMotionDetectAbnor = 0;
        public uint DeviceCameraMotionDetectAbnor
        {
            get { return m_nDeviceCameraMotionDetectAbnor; }
            set { m_nDeviceCameraMotionDetectAbnor = value; }
        }
        private uint m_nDeviceCameraMotionDetectETC = 0;
        public uint DeviceCameraMotionDetectETC
        {
            get { return m_nDeviceCameraMotionDetectETC; }
            set { m_nDeviceCameraMotionDetectETC = value; }
        }

        // Device Camera Audio Detect
        private uint m_nDeviceCameraAudioDetectTotal = 0;
        /// <summary>
        /// Audio Detect and Motion Detect keep separate totals. A figure covering both is
        /// DeviceCameraMotionDetectTotal plus DeviceCameraAudioDetectTotal, for example 7 + 2 = 9,
        /// and the caller must compute it.
        /// </summary>
        public uint DeviceCameraAudioDetectTotal
        {
            get { return m_nDeviceCameraAudioDetectTotal; }
            set { m_nDeviceCameraAudioDetectTotal = value; }
        }
        private uint m_nDeviceCameraAudioDetectNew = 0;
        public uint DeviceCameraAudioDetectNew
        {
            get { return m_nDeviceCameraAudioDetectNew; }
            set { m_nDeviceCameraAudioDetectNew = value; }
        }
        private uint m_nDeviceCameraAudioDetectLog = 0;
        public uint DeviceCameraAudioDetectLog
        {
            get { return m_nDeviceCameraAudioDetectLog; }
            set { m_nDeviceCameraAudioDetectLog = value; }
        }
        private uint m_nDeviceCameraAudioDetectConfirm = 0;
        public uint DeviceCameraAudioDetectConfirm
        {
            get { return m_nDeviceCameraAudioDetectConfirm; }
            set { m_nDeviceCameraAudioDetectConfirm = value; }
        }
        private uint m_nDeviceCameraAudioDetectNormal = 0;
        public uint DeviceCameraAudioDetectNormal
        {
            get { return m_nDeviceCameraAudioDetectNormal; }
            set { m_nDeviceCameraAudioDetectNormal = value; }
        }
        private uint m_nDeviceCameraAudioDetectAbnor = 0;
        public uint DeviceCameraAudioDetectAbnor
        {
            get { return m_nDeviceCameraAudioDetectAbnor; }
            set { m_nDeviceCameraAudioDetectAbnor = value; }
        }
        private uint m_nDeviceCameraAudioDetectETC = 0;
        public uint DeviceCameraAudioDetectETC
        {
            get { return m_nDeviceCameraAudioDetectETC; }
            set { m_nDeviceCameraAudioDetectETC = value; }
        }

        // Device Camera VideoLoss
        private uint m_nDeviceCameraVideoLossTotal = 0;
        /// <summary>
        /// The Video Loss counters sit in the camera region but are read and written like every
        /// other group. Setting DeviceCameraVideoLossNew to 3 changes only that field and leaves
        /// DeviceCameraVideoLossTotal alone.
        /// </summary>
        public uint DeviceCameraVideoLossTotal
        {
            get { return m_nDeviceCameraVideoLossTotal; }
            set { m_nDeviceCameraVideoLossTotal = value; }
        }
        private uint m_nDeviceCameraVideoLossNew = 0;
        public uint DeviceCameraVideoLossNew
        {
            get { return m_nDeviceCameraVideoLossNew; }
            set { m_nDeviceCameraVideoLossNew = value; }
        }
        private uint m_nDeviceCameraVideoLossLog = 0;
        public uint DeviceCameraVideoLossLog
        {
            get { return m_nDeviceCameraVideoLossLog; }
            set { m_nDeviceCameraVideoLossLog = value; }
        }
        private uint m_nDeviceCameraVideoLossConfirm = 0;
        public uint DeviceCameraVideoLossConfirm
        {
            get { return m_nDeviceCameraVideoLossConfirm; }
            set { m_nDeviceCameraVideoLossConfirm = value; }
        }
        private uint m_nDeviceCameraVideoLossNormal = 0;
        public uint DeviceCameraVideoLossNormal
        {
            get { return m_nDeviceCameraVideoLossNormal; }
            set { m_nDeviceCameraVideoLossNormal = value; }
        }
        private uint m_nDeviceCameraVideoLossAbnor = 0;
        public uint DeviceCameraVideoLossAbnor
        {
            get { return m_nDeviceCameraVideoLossAbnor; }
            set { m_nDeviceCameraVideoLossAbnor = value; }
        }
        private uint m_nDeviceCameraVideoLossETC = 0;
        public uint DeviceCameraVideoLossETC
        {
            get { return m_nDeviceCameraVideoLossETC; }
            set { m_nDeviceCameraVideoLossETC = value; }
        }

        // Device Camera VA Passing
        private uint m_nDeviceCameraVAPassingTotal = 0;
        /// <summary>
        /// Every group uses the same seven suffixes, so a name such as DeviceCameraVAPassing plus
        /// Abnor can be formed from a prefix. The class offers no lookup by name, however, so code
        /// that walks categories needs reflection or a hand-written switch.
        /// </summary>
        public uint DeviceCameraVAPassingTotal
        {
            get { return m_nDeviceCameraVAPassingTotal; }
            set { m_nDeviceCameraVAPassingTotal = value; }
        }
        private uint m_nDeviceCameraVAPassingNew = 0;
        public uint DeviceCameraVAPassingNew
        {
            get { return m_nDeviceCameraVAPassingNew; }
            set { m_nDeviceCameraVAPassingNew = value; }
        }
        private uint m_nDeviceCameraVAPassingLog = 0;
        public uint DeviceCameraVAPassingLog
        {
            get { return m_nDeviceCameraVAPassingLog; }
            set { m_nDeviceCameraVAPassingLog = value; }
        }
        private uint m_nDeviceCameraVAPassingConfirm = 0;
        public uint DeviceCameraVAPassingConfirm
        {
            get { return m_nDeviceCameraVAPassingConfirm; }
            set { m_nDeviceCameraVAPassingConfirm = value; }
        }
        private uint m_nDeviceCameraVAPassingNormal = 0;
        public uint DeviceCameraVAPassingNormal
        {
            get { return m_nDeviceCameraVAPassingNormal; }
            set { m_nDeviceCameraVAPassingNormal = value; }
        }
        private uint m_nDeviceCameraVAPassingAbnor = 0;
        public uint DeviceCameraVAPassingAbnor
        {
            get { return m_nDeviceCameraVAPassingAbnor; }
            set { m_nDeviceCameraVAPassingAbnor = value; }
        }
        private uint m_nDeviceCameraVAPassingETC = 0;
        public uint DeviceCameraVAPassingETC
        {
            get { return m_nDeviceCameraVAPassingETC; }
            set { m_nDeviceCameraVAPassingETC = value; }
        }

        // Device Camera VA Entering
        private uint m_nDeviceCameraVAEnteringTotal = 0;
        /// <summary>
        /// Each VA group starts at 0 from its field initializer, so a report built without ever
        /// assigning DeviceCameraVAEnteringTotal shows 0 for it, not an error or a blank.
        /// </summary>
        public uint DeviceCameraVAEnteringTotal
        {
            get { return m_nDeviceCameraVAEnteringTotal; }
            set { m_nDeviceCameraVAEnteringTotal = value; }
        }
        private uint m_nDeviceCameraVAEnteringNew = 0;
        public uint DeviceCameraVAEnteringNew
        {
            get { return m_nDeviceCameraVAEnteringNew; }
            set { m_nDeviceCameraVAEnteringNew = value; }
        }
        private uint m_nDeviceCameraVAEnteringLog = 0;
        public uint DeviceCameraVAEnteringLog
        {
            get { return m_nDeviceCameraVAEnteringLog; }
            set { m_nDeviceCameraVAEnteringLog = value; }
        }
        private uint m_nDeviceCameraVAEnteringConfirm = 0;
        public uint DeviceCameraVAEnteringConfirm
        {
            get { return m_nDeviceCameraVAEnteringConfirm; }
            set { m_nDeviceCameraVAEnteringConfirm = value; }
        }
        private uint m_nDeviceCameraVAEnteringNormal = 0;
        public uint DeviceCameraVAEnteringNormal
        {
            get { return m_nDeviceCameraVAEnteringNormal; }
            set { m_nDeviceCameraVAEnteringNormal = value; }
        }
        private uint m_nDeviceCameraVAEnteringAbnor = 0;
        public uint DeviceCameraVAEnteringAbnor
        {
            get { return m_nDeviceCameraVAEnteringAbnor; }
            set { m_nDeviceCameraVAEnteringAbnor = value; }
        }
        private uint m_nDeviceCameraVAEnteringETC = 0;
        public uint DeviceCameraVAEnteringETC
        {
            get { return m_nDeviceCameraVAEnteringETC; }
            set { m_nDeviceCameraVAEnteringETC = value; }
        }

        // Device Camera VA Exiting
        private uint m_nDeviceCameraVAExitingTotal = 0;
        /// <summary>
        /// Entering and Exiting are not linked. Storing 5 in DeviceCameraVAEnteringTotal and 3 in
        /// DeviceCameraVAExitingTotal puts no 2 anywhere unless a caller stores that difference
        /// itself.
        /// </summary>
        public uint DeviceCameraVAExitingTotal
        {
            get { return m_nDeviceCameraVAExitingTotal; }
            set { m_nDeviceCameraVAExitingTotal = value; }
        }
        private uint m_nDeviceCameraVAExitingNew = 0;
        public uint DeviceCameraVAExitingNew
        {
            get { return m_nDeviceCameraVAExitingNew; }
            set { m_nDeviceCameraVAExitingNew = value; }
        }
        private uint m_nDeviceCameraVAExitingLog = 0;
        public uint DeviceCameraVAExitingLog
        {
            get { return m_nDeviceCameraVAExitingLog; }
            set { m_nDeviceCameraVAExitingLog = value; }
        }
        private uint m_nDeviceCameraVAExitingConfirm = 0;
        public uint DeviceCameraVAExitingConfirm
        {
            get { return m_nDeviceCameraVAExitingConfirm; }
            set { m_nDeviceCameraVAExitingConfirm = value; }
        }
        private uint m_nDeviceCameraVAExitingNormal = 0;
        public uint DeviceCameraVAExitingNormal
        {
            get { return m_nDeviceCameraVAExitingNormal; }
            set { m_nDeviceCameraVAExitingNormal = value; }
        }
        private uint m_nDeviceCameraVAExitingAbnor = 0;
        public uint DeviceCameraVAExitingAbnor
        {
            get { return m_nDeviceCameraVAExitingAbnor; }
            set { m_nDeviceCameraVAExitingAbnor = value; }
        }
        private uint m_nDeviceCameraVAExitingETC = 0;
        public uint DeviceCameraVAExitingETC
        {
            get { return m_nDeviceCameraVAExitingETC; }
            set { m_nDeviceCameraVAExitingETC = value; }
        }

        // Device Camera VA Appearing
        private uint m_nDeviceCameraVAAppearingTotal = 0;
        /// <summary>
        /// The getters have no side effects, so reading DeviceCameraVAAppearingTotal any number of
        /// times returns the same number until a setter or CleanAllCountToZero changes it.
        /// </summary>
        public uint DeviceCameraVAAppearingTotal
        {
            get { return m_nDeviceCameraVAAppearingTotal; }
            set { m_nDeviceCameraVAAppearingTotal = value; }
        }
        private uint m_nDeviceCameraVAAppearingNew = 0;
        public uint DeviceCameraVAAppearingNew
        {
            get { return m_nDeviceCameraVAAppearingNew; }
            set { m_nDeviceCameraVAAppearingNew = value; }
        }
        private uint m_nDeviceCameraVAAppearingLog = 0;
        public uint DeviceCameraVAAppearingLog
        {
            get { return m_nDeviceCameraVAAppearingLog; }
            set { m_nDeviceCameraVAAppearingLog = value; }
        }
        private uint m_nDeviceCameraVAAppearingConfirm = 0;
        public uint DeviceCameraVAAppearingConfirm
        {
            get { return m_nDeviceCameraVAAppearingConfirm; }
            set { m_nDeviceCameraVAAppearingConfirm = value; }
        }
        private uint m_nDeviceCameraVAAppearingNormal = 0;
        public uint DeviceCameraVAAppearingNormal
        {
            get { return m_nDeviceCameraVAAppearingNormal; }
            set { m_nDeviceCameraVAAppearingNormal = value; }
        }
        private uint m_nDeviceCameraVAAppearingAbnor = 0;
        public uint DeviceCameraVAAppearingAbnor
        {
            get { return m_nDeviceCameraVAAppearingAbnor; }
            set { m_nDeviceCameraVAAppearingAbnor = value; }
        }
        private uint m_nDeviceCameraVAAppearingETC = 0;
        public uint DeviceCameraVAAppearingETC
        {
            get { return m_nDeviceCameraVAAppearingETC; }
            set { m_nDeviceCameraVAAppearingETC = value; }
        }

        // DeviceCameraVA DisAppearing
        private uint m_nDeviceCameraVADisappearTotal = 0;
        /// <summary>
        /// The property prefix here is DeviceCameraVADisappear, which is the spelling to use when
        /// writing or reading these counters by name.
        /// </summary>
        public uint DeviceCameraVADisappearTotal
        {
            get { return m_nDeviceCameraVADisappearTotal; }
            set { m_nDeviceCameraVADisappearTotal = value; }
        }
        private uint m_nDeviceCameraVADisappearNew = 0;
        public uint DeviceCameraVADisappearNew
        {
            get { return m_nDeviceCameraVADisappearNew; }
            set { m_nDeviceCameraVADisappearNew = value; }
        }
        private uint m_nDeviceCameraVADisappearLog = 0;
        public uint DeviceCameraVADisappearLog
        {
            get { return m_nDeviceCameraVADisappearLog; }
            set { m_nDeviceCameraVADisappearLog = value; }
        }
        private uint m_nDeviceCameraVADisappearConfirm = 0;
        public uint DeviceCameraVADisappearConfirm
        {
            get { return m_nDeviceCameraVADisappearConfirm; }
            set { m_nDeviceCameraVADisappearConfirm = value; }
        }
        private uint m_nDeviceCameraVADisappearNormal = 0;
        public uint DeviceCameraVADisappearNormal
        {
            get { return m_nDeviceCameraVADisappearNormal; }
            set { m_nDeviceCameraVADisappearNormal = value; }
        }
        private uint m_nDeviceCameraVADisappearAbnor = 0;
        public uint DeviceCameraVADisappearAbnor
        {
            get { return m_nDeviceCameraVADisappearAbnor; }
            set { m_nDeviceCameraVADisappearAbnor = value; }
        }
        private uint m_nDeviceCameraVADisappearETC = 0;
        public uint DeviceCameraVADisappearETC
        {
            get { return m_nDeviceCameraVADisappearETC; }
            set { m_nDeviceCameraVADisappearETC = value; }
        }

        // Device Camera VA SC
        private uint m_nDeviceCameraVASCTotal = 0;
        /// <summary>
        /// The SC tag is kept as it stands in both field and property names. Code that builds names
        /// from the group prefix must use DeviceCameraVASC exactly.
        /// </summary>
        public uint DeviceCameraVASCTotal
        {
            get { return m_nDeviceCameraVASCTotal; }
            set { m_nDeviceCameraVASCTotal = value; }
        }
        private uint m_nDeviceCameraVASCNew = 0;
        public uint DeviceCameraVASCNew
        {
            get { return m_nDeviceCameraVASCNew; }
            set { m_nDeviceCameraVASCNew = value; }
        }
        private uint m_nDeviceCameraVASCLog = 0;
        public uint DeviceCameraVASCLog
        {
            get { return m_nDeviceCameraVASCLog; }
            set { m_nDeviceCameraVASCLog = value; }
        }
        private uint m_nDeviceCameraVASCConfirm = 0;
        public uint DeviceCameraVASCConfirm
        {
            get { return m_nDeviceCameraVASCConfirm; }
            set { m_nDeviceCameraVASCConfirm = value; }
        }
        private uint m_nDeviceCameraVASCNormal = 0;
        public uint DeviceCameraVASCNormal
        {
            get { return m_nDeviceCameraVASCNormal; }
            set { m_nDeviceCameraVASCNormal = value; }
        }
        private uint m_nDeviceCameraVASCAbnor = 0;
        public uint DeviceCameraVASCAbnor
        {
            get { return m_nDeviceCameraVASCAbnor; }
            set { m_nDeviceCameraVASCAbnor = value; }
        }
        private uint m_nDeviceCameraVASCETC = 0;
        public uint DeviceCameraVASCETC
        {
            get { return m_nDeviceCameraVASCETC; }
            set { m_nDeviceCameraVASCETC = value; }
        }

        // Device Camera VA Tracking
        private uint m_nDeviceCameraVATrackingTotal = 0;
        /// <summary>
        /// Like the other camera groups, Tracking keeps its seven counters apart: setting
        /// DeviceCameraVATrackingETC to 2 leaves DeviceCameraVATrackingTotal unchanged.
        /// </summary>
        public uint DeviceCameraVATrackingTotal
        {
            get { return m_nDeviceCameraVATrackingTotal; }
            set { m_nDeviceCameraVATrackingTotal = value; }
        }
        private uint m_nDeviceCameraVATrackingNew = 0;
        public uint DeviceCameraVATrackingNew
        {
            get { return m_nDeviceCameraVATrackingNew; }
            set { m_nDeviceCameraVATrackingNew = value; }
        }
        private uint m_nDeviceCameraVATrackingLog = 0;
        public uint DeviceCameraVATrackingLog
        {
            get { return m_nDeviceCameraVATrackingLog; }
            set { m_nDeviceCameraVATrackingLog = value; }
        }
        private uint m_nDeviceCameraVATrackingConfirm = 0;
        public uint DeviceCameraVATrackingConfirm
        {
            get { return m_nDeviceCameraVATrackingConfirm; }
            set { m_nDeviceCameraVATrackingConfirm = value; }
        }
        private uint m_nDeviceCameraVATrackingNormal = 0;
        public uint DeviceCameraVATrackingNormal
        {
            get { return m_nDeviceCameraVATrackingNormal; }
            set { m_nDeviceCameraVATrackingNormal = value; }
        }
        private uint m_nDeviceCameraVATrackingAbnor = 0;
        public uint DeviceCameraVATrackingAbnor
        {
            get { return m_nDeviceCameraVATrackingAbnor; }
            set { m_nDeviceCameraVATrackingAbnor = value; }
        }
        private uint m_nDeviceCameraVATrackingETC = 0;
        public uint DeviceCameraVATrackingETC
        {
            get { return m_nDeviceCameraVATrackingETC; }
            set { m_nDeviceCameraVATrackingETC = value; }
        }

        // Device Camera VA FD
        private uint m_nDeviceCameraVAFDTotal = 0;
        /// <summary>
        /// The FD group follows the same pattern: seven independent uint fields, each read and
        /// written through its own property, with no derived value among them.
        /// </summary>
        public uint DeviceCameraVAFDTotal
        {
            get { return m_nDeviceCameraVAFDTotal; }
            set { m_nDeviceCameraVAFDTotal = value; }
        }
        private uint m_nDeviceCameraVAFDNew = 0;
        public uint DeviceCameraVAFDNew
        {
            get { return m_nDeviceCameraVAFDNew; }
            set { m_nDeviceCameraVAFDNew = value; }
        }
        private uint m_nDeviceCameraVAFDLog = 0;
        public uint DeviceCameraVAFDLog
        {
            get { return m_nDeviceCameraVAFDLog; }
            set { m_nDeviceCameraVAFDLog = value; }
        }
        private uint m_nDeviceCameraVAFDConfirm = 0;
        public uint DeviceCameraVAFDConfirm
        {
            get { return m_nDeviceCameraVAFDConfirm; }
            set { m_nDeviceCameraVAFDConfirm = value; }
        }
        private uint m_nDeviceCameraVAFDNormal = 0;
        public uint DeviceCameraVAFDNormal
        {
            get { return m_nDeviceCameraVAFDNormal; }
            set { m_nDeviceCameraVAFDNormal = value; }
        }
        private uint m_nDeviceCameraVAFDAbnor = 0;
        public uint DeviceCameraVAFDAbnor
        {
            get { return m_nDeviceCameraVAFDAbnor; }
            set { m_nDeviceCameraVAFDAbnor = value; }
        }
        private uint m_nDeviceCameraVAFDETC = 0;
        public uint DeviceCameraVAFDETC
        {
            get { return m_nDeviceCameraVAFDETC; }
            set { m_nDeviceCameraVAFDETC = value; }
        }

        // Device Camera VA Detect
        private uint m_nDeviceCameraVADetectTotal = 0;
        /// <summary>
        /// Detect is the last camera group declared, but it is cleared before Video Loss in
        /// CleanAllCountToZero. Its fields are found by name, so this position does not matter.
        /// </summary>
        public uint DeviceCameraVADetectTotal
        {
            get { return m_nDeviceCameraVADetectTotal; }
            set { m_nDeviceCameraVADetectTotal = value; }
        }
        private uint m_nDeviceCameraVADetectNew = 0;
        public uint DeviceCameraVADetectNew
        {
            get { return m_nDeviceCameraVADetectNew; }
            set { m_nDeviceCameraVADetectNew = value; }
        }
       /// <summary>
       /// The field initializer sets 0 explicitly. This matches the default a uint field would get
       /// anyway, so a fresh instance and a reset instance read the same.
       /// </summary>
       private uint m_nDeviceCameraVADetectLog = 0;
        public uint DeviceCameraVADetectLog
        {
            get { return m_nDeviceCameraVADetectLog; }
            set { m_nDeviceCameraVADetectLog = value; }
        }
        private uint m_nDeviceCameraVADetectConfirm = 0;
        public uint DeviceCameraVADetectConfirm
        {
            get { return m_nDeviceCameraVADetectConfirm; }
            set { m_nDeviceCameraVADetectConfirm = value; }
        }
        private uint m_nDeviceCameraVADetectNormal = 0;
        public uint DeviceCameraVADetectNormal
        {
            get { return m_nDeviceCameraVADetectNormal; }
            set { m_nDeviceCameraVADetectNormal = value; }
        }
        private uint m_nDeviceCameraVADetectAbnor = 0;
        public uint DeviceCameraVADetectAbnor
        {
            get { return m_nDeviceCameraVADetectAbnor; }
            set { m_nDeviceCameraVADetectAbnor = value; }
        }
        private uint m_nDeviceCameraVADetectETC = 0;
        public uint DeviceCameraVADetectETC
        {
            get { return m_nDeviceCameraVADetectETC; }
            set { m_nDeviceCameraVADetectETC = value; }
        }
#endregion

        #region Device Sensor(SEN)
        // Device Sensor
        private uint m_nDeviceSensorTotal = 0;
        /// <summary>
        /// The Sensor counters sit in their own region with Alarm Out, but the two groups share no
        /// field. A Sensor total of 8 says nothing about the Alarm Out total.
        /// </summary>
        public uint DeviceSensorTotal
        {
            get { return m_nDeviceSensorTotal; }
            set { m_nDeviceSensorTotal = value; }
        }
        private uint m_nDeviceSensorNew = 0;
        public uint DeviceSensorNew
        {
            get { return m_nDeviceSensorNew; }
            set { m_nDeviceSensorNew = value; }
        }
        private uint m_nDeviceSensorLog = 0;
        public uint DeviceSensorLog
        {
            get { return m_nDeviceSensorLog; }
            set { m_nDeviceSensorLog = value; }
        }
        private uint m_nDeviceSensorConfirm = 0;
        public uint DeviceSensorConfirm
        {
            get { return m_nDeviceSensorConfirm; }
            set { m_nDeviceSensorConfirm = value; }
        }
        private uint m_nDeviceSensorNormal = 0;
        public uint DeviceSensorNormal
        {
            get { return m_nDeviceSensorNormal; }
            set { m_nDeviceSensorNormal = value; }
        }
        private uint m_nDeviceSensorAbnor = 0;
        public uint DeviceSensorAbnor
        {
            get { return m_nDeviceSensorAbnor; }
            set { m_nDeviceSensorAbnor = value; }
        }
        private uint m_nDeviceSensorETC = 0;
        public uint DeviceSensorETC
        {
            get { return m_nDeviceSensorETC; }
            set { m_nDeviceSensorETC = value; }
        }

        // Device Alarm Out
        private uint m_nDeviceAlarmOutTotal = 0;
        /// <summary>
        /// Alarm Out uses the same seven suffixes. Storing 1 in DeviceAlarmOutNew and 1 in
        /// DeviceAlarmOutLog still leaves DeviceAlarmOutTotal at its last assigned value.
        /// </summary>
        public uint DeviceAlarmOutTotal
        {
            get { return m_nDeviceAlarmOutTotal; }
            set { m_nDeviceAlarmOutTotal = value; }
        }
        private uint m_nDeviceAlarmOutNew = 0;
        public uint DeviceAlarmOutNew
        {
            get { return m_nDeviceAlarmOutNew; }
            set { m_nDeviceAlarmOutNew = value; }
        }
        private uint m_nDeviceAlarmOutLog = 0;
        public uint DeviceAlarmOutLog
        {
            get { return m_nDeviceAlarmOutLog; }
            set { m_nDeviceAlarmOutLog = value; }
        }
        private uint m_nDeviceAlarmOutConfirm = 0;
        public uint DeviceAlarmOutConfirm
        {
            get { return m_nDeviceAlarmOutConfirm; }
            set { m_nDeviceAlarmOutConfirm = value; }
        }
        private uint m_nDeviceAlarmOutNormal = 0;
        public uint DeviceAlarmOutNormal
        {
            get { return m_nDeviceAlarmOutNormal; }
            set { m_nDeviceAlarmOutNormal = value; }
        }
        private uint m_nDeviceAlarmOutAbnor = 0;
        public uint DeviceAlarmOutAbnor
        {
            get { return m_nDeviceAlarmOutAbnor; }
            set { m_nDeviceAlarmOutAbnor = value; }
        }
        private uint m_nDeviceAlarmOutETC = 0;
        public uint DeviceAlarmOutETC
        {
            get { return m_nDeviceAlarmOutETC; }
            set { m_nDeviceAlarmOutETC = value; }
        }
#endregion

        // Camera System
        private uint m_nCameraSystemTotal = 0;
        /// <summary>
        /// CameraSystem counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint CameraSystemTotal
        {
            // The getter returns the stored value without any adjustment, so CameraSystemTotal can
            // read less than CameraSystemNew if callers store it that way, for example 2 against
            // 5.
            get { return m_nCameraSystemTotal; }
            set { m_nCameraSystemTotal = value; }
        }
        private uint m_nCameraSystemNew = 0;
        public uint CameraSystemNew
        {
            get { return m_nCameraSystemNew; }
            set { m_nCameraSystemNew = value; }
        }
        private uint m_nCameraSystemLog = 0;
        public uint CameraSystemLog
        {
            get { return m_nCameraSystemLog; }
            set { m_nCameraSystemLog = value; }
        }
        private uint m_nCameraSystemConfirm = 0;
        public uint CameraSystemConfirm
        {
            get { return m_nCameraSystemConfirm; }
            set { m_nCameraSystemConfirm = value; }
        }
        private uint m_nCameraSystemNormal = 0;
        public uint CameraSystemNormal
        {
            get { return m_nCameraSystemNormal; }
            set { m_nCameraSystemNormal = value; }
        }
        private uint m_nCameraSystemAbnor = 0;
        public uint CameraSystemAbnor
        {
            get { return m_nCameraSystemAbnor; }
            set { m_nCameraSystemAbnor = value; }
        }
        private uint m_nCameraSystemETC = 0;
        public uint CameraSystemETC
        {
            get { return m_nCameraSystemETC; }
            set { m_nCameraSystemETC = value; }
        }
        
        // HA
        private uint m_nHATotal = 0;
        /// <summary>
        /// HA counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint HATotal
        {
            // HATotal is read as is. No HA counter is derived from another, and no HA counter is
            // folded into any other category.
            get { return m_nHATotal; }
            set { m_nHATotal = value; }
        }
        private uint m_nHANew = 0;
        public uint HANew
        {
            get { return m_nHANew; }
            set { m_nHANew = value; }
        }
        private uint m_nHALog = 0;
        public uint HALog
        {
            get { return m_nHALog; }
            set { m_nHALog = value; }
        }
        private uint m_nHAConfirm = 0;
        public uint HAConfirm
        {
            get { return m_nHAConfirm; }
            set { m_nHAConfirm = value; }
        }
        private uint m_nHANormal = 0;
        public uint HANormal
        {
            get { return m_nHANormal; }
            set { m_nHANormal = value; }
        }
        private uint m_nHAAbnor = 0;
        public uint HAAbnor
        {
            get { return m_nHAAbnor; }
            set { m_nHAAbnor = value; }
        }
        private uint m_nHAETC = 0;
        public uint HAETC
        {
            get { return m_nHAETC; }
            set { m_nHAETC = value; }
        }

        // Access Control System
        private uint m_nAcsTotal = 0;
        /// <summary>
        /// Access Control counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint AcsTotal
        {
            // AcsTotal behaves like every other Total: the setter stores the value it is given and
            // does no summing or range check.
            get { return m_nAcsTotal; }
            set { m_nAcsTotal = value; }
        }
        private uint m_nAcsNew = 0;
        public uint AcsNew
        {
            get { return m_nAcsNew; }
            set { m_nAcsNew = value; }
        }
        private uint m_nAcsLog = 0;
        public uint AcsLog
        {
            get { return m_nAcsLog; }
            set { m_nAcsLog = value; }
        }
        private uint m_nAcsConfirm = 0;
        public uint AcsConfirm
        {
            get { return m_nAcsConfirm; }
            set { m_nAcsConfirm = value; }
        }
        private uint m_nAcsNormal = 0;
        public uint AcsNormal
        {
            get { return m_nAcsNormal; }
            set { m_nAcsNormal = value; }
        }
        private uint m_nAcsAbnor = 0;
        public uint AcsAbnor
        {
            get { return m_nAcsAbnor; }
            set { m_nAcsAbnor = value; }
        }
        private uint m_nAcsETC = 0;
        public uint AcsETC
        {
            get { return m_nAcsETC; }
            set { m_nAcsETC = value; }
        }

        #region Zone
        // VA Zone DwellTime
        private uint m_nVA_ZONE_DWELLTIMETotal = 0;
        /// <summary>
        /// Zone dwell-time counters are separate from the Loitering counters further down. Neither
        /// group is derived from the other, and these are cleared by CleanAllCountToZero.
        /// </summary>
        public uint VA_ZONE_DWELLTIMETotal
        {
            // The dwell-time group is stored under the VA_ZONE_DWELLTIME prefix with underscores,
            // unlike most groups, so name-built lookups must keep that exact casing and spelling.
            get { return m_nVA_ZONE_DWELLTIMETotal; }
            set { m_nVA_ZONE_DWELLTIMETotal = value; }
        }
        private uint m_nVA_ZONE_DWELLTIMENew = 0;
        public uint VA_ZONE_DWELLTIMENew
        {
            get { return m_nVA_ZONE_DWELLTIMENew; }
            set { m_nVA_ZONE_DWELLTIMENew = value; }
        }
        private uint m_nVA_ZONE_DWELLTIMELog = 0;
        public uint VA_ZONE_DWELLTIMELog
        {
            get { return m_nVA_ZONE_DWELLTIMELog; }
            set { m_nVA_ZONE_DWELLTIMELog = value; }
        }
        private uint m_nVA_ZONE_DWELLTIMEConfirm = 0;
        public uint VA_ZONE_DWELLTIMEConfirm
        {
            get { return m_nVA_ZONE_DWELLTIMEConfirm; }
            set { m_nVA_ZONE_DWELLTIMEConfirm = value; }
        }
        private uint m_nVA_ZONE_DWELLTIMENormal = 0;
        public uint VA_ZONE_DWELLTIMENormal
        {
            get { return m_nVA_ZONE_DWELLTIMENormal; }
            set { m_nVA_ZONE_DWELLTIMENormal = value; }
        }
        private uint m_nVA_ZONE_DWELLTIMEAbnor = 0;
        public uint VA_ZONE_DWELLTIMEAbnor
        {
            get { return m_nVA_ZONE_DWELLTIMEAbnor; }
            set { m_nVA_ZONE_DWELLTIMEAbnor = value; }
        }
        private uint m_nVA_ZONE_DWELLTIMEETC = 0;
        public uint VA_ZONE_DWELLTIMEETC
        {
            get { return m_nVA_ZONE_DWELLTIMEETC; }
            set { m_nVA_ZONE_DWELLTIMEETC = value; }
        }

        // VA Zone Occupancy
        private uint m_nVA_ZONE_OCCUPANCYTotal = 0;
        /// <summary>
        /// Zone occupancy counters are separate from the OccupancyTotal group further down. Each
        /// must be set on its own, and both groups are cleared by CleanAllCountToZero.
        /// </summary>
        public uint VA_ZONE_OCCUPANCYTotal
        {
            // The getter returns only this field. Reading VA_ZONE_OCCUPANCYTotal never consults
            // OccupancyTotal, even when both should describe related events.
            get { return m_nVA_ZONE_OCCUPANCYTotal; }
            set { m_nVA_ZONE_OCCUPANCYTotal = value; }
        }
        private uint m_nVA_ZONE_OCCUPANCYNew = 0;
        public uint VA_ZONE_OCCUPANCYNew
        {
            get { return m_nVA_ZONE_OCCUPANCYNew; }
            set { m_nVA_ZONE_OCCUPANCYNew = value; }
        }
        private uint m_nVA_ZONE_OCCUPANCYLog = 0;
        public uint VA_ZONE_OCCUPANCYLog
        {
            get { return m_nVA_ZONE_OCCUPANCYLog; }
            set { m_nVA_ZONE_OCCUPANCYLog = value; }
        }
        private uint m_nVA_ZONE_OCCUPANCYConfirm = 0;
        public uint VA_ZONE_OCCUPANCYConfirm
        {
            get { return m_nVA_ZONE_OCCUPANCYConfirm; }
            set { m_nVA_ZONE_OCCUPANCYConfirm = value; }
        }
        private uint m_nVA_ZONE_OCCUPANCYNormal = 0;
        public uint VA_ZONE_OCCUPANCYNormal
        {
            get { return m_nVA_ZONE_OCCUPANCYNormal; }
            set { m_nVA_ZONE_OCCUPANCYNormal = value; }
        }
        private uint m_nVA_ZONE_OCCUPANCYAbnor = 0;
        public uint VA_ZONE_OCCUPANCYAbnor
        {
            get { return m_nVA_ZONE_OCCUPANCYAbnor; }
            set { m_nVA_ZONE_OCCUPANCYAbnor = value; }
        }
        private uint m_nVA_ZONE_OCCUPANCYETC = 0;
        public uint VA_ZONE_OCCUPANCYETC
        {
            get { return m_nVA_ZONE_OCCUPANCYETC; }
            set { m_nVA_ZONE_OCCUPANCYETC = value; }
        }
#endregion

        // DOOR(DRM)
        private uint m_nDoorTotal = 0;
        /// <summary>
        /// Door counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint DoorTotal
        {
            // The Door counters start at 0 and hold any uint a caller assigns. Setting DoorAbnor
            // to 3 changes nothing else in the class.
            get { return m_nDoorTotal; }
            set { m_nDoorTotal = value; }
        }
        private uint m_nDoorNew = 0;
        public uint DoorNew
        {
            get { return m_nDoorNew; }
            set { m_nDoorNew = value; }
        }
        private uint m_nDoorLog = 0;
        public uint DoorLog
        {
            get { return m_nDoorLog; }
            set { m_nDoorLog = value; }
        }
        private uint m_nDoorConfirm = 0;
        public uint DoorConfirm
        {
            get { return m_nDoorConfirm; }
            set { m_nDoorConfirm = value; }
        }
        private uint m_nDoorNormal = 0;
        public uint DoorNormal
        {
            get { return m_nDoorNormal; }
            set { m_nDoorNormal = value; }
        }
        private uint m_nDoorAbnor =  0;
        public uint DoorAbnor
        {
            get { return m_nDoorAbnor; }
            set { m_nDoorAbnor = value; }
        }
        private uint m_nDoorETC =  0;
        public uint DoorETC
        {
            get { return m_nDoorETC; }
            set { m_nDoorETC = value; }
        }

        // INTERCOM 
        private uint m_nIntercomTotal = 0;
        /// <summary>
        /// Intercom counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint IntercomTotal
        {
            // IntercomTotal is stored apart from IntercomLog and the other parts, so a Total of 6
            // with parts summing to 4 is a valid state here.
            get { return m_nIntercomTotal; }
            set { m_nIntercomTotal = value; }
        }
        private uint m_nIntercomNew = 0;
        public uint IntercomNew
        {
            get { return m_nIntercomNew; }
            set { m_nIntercomNew = value; }
        }
        private uint m_nInteromLog = 0;
        /// <summary>
        /// The IntercomLog property reads and writes m_nInteromLog. Its public name is spelled
        /// normally even though the field is not, so callers never see the field spelling.
        /// </summary>
        public uint IntercomLog
        {
            get { return m_nInteromLog; }
            set { m_nInteromLog = value; }
        }
        private uint m_nIntercomConfirm = 0;
        public uint IntercomConfirm
        {
            get { return m_nIntercomConfirm; }
            set { m_nIntercomConfirm = value; }
        }
        private uint m_nIntercomNormal = 0;
        public uint IntercomNormal
        {
            get { return m_nIntercomNormal; }
            set { m_nIntercomNormal = value; }
        }
        private uint m_nIntercomAbnor = 0;
        public uint IntercomAbnor
        {
            get { return m_nIntercomAbnor; }
            set { m_nIntercomAbnor = value; }
        }
        private uint m_nIntercomETC = 0;
        public uint IntercomETC
        {
            get { return m_nIntercomETC; }
            set { m_nIntercomETC = value; }
        }

        // INTRUSION
        private uint m_nIntrusionTotal = 0;
        /// <summary>
        /// Intrusion counters are separate from the IVintrusion group further down, and both are
        /// cleared by CleanAllCountToZero.
        /// </summary>
        public uint IntrusionTotal
        {
            // IntrusionTotal keeps its own value: storing 9 here leaves IVintrusionTotal at
            // whatever it already held.
            get { return m_nIntrusionTotal; }
            set { m_nIntrusionTotal = value; }
        }
        private uint m_nIntrusionNew = 0;
        public uint IntrusionNew
        {
            get { return m_nIntrusionNew; }
            set { m_nIntrusionNew = value; }
        }
        private uint m_nIntrusionLog = 0;
        public uint IntrusionLog
        {
            get { return m_nIntrusionLog; }
            set { m_nIntrusionLog = value; }
        }
        private uint m_nIntrusionConfirm = 0;
        public uint IntrusionConfirm
        {
            get { return m_nIntrusionConfirm; }
            set { m_nIntrusionConfirm = value; }
        }
        private uint m_nIntrusionNormal = 0;
        public uint IntrusionNormal
        {
            get { return m_nIntrusionNormal; }
            set { m_nIntrusionNormal = value; }
        }
        private uint m_nIntrusionAbnor = 0;
        public uint IntrusionAbnor
        {
            get { return m_nIntrusionAbnor; }
            set { m_nIntrusionAbnor = value; }
        }
        private uint m_nIntrusionETC = 0;
        public uint IntrusionETC
        {
            get { return m_nIntrusionETC; }
            set { m_nIntrusionETC = value; }
        }

        // EPOS
        private uint m_nEposTotal = 0;
        /// <summary>
        /// Epos counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint EposTotal
        {
            // Epos counters follow the same rules as the rest: no range check, uint wrap-around on
            // over- or underflow in an unchecked context, and no link to any other group.
            get { return m_nEposTotal; }
            set { m_nEposTotal = value; }
        }
        private uint m_nEposNew = 0;
        public uint EposNew
        {
            get { return m_nEposNew; }
            set { m_nEposNew = value; }
        }
        private uint m_nEposLog = 0;
        public uint EposLog
        {
            get { return m_nEposLog; }
            set { m_nEposLog = value; }
        }
        private uint m_nEposConfirm = 0;
        public uint EposConfirm
        {
            get { return m_nEposConfirm; }
            set { m_nEposConfirm = value; }
        }
        private uint m_nEposNormal = 0;
        public uint EposNormal
        {
            get { return m_nEposNormal; }
            set { m_nEposNormal = value; }
        }
        private uint m_nEposAbnor = 0;
        public uint EposAbnor
        {
            get { return m_nEposAbnor; }
            set { m_nEposAbnor = value; }
        }
        private uint m_nEposETC = 0;
        public uint EposETC
        {
            get { return m_nEposETC; }
            set { m_nEposETC = value; }
        }

        // Defocused
        private uint m_nDefocusedTotal = 0;
        /// <summary>
        /// DefocusedTotal is a uint count. The string property Defocused, declared with the message
        /// texts, is a separate label, and setting one leaves the other untouched.
        /// </summary>
        public uint DefocusedTotal
        {
            get { return m_nDefocusedTotal; }
            set { m_nDefocusedTotal = value; }
        }
        private uint m_nDefocusedNew = 0;
        public uint DefocusedNew
        {
            get { return m_nDefocusedNew; }
            set { m_nDefocusedNew = value; }
        }
        private uint m_nDefocusedLog = 0;
        public uint DefocusedLog
        {
            get { return m_nDefocusedLog; }
            set { m_nDefocusedLog = value; }
        }
        private uint m_nDefocusedConfirm = 0;
        public uint DefocusedConfirm
        {
            get { return m_nDefocusedConfirm; }
            set { m_nDefocusedConfirm = value; }
        }
        private uint m_nDefocusedNormal = 0;
        public uint DefocusedNormal
        {
            get { return m_nDefocusedNormal; }
            set { m_nDefocusedNormal = value; }
        }
        private uint m_nDefocusedAbnor = 0;
        public uint DefocusedAbnor
        {
            get { return m_nDefocusedAbnor; }
            set { m_nDefocusedAbnor = value; }
        }
        private uint m_nDefocusedETC = 0;
        public uint DefocusedETC
        {
            get { return m_nDefocusedETC; }
            set { m_nDefocusedETC = value; }
        }
        
        // AssetProtection
        private uint m_nAssetProtectionTotal = 0;
        /// <summary>
        /// The AssetProtection counters share their stem with the AssetProtection label string but
        /// not their storage. CleanAllCountToZero zeroes these and leaves the label.
        /// </summary>
        public uint AssetProtectionTotal
        {
            get { return m_nAssetProtectionTotal; }
            set { m_nAssetProtectionTotal = value; }
        }
        private uint m_nAssetProtectionNew = 0;
        public uint AssetProtectionNew
        {
            get { return m_nAssetProtectionNew; }
            set { m_nAssetProtectionNew = value; }
        }
        private uint m_nAssetProtectionLog = 0;
        public uint AssetProtectionLog
        {
            get { return m_nAssetProtectionLog; }
            set { m_nAssetProtectionLog = value; }
        }
        private uint m_nAssetProtectionConfirm = 0;
        public uint AssetProtectionConfirm
        {
            get { return m_nAssetProtectionConfirm; }
            set { m_nAssetProtectionConfirm = value; }
        }
        private uint m_nAssetProtectionNormal = 0;
        public uint AssetProtectionNormal
        {
            get { return m_nAssetProtectionNormal; }
            set { m_nAssetProtectionNormal = value; }
        }
        private uint m_nAssetProtectionAbnor = 0;
        public uint AssetProtectionAbnor
        {
            get { return m_nAssetProtectionAbnor; }
            set { m_nAssetProtectionAbnor = value; }
        }
        private uint m_nAssetProtectionETC = 0;
        public uint AssetProtectionETC
        {
            get { return m_nAssetProtectionETC; }
            set { m_nAssetProtectionETC = value; }
        }

        // CameraTempering
        private uint m_nCameraTemperingTotal = 0;
        /// <summary>
        /// The CameraTempering stem is used as it stands for both the counters and the label
        /// property, so code that builds names must match this spelling exactly.
        /// </summary>
        public uint CameraTemperingTotal
        {
            get { return m_nCameraTemperingTotal; }
            set { m_nCameraTemperingTotal = value; }
        }
        private uint m_nCameraTemperingNew = 0;
        public uint CameraTemperingNew
        {
            get { return m_nCameraTemperingNew; }
            set { m_nCameraTemperingNew = value; }
        }
        private uint m_nCameraTemperingLog = 0;
        public uint CameraTemperingLog
        {
            get { return m_nCameraTemperingLog; }
            set { m_nCameraTemperingLog = value; }
        }
        private uint m_nCameraTemperingConfirm = 0;
        public uint CameraTemperingConfirm
        {
            get { return m_nCameraTemperingConfirm; }
            set { m_nCameraTemperingConfirm = value; }
        }
        private uint m_nCameraTemperingNormal = 0;
        public uint CameraTemperingNormal
        {
            get { return m_nCameraTemperingNormal; }
            set { m_nCameraTemperingNormal = value; }
        }
        private uint m_nCameraTemperingAbnor = 0;
        public uint CameraTemperingAbnor
        {
            get { return m_nCameraTemperingAbnor; }
            set { m_nCameraTemperingAbnor = value; }
        }
        private uint m_nCameraTemperingETC = 0;
        public uint CameraTemperingETC
        {
            get { return m_nCameraTemperingETC; }
            set { m_nCameraTemperingETC = value; }
        }
        
        // CrowdDetection
        private uint m_nCrowdDetectionTotal = 0;
        /// <summary>
        /// As with every group, CrowdDetectionTotal does not grow when CrowdDetectionNew is raised.
        /// From New 0 to New 4, Total stays at its previous value.
        /// </summary>
        public uint CrowdDetectionTotal
        {
            get { return m_nCrowdDetectionTotal; }
            set { m_nCrowdDetectionTotal = value; }
        }
        private uint m_nCrowdDetectionNew = 0;
        public uint CrowdDetectionNew
        {
            get { return m_nCrowdDetectionNew; }
            set { m_nCrowdDetectionNew = value; }
        }
        private uint m_nCrowdDetectionLog = 0;
        public uint CrowdDetectionLog
        {
            get { return m_nCrowdDetectionLog; }
            set { m_nCrowdDetectionLog = value; }
        }
        private uint m_nCrowdDetectionConfirm = 0;
        public uint CrowdDetectionConfirm
        {
            get { return m_nCrowdDetectionConfirm; }
            set { m_nCrowdDetectionConfirm = value; }
        }
        private uint m_nCrowdDetectionNormal = 0;
        public uint CrowdDetectionNormal
        {
            get { return m_nCrowdDetectionNormal; }
            set { m_nCrowdDetectionNormal = value; }
        }
        private uint m_nCrowdDetectionAbnor = 0;
        public uint CrowdDetectionAbnor
        {
            get { return m_nCrowdDetectionAbnor; }
            set { m_nCrowdDetectionAbnor = value; }
        }
        private uint m_nCrowdDetectionETC = 0;
        public uint CrowdDetectionETC
        {
            get { return m_nCrowdDetectionETC; }
            set { m_nCrowdDetectionETC = value; }
        }

        // Loitering
        private uint m_nLoiteringTotal = 0;
        /// <summary>
        /// Loitering counters are independent of the zone dwell-time counters. A caller filling a
        /// report sets each group it wants shown.
        /// </summary>
        public uint LoiteringTotal
        {
            get { return m_nLoiteringTotal; }
            set { m_nLoiteringTotal = value; }
        }
        private uint m_nLoiteringNew = 0;
        public uint LoiteringNew
        {
            get { return m_nLoiteringNew; }
            set { m_nLoiteringNew = value; }
        }
        private uint m_nLoiteringLog = 0;
        public uint LoiteringLog
        {
            get { return m_nLoiteringLog; }
            set { m_nLoiteringLog = value; }
        }
        private uint m_nLoiteringConfirm = 0;
        public uint LoiteringConfirm
        {
            get { return m_nLoiteringConfirm; }
            set { m_nLoiteringConfirm = value; }
        }
        private uint m_nLoiteringNormal = 0;
        public uint LoiteringNormal
        {
            get { return m_nLoiteringNormal; }
            set { m_nLoiteringNormal = value; }
        }
        private uint m_nLoiteringAbnor = 0;
        public uint LoiteringAbnor
        {
            get { return m_nLoiteringAbnor; }
            set { m_nLoiteringAbnor = value; }
        }
        private uint m_nLoiteringETC = 0;
        public uint LoiteringETC
        {
            get { return m_nLoiteringETC; }
            set { m_nLoiteringETC = value; }
        }

        // Occupancy
        private uint m_nOccupancyTotal = 0;
        /// <summary>
        /// OccupancyTotal is a uint count, while the Occupancy property with the message texts is a
        /// string label stored in a differently spelled field.
        /// </summary>
        public uint OccupancyTotal
        {
            get { return m_nOccupancyTotal; }
            set { m_nOccupancyTotal = value; }
        }
        private uint m_nOccupancyNew = 0;
        public uint OccupancyNew
        {
            get { return m_nOccupancyNew; }
            set { m_nOccupancyNew = value; }
        }
        private uint m_nOccupancyLog = 0;
        public uint OccupancyLog
        {
            get { return m_nOccupancyLog; }
            set { m_nOccupancyLog = value; }
        }
        private uint m_nOccupancyConfirm = 0;
        public uint OccupancyConfirm
        {
            get { return m_nOccupancyConfirm; }
            set { m_nOccupancyConfirm = value; }
        }
        private uint m_nOccupancyNormal = 0;
        public uint OccupancyNormal
        {
            get { return m_nOccupancyNormal; }
            set { m_nOccupancyNormal = value; }
        }
        private uint m_nOccupancyAbnor = 0;
        public uint OccupancyAbnor
        {
            get { return m_nOccupancyAbnor; }
            set { m_nOccupancyAbnor = value; }
        }
        private uint m_nOccupancyETC = 0;
        public uint OccupancyETC
        {
            get { return m_nOccupancyETC; }
            set { m_nOccupancyETC = value; }
        }
        
        // StoppedVehicle
        private uint m_nStoppedVehicleTotal = 0;
        /// <summary>
        /// The StoppedVehicle counters accept any uint. A decrement below 0 wraps to 4294967295 in
        /// an unchecked context, just as with every other counter.
        /// </summary>
        public uint StoppedVehicleTotal
        {
            get { return m_nStoppedVehicleTotal; }
            set { m_nStoppedVehicleTotal = value; }
        }
        private uint m_nStoppedVehicleNew = 0;
        public uint StoppedVehicleNew
        {
            get { return m_nStoppedVehicleNew; }
            set { m_nStoppedVehicleNew = value; }
        }
        private uint m_nStoppedVehicleLog = 0;
        public uint StoppedVehicleLog
        {
            get { return m_nStoppedVehicleLog; }
            set { m_nStoppedVehicleLog = value; }
        }
        private uint m_nStoppedVehicleConfirm = 0;
        public uint StoppedVehicleConfirm
        {
            get { return m_nStoppedVehicleConfirm; }
            set { m_nStoppedVehicleConfirm = value; }
        }
        private uint m_nStoppedVehicleNormal = 0;
        public uint StoppedVehicleNormal
        {
            get { return m_nStoppedVehicleNormal; }
            set { m_nStoppedVehicleNormal = value; }
        }
        private uint m_nStoppedVehicleAbnor = 0;
        public uint StoppedVehicleAbnor
        {
            get { return m_nStoppedVehicleAbnor; }
            set { m_nStoppedVehicleAbnor = value; }
        }
        private uint m_nStoppedVehicleETC = 0;
        public uint StoppedVehicleETC
        {
            get { return m_nStoppedVehicleETC; }
            set { m_nStoppedVehicleETC = value; }
        }

        // SuspiciousObject
        private uint m_nSuspiciousObjectTotal = 0;
        /// <summary>
        /// SuspiciousObjectTotal is set only by callers and by CleanAllCountToZero. Nothing in the
        /// class writes it in any other way.
        /// </summary>
        public uint SuspiciousObjectTotal
        {
            get { return m_nSuspiciousObjectTotal; }
            set { m_nSuspiciousObjectTotal = value; }
        }
        private uint m_nSuspiciousObjectNew = 0;
        public uint SuspiciousObjectNew
        {
            get { return m_nSuspiciousObjectNew; }
            set { m_nSuspiciousObjectNew = value; }
        }
        private uint m_nSuspiciousObjectLog = 0;
        public uint SuspiciousObjectLog
        {
            get { return m_nSuspiciousObjectLog; }
            set { m_nSuspiciousObjectLog = value; }
        }
        private uint m_nSuspiciousObjectConfirm = 0;
        public uint SuspiciousObjectConfirm
        {
            get { return m_nSuspiciousObjectConfirm; }
            set { m_nSuspiciousObjectConfirm = value; }
        }
        private uint m_nSuspiciousObjectNormal = 0;
        public uint SuspiciousObjectNormal
        {
            get { return m_nSuspiciousObjectNormal; }
            set { m_nSuspiciousObjectNormal = value; }
        }
        private uint m_nSuspiciousObjectAbnor = 0;
        public uint SuspiciousObjectAbnor
        {
            get { return m_nSuspiciousObjectAbnor; }
            set { m_nSuspiciousObjectAbnor = value; }
        }
        private uint m_nSuspiciousObjectETC = 0;
        public uint SuspiciousObjectETC
        {
            get { return m_nSuspiciousObjectETC; }
            set { m_nSuspiciousObjectETC = value; }
        }

        // ThermalCamera
        private uint m_nThermalCameraTotal = 0;
        /// <summary>
        /// ThermalCamera counters follow the same seven-suffix pattern. The ThermalCamera string
        /// property holds the matching label, not a count.
        /// </summary>
        public uint ThermalCameraTotal
        {
            get { return m_nThermalCameraTotal; }
            set { m_nThermalCameraTotal = value; }
        }
        private uint m_nThermalCameraNew = 0;
        public uint ThermalCameraNew
        {
            get { return m_nThermalCameraNew; }
            set { m_nThermalCameraNew = value; }
        }
        private uint m_nThermalCameraLog = 0;
        public uint ThermalCameraLog
        {
            get { return m_nThermalCameraLog; }
            set { m_nThermalCameraLog = value; }
        }
        private uint m_nThermalCameraConfirm = 0;
        public uint ThermalCameraConfirm
        {
            get { return m_nThermalCameraConfirm; }
            set { m_nThermalCameraConfirm = value; }
        }
        private uint m_nThermalCameraNormal = 0;
        public uint ThermalCameraNormal
        {
            get { return m_nThermalCameraNormal; }
            set { m_nThermalCameraNormal = value; }
        }
        private uint m_nThermalCameraAbnor = 0;
        public uint ThermalCameraAbnor
        {
            get { return m_nThermalCameraAbnor; }
            set { m_nThermalCameraAbnor = value; }
        }
        private uint m_nThermalCameraETC = 0;
        public uint ThermalCameraETC
        {
            get { return m_nThermalCameraETC; }
            set { m_nThermalCameraETC = value; }
        }
        
        // VehicleTailGating
        private uint m_nVehicleTailGatingTotal = 0;
        /// <summary>
        /// VehicleTailGating counters and the VehicleTailGating label string share a stem but are
        /// separate storage of different types, uint and string.
        /// </summary>
        public uint VehicleTailGatingTotal
        {
            get { return m_nVehicleTailGatingTotal; }
            set { m_nVehicleTailGatingTotal = value; }
        }
        private uint m_nVehicleTailGatingNew = 0;
        public uint VehicleTailGatingNew
        {
            get { return m_nVehicleTailGatingNew; }
            set { m_nVehicleTailGatingNew = value; }
        }
        private uint m_nVehicleTailGatingLog = 0;
        public uint VehicleTailGatingLog
        {
            get { return m_nVehicleTailGatingLog; }
            set { m_nVehicleTailGatingLog = value; }
        }
        private uint m_nVehicleTailGatingConfirm = 0;
        public uint VehicleTailGatingConfirm
        {
            get { return m_nVehicleTailGatingConfirm; }
            set { m_nVehicleTailGatingConfirm = value; }
        }
        private uint m_nVehicleTailGatingNormal = 0;
        public uint VehicleTailGatingNormal
        {
            get { return m_nVehicleTailGatingNormal; }
            set { m_nVehicleTailGatingNormal = value; }
        }
        private uint m_nVehicleTailGatingAbnor = 0;
        public uint VehicleTailGatingAbnor
        {
            get { return m_nVehicleTailGatingAbnor; }
            set { m_nVehicleTailGatingAbnor = value; }
        }
        private uint m_nVehicleTailGatingETC = 0;
        public uint VehicleTailGatingETC
        {
            get { return m_nVehicleTailGatingETC; }
            set { m_nVehicleTailGatingETC = value; }
        }

        // DAT START
        private uint m_nDatStartTotal = 0;
        /// <summary>
        /// DatStart counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint DatStartTotal
        {
            // DatStartTotal is stored on its own. Reading it right after CleanAllCountToZero
            // returns 0 whatever it held before.
            get { return m_nDatStartTotal; }
            set { m_nDatStartTotal = value; }
        }
        private uint m_nDatStartNew = 0;
        public uint DatStartNew
        {
            get { return m_nDatStartNew; }
            set { m_nDatStartNew = value; }
        }
        private uint m_nDatStartLog = 0;
        public uint DatStartLog
        {
            get { return m_nDatStartLog; }
            set { m_nDatStartLog = value; }
        }
        private uint m_nDatStartConfirm = 0;
        public uint DatStartConfirm
        {
            get { return m_nDatStartConfirm; }
            set { m_nDatStartConfirm = value; }
        }
        private uint m_nDatStartNormal = 0;
        public uint DatStartNormal
        {
            get { return m_nDatStartNormal; }
            set { m_nDatStartNormal = value; }
        }
        private uint m_nDatStartAbnor = 0;
        public uint DatStartAbnor
        {
            get { return m_nDatStartAbnor; }
            set { m_nDatStartAbnor = value; }
        }
        private uint m_nDatStartETC = 0;
        public uint DatStartETC
        {
            get { return m_nDatStartETC; }
            set { m_nDatStartETC = value; }
        }

        // DAT END
        private uint m_nDatEndTotal = 0;
        /// <summary>
        /// DatEnd counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint DatEndTotal
        {
            // DatEndTotal is independent of DatStartTotal. A start count of 4 and an end count of
            // 3 can sit side by side with nothing reconciling them.
            get { return m_nDatEndTotal; }
            set { m_nDatEndTotal = value; }
        }
        private uint m_nDatEndNew = 0;
        public uint DatEndNew
        {
            get { return m_nDatEndNew; }
            set { m_nDatEndNew = value; }
        }
        private uint m_nDatEndLog = 0;
        public uint DatEndLog
        {
            get { return m_nDatEndLog; }
            set { m_nDatEndLog = value; }
        }
        private uint m_nDatEndConfirm = 0;
        public uint DatEndConfirm
        {
            get { return m_nDatEndConfirm; }
            set { m_nDatEndConfirm = value; }
        }
        private uint m_nDatEndNormal = 0;
        public uint DatEndNormal
        {
            get { return m_nDatEndNormal; }
            set { m_nDatEndNormal = value; }
        }
        private uint m_nDatEndAbnor = 0;
        public uint DatEndAbnor
        {
            get { return m_nDatEndAbnor; }
            set { m_nDatEndAbnor = value; }
        }
        private uint m_nDatEndETC = 0;
        public uint DatEndETC
        {
            get { return m_nDatEndETC; }
            set { m_nDatEndETC = value; }
        }

        // Fog Detection
        private uint m_nFogDetectionTotal = 0;
        /// <summary>
        /// FogDetection counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint FogDetectionTotal
        {
            // FogDetection counters are read and written like every other group, with no derived
            // or checked value among the seven.
            get { return m_nFogDetectionTotal; }
            set { m_nFogDetectionTotal = value; }
        }
        private uint m_nFogDetectionNew = 0;
        public uint FogDetectionNew
        {
            get { return m_nFogDetectionNew; }
            set { m_nFogDetectionNew = value; }
        }
        private uint m_nFogDetectionLog = 0;
        public uint FogDetectionLog
        {
            get { return m_nFogDetectionLog; }
            set { m_nFogDetectionLog = value; }
        }
        private uint m_nFogDetectionConfirm = 0;
        public uint FogDetectionConfirm
        {
            get { return m_nFogDetectionConfirm; }
            set { m_nFogDetectionConfirm = value; }
        }
        private uint m_nFogDetectionNormal = 0;
        public uint FogDetectionNormal
        {
            get { return m_nFogDetectionNormal; }
            set { m_nFogDetectionNormal = value; }
        }
        private uint m_nFogDetectionAbnor = 0;
        public uint FogDetectionAbnor
        {
            get { return m_nFogDetectionAbnor; }
            set { m_nFogDetectionAbnor = value; }
        }
        private uint m_nFogDetectionETC = 0;
        public uint FogDetectionETC
        {
            get { return m_nFogDetectionETC; }
            set { m_nFogDetectionETC = value; }
        }

        // IVintrusion
        private uint m_nIVintrusionTotal = 0;
        /// <summary>
        /// IVintrusion counters are cleared by CleanAllCountToZero.
        /// </summary>
        public uint IVintrusionTotal
        {
            // IVintrusion is the last counter group. Its Total, like the rest, is whatever a
            // caller last assigned, or 0 after a reset.
            get { return m_nIVintrusionTotal; }
            set { m_nIVintrusionTotal = value; }
        }
        private uint m_nIVintrusionNew = 0;
        public uint IVintrusionNew
        {
            get { return m_nIVintrusionNew; }
            set { m_nIVintrusionNew = value; }
        }
        private uint m_nIVintrusionLog = 0;
        public uint IVintrusionLog
        {
            get { return m_nIVintrusionLog; }
            set { m_nIVintrusionLog = value; }
        }
        private uint m_nIVintrusionConfirm = 0;
        public uint IVintrusionConfirm
        {
            get { return m_nIVintrusionConfirm; }
            set { m_nIVintrusionConfirm = value; }
        }
        private uint m_nIVintrusionNormal = 0;
        public uint IVintrusionNormal
        {
            get { return m_nIVintrusionNormal; }
            set { m_nIVintrusionNormal = value; }
        }
        private uint m_nIVintrusionAbnor = 0;
        public uint IVintrusionAbnor
        {
            get { return m_nIVintrusionAbnor; }
            set { m_nIVintrusionAbnor = value; }
        }
        private uint m_nIVintrusionETC = 0;
        public uint IVintrusionETC
        {
            get { return m_nIVintrusionETC; }
            set { m_nIVintrusionETC = value; }
        }

        #region Message texts
        /// <summary>
        /// The label strings start as empty strings, not null, so concatenating or taking the
        /// Length of TSM before it is assigned gives no text and no NullReferenceException.
        /// </summary>
        private string m_strTSM = "";
        public string TSM
        {
            // The getter returns the stored reference. If a caller has assigned null, this returns
            // null, and calling a member on the result would then throw.
            get { return m_strTSM; }
            // The setter stores any string, null included, without trimming or checking.
            // CleanAllCountToZero never resets it, so the value survives between reports.
            set { m_strTSM = value; }
        }
        private string m_strDevice = "";
        public string Device
        {
            get { return m_strDevice; }
            set { m_strDevice = value; }
        }
        private string m_strUser = "";
        public string User
        {
            get { return m_strUser; }
            set { m_strUser = value; }
        }
        /// <summary>
        /// Inside ReportInfo the simple name System resolves to this string property, because
        /// member lookup in the class runs before namespace lookup. Code added to the class that
        /// needs a type from the System namespace must write global::System.
        /// </summary>
        private string m_strSystem = "";
        public string System
        {
            // The getter returns m_strSystem as stored; it is a label text and has no connection
            // to the DeviceSystem or TSMSystem counters.
            get { return m_strSystem; }
            set { m_strSystem = value; }
        }
        private string m_strCamera = "";
        public string Camera
        {
            get { return m_strCamera; }
            set { m_strCamera = value; }
        }
        private string m_strMotionDetect = "";
        public string MotionDetect
        {
            get { return m_strMotionDetect; }
            set { m_strMotionDetect = value; }
        }
        private string m_strAudioDetect = "";
        public string AudioDetect
        {
            get { return m_strAudioDetect; }
            set { m_strAudioDetect = value; }
        }
        private string m_strVideoLoss = "";
        public string VideoLoss
        {
            get { return m_strVideoLoss; }
            set { m_strVideoLoss = value; }
        }
        private string m_strVideoAnalytic = "";
        public string VideoAnalytic
        {
            get { return m_strVideoAnalytic; }
            set { m_strVideoAnalytic = value; }
        }
        private string m_strPassing = "";
        public string Passing
        {
            get { return m_strPassing; }
            set { m_strPassing = value; }
        }
        private string m_strEntering = "";
        public string Entering
        {
            get { return m_strEntering; }
            set { m_strEntering = value; }
        }
        private string m_strExiting = "";
        public string Exiting
        {
            get { return m_strExiting; }
            set { m_strExiting = value; }
        }
        private string m_strAppearing = "";
        public string Appearing
        {
            get { return m_strAppearing; }
            set { m_strAppearing = value; }
        }
        private string m_strDisappearing = "";
        public string Disappearing
        {
            get { return m_strDisappearing; }
            set { m_strDisappearing = value; }
        }
        private string m_strSceneChange = "";
        public string SceneChange
        {
            get { return m_strSceneChange; }
            set { m_strSceneChange = value; }
        }
        private string m_strTracking = "";
        public string Tracking
        {
            get { return m_strTracking; }
            set { m_strTracking = value; }
        }
        private string m_strFaceDetecting = "";
        public string FaceDetecting
        {
            get { return m_strFaceDetecting; }
            set { m_strFaceDetecting = value; }
        }
        private string m_strIVDetect = "";
        public string IVDetect
        {
            get { return m_strIVDetect; }
            set { m_strIVDetect = value; }
        }
        private string m_strSensor = "";
        public string Sensor
        {
            get { return m_strSensor; }
            set { m_strSensor = value; }
        }
        private string m_strAlarmOut = "";
        public string AlarmOut
        {
            get { return m_strAlarmOut; }
            set { m_strAlarmOut = value; }
        }
        /// <summary>
        /// Total is a label string. The uint counters such as DoorTotal carry the numbers, and
        /// assigning text here changes none of them.
        /// </summary>
        private string m_strTotal = "";
        public string Total
        {
            get { return m_strTotal; }
            set { m_strTotal = value; }
        }
        /// <summary>
        /// Status and Situation are separate string fields with no link between them. Setting one
        /// leaves the other at its previous text.
        /// </summary>
        private string m_strStatus = "";
        public string Status
        {
            get { return m_strStatus; }
            set { m_strStatus = value; }
        }
        private string m_strSituation = "";
        public string Situation
        {
            get { return m_strSituation; }
            set { m_strSituation = value; }
        }
        /// <summary>
        /// New is a string property; the uint counters ending in New are unrelated fields, and
        /// CleanAllCountToZero clears those but not this.
        /// </summary>
        private string m_strNew = "";
        public string New
        {
            get { return m_strNew; }
            set { m_strNew = value; }
        }
        /// <summary>
        /// Log here is a label string. Inside the class the simple name Log refers to this
        /// property, not to any counter ending in Log.
        /// </summary>
        private string m_strLog = "";
        public string Log
        {
            get { return m_strLog; }
            set { m_strLog = value; }
        }
        /// <summary>
        /// The label field is m_strConfirm, while its property below is named Confirmed. Callers
        /// use Confirmed, and code inside the class uses the field name.
        /// </summary>
        private string m_strConfirm = "";
        /// <summary>
        /// Confirmed reads and writes m_strConfirm, so a search for a property named Confirm will
        /// not find it.
        /// </summary>
        public string Confirmed
        {
            get { return m_strConfirm; }
            set { m_strConfirm = value; }
        }
        private string m_strNormal = "";
        public string Normal
        {
            get { return m_strNormal; }
            set { m_strNormal = value; }
        }
        private string m_strAbnormal = "";
        public string Abnormal
        {
            get { return m_strAbnormal; }
            set { m_strAbnormal = value; }
        }
        /// <summary>
        /// ETC is a label string, distinct from every counter ending in ETC. Assigning it never
        /// changes a count.
        /// </summary>
        private string m_strETC = "";
        public string ETC
        {
            get { return m_strETC; }
            set { m_strETC = value; }
        }
        /// <summary>
        /// Inside ReportInfo the simple name Type resolves to this string property, not to
        /// System.Type. Code added to the class that needs the reflection type must write
        /// global::System.Type, because System is also a property here.
        /// </summary>
        private string m_strType = "";
        public string Type
        {
            get { return m_strType; }
            set { m_strType = value; }
        }
        /// <summary>
        /// The time fields are plain strings. Any text assigned is kept exactly, with no parsing,
        /// formatting or time-zone handling, so the caller decides the format.
        /// </summary>
        private string m_strOccurTimePC = "";
        public string OccurTimePC
        {
            get { return m_strOccurTimePC; }
            set { m_strOccurTimePC = value; }
        }
        /// <summary>
        /// OccurTimeDev is stored apart from OccurTimePC, and nothing here compares the two or
        /// keeps them in step.
        /// </summary>
        private string m_strOccurTimeDev = "";
        public string OccurTimeDev
        {
            get { return m_strOccurTimeDev; }
            set { m_strOccurTimeDev = value; }
        }
        /// <summary>
        /// ConfirmTime is also free text. An empty string is its starting value and is what a
        /// reader gets until a caller assigns one.
        /// </summary>
        private string m_strConfirmTime = "";
        public string ConfirmTime
        {
            get { return m_strConfirmTime; }
            set { m_strConfirmTime = value; }
        }
        /// <summary>
        /// Message and Description are separate strings that keep whatever is assigned, null
        /// included, until a caller replaces them.
        /// </summary>
        private string m_strMessage = "";
        public string Message
        {
            get { return m_strMessage; }
            set { m_strMessage = value; }
        }
        private string m_strDescription = "";
        public string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }
        /// <summary>
        /// Defocused is the label for the Defocused counters but is stored in its own string field,
        /// so changing the text has no effect on DefocusedTotal and its siblings.
        /// </summary>
        private string m_strDefocused = "";
        public string Defocused
        {
            get { return m_strDefocused; }
            set { m_strDefocused = value; }
        }
        private string m_strAssetProtection = "";
        public string AssetProtection
        {
            get { return m_strAssetProtection; }
            set { m_strAssetProtection = value; }
        }
        private string m_strCameraTempering = "";
        public string CameraTempering
        {
            get { return m_strCameraTempering; }
            set { m_strCameraTempering = value; }
        }
        private string m_strCrowdDetection = "";
        public string CrowdDetection
        {
            get { return m_strCrowdDetection; }
            set { m_strCrowdDetection = value; }
        }
        private string m_strLoitering = "";
        public string Loitering
        {
            get { return m_strLoitering; }
            set { m_strLoitering = value; }
        }
        /// <summary>
        /// The Occupancy label is kept in a field spelled m_strOccupany. The public property spells
        /// it Occupancy, and code inside the class must use the field spelling.
        /// </summary>
        private string m_strOccupany = "";
        public string Occupancy
        {
            get { return m_strOccupany; }
            set { m_strOccupany = value; }
        }
        private string m_strStoppedVehicle = "";
        public string StoppedVehicle
        {
            get { return m_strStoppedVehicle; }
            set { m_strStoppedVehicle = value; }
        }
        private string m_strSuspiciousObject = "";
        public string SuspiciousObject
        {
            get { return m_strSuspiciousObject; }
            set { m_strSuspiciousObject = value; }
        }
        private string m_strThermalCamera = "";
        public string ThermalCamera
        {
            get { return m_strThermalCamera; }
            set { m_strThermalCamera = value; }
        }
        /// <summary>
        /// The last label, VehicleTailGating, follows the same pattern as the others: an empty
        /// string at construction, and no reset by CleanAllCountToZero.
        /// </summary>
        private string m_strVehicleTailGating = "";
        public string VehicleTailGating
        {
            get { return m_strVehicleTailGating; }
            set { m_strVehicleTailGating = value; }
        }
        #endregion
    }
}
