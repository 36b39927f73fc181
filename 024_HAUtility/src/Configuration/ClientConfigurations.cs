using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using log4net;

using HAUtility.DataDefinition;
using HAUtility.LangLib;
using HAUtility.Network;

namespace HAUtility.Configuration
{
    /// <summary>
    /// Client settings stored as XML in HAClient.ini, read and written the way the server's
    /// handler keeps HAServer.ini. XmlSerializer writes every public read/write property.
    /// The instance from GetInstance also watches the file and raises OnFileChanged.
    /// </summary>
    public class ClientConfigurations : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static ClientConfigurations _ClientConfigurations;
        private static readonly object instanceLock = new object();
        private FileSystemWatcher configFileWatcher;

        public event ConfigFileChangedEventHandler OnFileChanged;

        public bool IsHAEnable { get; set; }
        public bool IsActive { get; set; }

        public string ServerAddress { get; set; }
        public int ServerPort { get; set; }

        public string ClientAddress { get; set; }

        private string _ClientNetworkCard;
        /// <summary>
        /// Setting the card also derives ClientNetworkCardMAC from the card key.
        /// </summary>
        public string ClientNetworkCard
        {
            get { return _ClientNetworkCard; }
            set { _ClientNetworkCard = value; ClientNetworkCardMAC = NetworkConfigurator.GetMACFromNICKey(value); }
        }
        public string ClientNetworkCardMAC { get; set; }

        public string TargetAddress1 { get; set; }
        public string TargetSubnet1 { get; set; }
        private string _TargetNetworkCard1;
        public string TargetNetworkCard1
        {
            get { return _TargetNetworkCard1; }
            set { _TargetNetworkCard1 = value; TargetNetworkCardMAC1 = NetworkConfigurator.GetMACFromNICKey(value); }
        }
        public string TargetNetworkCardMAC1 { get; set; }

        public string TargetAddress2 { get; set; }
        public string TargetSubnet2 { get; set; }
        private string _TargetNetworkCard2;
        public string TargetNetworkCard2
        {
            get { return _TargetNetworkCard2; }
            set { _TargetNetworkCard2 = value; TargetNetworkCardMAC2 = NetworkConfigurator.GetMACFromNICKey(value); }
        }
        public string TargetNetworkCardMAC2 { get; set; }

        /// <summary>Seconds allowed for the target services to start.</summary>
        public int HAStartTimeout { get; set; }

        public string Language { get; set; }

        public ClientConfigurations()
        {
            SetDefaultConfigData();
        }

        /// <summary>
        /// The shared instance: loaded once from the file and watching it from then on.
        /// </summary>
        public static ClientConfigurations GetInstance()
        {
            lock (instanceLock)
            {
                if (_ClientConfigurations == null)
                {
                    _ClientConfigurations = new ClientConfigurations();
                    _ClientConfigurations.LoadConfiguration(false);
                    _ClientConfigurations.StartWatching();
                }
                return _ClientConfigurations;
            }
        }

        private void StartWatching()
        {
            try
            {
                configFileWatcher = new FileSystemWatcher(HAEnvironment.HA_HOME_PATH, HAEnvironment.CLIENT_CONFIGURATION_FILE_NAME);
                configFileWatcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size;
                configFileWatcher.Changed += OnWatcherEvent;
                configFileWatcher.Created += OnWatcherEvent;
                configFileWatcher.Deleted += OnWatcherEvent;
                configFileWatcher.Renamed += (s, e) => OnWatcherEvent(s, e);
                configFileWatcher.EnableRaisingEvents = true;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("[ClientConfigurations] StartWatching : Exception - {0}", ex.Message));
            }
        }

        private void OnWatcherEvent(object sender, FileSystemEventArgs e)
        {
            ConfigFileChangedEventHandler handler = OnFileChanged;
            if (handler != null)
                handler(e.ChangeType);
        }

        public void SetDefaultConfigData()
        {
            IsHAEnable = DefaultClientConfig.HA_CLIENT_ENABLE;
            IsActive = DefaultClientConfig.HA_CLIENT_ACTIVE_MODE;
            ServerAddress = DefaultClientConfig.SERVER_ADDRESS;
            ServerPort = DefaultClientConfig.SERVER_PORT;
            ClientAddress = DefaultClientConfig.CLIENT_ADDRESS;
            ClientNetworkCard = DefaultClientConfig.CLIENT_NETWORK_CARD;
            TargetAddress1 = DefaultClientConfig.TARGET_ADDRESS;
            TargetSubnet1 = DefaultClientConfig.TARGET_SUBNET;
            TargetNetworkCard1 = DefaultClientConfig.TARGET_NETWORK_CARD;
            TargetAddress2 = DefaultClientConfig.TARGET_ADDRESS;
            TargetSubnet2 = DefaultClientConfig.TARGET_SUBNET;
            TargetNetworkCard2 = DefaultClientConfig.TARGET_NETWORK_CARD;
            HAStartTimeout = DefaultClientConfig.iHA_START_TIMEOUT;
            Language = DefaultClientConfig.LANGUAGE;
        }

        /// <summary>
        /// Copies every setting from configData; null leaves the current values.
        /// </summary>
        public void SetConfigData(ClientConfigurations configData)
        {
            if (configData == null)
                return;

            IsHAEnable = configData.IsHAEnable;
            IsActive = configData.IsActive;
            ServerAddress = configData.ServerAddress;
            ServerPort = configData.ServerPort;
            ClientAddress = configData.ClientAddress;
            ClientNetworkCard = configData.ClientNetworkCard;
            TargetAddress1 = configData.TargetAddress1;
            TargetSubnet1 = configData.TargetSubnet1;
            TargetNetworkCard1 = configData.TargetNetworkCard1;
            TargetAddress2 = configData.TargetAddress2;
            TargetSubnet2 = configData.TargetSubnet2;
            TargetNetworkCard2 = configData.TargetNetworkCard2;
            HAStartTimeout = configData.HAStartTimeout;
            Language = configData.Language;
        }

        // The two targets are joined with HAEnvironment.DELIMITER, the form NetworkConfigurator
        // splits: "ip1@@ip2", or "ip1" while the second target has no address, so the address,
        // subnet and card lists always have the same length.
        private string JoinTargets(string first, string second)
        {
            if (string.IsNullOrEmpty(TargetAddress2))
                return first;
            return first + HAEnvironment.DELIMITER + second;
        }

        private static string[] SplitTargets(string all)
        {
            string[] parts = NetworkConfigurator.GetParsingArray(all);
            if (parts == null)
                return new string[] { all, all };
            return new string[] { parts[0], parts.Length > 1 ? parts[1] : string.Empty };
        }

        public string GetAllTargetAddress()
        {
            return JoinTargets(TargetAddress1, TargetAddress2);
        }

        public void SetAllTargetAddress(string targetAddresses)
        {
            string[] parts = SplitTargets(targetAddresses);
            TargetAddress1 = parts[0];
            TargetAddress2 = parts[1];
        }

        public string GetAllTargetSubnet()
        {
            return JoinTargets(TargetSubnet1, TargetSubnet2);
        }

        public void SetAllTargetSubnet(string targetSubnets)
        {
            string[] parts = SplitTargets(targetSubnets);
            TargetSubnet1 = parts[0];
            TargetSubnet2 = parts[1];
        }

        public string GetAllTargetNetworCard()
        {
            return JoinTargets(TargetNetworkCard1, TargetNetworkCard2);
        }

        /// <summary>
        /// With validation true, invalid settings are rejected with ERROR_0028 before the file is
        /// touched. Any write failure gives ERROR_0026.
        /// </summary>
        public ERROR_CODE UpdateConfiguration(bool validation)
        {
            ERROR_CODE retErrorCode = ERROR_CODE.ERROR_0000;
            try
            {
                if (validation && !Validate())
                    return ERROR_CODE.ERROR_0028;

                ClientConfigurations serializedData = new ClientConfigurations();
                serializedData.SetConfigData(this);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    new XmlSerializer(typeof(ClientConfigurations)).Serialize(memoryStream, serializedData);
                    // Readers (the other side, reloading on every change) may hold the file open.
                    for (int attempt = 1; ; attempt++)
                    {
                        try
                        {
                            using (FileStream fileStream = new FileStream(HAEnvironment.CLIENT_CONFIGURATION_PATH, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                                memoryStream.WriteTo(fileStream);
                            break;
                        }
                        catch (IOException)
                        {
                            if (attempt >= 10)
                                throw;
                            System.Threading.Thread.Sleep(50);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("[ClientConfigurations] UpdateConfiguration : Exception - {0}", ex.Message));
                retErrorCode = ERROR_CODE.ERROR_0026;
            }
            finally
            {
                if (string.Compare(LangManager.GetCurrnetLanguage(), Language, true) != 0)
                {
                    LangManager.SetLanguage(Language);
                }
            }
            return retErrorCode;
        }

        /// <summary>
        /// With validation false, the result reports only read errors. With true, invalid data
        /// still replaces the current values, but ERROR_0028 is returned.
        /// </summary>
        public ERROR_CODE LoadConfiguration(bool validation = false)
        {
            ERROR_CODE retErrorCode = ERROR_CODE.ERROR_0000;
            try
            {
                ClientConfigurations serializedData = Read();

                if (serializedData != null)
                {
                    SetConfigData(serializedData);
                    if (validation && !Validate())
                    {
                        log.Debug("[ClientConfigurations] LoadConfiguration : Not Ok..");
                        retErrorCode = ERROR_CODE.ERROR_0028;
                    }
                }
                else
                {
                    SetDefaultConfigData();
                    log.Error("[ClientConfigurations] LoadConfiguration : configurations file is null, set default");
                    retErrorCode = ERROR_CODE.ERROR_0027;
                }
            }
            catch (Exception ex)
            {
                log.Error(string.Format("[ClientConfigurations] LoadConfiguration : Exception - {0}", ex.Message));
                retErrorCode = ERROR_CODE.ERROR_0026;
            }
            return retErrorCode;
        }

        /// <summary>
        /// The UI and the service both write the file and reload it on every change, so a read
        /// can meet a write in progress (locked, or still empty): it is tried again for up to half
        /// a second before the failure counts.
        /// </summary>
        private static ClientConfigurations Read()
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    using (FileStream fileStream = new FileStream(HAEnvironment.CLIENT_CONFIGURATION_PATH, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        return (ClientConfigurations)new XmlSerializer(typeof(ClientConfigurations)).Deserialize(fileStream);
                    }
                }
                catch (Exception ex)
                {
                    if (attempt >= 10 || !(ex is IOException || ex is InvalidOperationException))
                        throw;
                    System.Threading.Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Requires the server and client IPv4 addresses, a port from 1 to 65535, the client card
        /// and a language.
        /// </summary>
        public bool Validate()
        {
            if (!ValidateIP4Address(ServerAddress) || !ValidateIP4Address(ClientAddress))
                return false;

            if (ServerPort <= 0 || ServerPort > 65535)
                return false;

            if (string.IsNullOrEmpty(ClientNetworkCard) || string.IsNullOrEmpty(Language))
                return false;

            return true;
        }

        private static bool ValidateIP4Address(string address)
        {
            if (string.IsNullOrEmpty(address))
                return false;

            string[] ipBytes = address.Split('.');
            if (ipBytes.Length != 4)
                return false;

            byte validationByte;
            foreach (string ipByte in ipBytes)
            {
                if (!byte.TryParse(ipByte, out validationByte))
                    return false;
            }
            return true;
        }

        public void Dispose()
        {
            if (configFileWatcher != null)
            {
                configFileWatcher.EnableRaisingEvents = false;
                configFileWatcher.Dispose();
                configFileWatcher = null;
            }
            if (ReferenceEquals(_ClientConfigurations, this))
                _ClientConfigurations = null;
        }
    }
}
