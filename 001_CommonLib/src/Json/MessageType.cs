/*
 * Message category bits. Each named kind from Attribute to Control owns one bit, ALL (0x1fff) sets
 * all thirteen, and NonAttribute clears bit 0 to give 0x1ffe. GET_FILE_LIST adds bit 0x2000 to
 * ALL, giving 0x3fff.
 */
#region Reference

using System;
using System.Net.Sockets;

#endregion

namespace CommonLib.Json
{
    public enum MessageType : int
    {
        None            = 0xffff,
        Attribute       = 0x01,
        Status          = 0x02,
        Configuration   = 0x04,
        Command         = 0x08,
        Video           = 0x10,
        SystemSetting   = 0x20,
        CIGlobalCache   = 0x40,
        RemoteClient    = 0x80,
        Setup           = 0x100,
        Response        = 0x200,
        Name            = 0x400,
        Info            = 0x800,
        Control         = 0x1000,
        ALL             = 0x1fff,
        All             = ALL,
        NonAttribute    = ALL & ~Attribute,
        NONE            = None,
        GET_FILE_LIST   = 0x2000 | ALL,
    }
}
