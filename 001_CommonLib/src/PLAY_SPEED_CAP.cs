/*
 * Playback speed capability bits: F1 to F128 take bits 0 to 7 and B1 to B128 take bits 8 to 15, so
 * OR builds a mask, e.g. F2 | B4 = 0x402.
 */
namespace CommonLib
{
    // PLAY_CAP stands in CommonDefine.cs (its fuller version).

    public enum PLAY_SPEED_CAP : int
    {
        NONE = 0,
        F1 = 0x00000001,
        F2 = 0x00000002,
        F4 = 0x00000004,
        F8 = 0x00000008,
        F16 = 0x00000010,
        F32 = 0x00000020,
        F64 = 0x00000040,
        F128 = 0x00000080,
        B1 = 0x00000100,
        B2 = 0x00000200,
        B4 = 0x00000400,
        B8 = 0x00000800,
        B16 = 0x00001000,
        B32 = 0x00002000,
        B64 = 0x00004000,
        B128 = 0x00008000,
    }
}
