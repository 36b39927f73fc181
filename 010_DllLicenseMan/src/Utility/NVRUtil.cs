using System.Diagnostics;

namespace DllLicenseMan
{
    public enum NVRDebugType
    {
        E_TRACE,
        E_INFORM,
        E_ERROR,
    }

    // the licence library's debug output: the level, the writer and the text go to the trace listeners
    public class NVRUtil
    {
        public static void OutputDebugString(NVRDebugType type, object sender, string msg)
        {
            Trace.WriteLine(string.Format("[{0}] {1} {2}", type, sender == null ? "" : sender.GetType().Name, msg));
        }
    }
}
