using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace CommonLib
{
    /// <summary>
    /// Sets the PC clock, from a given time or from an NTP server (SNTP over UDP 123).
    /// </summary>
    public class CTimeManager
    {
        [StructLayout(LayoutKind.Sequential)]
        struct WIN_SYSTEMTIME
        {
            public short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetLocalTime(ref WIN_SYSTEMTIME time);

        const string DEFAULT_NTP_SERVER = "time.windows.com";
        const int NTP_TIMEOUT_MS = 3000;

        string m_szServerName;

        public CTimeManager()
            : this(DEFAULT_NTP_SERVER)
        {
        }

        public CTimeManager(string szServerName)
        {
            m_szServerName = szServerName;
        }

        public bool SetCurrentTime(DateTime dtTime)
        {
            DateTime local = dtTime.Kind == DateTimeKind.Utc ? dtTime.ToLocalTime() : dtTime;
            WIN_SYSTEMTIME st = new WIN_SYSTEMTIME
            {
                wYear = (short)local.Year, wMonth = (short)local.Month, wDayOfWeek = (short)local.DayOfWeek, wDay = (short)local.Day,
                wHour = (short)local.Hour, wMinute = (short)local.Minute, wSecond = (short)local.Second, wMilliseconds = (short)local.Millisecond
            };
            try
            {
                return SetLocalTime(ref st);
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] CTimeManager.SetCurrentTime : " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets the clock from the server: 0 on success, -1 when the server gives no time.
        /// </summary>
        public int SetCurrentTimeFromNTP()
        {
            DateTime dt = GetNTPServerTime();
            if (dt == DateTime.MinValue)
                return -1;
            return SetCurrentTime(dt) ? 0 : -1;
        }

        /// <summary>
        /// The server's time (local), or DateTime.MinValue when it does not answer.
        /// </summary>
        public DateTime GetNTPServerTime()
        {
            try
            {
                byte[] data = new byte[48];
                data[0] = 0x1B; // LI 0, version 3, mode 3 (client)

                using (UdpClient udp = new UdpClient())
                {
                    udp.Client.ReceiveTimeout = NTP_TIMEOUT_MS;
                    udp.Connect(m_szServerName, 123);
                    udp.Send(data, data.Length);
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    data = udp.Receive(ref remote);
                }
                if (data.Length < 48)
                    return DateTime.MinValue;

                // Transmit time stamp: seconds and fraction since 1900-01-01, big-endian, at byte 40.
                ulong seconds = (ulong)data[40] << 24 | (ulong)data[41] << 16 | (ulong)data[42] << 8 | data[43];
                ulong fraction = (ulong)data[44] << 24 | (ulong)data[45] << 16 | (ulong)data[46] << 8 | data[47];
                double ms = seconds * 1000.0 + fraction * 1000.0 / 0x100000000L;
                return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms).ToLocalTime();
            }
            catch (Exception e)
            {
                Trace.WriteLine("[EXCEPTION] CTimeManager.GetNTPServerTime : " + e.Message);
                return DateTime.MinValue;
            }
        }
    }
}
