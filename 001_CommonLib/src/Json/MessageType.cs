#region Reference

using System;
using System.Net.Sockets;

#endregion

namespace CommonLib.Json
{
    /// <summary>
    /// Single-bit values that can be combined. None is 0xffff rather than 0, so a zero mask does
    /// not mean None.
    /// </summary>
    public enum MessageType : int
    {
        None            = 0xffff,
        Attribute       = 0x01,
        Status          = 0x02,
        Configuration   = 0x04,
        Command         = 0x08
    }
}
