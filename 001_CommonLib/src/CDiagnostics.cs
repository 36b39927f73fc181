using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;

namespace CommonLib
{
    /// <summary>
    /// System load for _SystemInfo: CPU rate, memory use and the traffic of one network card.
    /// The CPU counter is shared (static); each instance's CreateNetworkCounter picks the card
    /// that instance's network calls read. Fan and temperature have no source on a PC and read 0.
    /// </summary>
    public class CDiagnostics
    {
        static PerformanceCounter m_cpuCounter;
        NetworkInterface m_nic;
        long m_nLastBytes;
        DateTime m_tLastRead;

        public static void CreateSystemCounter()
        {
            try
            {
                m_cpuCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
                m_cpuCounter.NextValue();
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] CDiagnostics.CreateSystemCounter : " + e.Message);
                m_cpuCounter = null;
            }
        }

        public void CreateNetworkCounter(string szNetName)
        {
            if (String.IsNullOrEmpty(szNetName) || szNetName.Trim() == "")
                return;
            m_nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.Name == szNetName || n.Description == szNetName);
            if (m_nic != null)
            {
                m_nLastBytes = m_nic.GetIPv4Statistics().BytesSent + m_nic.GetIPv4Statistics().BytesReceived;
                m_tLastRead = DateTime.Now;
            }
        }

        public void CloseCounter()
        {
            if (m_cpuCounter != null)
            {
                m_cpuCounter.Dispose();
                m_cpuCounter = null;
            }
            m_nic = null;
        }

        public static int GetCPURate()
        {
            try
            {
                return m_cpuCounter == null ? 0 : (int)m_cpuCounter.NextValue();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the used share of physical memory in percent; nUsedBytes gets the used bytes.
        /// </summary>
        public static float GetMemoryUseRate(ref UInt64 nUsedBytes)
        {
            Microsoft.VisualBasic.Devices.ComputerInfo info = new Microsoft.VisualBasic.Devices.ComputerInfo();
            UInt64 nTotal = info.TotalPhysicalMemory;
            nUsedBytes = nTotal - info.AvailablePhysicalMemory;
            return nTotal == 0 ? 0.0f : (float)(nUsedBytes * 100.0 / nTotal);
        }

        /// <summary>
        /// Load of the card in percent of its speed since the last call.
        /// </summary>
        public void GetNetworkBandWidth(ref float fRate)
        {
            fRate = 0.0f;
            if (m_nic == null)
                return;
            IPv4InterfaceStatistics stat = m_nic.GetIPv4Statistics();
            long nBytes = stat.BytesSent + stat.BytesReceived;
            double dSeconds = (DateTime.Now - m_tLastRead).TotalSeconds;
            if (dSeconds > 0 && m_nic.Speed > 0)
                fRate = (float)(((nBytes - m_nLastBytes) * 8 / dSeconds) * 100.0 / m_nic.Speed);
            m_nLastBytes = nBytes;
            m_tLastRead = DateTime.Now;
        }

        public void GetNetworkBytes(ref UInt64 nSent, ref UInt64 nReceived, ref UInt64 nTotal)
        {
            if (m_nic == null)
                return;
            IPv4InterfaceStatistics stat = m_nic.GetIPv4Statistics();
            nSent = (UInt64)stat.BytesSent;
            nReceived = (UInt64)stat.BytesReceived;
            nTotal = nSent + nReceived;
        }

        public static void GetFanStatus(ref int nStatus)
        {
            nStatus = 0;
        }

        public static int GetTemperature()
        {
            return 0;
        }
    }
}
