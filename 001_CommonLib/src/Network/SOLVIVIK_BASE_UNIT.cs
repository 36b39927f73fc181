using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    /// <summary>
    /// Common head of the SOLVIVIK_* unit records. It adds no bytes: each record's layout is
    /// its own fields, in order, with Pack = 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SOLVIVIK_BASE_UNIT
    {
    }
}
