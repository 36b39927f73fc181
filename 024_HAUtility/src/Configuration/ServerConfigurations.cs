/*
 * Holds the HA server settings and stores them as XML at HAEnvironment.SERVER_CONFIGURATION_PATH.
 * ServerConfigurations is the plain data object: each constructor either applies defaults or
 * copies fields, and assigning NetworkCard recomputes NetworkCardMAC. ServerConfigurationHandler
 * is a lazily created shared instance. When it is created, it loads the file, replaces empty or
 * out-of-range fields with defaults, and writes the file back only if it replaced something. Later
 * changes go through the Change methods, or through direct property sets followed by
 * UpdateConfiguration. That method serializes a clone and then brings LangManager's language in
 * line with Language.
 */
using Microsoft.Win32;
using System.Windows.Forms;
using System.Reflection;
using System;
using log4net;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Win32.SafeHandles;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Configuration;
using System.Net.NetworkInformation;


using HAUtility.SolralixInfo;
using HAUtility.Encryption;
using HAUtility.DataDefinition;
using HAUtility.Network;
using HAUtility.LangLib;
using HAUtility.Util;

namespace HAUtility.Configuration
{
    /// <summary>
    /// XmlSerializer reads and writes the public read/write properties, so renaming or adding one
    /// changes the file format. NetworkCardMAC is public too, but SetConfigData, the copy
    /// constructor and Clone never copy it. They set NetworkCard instead, and its setter recomputes
    /// the MAC.
    /// </summary>
    public class ServerConfigurations : ICloneable
    {
        // Basic Setup
        public string ServerAddress
        {
            get;
            set;
        }
        public int ServerPort
        {
            get;
            set;
        }

        public string SMAddress
        {
            get;
            set;
        }
        public int SMPort
        {
            get;
            set;
        }

        public int FailureDetectionTime
        {
            get;
            set;
        }
        public int FailoverSuccessTime
        {
            get;
            set;
        }
        public int FailbackSuccessTime
        {
            get;
            set;
        }

        // NetworkCard
        private string _NetworkCard
        {
            get;
            set;
        }
        /// <summary>
        /// Every assignment looks up the MAC for the given NIC key through NetworkConfigurator and
        /// overwrites any MAC set earlier. This includes assignments from defaults, copying and
        /// deserialization.
        /// </summary>
        public string NetworkCard
        {
            get
            {
                return _NetworkCard;
            }
            set
            {
                _NetworkCard = value;
                _NetworkCardMAC = NetworkConfigurator.GetMACFromNICKey(value);
            }
        }


        // NetworkCard MAC
        private string _NetworkCardMAC
        {
            get;
            set;
        }
        /// <summary>
        /// Setting this stores the MAC without touching NetworkCard, so the value lasts only until
        /// NetworkCard is next assigned.
        /// </summary>
        public string NetworkCardMAC
        {
            get
            {
                return _NetworkCardMAC;
            }
            set
            {
                _NetworkCardMAC = value;

            }

        }

        // PW for HA Server Registry Edit
        public string Password
        {
            get;
            set;
        }

        public bool IsHAServerEnable
        {
            get;
            set;
        }

        public string Language
        {
            get;
            set;
        }

        /// <summary>
        /// Neither the repair on load nor Validate checks this, so any int read from the file is
        /// kept.
        /// </summary>
        public int LisenceCheckPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// XmlSerializer and the object initializer in Clone both run this constructor. So every
        /// deserialized or cloned object starts from the defaults, and any element absent from the
        /// file keeps its default value.
        /// </summary>
        public ServerConfigurations()
        {
            SetDefaultConfigData();
        }


        /// <summary>  
        /// Copy Constructor
        /// </summary>  
        /// 
        public ServerConfigurations(ServerConfigurations configData)
        {

            // This constructor does not call SetDefaultConfigData, so a null argument leaves every
            // string null and every number zero.
            if (configData == null)
                return;

            ServerAddress = configData.ServerAddress;
            ServerPort = configData.ServerPort;

            SMAddress = configData.SMAddress;
            SMPort = configData.SMPort;

            FailureDetectionTime = configData.FailureDetectionTime;
            FailoverSuccessTime = configData.FailoverSuccessTime;
            FailbackSuccessTime = configData.FailbackSuccessTime;

            NetworkCard = configData.NetworkCard;

            Password = configData.Password;

            IsHAServerEnable = configData.IsHAServerEnable;

            Language = configData.Language;

            LisenceCheckPeriod = configData.LisenceCheckPeriod;
        }

        /// <summary>
        /// Copies the same fields as the copy constructor onto an existing object; a null argument
        /// leaves the current values unchanged. LoadConfiguration uses this to move deserialized
        /// values into the shared handler.
        /// </summary>
        public void SetConfigData(ServerConfigurations configData)
        {
            if (configData == null)
                return;

            ServerAddress = configData.ServerAddress;
            ServerPort = configData.ServerPort;

            SMAddress = configData.SMAddress;
            SMPort = configData.SMPort;

            FailureDetectionTime = configData.FailureDetectionTime;
            FailoverSuccessTime = configData.FailoverSuccessTime;
            FailbackSuccessTime = configData.FailbackSuccessTime;

            NetworkCard = configData.NetworkCard;

            Password = configData.Password;

            IsHAServerEnable = configData.IsHAServerEnable;

            Language = configData.Language;
            LisenceCheckPeriod = configData.LisenceCheckPeriod;
        }

        public void SetDefaultConfigData()
        {
            ServerAddress = DefaultServerConfig.SERVER_ADDRESS;
            ServerPort = DefaultServerConfig.SERVER_PORT;


            SMAddress = DefaultServerConfig.SM_ADDRESS;
            SMPort = DefaultServerConfig.SM_PORT;


            FailureDetectionTime = DefaultServerConfig.FAILURE_DETECTION_TIME;
            FailoverSuccessTime = DefaultServerConfig.FAILOVER_SUCCESS_TIME;
            FailbackSuccessTime = DefaultServerConfig.FAILBACK_SUCCESS_TIME;

            NetworkCard = DefaultServerConfig.NETWORK_CARD;

            // The stored password is ciphertext. The default is encrypted here with the
            // application AES key, and ChangePasswordFromEncryptedStr stores its accepted value
            // the same way.
            Password = AES256Cipher.Encrypt(DefaultServerConfig.PASSWORD, HAEnvironment.AES256_CIPHER_KEY);

            IsHAServerEnable = DefaultServerConfig.HA_SERVER_ENABLE;

            Language = DefaultServerConfig.LANGUAGE;

            LisenceCheckPeriod = DefaultServerConfig.LICENSE_CHECK_PERIOD;
        }

        /// <summary>
        /// The copy is always of the exact type ServerConfigurations, even when called on a
        /// ServerConfigurationHandler. UpdateConfiguration relies on this, because its
        /// XmlSerializer is built for ServerConfigurations and does not accept an unexpected
        /// derived type.
        /// </summary>
        public Object Clone()
        {
            return new ServerConfigurations
            {
                ServerAddress = this.ServerAddress,
                ServerPort = this.ServerPort,

                SMAddress = this.SMAddress,
                SMPort = this.SMPort,

                FailureDetectionTime = this.FailureDetectionTime,
                FailoverSuccessTime = this.FailoverSuccessTime,
                FailbackSuccessTime = this.FailbackSuccessTime,


                NetworkCard = this.NetworkCard,

                Password = this.Password,

                IsHAServerEnable = IsHAServerEnable,

                Language = this.Language,

                LisenceCheckPeriod = this.LisenceCheckPeriod,
            };
        }
    }

    /// <summary>
    /// Only one instance is reachable, through GetInstance, since the constructor is private. The
    /// base constructor applies defaults first, and then DataRestoreFromIncorrectData loads the
    /// file over them.
    /// </summary>
    public class ServerConfigurationHandler : ServerConfigurations
    {
        readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static ServerConfigurationHandler _ServerConfigurationHandler;

        private ServerConfigurationHandler()
        {
            DataRestoreFromIncorrectData();
        }

        /// <summary>
        /// The first call creates the instance, which reads and may rewrite the configuration file;
        /// later calls return that same object.
        /// </summary>
        public static ServerConfigurationHandler GetInstance()
        {
            if (_ServerConfigurationHandler == null)
            {
                _ServerConfigurationHandler = new ServerConfigurationHandler();
            }

            return _ServerConfigurationHandler;
        }

        /// <summary>
        /// When the file is missing, empty or unreadable, LoadConfiguration returns an error
        /// without changing the fields, so the defaults from the base constructor stay in place.
        /// Each check below replaces one bad field with its default and marks the data corrupted.
        /// NetworkCard, IsHAServerEnable and LisenceCheckPeriod are not checked. The final write
        /// skips Validate, so repaired data is saved even when, for example, an address is
        /// non-empty but not IPv4.
        /// </summary>
        private void DataRestoreFromIncorrectData()
        {
            bool bConfDataCorrupted = false;

            LoadConfiguration(false);

            if (string.IsNullOrEmpty(ServerAddress))
            {
                ServerAddress = DefaultServerConfig.SERVER_ADDRESS;
                bConfDataCorrupted = true;
            }

            if (ServerPort <= 0)
            {
                ServerPort = DefaultServerConfig.SERVER_PORT;
                bConfDataCorrupted = true;
            }

            if (string.IsNullOrEmpty(SMAddress))
            {
                SMAddress = DefaultServerConfig.SM_ADDRESS;
                bConfDataCorrupted = true;
            }

            if (SMPort <= 0)
            {
                SMPort = DefaultServerConfig.SM_PORT;
                bConfDataCorrupted = true;
            }

            // Here each timing is compared with its own default, while Validate compares failover
            // and failback against FailureDetectionTime. A time below its default, for example 1
            // against a default of 3, is raised to the default.
            if (FailureDetectionTime < DefaultServerConfig.FAILURE_DETECTION_TIME)
            {
                FailureDetectionTime = DefaultServerConfig.FAILURE_DETECTION_TIME;
                bConfDataCorrupted = true;
            }

            if (FailoverSuccessTime < DefaultServerConfig.FAILOVER_SUCCESS_TIME)
            {
                FailoverSuccessTime = DefaultServerConfig.FAILOVER_SUCCESS_TIME;
                bConfDataCorrupted = true;
            }

            if (FailbackSuccessTime < DefaultServerConfig.FAILBACK_SUCCESS_TIME)
            {
                FailbackSuccessTime = DefaultServerConfig.FAILBACK_SUCCESS_TIME;
                bConfDataCorrupted = true;
            }
            if (string.IsNullOrEmpty(Password))
            {
                Password = AES256Cipher.Encrypt(DefaultServerConfig.PASSWORD, HAEnvironment.AES256_CIPHER_KEY);
                bConfDataCorrupted = true;
            }

            if (string.IsNullOrEmpty(Language))
            {
                Language = DefaultServerConfig.LANGUAGE;
                bConfDataCorrupted = true;
            }

            if (bConfDataCorrupted)
            {
                UpdateConfiguration(false);
            }
        }

        /// <summary>
        /// Strips every "&amp;#13;" sequence, the XML character reference for a carriage return,
        /// before the text reaches decryption. A null argument throws.
        /// </summary>
        public string RemoveGarbageString(string str)
        {
            str = str.Replace("&#13;", "");
            return str;
        }

        /// <summary>
        /// Decrypts the incoming value and checks its strength. If the password is accepted, it is
        /// re-encrypted into Password and the file is written without validation, with one retry if
        /// the write fails.
        /// </summary>
        public ERROR_CODE ChangePasswordFromEncryptedStr(string encryptedPassword)
        {
            string password = AES256Cipher.Decrypt(RemoveGarbageString(encryptedPassword), HAEnvironment.AES256_CIPHER_KEY);

            ERROR_CODE errorCode = CheckPasswordCondition(password);

            // Accepted results are ERROR_0000 and the codes from ERROR_1002 through ERROR_1005 by
            // enum value. CheckPasswordCondition returns those four for keyboard runs, repeated
            // patterns, neighboring keys and dictionary matches. Example: a ConsecutiveKeboard
            // verdict gives ERROR_1002, the password is saved, and ERROR_1002 is returned if the
            // first write succeeds.
            if ((errorCode == ERROR_CODE.ERROR_0000) || ((errorCode >= ERROR_CODE.ERROR_1002) && (errorCode <= ERROR_CODE.ERROR_1005)))
            {
                Password = AES256Cipher.Encrypt(password, HAEnvironment.AES256_CIPHER_KEY);

                ERROR_CODE firstWriteResult = UpdateConfiguration(false);
                if (ERROR_CODE.ERROR_0000 != firstWriteResult)
                {
                    // Only the second write's result replaces errorCode. So a failed first write
                    // followed by a successful one returns ERROR_0000, even if the strength check
                    // gave a code from 1002 to 1005.
                    errorCode = UpdateConfiguration(false);
                }
            }

            return errorCode;
        }

        /// <summary>
        /// Stores the given string in Password exactly as passed, with no strength check or
        /// encryption, and writes the file without running Validate.
        /// </summary>
        public ERROR_CODE ChangePassword(string newPassword)
        {
            Password = newPassword;

            return UpdateConfiguration(false);
        }

        /// <summary>
        /// Maps the SecurityManager strength verdict to an error code. NormalSecurity and
        /// HighSecurity both map to ERROR_0000, and any verdict not listed keeps the initial
        /// ERROR_0000.
        /// </summary>
        public ERROR_CODE CheckPasswordCondition(string password)
        {
            ERROR_CODE retErrorCode = ERROR_CODE.ERROR_0000;

            SecurityManager.PasswordStrength strength = SecurityManager.CheckPasswordStrength(password);

            switch (strength)
            {
                case SecurityManager.PasswordStrength.Blank:
                    retErrorCode = ERROR_CODE.ERROR_0041;
                    break;

                case SecurityManager.PasswordStrength.LengthUnderEight:
                    retErrorCode = ERROR_CODE.ERROR_0037;
                    break;

                case SecurityManager.PasswordStrength.NoNumbers:
                case SecurityManager.PasswordStrength.NoLetters:
                    retErrorCode = ERROR_CODE.ERROR_0039;
                    break;

                case SecurityManager.PasswordStrength.LengthUnderTenAndNoSymbols:
                    retErrorCode = ERROR_CODE.ERROR_0047;
                    break;

                case SecurityManager.PasswordStrength.NormalSecurity:
                    retErrorCode = ERROR_CODE.ERROR_0000;
                    break;

                case SecurityManager.PasswordStrength.RepeatedValue:
                    retErrorCode = ERROR_CODE.ERROR_1000;  //특정 자리값 반복
                    break;

                case SecurityManager.PasswordStrength.ConsecutiveValue:
                    retErrorCode = ERROR_CODE.ERROR_1001; //연속되는 값 사용
                    break;

                case SecurityManager.PasswordStrength.ConsecutiveKeboard:
                    retErrorCode = ERROR_CODE.ERROR_1002;  //연속된 키보드 값(QWER, ASDF) 두자리이상 연속 제외
                    break;

                case SecurityManager.PasswordStrength.IterativePatterns:
                    retErrorCode = ERROR_CODE.ERROR_1003;  // 반복되는 패턴(ABBAABBA)
                    break;

                case SecurityManager.PasswordStrength.NeighboringKeys:
                    retErrorCode = ERROR_CODE.ERROR_1004;   //이웃키 조합(1QAZ) 
                    break;

                case SecurityManager.PasswordStrength.ContainBadPassword:
                    retErrorCode = ERROR_CODE.ERROR_1005;   //variation을 허용하는 dictionary 파일은 사용자 정의
                    break;

                case SecurityManager.PasswordStrength.HighSecurity:
                    retErrorCode = ERROR_CODE.ERROR_0000;
                    break;

                case SecurityManager.PasswordStrength.MaxLengthOver:
                    retErrorCode = ERROR_CODE.ERROR_0038;
                    break;
            }

            return retErrorCode;
        }

        /// <summary>
        /// Lowercases first so that ASCII capitals count too; a null string throws.
        /// </summary>
        private bool ContainEnglish(string str)
        {
            str = str.ToLower();
            char[] charArray = str.ToCharArray();
            int arrayLength = charArray.Length;
            for (int index = 0; index < arrayLength; index++)
            {
                if ((charArray[index] >= 'a') && (charArray[index] <= 'z'))
                    return true;
            }

            return false;
        }

        private bool ContainNumber(string str)
        {
            char[] charArray = str.ToCharArray();
            int arrayLength = charArray.Length;
            for (int index = 0; index < arrayLength; index++)
            {
                if ((charArray[index] >= '0') && (charArray[index] <= '9'))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first character that is not an ASCII letter, so digits count as
        /// well. For example, "abc1" gives true and "abcD" gives false.
        /// </summary>
        private bool ContainOther(string str)
        {
            char[] charArray = str.ToCharArray();
            int arrayLength = charArray.Length;
            for (int index = 0; index < arrayLength; index++)
            {
                if (!(('A' <= charArray[index]) && (charArray[index] <= 'Z')) &&
                    !(('a' <= charArray[index]) && (charArray[index] <= 'z')))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// With validation true (the default), a failed Validate returns ERROR_0028 before the file
        /// is touched. Other failures are logged and return ERROR_0026. The finally block runs on
        /// every path, including the ERROR_0028 early return, and switches LangManager to Language
        /// when the two differ ignoring case.
        /// </summary>
        public ERROR_CODE UpdateConfiguration(bool validation = true)
        {
            ERROR_CODE retErrorCode = ERROR_CODE.ERROR_0000;
            FileStream fileStream = null;
            ServerConfigurations serializedData = null;
            XmlSerializer serializer = null;

            try
            {
                if (validation && !Validate())
                {
                    retErrorCode = ERROR_CODE.ERROR_0028;
                    return retErrorCode;
                }

                // The OpenOrCreate below does not truncate, so deleting first stops a shorter XML
                // document from leaving bytes of the old one at the end. File.Delete does not fail
                // when the file is absent.
                File.Delete(HAEnvironment.SERVER_CONFIGURATION_PATH);

                fileStream = new FileStream(HAEnvironment.SERVER_CONFIGURATION_PATH, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                // A plain ServerConfigurations clone is serialized instead of this handler; see
                // Clone.
                serializedData = (ServerConfigurations)Clone();

                serializer = new XmlSerializer(typeof(ServerConfigurations));
                serializer.Serialize(fileStream, serializedData);

                // The password is logged as a fixed mask, not as its value.
                log.Debug(String.Format(@"[ServerConfigurationHandler] UpdateConfiguration : Update Config Result
                    ServerAddress = {0}
                    ServerPort = {1} 
                    SMAddress =  {2}
                    SMPort =  {3}
                    FailureDetectionTime =  {4}
                    FailoverSuccessTime =  {5}
                    FailbackSuccessTime =  {6}
                    NetworkCard = {7}
                    NetworkCardMAC = {8}
                    Password = {9}
                    IsHAServerEnable = {10}
                    Language = {11}
                    LicenseCheckPeriod = {12}",
                                           serializedData.ServerAddress,
                                           serializedData.ServerPort,
                                           serializedData.SMAddress,
                                           serializedData.SMPort,
                                           serializedData.FailureDetectionTime,
                                           serializedData.FailoverSuccessTime,
                                           serializedData.FailbackSuccessTime,
                                           serializedData.NetworkCard,
                                           serializedData.NetworkCardMAC,
                                           "********",
                                           serializedData.IsHAServerEnable,
                                           serializedData.Language,
                                           serializedData.LisenceCheckPeriod));

            }
            catch (Exception ex)
            {
                log.Error(String.Format("[ServerConfigurationHandler] UpdateConfiguration : Exception - {0}", ex.Message));
                retErrorCode = ERROR_CODE.ERROR_0026;
            }
            finally
            {
                if (string.Compare(LangManager.GetCurrnetLanguage(), Language, true) != 0)
                {
                    LangManager.SetLanguage(Language);
                }

                if (fileStream != null)
                {
                    fileStream.Dispose();
                }

                if (serializedData != null)
                {
                    serializedData = null;
                }

                if (serializer != null)
                {
                    serializer = null;
                }

            }

            return retErrorCode;
        }

        /// <summary>
        /// Reads the file into the current object. If no file exists, OpenOrCreate creates an empty
        /// one; deserializing it throws, which returns ERROR_0026 and leaves every field unchanged.
        /// A successful read copies the values in through SetConfigData even if they fail Validate;
        /// the validation flag only decides whether that failure is reported as ERROR_0028. A null
        /// result resets the fields to defaults and returns ERROR_0027.
        /// </summary>
        public ERROR_CODE LoadConfiguration(bool validation = false)
        {
            ServerConfigurations serializedData = null;
            FileStream fileStream = null;
            XmlSerializer serializer = null;
            ERROR_CODE retErrorCode = ERROR_CODE.ERROR_0000;

            try
            {

                serializer = new XmlSerializer(typeof(ServerConfigurations));

                fileStream = new FileStream(HAEnvironment.SERVER_CONFIGURATION_PATH, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                serializedData = (ServerConfigurations)serializer.Deserialize(fileStream);

                if (serializedData != null)
                {
                    SetConfigData(serializedData);

                    bool isValid = Validate();

                    if (validation && !isValid)
                    {
                        log.Debug(string.Format("[ClientConfigurationHandler] LoadConfiguration : Not Ok.. - {0}", isValid));
                        retErrorCode = ERROR_CODE.ERROR_0028;
                    }
                }
                else
                {
                    SetDefaultConfigData();

                    log.Error("[ServerConfigurationHandler] LoadConfiguration : configurations file is null, set default");
                    retErrorCode = ERROR_CODE.ERROR_0027;
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("[ServerConfigurationHandler] LoadConfiguration : Exception - {0}", ex.Message));
                retErrorCode = ERROR_CODE.ERROR_0026;
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }

                if (serializedData != null)
                {
                    serializedData = null;
                }

                if (serializer != null)
                {
                    serializer = null;
                }

                // Forces a full garbage collection after every load, whether or not it succeeded.
                GC.Collect();
            }

            return retErrorCode;
        }

        /// <summary>
        /// Checks the in-memory values, not the file. Failover and failback must each be at least
        /// FailureDetectionTime. For example, with detection 5, a failover of 3 fails even if 3 is
        /// above its own default.
        /// </summary>
        public bool Validate()
        {
            if (ValidateIP4Address(ServerAddress) == false || ValidateIP4Address(SMAddress) == false)
                return false;

            // Rejects 0 and anything above 65535 for both ports.
            if (ServerPort == 0 || SMPort == 0 || ServerPort > 65535 || SMPort > 65535)
                return false;

            if (string.IsNullOrEmpty(NetworkCard) || string.IsNullOrEmpty(Password))
                return false;

            if (FailureDetectionTime < DefaultServerConfig.FAILURE_DETECTION_TIME)
                return false;

            if (FailoverSuccessTime < FailureDetectionTime)
                return false;

            if (FailbackSuccessTime < FailureDetectionTime)
                return false;

            if (string.IsNullOrEmpty(Language))
                return false;

            return true;
        }

        private bool ValidateIP4Address(string address)
        {
            if (!string.IsNullOrEmpty(address))
            {
                string[] ipBytes = address.Split('.');
                if (ipBytes.Length != 4)
                {
                    return false;
                }

                byte validationByte;
                foreach (string ipByte in ipBytes)
                {
                    validationByte = 0;
                    if (!byte.TryParse(ipByte, out validationByte))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
