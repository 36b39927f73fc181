using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using HAUtility;
using HAUtility.Configuration;
using HAUtility.DataDefinition;
using HAUtility.Redis;
using log4net;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// The recording files on this node's recovery drives: which files the standby recorded during
    /// an outage, where the active saves each one, and the drive and completion settings shared
    /// with the recording server (RecordConfig.ini, RecoveryCompleted.dat).
    /// Files lie under "drive\RECVERY_FOLDER_NAME\..." (RSData); a drive is a letter or a mount path,
    /// and an absolute RECVERY_FOLDER_NAME stands on its own.
    /// </summary>
    public class RecFileManager
    {
        private readonly ILog LOG = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static readonly RecFileManager Inst = new RecFileManager();

        private const string SECTION_RECOVERIED_FILES = "RecoveriedFiles";

        /// <summary>
        /// The node that took over while this one was down, as the server keeps it in Redis
        /// (REPLACE).
        /// </summary>
        public string ReplaceAddress { get; private set; }

        private static RecoveryConfigurationHandler Config
        {
            get { return RecoveryConfigurationHandler.GetInstance(); }
        }

        private static string DriveRoot(string drive)
        {
            drive = drive.Trim();
            if (drive.Length == 1 && char.IsLetter(drive[0]))
                return drive + @":\";
            return drive;
        }

        private static string RecoveryFolder(string drive)
        {
            return Path.Combine(DriveRoot(drive), Config.RECVERY_FOLDER_NAME);
        }

        /// <summary>
        /// The recovery drives named in the recording server's RecordConfig.ini, comma-separated.
        /// </summary>
        public string GetRSDataRootDirvers()
        {
            return new iniLoader(HAEnvironment.PATH_RECORDCONFIG).Get(SECTION.RECORD_CONFIG, KEY.RECOVERY_DEVICE);
        }

        /// <summary>
        /// True when the drive has more free space than MIN_HARD_SPACE.
        /// </summary>
        public bool beAbleHDD(string drive)
        {
            try
            {
                return new DriveInfo(DriveRoot(drive)).AvailableFreeSpace > Config.MIN_HARD_SPACE;
            }
            catch (Exception ex)
            {
                LOG.Error("[RecFileManager][beAbleHDD] " + drive + " : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A time as the server writes it in Redis (UTC, "yyyyMMddHHmmssfff"), or any other form
        /// DateTime reads; null when it reads neither.
        /// </summary>
        private static DateTime? ParseTime(string text)
        {
            DateTime time;
            if (DateTime.TryParseExact(text, "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out time))
                return time;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out time))
                return time;
            return null;
        }

        /// <summary>
        /// The recording files (RECFILE_EXTENSION) under every recovery drive written between the
        /// outage's start and end; a time that does not parse leaves that side open.
        /// </summary>
        public RecFileInfoList GetRecFiles(RecoveryInfo info)
        {
            RecFileInfoList list = new RecFileInfoList();
            DateTime from = ParseTime(info.sDate) ?? DateTime.MinValue;
            DateTime to = ParseTime(info.eDate) ?? DateTime.MaxValue;

            string[] extensions = Config.RECFILE_EXTENSION.Split(',');
            string drives = GetRSDataRootDirvers();
            if (string.IsNullOrEmpty(drives))
                return list;

            foreach (string drive in drives.Split(','))
            {
                string folder = RecoveryFolder(drive);
                if (!Directory.Exists(folder))
                    continue;

                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                {
                    string ext = Path.GetExtension(file).TrimStart('.');
                    if (Array.FindIndex(extensions, e => string.Compare(e.Trim().TrimStart('.'), ext, true) == 0) < 0)
                        continue;

                    FileInfo fileInfo = new FileInfo(file);
                    if (fileInfo.LastWriteTimeUtc < from || fileInfo.LastWriteTimeUtc > to)
                        continue;

                    list.Add(new RecFileInfo(file, fileInfo.Length));
                }
            }
            return list;
        }

        /// <summary>
        /// Where the active node saves a file of the standby: the same path below the recovery
        /// folder, on the first of this node's recovery drives with room.
        /// </summary>
        public string GetSavingFullName(string standbyName)
        {
            string folderName = Path.GetFileName(Config.RECVERY_FOLDER_NAME.TrimEnd('\\', '/'));
            string normalized = standbyName.Replace('/', '\\');
            int at = normalized.IndexOf("\\" + folderName + "\\", StringComparison.OrdinalIgnoreCase);
            string relative = at >= 0 ? normalized.Substring(at + folderName.Length + 2) : Path.GetFileName(normalized);

            string drives = GetRSDataRootDirvers();
            string target = null;
            foreach (string drive in (drives ?? "").Split(','))
            {
                if (drive.Trim().Length == 0)
                    continue;
                if (target == null || beAbleHDD(drive))
                {
                    target = drive;
                    if (beAbleHDD(drive))
                        break;
                }
            }
            if (target == null)
                return null;

            return Path.Combine(RecoveryFolder(target), relative.Replace('\\', Path.DirectorySeparatorChar));
        }

        public bool MakeFolder(string fullName)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fullName));
                return true;
            }
            catch (Exception ex)
            {
                LOG.Error("[RecFileManager][MakeFolder] " + fullName + " : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the file is gone afterwards, including when it was never there.
        /// </summary>
        public bool DeleteFile(string fullName)
        {
            try
            {
                if (File.Exists(fullName))
                    File.Delete(fullName);
                return true;
            }
            catch (Exception ex)
            {
                LOG.Error("[RecFileManager][DeleteFile] " + fullName + " : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Lists a recovered file in RecoveryCompleted.dat for the recording server.
        /// </summary>
        public void WriteRecoveriedFilePath(string fullName)
        {
            new iniLoader(HAEnvironment.PATH_RECOVERY_COMPLETED).Set(SECTION_RECOVERIED_FILES, fullName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// Marks in RecoveryCompleted.dat whether the recovery after a failback is complete.
        /// </summary>
        public void SetRecoveryCompleted(bool completed)
        {
            new iniLoader(HAEnvironment.PATH_RECOVERY_COMPLETED).Set(SECTION.RECORD, KEY.HA_RECOVERY_COMPLETE, completed ? "1" : "0");
        }

        /// <summary>
        /// Reads from the server's Redis which node took over the given address (REPLACE).
        /// </summary>
        public void GetRedisMSInfo(string serverAddress, int serverPort, string targetAddress)
        {
            RedisVisitor visitor = null;
            try
            {
                visitor = new RedisVisitor(serverAddress, serverPort);
                ReplaceAddress = visitor.Get(targetAddress, REDIS_KEY_DEF.REPLACE.ToString());
                LOG.Debug(string.Format("[RecFileManager][GetRedisMSInfo] {0} REPLACE : {1}", targetAddress, ReplaceAddress));
            }
            catch (Exception ex)
            {
                LOG.Error("[RecFileManager][GetRedisMSInfo] " + ex.Message);
            }
            finally
            {
                if (visitor != null)
                    visitor.Dispose();
            }
        }
    }
}
