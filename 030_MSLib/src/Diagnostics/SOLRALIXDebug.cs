using System;
using System.Diagnostics;

namespace MSLib.Diagnostics
{
    // The units library's debug output (Unit status changes, OLEDBAdapter): one trace line per call.
    public static class SOLRALIXDebug
    {
        public static void WriteLine(string message)
        {
            Trace.WriteLine(message);
        }

        // The class and method names ("NULL" when none) and the detail level go in front of the message.
        public static void WriteLine(string message, string className, string methodName, int level)
        {
            Trace.WriteLine(String.Format("[{0}][{1}.{2}] {3}", level, className, methodName, message));
        }
    }
}
