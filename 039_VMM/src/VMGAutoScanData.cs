/*
 * Holds one row of device-scan results, copying model, name, IP, MAC and port from a DeviceIpScan
 * and adding a caller-supplied number and status.
 */
using System.Windows;
using System.Windows.Controls;

namespace VMM
{
    public class VMGAutoScanData
    {
        public int Number { get; set; }
        public string ModelName { get; set; }
        public string DeviceName { get; set; }
        public string IpAddress { get; set; }
        public string MacAddress { get; set; }
        public int Port { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Not set by the constructor, so every new row starts unselected (false).
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Values are copied once here, so later changes to scanData do not reach this row.
        /// </summary>
        public VMGAutoScanData(int number, CommonLib.Control.DeviceIpScan scanData, string status)
        {
            Number = number;
            ModelName = scanData.m_strModelName;
            DeviceName = scanData.m_strDeviceName;
            IpAddress = scanData.m_strIPAddress;
            MacAddress = scanData.m_strMACAddress;
            Port = scanData.m_nPort;
            Status = status;
        }
    }
}
