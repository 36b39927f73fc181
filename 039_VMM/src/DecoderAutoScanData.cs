/*
 * Holds one row of decoder auto-scan results as plain read/write properties. The constructor
 * copies the model, device name, IP address, MAC address and port out of a DeviceIpScan, and adds
 * a row number and status text supplied by the caller.
 */
namespace VMM
{
    using CommonLib;

    public class DecoderAutoScanData
    {
        private string status;
        private int number;
        private string modelName;
        private string deviceName;
        private string ipAddress;
        private string macAddress;
        private int port;
        private bool isSelected;

        public int Number
        {
            get => 
                number;
            set => 
                number = value;
        }

        public string ModelName
        {
            get => 
                modelName;
            set => 
                modelName = value;
        }

        public string DeviceName
        {
            get => 
                deviceName;
            set => 
                deviceName = value;
        }

        public string IpAddress
        {
            get => 
                ipAddress;
            set => 
                ipAddress = value;
        }

        public string MacAddress
        {
            get => 
                macAddress;
            set => 
                macAddress = value;
        }

        public int Port
        {
            get => 
                port;
            set => 
                port = value;
        }

        /// <summary>
        /// Free text from the caller's constructor argument, not taken from the scan record, and
        /// replaceable afterwards.
        /// </summary>
        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        /// <summary>
        /// The constructor never sets this, so every new row starts unselected (false).
        /// </summary>
        public bool IsSelected
        {
            get => 
                isSelected;
            set => 
                isSelected = value;
        }

        /// <summary>
        /// Each value is copied once, so later changes to scanData are not seen here; a null
        /// scanData throws NullReferenceException at the first field read.
        /// </summary>
        public DecoderAutoScanData(int number, CommonLib.Control.DeviceIpScan scanData, string str_status)
        {
            this.Number = number;
            this.ModelName = scanData.m_strModelName;
            this.DeviceName = scanData.m_strDeviceName;
            this.IpAddress = scanData.m_strIPAddress;
            this.MacAddress = scanData.m_strMACAddress;
            this.Port = scanData.m_nPort;
            this.Status = str_status;
        }
    }
}
