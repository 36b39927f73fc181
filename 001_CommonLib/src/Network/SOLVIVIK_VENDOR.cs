/*
 * Packed layout for a vendor and device record, 584 bytes declared here, in declaration order with
 * no padding. It holds two 51-byte buffers, three single bytes, seven 22-byte buffers and five
 * 65-byte buffers. Reordering, adding or resizing any field shifts every later offset and breaks
 * agreement with the other side of the exchange.
 */
using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_VENDOR : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51 * sizeof(byte))]
        public byte[]          vendor_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51 * sizeof(byte))]
        public byte[]          device_name;

        /// <summary>
        /// These three bytes take offsets 102 to 104, so the first 22-byte buffer begins at 105.
        /// </summary>
        public byte            device_sp_id;
        public byte            exist_mac;
        public byte            update;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22 * sizeof(byte))]
        public byte[]          http_port_default;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22 * sizeof(byte))]
        public byte[]          http_port_range;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22 * sizeof(byte))]
        public byte[]          http_port_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22 * sizeof(byte))]
        public byte[]          mac_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22 * sizeof(byte))]
        public byte[]          port_default;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22 * sizeof(byte))]
        public byte[]          port_range;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22 * sizeof(byte))]
        public byte[]          port_type;

        /// <summary>
        /// The 65-byte buffers start at offset 259 (105 + 7 × 22) and end at 584.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65 * sizeof(byte))]
        public byte[]          address_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65 * sizeof(byte))]
        public byte[]          ip;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65 * sizeof(byte))]
        public byte[]          url;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65 * sizeof(byte))]
        public byte[]          samsung_ddns;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65 * sizeof(byte))]
        public byte[]          dalberex_ddns;
    }
}
