/*
 * Holds one monitored file's disk path and name, and pushes that file's current contents to Redis
 * on request. UpdateFiles starts the shared RedisFileManager, replaces the Redis entry keyed
 * targetAddress + fileName with the file read from disk, then stops the manager again. lockObj
 * makes calls on the same worker run one at a time.
 */
using System;
using System.IO;
using HAUtility;
using log4net;
using System.Reflection;
using HAUtility.Redis;

namespace HAClientService.Handler
{
    internal class FileHandlerWorker
    {
        #region Member variables (private, readonly, const)

        private readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly RedisFileManager redisFileManager;

        /// <summary>
        /// Holds fileDir + fileName, the same string FileHandler uses as this worker's key in
        /// fileWorkers.
        /// </summary>
        public readonly string filePath;
        public readonly string fileName;

        private object lockObj = new object();

        #endregion
        public FileHandlerWorker(RedisFileManager redisFileManager, string fileDir, string fileName)
        {
            this.redisFileManager = redisFileManager;
            this.filePath = fileDir + fileName;
            this.fileName = fileName;
        }

        /// <summary>
        /// Returns true only when the file exists, its data was read, and the delete and store in
        /// Redis finished without an exception. A missing file, a null read or any thrown error
        /// gives false; the error is logged and not rethrown.
        /// </summary>
        public bool UpdateFiles(string targetAddress, string redisAddress, int redisPort)
        {
            bool ret = false;

            lock (lockObj)
            {
                log.Debug(string.Format("[FileHandlerWorker] UpdateFiles : Start - Path : {0}, FileName : {1}", filePath, fileName));

                // 새로 연결된 Redis 를 위해서 START 
                log.Debug(string.Format("[FileHandlerWorker] UpdateFiles : redisFileManager.Start({0}, {1})", redisAddress, redisPort));

                try
                {
                    redisFileManager.Start(redisAddress, redisPort);


                    if (File.Exists(filePath))
                    {
                        log.Debug(string.Format("[FileHandlerWorker] UpdateFiles : redisFileManager.Store(RedisFileManager.ReadFileFromDisk({0} {1}, {2})", targetAddress, fileName, filePath));
                        // 설정 파일을 redisFileData 로 변경해서 Redis 에 저장한다
                        RedisFileData redisFileData = RedisFileManager.ReadFileFromDisk(targetAddress + fileName, filePath);
                        if (redisFileData != null)
                        {
                            log.Debug(string.Format("[FileHandlerWorker] UpdateFiles : redisFileManager.Delete({0},{1})", targetAddress, fileName));
                            // Any existing entry under the key is deleted first, so Store always
                            // writes to a cleared key.
                            redisFileManager.Delete(targetAddress + fileName);

                            redisFileManager.Store(redisFileData);

                            ret = true;
                        }
                        else
                        {
                            log.Debug("[FileHandlerWorker] UpdateFiles : RedisFileManager.ReadFileFromDisk() is null return.");
                        }
                    }

                    log.Debug("[FileHandlerWorker] UpdateFiles : redisFileManager.Stop()");
                }
                catch (Exception e)
                {
                    log.Error(string.Format("[FileHandlerWorker] UpdateFiles : Exception - {0}", e.Message));
                }
                finally
                {
                    if (redisFileManager != null)
                    {
                        // Runs on every path out, including a failed Start, so each call leaves
                        // the manager stopped.
                        redisFileManager.Stop();
                    }
                }

                log.Debug("[FileHandlerWorker] UpdateFiles : End");
            }

            return ret;
        }
    }
}
