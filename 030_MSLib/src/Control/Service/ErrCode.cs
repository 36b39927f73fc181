/*
 * Defines four negative integer error codes, numbered -1 through -4.
 */
using System;

namespace MSLib.Control.Service
{
    public static class ErrCode
    {
        public const int StorageInstallError = -1;
        public const int Exception = -2;
        public const int NotSupport = -3;
        public const int TimeOut = -4;
    }
}
