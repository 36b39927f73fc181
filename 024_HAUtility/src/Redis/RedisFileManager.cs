using HAUtility.Encryption;
using log4net;
using ServiceStack.Redis;
using System;
using System.IO;
using System.Reflection;
using System.Threading;

namespace HAUtility.Redis
{
    /// <summary>
    /// Id is used as the stored key and ToString returns it.
    /// </summary>
    public sealed class RedisFileData
    {
        public string Id { get; set; }
        public byte[] FileData { get; set; }

        public override string ToString()
        {
            return Id;
        }
    }

    public sealed class RedisFileManager
    {
        /// <summary>
        /// 백업 파일을 파일 경로상에 작성된 파일을 읽어, Redis 보관을 위한 파일 포맷으로(id/filePath => RedisFileData)로 변경후 반환.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static RedisFileData ReadFileFromDisk(string id, string filePath)
        {
            if (id == null || filePath == null || filePath.Length == 0)
            {
                throw new Exception("Null Exception : id[" + id + "] filePath[" + filePath + "]");
            }
            RedisFileData fileData = new RedisFileData();
            fileData.Id = id;
            if ((fileData.FileData = ReadAllBytes(filePath)) != null)
            {
                return fileData;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 원본 경로로 부터 파일을 읽어들임.얽어들인 후에, Client Back File Pat로 이동 후에 해당 파일에 byte[] 형으로 읽음 성공한다면, 값 반환. 실패히 Exception 발생.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>byte[]형의 bytesData 값 반환.</returns>
        public static byte[] ReadAllBytes(string path)
        {
            if (path != "")
            {
                try
                {
                    string fileName = Path.GetFileName(path);
                    string destPath = Path.Combine(HAEnvironment.CLIENT_BACKUP_FILE_PATH, fileName);
                    Copy(path, destPath); // 내부 로컬용 File.Copy 사용하면, 파일이 잠김 상태일 시, Copy 시 복사가 안됨(Permission Denied) - Copy->File.open으로 수행됨.
                    return File.ReadAllBytes(destPath);
                }
                catch (Exception e)
                {
                    throw new Exception("ReadAllBytes() Occur Exception - " + e.Message);
                }
            }
            else 
            {
                return null;
            }
        }

        /// <summary>
        /// 파일 복사, 개더(Gather) 방식, 연산(CPU사용)을 최대한 줄이고, 영역을 잠그지 않음. File.Copy 의 경우 OS사용 커널 영역을 잠금. 실제 메모리에 파일 정보를 가져다가 쓰는 방식으로 바뀜.
        /// 파일 처리 용량 한계 제한 (지속적인 Copy처리 시 HardDisk io 영향 등으로 처리 지연시 복사 시간이 너무 지연됨. 
        /// </summary>
        /// <param name="sourceFileName">복사할 원본 파일 네임</param>
        /// <param name="destFileName">복사된 대상 파일 네임</param>
        public static void Copy(string sourceFileName, string destFileName)
        {
            // A missing source or an empty destination throws ArgumentNullException, even when
            // nothing is null.
            if (File.Exists(sourceFileName) && destFileName != null && destFileName != "")
            {
                FileStream readStream=null;
                FileStream writeStream=null;
                try
                {
                    // OpenOrCreate is used on the source but is preceded by an Exists check, so
                    // normally no new file is made here.
                    readStream = new FileStream(sourceFileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
                    writeStream = new FileStream(destFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);

                    readStream.CopyTo(writeStream);

                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);

                }
                finally //파일 예외처리 (Occur Exception[resource {File}], Close) 
                {
                    if (readStream != null) 
                    {
                        readStream.Close();
                        readStream.Dispose();
                        readStream = null;
                    }

                    if (writeStream != null) 
                    {
                        writeStream.Close();
                        writeStream.Dispose();
                        writeStream = null;
                    }
                }
            }
            else
            { 
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Disk로부터 읽혀진 파일을 Disk에 Write.(복사됨)
        /// </summary>
        /// <param name="fileData"></param>
        /// <param name="filePath"></param>
        public static void WriteFileToDisk(RedisFileData fileData, string filePath)
        {
            int i = 0;
            for (; i < 20; i++)
            {
                try
                {
                    File.WriteAllBytes(filePath, fileData.FileData);
                }
                catch
                {
                    Thread.Sleep(1000);
                    continue;
                }
                break;
            }
            // i reaches 20 only when every attempt threw; a successful write breaks out earlier.
            if (i >= 20)
            {
                string errMsg = string.Format("Exception : File.WriteAllBytes Fail({0})", filePath);
                throw new Exception(errMsg);
            }
        }
        /// <summary>
        /// Instance methods share one typed client under lockObj; Start must be called before
        /// Store, Read or Delete.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private string host;
        private int port;
        private ServiceStack.Redis.Generic.IRedisTypedClient<RedisFileData> redis;
        private object lockObj = new object();
        private bool isStarted;

        /// <summary>
        /// Redis Start - 입력된 ip,port로 Redis를 조작할 수 있도록 FileManager Start.
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        public void Start(string host, int port)
        {
            lock (lockObj)
            {
                // A second Start is ignored and keeps the first host and port.
                if (isStarted)
                {
                    log.Debug("[RedisFileManager] Start : Already RedisFileManager Started");
                    return;
                }

                this.host = host;
                this.port = port;
                IRedisClient redisClient = ServiceStack.Redis.RedisClientFactory.Instance.CreateRedisClient(host, port);
                redisClient.Password = AES256Cipher.Decrypt(HAEnvironment.REDIS_PASSWORD, HAEnvironment.AES256_CIPHER_KEY);
                redis = redisClient.As<RedisFileData>();

                isStarted = true;
                log.Debug("[RedisFileManager] Start : RedisFileManager Started");
            }
        }

        /// <summary>
        /// RedisFileData 값을 ID/Value(filePath) 값으로 변경하여 Redis Server에 저장.
        /// </summary>
        /// <param name="fileData"></param>
        public void Store(RedisFileData fileData)
        {
            lock (lockObj)
            {
                if (!isStarted)
                {
                    throw new Exception("RedisFileManager is Not Started!");
                }

                redis.Store(fileData);
            }
        }

        /// <summary>
        /// 해당 ID에 저장되어 있던 RedisFileData를 Redis로부터 가져옴.
        /// </summary>
        /// <param name="id">RedisFileData</param>
        /// <returns></returns>
        public RedisFileData Read(string id)
        {
            lock (lockObj)
            {
                if (!isStarted)
                {
                    throw new Exception("RedisFileManager is Not Started!");
                }
                try
                {
                    RedisFileData data = redis.GetById(id);
                    // Reading an entry also sets it to expire one second later, so each stored
                    // file is meant to be read only once.
                    TimeSpan expiry = TimeSpan.FromSeconds(1.0);
                    redis.ExpireEntryIn(id, expiry);
                    return data;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }

            }
        }

        /// <summary>
        /// 해당하는 ID 값으로 RedisFileData를 Redis에서 제거함.
        /// </summary>
        /// <param name="id"></param>
        public void Delete(string id)
        {
            lock (lockObj)
            {
                if (!isStarted)
                {
                    throw new Exception("RedisFileManager is Not Started!");
                }

                redis.DeleteById(id);
            }
        }

        /// <summary>
        /// Redis Conn Dispose, 설정된 정보 Close.
        /// </summary>
        public void Stop()
        {
            lock (lockObj)
            {
                if (!isStarted)
                {
                    log.Debug("[RedisFileManager] Stop : already RedisFileManager Stopped");
                    return;
                }
                // If Dispose throws, isStarted stays true and redis is kept, so a later Start is
                // ignored.
                if (redis != null)
                {
                    try
                    {
                        redis.Dispose();
                        redis = null;
                        isStarted = false;
                        log.Debug("[RedisFileManager] Stop : RedisFileManager Stopped");
                    }
                    catch (Exception e)
                    {
                        log.Error(string.Format("[RedisFileManager] Stop : Exception -{0}", e.Message));
                    }
                }
            }
        }
    }
}
