/*
 * Defines the error keys for the recording-file recovery service as strings whose values equal
 * their field names. A key written into text or a message can therefore be matched back to its
 * field with a plain string comparison. The blank line splits the keys into two groups.
 */
namespace HAUtility.DataDefinition
{
    public class HARecFileRecoveryServiceErrorString
    {
        public static readonly string ERR_NOTEXIST_FILE = "ERR_NOTEXIST_FILE";
        public static readonly string ERR_NOTEXIST_FILES = "ERR_NOTEXIST_FILES";
        public static readonly string ERR_FILE_OPEN = "ERR_FILE_OPEN";
        public static readonly string ERR_FILE_DELETE = "ERR_FILE_DELETE";
        public static readonly string ERR_FILE_CREATE = "ERR_FILE_CREATE";
        public static readonly string ERR_DRIVE_SETTINGINFO = "ERR_DRIVE_SETTINGINFO";
        public static readonly string ERR_NOTEXIST_DRIVE = "ERR_NOTEXIST_DRIVE";

        public static readonly string ERR_HDD_FULL = "ERR_HDD_FULL";
        public static readonly string ERR_TRANSLATION_DISCONNECTED = "ERR_TRANSLATION_DISCONNECTED";
        public static readonly string ERR_NO_RESPONSE = "ERR_NO_RESPONSE";
        public static readonly string ERR_RESUME = "ERR_RESUME";
        public static readonly string ERR_ETC = "ERR_ETC";
    }
}
