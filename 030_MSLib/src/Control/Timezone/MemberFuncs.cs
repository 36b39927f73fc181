/*
 * Declares managed mirrors of Win32 structures for token privileges, time zones and system times,
 * laid out sequentially so they can be marshalled to native calls.
 */
using System;
using System.Runtime.InteropServices;

namespace MSLib.Control.Timezone
{
    /// <summary>
    /// Holds two 32-bit halves of a locally unique identifier, laid out in declaration order, the
    /// default for C# structs.
    /// </summary>
    public struct LUID
    {
        public Int32 LowPart;
        public Int32 HighPart;
    }

    /// <summary>
    /// A count followed by exactly one LUID_AND_ATTRIBUTES entry, so it describes a privilege list
    /// of one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TOKEN_PRIVILEGE
    {
        internal UInt32 PrivilegeCount;
        internal LUID_AND_ATTRIBUTES Privilege;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LUID_AND_ATTRIBUTES
    {
        internal LUID Luid;
        internal UInt32 Attributes;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct DYNAMIC_TIME_ZONE_INFORMATION
    {
        public Int32 Bias;
        /// <summary>
        /// ByValTStr with a Unicode charset inlines a fixed 32-character buffer of 64 bytes, and a
        /// longer name is truncated when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String StandardName;
        public SYSTEMTIME StandardDate;
        public Int32 StandardBias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String DaylightName;
        public SYSTEMTIME DaylightDate;
        public Int32 DaylightBias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public String TimeZoneKeyName;
        /// <summary>
        /// A Boolean field marshals as a 4-byte Win32 BOOL by default.
        /// </summary>
        public Boolean DynamicDaylightTimeDisabled;
    }

    /// <summary>
    /// Eight 16-bit fields in native order, 16 bytes in all.
    /// </summary>
    public struct SYSTEMTIME
    {
        public Int16 wYear;
        public Int16 wMonth;
        public Int16 wDayOfWeek;
        public Int16 wDay;
        public Int16 wHour;
        public Int16 wMinute;
        public Int16 wSecond;
        public Int16 wMilliseconds;
    }

    // variable structure
    public struct TOKEN_PRIVILEGES
    {
        public LUID Luid;
        public UInt32 Attributes;
        public UInt32 PrivilegeCount;
    }

    /// <summary>
    /// Has the same leading fields as DYNAMIC_TIME_ZONE_INFORMATION, without the key name and the
    /// dynamic daylight flag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TimeZoneInformation
    {
        public Int32 bias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String standardName;
        public SYSTEMTIME standardDate;
        public Int32 standardBias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String daylightName;
        public SYSTEMTIME daylightDate;
        public Int32 daylightBias;
    }
}
