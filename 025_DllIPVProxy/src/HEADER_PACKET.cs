/*
 * Reads a packed two-int header, Code then Size, from the start of a byte array by copying it
 * through unmanaged memory.
 */
using System;

using System.Runtime.InteropServices;

namespace DllIPVProxy
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct HEADER_PACKET
    {
        public int Code;
        public int Size;


        public static HEADER_PACKET Read_BytesToHeader( byte[] btPacket ) {

            // Eight bytes; btPacket needs at least that many or Marshal.Copy throws.
            int iHeaderSize = Marshal.SizeOf( typeof( HEADER_PACKET ) );

            IntPtr IntPtrPacket = Marshal.AllocHGlobal( iHeaderSize );
            Marshal.Copy( btPacket, 0, IntPtrPacket, iHeaderSize );

            HEADER_PACKET ret_pl = ( HEADER_PACKET ) Marshal.PtrToStructure( IntPtrPacket, typeof( HEADER_PACKET ) );
            // Freed right after the copy-out, since the returned struct is a value.
            Marshal.FreeHGlobal( IntPtrPacket );

            return ret_pl;
        }
    }

}
