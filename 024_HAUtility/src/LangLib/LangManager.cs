/*
 * Keeps the current UI language and forwards text lookups to MultilingualOperation, whose Language
 * it keeps in step with currentLanguage. SetLanguage should run before the first GetTransText: a
 * lookup with no language set fixes both to English, after which SetLanguage("English") returns
 * early in any letter case. HALanguage values are text IDs, and ErrorInfo passes its error codes
 * to TransLanguage the same way. The two Retrieve methods take a configuration path from the first
 * line of a file chosen by OS bitness.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using HAUtility.DataDefinition;
using log4net;
using System.Reflection;

namespace HAUtility.LangLib
{
    public class LangManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Static, so one language is shared by every caller in the process.
        /// </summary>
        static string currentLanguage = null;

        /// <summary>
        /// Several names share a value, such as ERROR with the ERROR_* entries and
        /// PASSWORD_CHANGE_ERROR at 224, or OK with CAUTION_WRITE_TARGET_IP and PASSWORD_CHANGE_OK
        /// at 507, so they translate to the same text.
        /// </summary>
        public enum HALanguage : Int32
        {
            SETUP = 207,
            STOPPED = 212, STARTED = 213,
            APPLY = 222, CLOSE = 223,
            ERROR = 224, OK = 507,
            /* Change Identification Information Features */
            NEW_PASSWORD = 323,
            NEW_PASSWORD_CONFIRM = 324,
            CHANGE_PASSWORD = 325,
            /* Please Input the Password as follow up */
            PASSWORD_INPUT_ERROR_INCORRECT = 104,
            PASSWORD_INPUT_ERROR_NEW_PASSWORD_NOT_MATCHED = 117,
            PASSWORD_INPUT_ERROR_MAX_LENGTH = 465,
            PASSWORD_INPUT_ERROR_NOT_CHANGED = 638,
            SERVER_IP = 856,
            SERVER_PORT = 857,
            CLIENT_MODE = 858,
            CLIENT_IP = 859,
            TARGET_IP = 860,
            REGISTER = 519,
            UNREGISTER = 319,
            /* 3.2 Added */
            CALDAVIO_SM_IP = 863,
            CALDAVIO_SM_PORT = 864,
            ALREADY_PROGRAM_RUNNING = 865,
            HA_CLIENT_CONFIGURATION = 866,
            HA_SERVER_CONFIGURATION = 867,
            ACTIVE = 868,
            STANDBY = 869,
            RECORD_SERVICE_STATUS = 870,
            READY = 871,
            FAKE_ACTIVE = 872,
            CLIENT_NETWORK_CARD = 873,
            TARGET_NETWORK_CARD = 874,
            /* 3.2.1 Added */
            REGISTER_REQUESTED = 875,
            UNREGISTER_REQUESTED = 876,
            REGISTERATION_FAILED_CONNECTION_TIME_OUT = 877,
            CHECK_THE_FIELDS = 878,
            /* Extended Resource for new Feature */
            HA_DISABLE = 215,
            HA_ENABLE = 214,
            ERROR_SERVER_TIMEOUT = 224,
            ERROR_SERVER_NOT_RESPONSE = 224,
            ERROR_ADD_IP_FAIL = 224,
            ERROR_REMOVE_IP_FAIL = 224,
            CAUTION_WRITE_TARGET_IP = 507,

            PASSWORD_CHANGE_OK = 507,
            PASSWORD_CHANGE_ERROR = 224,
        }

        public static string GetCurrnetLanguage()
        {
            return currentLanguage;
        }

        public static void SetLanguage(string language)
        {
            /* 이전에 설정된 언어와 같다면 Skip 되도록 변경 */
            if (string.Compare(currentLanguage, language, true) == 0)
            {
                return;
            }

            // Only an empty string with no current language reaches the default; an empty or null
            // request otherwise keeps the current language.
            if (string.IsNullOrEmpty(language))
            {
                if (string.IsNullOrEmpty(currentLanguage))
                {
                    language = DefaultClientConfig.LANGUAGE;
                }
                else
                {
                    return;
                }
            }

            // Both are updated together; GetTransText resets both to English if either is empty.
            MultilingualOperation.Language = language;
            currentLanguage = language;
        }

        public static string BytesToString(byte[] bytes)
        {
            // Encoding.Default follows the machine's code page, so the same bytes can decode
            // differently on another system.
            return Encoding.Default.GetString(bytes);
        }

        public static string TransLanguage(Int32 haLanguageKey)
        {
            return GetTransText(haLanguageKey);
        }

        public static string GetTransText(Int32 textID)
        {

            // Either value being empty resets both, so a lookup before SetLanguage always uses
            // English.
            if (string.IsNullOrEmpty(MultilingualOperation.Language) || string.IsNullOrEmpty(currentLanguage))
            {
                MultilingualOperation.Language = "English";
                currentLanguage = "English";
            }

            return MultilingualOperation.GetText(textID);
        }

        private static string RetrieveSolralixInfoPath()
        {
            string solralixInfoPath;

            // On a 64-bit OS the x64 configuration file is read and the fallback lies under the
            // x86 Program Files folder; on 32-bit, under Program Files.
            if (Environment.Is64BitOperatingSystem)
            {
                try
                {
                    // Only the first line is taken as the path; the fallback applies only when
                    // opening or reading the file throws.
                    IEnumerator<string> enumerator = File.ReadLines(HAEnvironment.LANG_CONFIGURATION_PATH_X64).GetEnumerator();
                    enumerator.MoveNext();
                    solralixInfoPath = enumerator.Current;
                }
                catch (Exception)
                {
                    solralixInfoPath = "C:\\Program Files (x86)\\Fensafen\\Recording Server\\Config\\MSInfo.ini";
                }
            }
            else
            {
                try
                {
                    IEnumerator<string> enumerator = File.ReadLines(HAEnvironment.LANG_CONFIGURATION_PATH_X86).GetEnumerator();
                    enumerator.MoveNext();
                    solralixInfoPath = enumerator.Current;
                }
                catch (Exception)
                {
                    solralixInfoPath = "C:\\Program Files\\Fensafen\\Recording Server\\Config\\MSInfo.ini";
                }
            }

            return solralixInfoPath;
        }

        /// <summary>
        /// Reads the same configuration file as RetrieveSolralixInfoPath; only the fallback path is
        /// different.
        /// </summary>
        private static string RetrieveMSInfoPath()
        {
            string msInfoPath;

            if (Environment.Is64BitOperatingSystem)
            {
                try
                {
                    IEnumerator<string> enumerator = File.ReadLines(HAEnvironment.LANG_CONFIGURATION_PATH_X64).GetEnumerator();
                    enumerator.MoveNext();
                    msInfoPath = enumerator.Current;
                }
                catch (Exception)
                {
                    msInfoPath = "C:\\Program Files (x86)\\Fensafen\\MediaServer\\Config\\MSInfo.ini";
                }
            }
            else
            {
                try
                {
                    IEnumerator<string> enumerator = File.ReadLines(HAEnvironment.LANG_CONFIGURATION_PATH_X86).GetEnumerator();
                    enumerator.MoveNext();
                    msInfoPath = enumerator.Current;
                }
                catch (Exception)
                {
                    msInfoPath = "C:\\Program Files\\Fensafen\\MediaServer\\Config\\MSInfo.ini";
                }
            }

            return msInfoPath;
        }
    }
}
