/*
 * Packed video unit layout, 22 bytes declared here.
 */
using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_VIDEO : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10 * sizeof(byte))]
        public byte[]      oid;

        /// <summary>
        /// Pack = 1 places this 8-byte value at offset 10 rather than 16.
        /// </summary>
        public long        unit_cap;
        public uint        video_info_size;
    }
}
