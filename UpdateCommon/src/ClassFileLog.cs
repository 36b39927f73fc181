using System;
using System.IO;

namespace UpdateCommon
{
    /// <summary>
    /// Appends time-stamped lines to a daily log file: the prefix given at construction followed
    /// by yyyyMMdd and ".log" (prefix "...\Log\update_log_" gives "...\Log\update_log_20130101.log").
    /// </summary>
    public class ClassFileLog
    {
        private readonly string m_szPrefix;
        private readonly object m_Lock = new object();

        public ClassFileLog(string szPrefix)
        {
            // The prefix is built with backslashes; elsewhere they become the local separator.
            m_szPrefix = Path.DirectorySeparatorChar == '\\' ? szPrefix : szPrefix.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Writes one line; a failure to write is ignored so logging never stops an update.
        /// </summary>
        public void WriteLog(string szMessage)
        {
            string szFile = m_szPrefix + DateTime.Now.ToString("yyyyMMdd") + ".log";
            try
            {
                lock (m_Lock)
                {
                    string szDir = Path.GetDirectoryName(Path.GetFullPath(szFile));
                    if (!Directory.Exists(szDir))
                        Directory.CreateDirectory(szDir);
                    File.AppendAllText(szFile, "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "] " + szMessage + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
