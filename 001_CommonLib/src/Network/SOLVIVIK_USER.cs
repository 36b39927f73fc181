/*
 * Packed layout for a user record: three fixed-size byte buffers and then an int, 135 bytes with
 * no gaps.
 */
using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_USER : SOLVIVIK_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33 * sizeof(byte))]
        public byte[] password;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33 * sizeof(byte))]
        public byte[] phone;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65 * sizeof(byte))]
        public byte[] email;

        /// <summary>
        /// Sits at offset 131 of these fields (33 + 33 + 65) and is not aligned.
        /// </summary>
        public int          func_permission;
    }
}
