/*
 * Packed layout for system-wide settings, laid out in declaration order with no padding. Its
 * scalars take 16 bytes and all declared fields 4264, so both sides of the exchange must agree on
 * this exact order and these sizes.
 */
using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_SYSTEM_SETTING : SOLVIVIK_BASE_UNIT
    {
        public byte            language;
        public byte            use_restarting;
        public byte            restart_duration_day;
        /// <summary>
        /// With Pack = 1 this int begins right after three single bytes, at offset 3 of these
        /// fields, and is not aligned to 4.
        /// </summary>
        public int             restart_duration_time;
        public byte            date_format;
        public byte            delimeter;
        public byte            overwrite_option;
        public ushort          save_log_duration;
        public uint            save_log_type;

        public byte            system_nic_count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2890 * sizeof(byte))]
        public byte[]          system_nic;

        public byte            use_ipfilter;                                         // 공인IP사용
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1290 * sizeof(byte))]
        public byte[]          allowed_ip;                                           // 공인IP

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33 * sizeof(byte))]
        public byte[]          windows_logon_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33 * sizeof(byte))]
        public byte[]          windows_logon_pwd;
    }
}
