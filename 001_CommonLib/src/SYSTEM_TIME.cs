using System;
using System.Runtime.InteropServices;

namespace CommonLib
{
    /// <summary>
    /// A wall-clock time as the devices send it: year, month, day, hour, minute, second and the
    /// daylight-saving flag (bDST = 1 means the time is in summer time). CommUtil and
    /// TimeZoneInfo2 convert it to and from time_t. Its fields go into every JSON message that carries it.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SYSTEM_TIME
    {
        [Json.MessageDistributor(Json.MessageType.All)]
        public short wYear;
        [Json.MessageDistributor(Json.MessageType.All)]
        public byte wMonth;
        [Json.MessageDistributor(Json.MessageType.All)]
        public byte wDay;
        [Json.MessageDistributor(Json.MessageType.All)]
        public byte wHour;
        [Json.MessageDistributor(Json.MessageType.All)]
        public byte wMinute;
        [Json.MessageDistributor(Json.MessageType.All)]
        public byte wSecond;
        [Json.MessageDistributor(Json.MessageType.All)]
        public byte bDST;

        public SYSTEM_TIME(int nYear, int nMonth, int nDay, int nHour, int nMinute, int nSecond, int nDST)
        {
            wYear = (short)nYear;
            wMonth = (byte)nMonth;
            wDay = (byte)nDay;
            wHour = (byte)nHour;
            wMinute = (byte)nMinute;
            wSecond = (byte)nSecond;
            bDST = (byte)nDST;
        }

        public SYSTEM_TIME(DateTime dt)
            : this(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, dt.IsDaylightSavingTime() ? 1 : 0)
        {
        }

        public static SYSTEM_TIME Now
        {
            get { return new SYSTEM_TIME(DateTime.Now); }
        }

        /// <summary>
        /// The same wall-clock time as a DateTime; an empty (all-zero) time gives DateTime.MinValue.
        /// </summary>
        public DateTime ToDateTime()
        {
            if (wYear < 1 || wMonth < 1 || wDay < 1)
                return DateTime.MinValue;
            return new DateTime(wYear, wMonth, wDay, wHour, wMinute, wSecond);
        }

        /// <summary>
        /// A new time nSeconds later (earlier when negative); the DST flag is kept.
        /// </summary>
        public SYSTEM_TIME AddSeconds(double nSeconds)
        {
            SYSTEM_TIME st = new SYSTEM_TIME(ToDateTime().AddSeconds(nSeconds));
            st.bDST = bDST;
            return st;
        }

        /// <summary>
        /// Whole seconds since 0001-01-01 of the wall-clock time: differences are seconds.
        /// </summary>
        public long Ticks
        {
            get { return ToDateTime().Ticks / TimeSpan.TicksPerSecond; }
        }

        /// <summary>
        /// Back to the empty (all-zero) time.
        /// </summary>
        public void Reset()
        {
            this = new SYSTEM_TIME();
        }

        public static bool operator ==(SYSTEM_TIME a, SYSTEM_TIME b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(SYSTEM_TIME a, SYSTEM_TIME b)
        {
            return !a.Equals(b);
        }

        public static bool operator <(SYSTEM_TIME a, SYSTEM_TIME b)
        {
            return a.ToDateTime() < b.ToDateTime();
        }

        public static bool operator >(SYSTEM_TIME a, SYSTEM_TIME b)
        {
            return a.ToDateTime() > b.ToDateTime();
        }

        public static bool operator <=(SYSTEM_TIME a, SYSTEM_TIME b)
        {
            return a.ToDateTime() <= b.ToDateTime();
        }

        public static bool operator >=(SYSTEM_TIME a, SYSTEM_TIME b)
        {
            return a.ToDateTime() >= b.ToDateTime();
        }

        public override string ToString()
        {
            return String.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", wYear, wMonth, wDay, wHour, wMinute, wSecond);
        }
    }
}
