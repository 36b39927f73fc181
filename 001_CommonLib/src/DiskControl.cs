/*
 * Declares disk-handling enums: a bitmask of drive letters, drive type, format state and disk role
 * codes, plus an unsafe callback delegate that receives a command, a modifier and a raw argument
 * pointer and returns a byte.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Management;

namespace CommonLib
{
    /// <summary>
    /// Each letter owns one bit, from A at bit 0 to Z at bit 25, so drives combine with |, e.g. C|D
    /// = 4|8 = 12. Without a Flags attribute, ToString prints 12 for that value.
    /// </summary>
    public enum DRIVE_INDEX
    {
        NONE = 0,
        A = 1 << 0,
        B = 1 << 1,
        C = 1 << 2,
        D = 1 << 3,
        E = 1 << 4,
        F = 1 << 5,
        G = 1 << 6,
        H = 1 << 7,
        I = 1 << 8,
        J = 1 << 9,
        K = 1 << 10,
        L = 1 << 11,
        M = 1 << 12,
        N = 1 << 13,
        O = 1 << 14,
        P = 1 << 15,
        Q = 1 << 16,
        R = 1 << 17,
        S = 1 << 18,
        T = 1 << 19,
        U = 1 << 20,
        V = 1 << 21,
        W = 1 << 22,
        X = 1 << 23,
        Y = 1 << 24,
        Z = 1 << 25
    }

    public enum DRIVE_TYPE
    {
        UNKNOWN = 0,
        NO_ROOT_DIRECTORY = 1,
        REMOVABLE_DISK = 2,
        LOCAL_DISK = 3,
        NETWORK_DRIVE = 4,
        COMPACT_DISC = 5,
        RAM_DISK = 6,
        FIXED = 7,
        // members the callers name
        CD_ROM = 8,
        REMOTE_DRIVE = 9,
    }

    public enum FORMAT_STATUS
    {
        DISK_FORAMT_NONE = 0,
        FORMATTED = 1,
        UNFORMATTED = 2,
        FORMATTING = 3,
        // members the callers name
        NONE = 4,
    }

    public enum DISK_STATUS
    {
        DISK_STATUS_NONE = 0,
        RECORD = 1,
        RELEASE = 2,
        FREE = 3,
        SYSTEM = 4,
        ARCHIVE = 5,
        RESTORE = 6,
        // members the callers name
        NONE = 7,
    }

    /// <summary>
    /// Argument is a raw pointer, so code that implements or invokes this delegate must be compiled
    /// as unsafe.
    /// </summary>
    unsafe internal delegate byte FormatCallBackFunction(CALLBACKCOMMAND Command, uint Modifier, void* Argument);
}
