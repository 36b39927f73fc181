using System;
using System.Diagnostics;

namespace LogLib
{
    /// <summary>
    /// The debug log of every part: OutputDebugString writes one line out through System.Diagnostics.Trace.
    /// The level is an int or any of the log enums; the sub type marks the line further.
    /// </summary>
    public static class LogManager
    {
        public enum LOG_TYPE { MESSAGE, ERROR }

        public enum enumLOG_LEVEL { ERROR }

        public static void Init()
        {
            Trace.AutoFlush = true;
        }

        public static void OutputDebugString(string strMsg)
        {
            Write(null, null, strMsg, null);
        }

        public static void OutputDebugString(string strMsg, Enum subType)
        {
            Write(null, null, strMsg, subType);
        }

        public static void OutputDebugString(string strMsg, long subType)
        {
            Write(null, null, strMsg, subType);
        }

        public static void OutputDebugString(long level, object sender, string strMsg)
        {
            Write(level, sender, strMsg, null);
        }

        public static void OutputDebugString(Enum level, object sender, string strMsg)
        {
            Write(level, sender, strMsg, null);
        }

        public static void OutputDebugString(long level, object sender, string strMsg, Enum subType)
        {
            Write(level, sender, strMsg, subType);
        }

        public static void OutputDebugString(Enum level, object sender, string strMsg, Enum subType)
        {
            Write(level, sender, strMsg, subType);
        }

        // One line: time, level, sub type, the sender's class (or the sub type handed as second argument), the message.
        static void Write(object level, object sender, string strMsg, object subType)
        {
            string from = sender == null ? null : (sender is Enum ? sender.ToString() : sender.GetType().Name);
            string line = string.Format("{0:HH:mm:ss.fff} [{1}]{2}{3} {4}",
                DateTime.Now,
                level == null ? "-" : level.ToString(),
                subType == null ? "" : "[" + subType + "]",
                from == null ? "" : " " + from + ":",
                strMsg);
            Trace.WriteLine(line);
        }
    }
}
