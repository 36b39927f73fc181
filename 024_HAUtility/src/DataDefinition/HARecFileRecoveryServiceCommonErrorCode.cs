/*
 * Holds detailed error codes for the recovery service's common failures, each built as 7026 × 100
 * plus a suffix, e.g. 702603 = 702600 + 3; 7026 matches HA_EVENT_RECOVERY_COMMON_FAIL.
 */
namespace HAUtility.DataDefinition
{
    public class HARecFileRecoveryServiceCommonErrorCode
    {
        #region RecoveryServiceCommon Error Floor(7026)
        public static readonly int ERRCODE_COMMON_FILE_OPEN = 702601;
        public static readonly int ERRCODE_COMMON_FILE_DELETE = 702602;
        public static readonly int ERRCODE_COMMON_FILE_CREATE = 702603;
        public static readonly int ERRCODE_COMMON_NOTEXIST_DRIVE = 702604;
        public static readonly int ERRCODE_COMMON_FAKEACTIVE_STOP = 702699;
        #endregion
    }
}
