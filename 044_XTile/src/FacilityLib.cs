using System;
using CommonLib;

namespace FacilityLib
{
    /// <summary>
    /// Creates video decoders from a first frame that still carries its 20-byte chunk head
    /// (FrameHead), through DecoderLib.
    /// </summary>
    public static class FacilityLib
    {
        public static IntPtr CreateVideoDecodeWithChunkHeader(CODEC_TYPE nCodec, int nDecType, int nWidth, int nHeight, int nFourCC,
            IntPtr pInBuf, int nInLength, ref bool bHwAccel, int nProfile, Level enLevel, bool bUseHwAccel, IntPtr camId, int camIdLength)
        {
            bool bAccel = bUseHwAccel;
            IntPtr hDec = XTile.Decoder.DEC_CreateVideoEx2(nDecType, nWidth, nHeight, nFourCC, pInBuf, nInLength, camId, camIdLength, (uint)nProfile, ref bAccel);
            bHwAccel = bUseHwAccel && bAccel && hDec != IntPtr.Zero;
            return hDec;
        }
    }
}
