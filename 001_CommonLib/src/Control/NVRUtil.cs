/*
 * Builds a version string from the running assembly's build number and the INI "Model" value, and
 * converts 10-byte identifiers to and from 20-character hex text. It also reads a per-model
 * "Device ID" from the registry and forwards debug messages to LogManager. WriteTraceToFile
 * appends level-filtered lines to one trace file per day on the system drive, taking a shared lock
 * for each write.
 */
using System;
using System.Text;
using LogLib;
using HAUtility.SolralixInfo;


using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace CommonLib.Control
{
    public class NVRUtil
    {
        /// <summary>
        /// Serializes WriteTraceToFile across threads, so that only one writer at a time opens and
        /// appends to the shared daily trace file.
        /// </summary>
        private static object lockObj = new object();

        public NVRUtil()
        {
        }

        public static string GetVersion()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;

            // The build number is read as a count of days from this base date. For example, build
            // 31 gives the second month's first day of year 00, which formats as
            // "Model_v1.35_000201".
            DateTime baseTime = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);
            baseTime = baseTime.AddDays(version.Build);

            string strModel = SolralixInfoManager.IniReadValue(SolralixInfoManager.CommonSession, "Model");
            // Only the date part comes from the assembly. "v1.35" is fixed text, and D02 pads
            // year, month and day to two digits each.
            return String.Format("{0}_v1.35_{1:D02}{2:D02}{3:D02}", strModel, baseTime.Year % 100, baseTime.Month, baseTime.Day);
        }

		public static string GetModelName()
		{
			return SolralixInfoManager.IniReadValue(SolralixInfoManager.CommonSession, "Model");
		}

		/// <summary>
		/// Returns the same fixed pair on every call; nothing here reads a file or the registry.
		/// </summary>
		public static void GetComVersion(out ushort major, out ushort minor)
		{
			major = 27;

			minor = 1;
		}

        /// <summary>
        /// Converts only when the array is exactly 10 bytes long, writing two uppercase hex digits
        /// per byte, so {0x0A, 0xFF, ...} becomes "0AFF...". For any other length strOID is left as
        /// passed, and the method still returns true.
        /// </summary>
        public static bool ConvertbyteOIDTostrOID(ref string strOID, byte[] byteOID)
        {
            if (byteOID.GetLength(0) == 10)
            {
                StringBuilder sbOID = new StringBuilder();
                string strHex;
                for (int i = 0; i < 10; i++)
                {
                    strHex = string.Format("{0:X2}", byteOID[i]);
                    sbOID.Append(strHex);
                }
                strOID = sbOID.ToString();
            }
            return true;
        }

        /// <summary>
        /// The inverse of ConvertbyteOIDTostrOID. It runs only for a 20-character string and
        /// assigns a new 10-byte array to byteOID, so the caller's old array is not filled in
        /// place. Otherwise byteOID is untouched; a non-hex pair makes byte.Parse throw instead of
        /// returning.
        /// </summary>
        public static bool ConvertstrOIDTbyteOID(ref byte[] byteOID, string strOID)
        {
            if (!string.IsNullOrEmpty(strOID) && strOID.Length == 20)
            {
                byteOID = new byte[10];
                string strHex;
                // i steps over character pairs while j indexes the output bytes. For "0AFF...",
                // i=0 reads "0A" into byte 0 as 10, and i=2 reads "FF" into byte 1 as 255.
                for (int i = 0, j = 0; i < 20; i += 2, j++)
                {
                    strHex = strOID.Substring(i, 2);
                    byteOID[j] = byte.Parse(strHex, System.Globalization.NumberStyles.HexNumber);
                }
            }
            return true;
        }
        /// <summary>
        /// Returns -2 if reading the registry throws. That includes a missing key, where
        /// Registry.GetValue returns null and the ToString call fails inside the try. It returns 0
        /// when the key exists but has no "Device ID" value, so the default "No Value" comes back;
        /// otherwise it returns the value parsed as an Int32.
        /// </summary>
        public static int GetDeviceIDFromREG(string strModel)
        {
            string strvalue = "";
            try
            {
				string quavilorregkeypath = String.Format("{0}\\Vendor\\Quavilor\\{1}", DEF_NETWORK.XNS_REG_LONG_PATH, strModel);
                strvalue = Microsoft.Win32.Registry.GetValue(quavilorregkeypath, "Device ID", "No Value").ToString();
            }
            catch (Exception e)
            {
                OutputDebugString("GetDeviceIDFromREG Fail!" + e.Message);
                return -2;   
            }
            int ndeviId = 0;
            if (strvalue == "No Value")
                return ndeviId;

            ndeviId = Convert.ToInt32(strvalue);
               
            return ndeviId;
        }
        // Levels the callers hand to OutputDebugString.
        public enum DebugLevel { Error = 1, Warning, Info }

        /// <summary>
        /// Prefixes the message with service and method, so the defaults give "[NULL.NULL] msg" at
        /// Warning level with a null sender.
        /// </summary>
        public static void OutputDebugString(string msg, string serviceName = "NULL", string methodName = "NULL", DebugLevel level = DebugLevel.Warning)
        {
            LogManager.OutputDebugString(level, null, String.Format("[{0}.{1}] {2}", serviceName, methodName, msg));
        }

        public static void OutputDebugString(long level, object sender, string msg)
        {
            LogManager.OutputDebugString(level, sender, msg);
        }

        public static void OutputDebugString(Enum level, object sender, string msg)
        {
            LogManager.OutputDebugString(level, sender, msg);
        }

        // Trace Log 파일 기록
        public static void WriteTraceToFile(string strLog, int nRegLevel, int nTraceLevel)
        {
            // Writes only when the registry level is at least the trace level: with reg 3 and
            // trace 2 the line is written, with reg 2 and trace 3 it is skipped.
            if (nRegLevel < nTraceLevel)
                return;

            StreamWriter writer = null;
            DateTime dt = DateTime.Now;

            // The first two characters of the system directory, such as "C:", put the file in that
            // drive's root. The name carries a yyyyMMdd stamp, so each local day gets its own
            // file.
            string sDrive = Environment.SystemDirectory.Substring(0, 2);
            string strFileName = String.Format("{0}\\MasterServiceTrace_{1}.log", sDrive, dt.ToString("yyyyMMdd"));
            // The bracketed timestamp is joined directly to strLog with no separator, using
            // DateTime's default culture format.
            string strTime = String.Format("[{0}]", DateTime.Now) + strLog;

            lock (lockObj)
            {
                try
                {
                    // AppendText creates the file if it does not exist. The Close in finally still
                    // releases the file when WriteLine throws, and closing an already closed
                    // StreamWriter a second time has no effect.
                    writer = File.AppendText(strFileName);
                    writer.WriteLine(strTime);
                    writer.Close();
                }
                catch (Exception e)
                {
                    // Failures are logged through the default OutputDebugString overload and are
                    // not rethrown to the caller.
                    OutputDebugString(e.Message);
                }
                finally
                {
                    if (writer != null)
                        writer.Close();
                }
            }
        }
    }
}
