/*
 * Holds one device found by an auto scan as a bindable row. The constructor copies the model name,
 * device name, IP address, MAC address and port from a DeviceIpScan result. Only Status raises a
 * change notification, so a bound view refreshes when Status changes but not when other properties
 * are set later.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CommonLib.Control;

namespace VMM
{
    public class WallAutoScanData : INotifyPropertyChanged
    {
        public int Number { get; set; }

        public string ModelName { get; set; }
        public string DeviceName { get; set; }
        public string IPAddress { get; set; }
        public string MacAddress { get; set; }
        public int Port { get; set; }

        public bool IsSelected { get; set; }

        private string status;
        /// <summary>
        /// Setting Status always raises PropertyChanged, even when the new value equals the old
        /// one.
        /// </summary>
        public string Status { get { return status; } set { status = value; OnPropertyChanged(new PropertyChangedEventArgs("Status")); } }

        public WallAutoScanData(int number, DeviceIpScan scanData, string _status)
        {
            this.Number = number;
            this.ModelName = scanData.m_strModelName;
            this.DeviceName = scanData.m_strDeviceName;
            this.IPAddress = scanData.m_strIPAddress;
            this.MacAddress = scanData.m_strMACAddress;
            this.Port = scanData.m_nPort;
            this.Status = _status;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }

}
