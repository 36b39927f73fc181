/*
 * Writes an encrypted server password into a server configuration file and rates password strength
 * for an installer. SetServerPasswordInServerConfigFile strips one character from each end of the
 * password, looks for HAServer.ini in three places under the target folder, encrypts the password
 * with AES256Cipher and passes the result to MakeConfiguration. MakeConfiguration replaces the
 * whole file with an XML-serialized ServerConfigurations holding default values plus that
 * password, so earlier contents are lost. CheckPasswordSecurity applies the same stripping and
 * returns SecurityManager's rating as an integer.
 */
using HAUtility.Encryption;
using log4net;
using System;
using System.Reflection;
using System.ServiceProcess;
using System.Diagnostics;
using System.IO;
using Alredor.Caldavio.Security;
using System.Xml.Serialization;

public class HAISManager
{
    // 암호화 키
    private static readonly string AES256_CIPHER_KEY = "abcdefghijklmnopqrstuvwxyz123456";
  
    /// <summary>
    /// Debug.WriteLine is conditional on the DEBUG symbol, so builds without it write nothing here.
    /// </summary>
    public void printDebugMsg(String msg)
    {
        Debug.WriteLine("[" + System.DateTime.Now.ToString() + "][Install] : " + msg);
    }
    
    /// <summary>
    /// Returns true only when a config file was found and rewritten; empty arguments, no file at
    /// any of the three paths, a failed write or any exception give false.
    /// </summary>
    public bool SetServerPasswordInServerConfigFile(string targetDir, string strPassword)
    {
        ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        try
        {

            if (string.IsNullOrEmpty(strPassword) || string.IsNullOrEmpty(targetDir))
            {
                return false;
            }
            

            // Drops the first and last character, so "\"secret\"" becomes "secret". A
            // one-character value makes Substring throw, which the catch turns into false; a
            // two-character value leaves an empty password.
            strPassword = strPassword.Substring(1, strPassword.Length - 2);

            string ConfigFilePath = null;
            ConfigFilePath = Path.Combine(targetDir, @"HA\Bin\ConfigFile\HAServer.ini");

            // Paths are tried in order: HA\Bin\ConfigFile, then Bin\ConfigFile, then the target
            // folder itself, with each miss logged before the next.
            if (File.Exists(ConfigFilePath) == false)
            {
                log.Debug("ConfigFilePath : " + ConfigFilePath + "- Not Exist1");
                System.Console.WriteLine("ConfigFilePath : " + ConfigFilePath + "- Not Exist1");

                ConfigFilePath = Path.Combine(targetDir, @"Bin\ConfigFile\HAServer.ini");
            }
            if (File.Exists(ConfigFilePath) == false)
            {
                log.Debug("ConfigFilePath : " + ConfigFilePath + "- Not Exist2");
                System.Console.WriteLine("ConfigFilePath : " + ConfigFilePath + "- Not Exist2");

                ConfigFilePath = Path.Combine(targetDir, @"HAServer.ini");
            }
            if (File.Exists(ConfigFilePath) == false)
            {
                log.Debug("ConfigFilePath : " + ConfigFilePath + "- Not Exist3");
                System.Console.WriteLine("ConfigFilePath : " + ConfigFilePath + "- Not Exist3");

                return false;
            }

            log.Debug("ConfigFilePath : " + ConfigFilePath + "- Detected");
            System.Console.WriteLine("ConfigFilePath : " + ConfigFilePath + "- Detected");

            // The key string's UTF-8 bytes set the AES key size; a length AES rejects throws, and
            // the catch below returns false. If Encrypt returns null instead, that null becomes
            // the stored password.
            string encryptedPassword = AES256Cipher.Encrypt(strPassword, AES256_CIPHER_KEY);

            if (MakeConfiguration(ConfigFilePath, encryptedPassword))
            {
                log.Debug("Set Password : Success");
                System.Console.WriteLine("Set Password : Success");
                return true;
            }
            else
            {
                log.Debug("Set Password : Failed");
                System.Console.WriteLine("Set Password : Failed");
                return false;
            }
        }
        catch (Exception e)
        {
            log.Error("Set Password : Failed - " + e.Message + "\n" + e.StackTrace);
            System.Console.WriteLine("Set Password : Failed - " + e.Message + "\n" + e.StackTrace);
            return false;
        }
    }

    /// <summary>
    /// Returns 1 when the service is found and 0 when it isn't. Creating the ServiceController does
    /// not look the service up; reading Status does, and a missing service surfaces there as
    /// InvalidOperationException. Other exception types are not caught.
    /// </summary>
    public int ServiceCheck(string serviceName)
    {
        ServiceController sc = null;

        try
        {
            sc = new ServiceController(serviceName);
            string status = sc.Status.ToString();
            printDebugMsg("[ISManager] Service Check Success " + serviceName);
            return 1;
        }
        catch (InvalidOperationException ex)
        {
            printDebugMsg("[ISManager] Service Check Fail " + serviceName + " : " + ex.Message);
            return 0;
        }
    }

    /// <summary>
    /// XmlSerializer writes the public read/write properties, not the private fields, and needs the
    /// public parameterless constructor below.
    /// </summary>
    public class ServerConfigurations
    {
        private string ServerAdd;
        private int ServerPor;
        private string SMAdd;
        private int SMPo;
        private int FailureDetectionTim;
        private int FailoverSuccessTim;
        private int FailbackSuccessTim;
        private string NetworkCar;
        private string NetworkCardM;
        private string Passwor;
        private bool IsHAServerEnabl;

        public string ServerAddress
        {
            get { return this.ServerAdd; }
            set { this.ServerAdd = value; }
        }

        public int ServerPort
        {
            get { return this.ServerPor; }
            set { this.ServerPor = value; }
        }

        public string SMAddress
        {
            get { return this.SMAdd; }
            set { this.SMAdd = value; }
        }

        public int SMPort
        {
            get { return this.SMPo; }
            set { this.SMPo = value; }
        }

        public int FailureDetectionTime
        {
            get { return this.FailureDetectionTim; }
            set { this.FailureDetectionTim = value; }
        }
        public int FailoverSuccessTime
        {
            get { return this.FailoverSuccessTim; }
            set { this.FailoverSuccessTim = value; }
        }

        public int FailbackSuccessTime
        {
            get { return this.FailbackSuccessTim; }
            set { this.FailbackSuccessTim = value; }
        }

        public string NetworkCard
        {
            get { return this.NetworkCar; }
            set { this.NetworkCar = value; }
        }

        public string NetworkCardMAC
        {
            get { return this.NetworkCardM; }
            set { this.NetworkCardM = value; }
        }

        public string Password
        {
            get { return this.Passwor; }
            set { this.Passwor = value; }
        }

        public bool IsHAServerEnable
        {
            get { return this.IsHAServerEnabl; }
            set { this.IsHAServerEnabl = value; }
        }

        public ServerConfigurations()
        {
            // Config의 값 설정
            SetDefaultConfigData();
        }

        /// <summary>
        /// Resets every property except NetworkCardMAC, which keeps whatever it held, null on a new
        /// instance.
        /// </summary>
        public void SetDefaultConfigData()
        {
            this.ServerAddress = "0.0.0.0";
            this.ServerPort = 6379;
            this.SMAddress = "127.0.0.1";
            this.SMPort = 9999;
            this.FailureDetectionTime = 5000;
            this.FailoverSuccessTime = 300000;
            this.FailbackSuccessTime = 300000;
            this.NetworkCard = null;
            this.Password = null;
            this.IsHAServerEnable = false;
        }

    }

    private bool MakeConfiguration(string configFilePath, string serverPassword)
    {
        ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        try
        {
            // OpenOrCreate on an existing file would keep its old length and leave stale trailing
            // bytes when the new XML is shorter, so the file is removed first; File.Delete does
            // nothing when it is missing.
            File.Delete(configFilePath);

            FileStream fs = new FileStream(configFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

            XmlSerializer xs = new XmlSerializer(typeof(ServerConfigurations));

            ServerConfigurations sCnfg = new ServerConfigurations();

            sCnfg.SetDefaultConfigData();
            // Only the password comes from the caller; every other setting is written with its
            // default.
            sCnfg.Password = serverPassword;

            xs.Serialize(fs, sCnfg);

            // Disposing flushes and closes the stream, so the file is complete before the result
            // is logged.
            fs.Dispose();

            // The password is logged as asterisks, or blank when null.
            log.Debug(        "MakeConfiguration : Update Config Result\r\n                ServerAddress = " + sCnfg.ServerAddress +
                                    "\r\n                ServerPort = " + sCnfg.ServerPort +
                                    " \r\n                SMAddress =  " + sCnfg.SMAddress +
                                    "\r\n                SMPort =  " + sCnfg.SMPort +
                                    "\r\n                FailureDetectionTime =  " + sCnfg.FailureDetectionTime +
                                    "\r\n                FailoverSuccessTime =  " + sCnfg.FailoverSuccessTime +
                                    "\r\n                FailbackSuccessTime =  " + sCnfg.FailbackSuccessTime +
                                    "\r\n                NetworkCard = " + sCnfg.NetworkCard +
                                    "\r\n                NetworkCardMAC = " + sCnfg.NetworkCardMAC +
                                    "\r\n                Password = " + (sCnfg.Password == null ? "" : "********") +
                                    "\r\n                IsHAServerEnable = " + sCnfg.IsHAServerEnable);

            System.Console.WriteLine("MakeConfiguration : Update Config Result\r\n                ServerAddress = " + sCnfg.ServerAddress +
                                    "\r\n                ServerPort = " + sCnfg.ServerPort +
                                    " \r\n                SMAddress =  " + sCnfg.SMAddress +
                                    "\r\n                SMPort =  " + sCnfg.SMPort +
                                    "\r\n                FailureDetectionTime =  " + sCnfg.FailureDetectionTime +
                                    "\r\n                FailoverSuccessTime =  " + sCnfg.FailoverSuccessTime +
                                    "\r\n                FailbackSuccessTime =  " + sCnfg.FailbackSuccessTime +
                                    "\r\n                NetworkCard = " + sCnfg.NetworkCard +
                                    "\r\n                NetworkCardMAC = " + sCnfg.NetworkCardMAC +
                                    "\r\n                Password = " + (sCnfg.Password == null ? "" : "********") +
                                    "\r\n                IsHAServerEnable = " + sCnfg.IsHAServerEnable);
        }
        catch (Exception e)
        {
            log.Error("UpdateConfiguration : Exception - " + e.Message + "\n" + e.StackTrace);
            System.Console.WriteLine("UpdateConfiguration : Exception - " + e.Message + "\n" + e.StackTrace);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the rating's enum position, from 0 for Blank to 12 for HighSecurity. For example
    /// "\"abc\"" is stripped to "abc", misses the 8-character minimum and yields LengthUnderEight,
    /// i.e. 1. A null or one-character argument throws, as nothing here catches.
    /// </summary>
    public int CheckPasswordSecurity(string password)
    {
        password = password.Substring(1, password.Length - 2);

        SecurityManager.PasswordStrength pwrd = SecurityManager.CheckPasswordStrength(password);

        printDebugMsg("checked password security result : " + pwrd.ToString());

        return Convert.ToInt32(pwrd);
    }
}
