/*
 * Keeps a set of configuration files mirrored between local disk and Redis, and reports their
 * changes to an IFileListener. The constructor reads the file lists, and RetrieveFiles syncs each
 * file once in one direction or the other. StartMonitoring attaches FileSystemWatchers and one
 * FileHandlerWorker per file, and OnFileChanged turns bursts of write events into one delayed
 * listener callback that hands over that worker. StopMonitoring detaches watchers, drops workers
 * and timers, and can delete the Redis copies. Shared collections are touched from service calls,
 * watcher threads and timer threads under dictionaryLock.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using HAUtility;
using HAUtility.Redis;

namespace HAClientService.Handler
{
    internal class FileHandler
    {
        /// <summary>
        /// Quiet period in milliseconds. A changed file is reported only after this long passes
        /// with no further write event for it, because each new event pushes the due time back by
        /// the full 3000 ms.
        /// </summary>
        private static readonly int UPLOADTIMEOUT = 3000;       // 3 second            =  3,000 millisecond ( Inform interval : Changing a config file in Filemonitoring )

        #region Member variables (private, readonly, const)

        private readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Created in the constructor after LoadFileList and handed to every FileHandlerWorker. It
        /// is started and stopped around each batch of Redis work rather than kept connected.
        /// </summary>
        private RedisFileManager redisFileManager;
        private readonly IFileListener fileMessageListener;

        // ~.ini 파일에 Backup 대상을 Category 내에 정의 한다
        private List<FileList> fileLists = new List<FileList>();    // Client 로 부터 싶은 File List Target Code, Source Std Configuration, Source User Configuration

        // Redis 로 부터 받은 Monitoring 대상 드라이버를 추가한다
        private List<FileSystemWatcher> dirWatchers = new List<FileSystemWatcher>();

        // string : File Full Path, Usage : For Check whether Monitoring or not 
        private Dictionary<string, FileHandlerWorker> fileWorkers = new Dictionary<string, FileHandlerWorker>();

        /// <summary>
        /// Holds one entry per monitored path, added with a null value by StartMonitoring. Null
        /// means no change has arrived yet, and OnFileChanged replaces it with a one-shot timer.
        /// Paths with no entry are ignored when they change.
        /// </summary>
        private Dictionary<string, Timer> uploadTimers = new Dictionary<string, Timer>();

        /// <summary>
        /// Guards fileLists, dirWatchers, fileWorkers and uploadTimers, which are used from service
        /// calls, FileSystemWatcher threads and timer callbacks.
        /// </summary>
        private object dictionaryLock = new object();

        /// <summary>
        /// Disk paths are built as fileDir + fileName with no separator added. Each directory read
        /// from the lists must therefore end in a separator for those paths to match the FullPath
        /// values that FileSystemWatcher reports.
        /// </summary>
        private class FileList
        {
            public string fileDir;
            public List<string> fileNames = new List<string>();

            public FileList()
            {

            }
        }
        #endregion

        public FileHandler(IFileListener fileMessageListener)
        {
            // This must be assigned before LoadFileList runs, because loading reports each listed
            // file to the listener.
            this.fileMessageListener = fileMessageListener;

            LoadFileList();

            redisFileManager = new HAUtility.Redis.RedisFileManager();
        }

        /// <summary>
        /// Does a one-time sync of every listed file, keyed in Redis as targetAddress + fileName.
        /// When Redis has the key, the Redis copy wins; otherwise an existing local file is
        /// uploaded. Returns false if Redis cannot start or any step throws, and in that case files
        /// after the failing one are not processed.
        /// </summary>
        public bool RetrieveFiles(string targetAddress, string redisAddress, int redisPort)
        {
            try
            {
                // 새로 연결된 Redis 를 위해서 START 
                log.Debug(string.Format("[FileHandler] RetrieveFiles : redisFileManager.Start({0}, {1})", redisAddress, redisPort));
                redisFileManager.Start(redisAddress, redisPort);
            }
            catch (Exception e)
            {
                log.Error(string.Format("[FileHandler] RetrieveFiles : redisFileManager.Start() Fail.. redisFileManager.Stop() - {0}", e.Message));
                // 정책에 따라 로컬 파일을 Redis 로 보낸 경우 연결 오류일 경우 Redis 로 전송이 완료되지 않으므로 강제 종료
                redisFileManager.Stop();
                // Start failed, so nothing has been synced, and the caller is told so.
                return false;
            }

            bool ret = true;
            try
            {
                foreach (FileList fileList in fileLists)
                {
                    foreach (string fileName in fileList.fileNames)
                    {
                        RedisFileData redisFileData = redisFileManager.Read(targetAddress + fileName);

                        // Redis 에 Target 파일이 없는 경우
                        if (redisFileData == null)
                        {
                            // 로컬에 설정 파일이 있는 경우
                            string filePath = fileList.fileDir + fileName;
                            // Only an existing local file can seed Redis. A name that is missing
                            // both in Redis and on disk is left alone.
                            if (File.Exists(filePath))
                            {
                                log.Debug(string.Format("[FileHandler] RetrieveFiles : redisFileManager.Store(RedisFileManager.ReadFileFromDisk({0} {1}, {2})", targetAddress, fileName, filePath));

                                // 설정 파일을 redisFileData 로 변경해서 Redis 에 저장한다
                                RedisFileData readFileRedisFileData = RedisFileManager.ReadFileFromDisk(targetAddress + fileName, filePath);
                                if (readFileRedisFileData != null)
                                {
                                    redisFileManager.Store(readFileRedisFileData);
                                }
                                else
                                {
                                    log.Debug("[FileHandler] RetrieveFiles : RedisFileManager.ReadFileFromDisk() is null return.");
                                }
                            }
                        }
                        // Redis 에 Target 파일이 있는 경우 로컬 설정 파일을 업데이트 한다.
                        else
                        {
                            log.Debug(string.Format("[FileHandler] RetrieveFiles : RedisFileManager.WriteFileToDisk({0} , {1} {2})", redisFileData, fileList.fileDir, fileName));
                            // The Redis copy overwrites the local file at fileDir + fileName.
                            RedisFileManager.WriteFileToDisk(redisFileData, fileList.fileDir + fileName);
                        }
                    }
                }
            }
            catch (SystemException e)
            {
                log.Error(string.Format("[FileHandler] RetrieveFiles : SystemException - {0}", e.Message));
                ret = false;
            }
            catch (Exception e)
            {
                log.Error(string.Format("[FileHandler] RetrieveFiles : Exception - {0}", e.Message));
                ret = false;
            }

            log.Debug("[FileHandler] RetrieveFiles : redisFileManager.Stop()");
            // Reached after success and after a caught exception alike, so the Start above is
            // always paired with this Stop.
            redisFileManager.Stop();

            return ret;
        }

        /// <summary>
        /// Points one watcher at each fileLists directory, reusing watchers from an earlier call.
        /// It then registers a worker and an empty timer slot for every listed path not already
        /// known. A repeated call adds nothing for known paths, so the initial-backup notice goes
        /// out once per path until StopMonitoring clears them. Exceptions are logged and swallowed,
        /// leaving whatever was set up before the failure.
        /// </summary>
        public void StartMonitoring()
        {
            try
            {
                log.Debug(string.Format("[FileHandler] StartMonitoring Start"));
                lock (dictionaryLock)
                {
                    // With fewer watchers than directories, the existing watchers are reconfigured
                    // and the missing ones are created. Example: 2 watchers and 3 directories
                    // re-point watchers 0 and 1 and create watcher 2.
                    if (dirWatchers.Count < fileLists.Count)
                    {
                        for (int i = 0; i < dirWatchers.Count; ++i)
                        {
                            dirWatchers[i].Path = fileLists[i].fileDir;
                            dirWatchers[i].NotifyFilter = NotifyFilters.LastWrite;
                            // Removing the handler before adding it keeps a reused watcher from
                            // holding it twice, which would raise OnFileChanged twice per event.
                            dirWatchers[i].Changed -= new FileSystemEventHandler(OnFileChanged);
                            dirWatchers[i].Changed += new FileSystemEventHandler(OnFileChanged);
                            dirWatchers[i].EnableRaisingEvents = true;
                        }

                        for (int i = dirWatchers.Count; i < fileLists.Count; ++i)
                        {
                            FileSystemWatcher dirWatcher = new FileSystemWatcher();
                            dirWatcher.Path = fileLists[i].fileDir;
                            dirWatcher.NotifyFilter = NotifyFilters.LastWrite;
                            dirWatcher.Changed += new FileSystemEventHandler(OnFileChanged);
                            dirWatcher.EnableRaisingEvents = true;

                            dirWatchers.Add(dirWatcher);
                        }
                    }
                    else
                    {
                        // With enough watchers already, every one is unhooked, and then only the
                        // first fileLists.Count are re-pointed and re-hooked. Any surplus watchers
                        // stay without a handler.
                        for (int i = 0; i < dirWatchers.Count; ++i)
                        {
                            dirWatchers[i].Changed -= new FileSystemEventHandler(OnFileChanged);
                        }

                        for (int i = 0; i < fileLists.Count; ++i)
                        {
                            dirWatchers[i].Path = fileLists[i].fileDir;
                            dirWatchers[i].NotifyFilter = NotifyFilters.LastWrite;
                            dirWatchers[i].Changed += new FileSystemEventHandler(OnFileChanged);
                            dirWatchers[i].EnableRaisingEvents = true;
                        }
                    }

                    for (int i = 0; i < fileLists.Count; ++i)
                    {
                        foreach (string fileName in fileLists[i].fileNames)
                        {
                            // Timer Check                            
                            string filePath = fileLists[i].fileDir + fileName;
                            // fileWorkers is the record of monitored paths, so this check makes a
                            // second StartMonitoring call a no-op for files already known.
                            if (!fileWorkers.ContainsKey(filePath))
                            {
                                log.Debug(string.Format("[FileHandler] StartMonitoring - File : {0}", filePath));
                                fileWorkers.Add(filePath, new FileHandlerWorker(redisFileManager, fileLists[i].fileDir, fileName));

                                // A null slot marks the path as monitored with no pending upload.
                                // OnFileChanged requires this entry before it will create a timer.
                                uploadTimers.Add(filePath, null);

                                // For Initial Backup - Config File Changed
                                fileMessageListener.OnTargetServiceFileListChanged(filePath + "|CONFIG_FILE|StartMonitoring");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[FileHandler] StartMonitoring : Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// When isDeleteDB is set, first removes each listed file's Redis key (targetAddress +
        /// fileName), logging any Redis error and moving on. Then, under dictionaryLock, it
        /// disables watchers, forgets workers and disposes upload timers. fileLists and the watcher
        /// objects are kept, so StartMonitoring can reuse them later. Redis is stopped in the
        /// finally block whether or not it was started here.
        /// </summary>
        public void StopMonitoring(string targetAddress, string redisAddress, int redisPort, bool isDeleteDB)
        {
            if (isDeleteDB)
            {
                // Redis 에서 Target List 삭제
                try
                {
                    log.Debug(string.Format("[FileHandler] StopMonitoring : redisFileManager.Start({0}, {1})", redisAddress, redisPort));
                    redisFileManager.Start(redisAddress, redisPort);
                    foreach (FileList fileList in fileLists)
                    {
                        foreach (string fileName in fileList.fileNames)
                        {
                            RedisFileData redisFileData = redisFileManager.Read(targetAddress + fileName);

                            if (redisFileData != null)
                            {
                                log.Debug(string.Format("[FileHandler] StopMonitoring : redisFileManager.Delete({0} {1})", targetAddress, fileName));
                                redisFileManager.Delete(targetAddress + fileName);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[FileHandler] StopMonitoring : Exception1 - {0}", e.Message));
                }
            }

            try
            {
                lock (dictionaryLock)
                {
                    // File Monitoring 종료
                    if (dirWatchers.Count > 0)
                    {
                        for (int i = 0; i < dirWatchers.Count; ++i)
                        {
                            dirWatchers[i].NotifyFilter = NotifyFilters.LastWrite;
                            dirWatchers[i].Changed -= new FileSystemEventHandler(OnFileChanged);
                            dirWatchers[i].EnableRaisingEvents = false;
                        }
                    }

                    // Clearing fileWorkers makes any later watcher event return without work. A
                    // timer callback already running finds no worker and reports nothing.
                    fileWorkers.Clear();

                    // Upload Timer Dispose
                    foreach (KeyValuePair<string, Timer> item in uploadTimers)
                    {
                        // Slots that are still null never saw a change, so they have no timer to
                        // dispose.
                        if (item.Value != null)
                        {
                            item.Value.Dispose();
                        }
                    }

                    // With both dictionaries empty, OnFileChanged ignores every path until
                    // StartMonitoring fills them again.
                    uploadTimers.Clear();
                }
            }
            catch (Exception e)
            {
                log.Error(string.Format("[FileHandler] StopMonitoring : Exception2 - {0}", e.Message));
            }
            finally
            {
                if (redisFileManager != null)
                {
                    redisFileManager.Stop();    // 모니터링 중지, 정보 Clear    
                }
            }
        }

        /// <summary>
        /// Builds fileLists from several list files: one ReplicationFile.ini for each existing
        /// folder named in the target-service file, followed by one fixed list file. That fixed
        /// file is chosen by which folders exist and by OS bitness. All readers are opened before
        /// any is parsed, so if any open throws, the error is logged and nothing is loaded.
        /// </summary>
        private void LoadFileList()
        {
            List<StreamReader> fileStreams = new List<StreamReader>();
            DirectoryInfo recordingServerFolder = new DirectoryInfo(HAEnvironment.RECORDINGSERVER_FOLDER);
            DirectoryInfo niwareFolder = new DirectoryInfo(HAEnvironment.NETI_WARE_FOLDER);
            string sLoadFileConfigFile;
            // The first pair of paths is used when the recording-server folder exists or the other
            // folder is absent. The SOLRALIX paths are used only when the recording-server folder
            // is missing and the other folder exists.
            if (recordingServerFolder.Exists || !niwareFolder.Exists)
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    sLoadFileConfigFile = HAEnvironment.LOAD_FILE_CONFIGURATION_PATH_X64;
                }
                else
                {
                    sLoadFileConfigFile = HAEnvironment.LOAD_FILE_CONFIGURATION_PATH_X86;
                }
            }
            else
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    sLoadFileConfigFile = HAEnvironment.LOAD_FILE_CONFIGURATION_PATH_SOLRALIX_X64;
                }
                else
                {
                    sLoadFileConfigFile = HAEnvironment.LOAD_FILE_CONFIGURATION_PATH_SOLRALIX_X86;
                }
            }

            try
            {
                // 대상 서비스 Configuration File 찾기 (config\Replication\targetService.txt에 있는 File 대상 아님)
                log.Debug(string.Format("[FileHandler] LoadFileList : Alloc streamReader 1 - {0}, FileMode.Open", HAEnvironment.CLIENT_TARGETSERVICE_PATH));
                // FileShare.ReadWrite lets this read go ahead while another process has the
                // target-service file open for writing.
                StreamReader tempStream = new StreamReader(new FileStream(HAEnvironment.CLIENT_TARGETSERVICE_PATH, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite), System.Text.Encoding.Default);
                String folderPath;
                while ((folderPath = tempStream.ReadLine()) != null)
                {
                    // Client 로 부터 싶은 File List Target Code, Source Std Configuration, Source User Configuration
                    if (folderPath != null && folderPath.Length > 0)
                    {
                        DirectoryInfo di = new DirectoryInfo(folderPath);

                        log.Debug(string.Format("[FileHandler] LoadFileList : Alloc streamReader 1 - exist folder {0}///{1}", folderPath, di.Exists));
                        // A folder line that does not exist is skipped. An existing folder without
                        // ReplicationFile.ini makes FileStream throw, which aborts the whole load.
                        if (di.Exists)
                            fileStreams.Add(new StreamReader(new FileStream(folderPath + "\\ReplicationFile.ini", System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read), System.Text.Encoding.Default));
                    }

                }
                log.Debug(string.Format("[FileHandler] LoadFileList : Alloc streamReader 2 - {0}, FileMode.Open", sLoadFileConfigFile));
                fileStreams.Add(new StreamReader(new FileStream(sLoadFileConfigFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read), System.Text.Encoding.Default));
            }
            catch (Exception e)
            {
                log.Error(string.Format("[FileHandler] LoadFileList : Exception - {0}", e.Message));
                return;
            }

            // Each list is read as blocks: a directory line, then one file name per line, ended by
            // an empty line or end of file. Example: the lines C:\cfg\, a.ini, b.ini and an empty
            // line give directory C:\cfg\ with names a.ini and b.ini.
            foreach (StreamReader sr in fileStreams)
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line != null && line.Length > 0)
                    {
                        FileList fileList = new FileList();

                        // 파일 경로 변환 
                        if (line.Contains("%HA_HOME_PATH%"))
                        {
                            line = line.Replace("%HA_HOME_PATH%", HAEnvironment.HA_HOME_PATH);
                        }
                        else if (line.Contains("%SSM_HOME_PATH%"))
                        {
                            line = line.Replace("%SSM_HOME_PATH%", Environment.GetEnvironmentVariable("CALDAVIO_HOME_PATH"));
                        }

                        DirectoryInfo dirInfo = new DirectoryInfo(line);

                        log.Debug(string.Format("[FileHandler] LoadFileList : exist folder ###################{0}///{1}", line, dirInfo.Exists));

                        // When the directory does not exist, its file name lines are not consumed
                        // here. The outer loop then reads each of them as a directory line in
                        // turn.
                        if (dirInfo.Exists)
                        {
                            fileList.fileDir = line;
                            while ((line = sr.ReadLine()) != null && line.Length > 0)
                            {
                                fileList.fileNames.Add(line);

                                log.Debug(string.Format("[FileHandler] LoadFileList : fileList.fileNames.Add({0})", line));

                                // Published under dictionaryLock, the same lock under which
                                // StartMonitoring and OnFileChanged read the shared collections.
                                lock (dictionaryLock)
                                {
                                    fileLists.Add(fileList);
                                }


                                // Each listed file is reported with the Loaded status as soon as
                                // its line is read.
                                fileMessageListener.OnTargetServiceFileListChanged(fileList.fileDir + line + "|CONFIG_FILE|Loaded");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a FileSystemWatcher thread for every write in a watched directory, including
        /// writes to files that are not listed. Those are dropped because fileWorkers lacks their
        /// FullPath. For a monitored file, the first change creates a one-shot timer and sends a
        /// RequestUpload notice, and later changes only push the timer back by UPLOADTIMEOUT.
        /// Example: writes at 0 ms and 2000 ms give one callback at about 5000 ms.
        /// </summary>
        private void OnFileChanged(object source, FileSystemEventArgs e)
        {
            if (e.ChangeType != WatcherChangeTypes.Changed)
            {
                log.Debug("[FileHandler] OnFileChanged : End (Ignore)");
                return;
            }

            if (e.ChangeType == WatcherChangeTypes.Changed)
            {
                try
                {
                    if (e.FullPath == null)
                    {
                        log.Debug("[FileHandler] OnFileChanged : FullPath is null");
                        return;
                    }

                    lock (dictionaryLock)
                    {
                        if (fileWorkers.ContainsKey(e.FullPath))
                        {
                            if (uploadTimers.ContainsKey(e.FullPath))
                            {
                                // Upload First
                                if (uploadTimers[e.FullPath] == null)
                                {
                                    // The null placeholder is removed and re-added together with
                                    // the timer, so the slot is never missing while dictionaryLock
                                    // is held.
                                    uploadTimers.Remove(e.FullPath);

                                    // 	실제 File 대상 Replication 처리 방식 (DropPoint 내려줌)
                                    Timer uploadTimer = new Timer(delegate
                                    {
                                        // Reads fileWorkers when the timer fires, under
                                        // dictionaryLock; a path cleared by StopMonitoring is
                                        // not reported.
                                        FileHandlerWorker worker;
                                        lock (dictionaryLock)
                                        {
                                            fileWorkers.TryGetValue(e.FullPath, out worker);
                                        }
                                        if (worker != null)
                                        {
                                            fileMessageListener.OnTargetServiceConfigurationChanged(worker);
                                        }
                                    }, null, UPLOADTIMEOUT, Timeout.Infinite);

                                    // The timer stays in its slot after it fires, so later changes
                                    // reach the else branch and re-arm it with Change. The
                                    // RequestUpload notice is therefore sent only on the first
                                    // change since StartMonitoring.
                                    uploadTimers.Add(e.FullPath, uploadTimer);

                                    log.Debug(string.Format("[FileHandler] OnFileChanged : Timer Created, key - {0}", e.FullPath));

                                    fileMessageListener.OnTargetServiceFileListChanged(e.FullPath + "|CONFIG_FILE|RequestUpload");
                                }
                                else
                                {
                                    uploadTimers[e.FullPath].Change(UPLOADTIMEOUT, Timeout.Infinite);
                                }
                            }
                            else
                            {
                                log.Debug(string.Format("[FileHandler] OnFileChanged : uploadTimers[{0}] is not exist!! ", e.FullPath));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("[FileHandler] OnFileChanged : fileWorkers Exception - {0}", ex.Message));
                }
            }
        }
    }
}
