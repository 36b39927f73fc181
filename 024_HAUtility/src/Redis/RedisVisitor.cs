using HAUtility.Encryption;
using System.Collections.Generic;

namespace HAUtility.Redis
{
    /// <summary>
    /// Wraps one Redis connection that reads and writes string fields inside Redis hashes; after
    /// Dispose every call returns null or false.
    /// </summary>
    public class RedisVisitor
    {
        private ServiceStack.Redis.RedisClient client;
       
        /// <summary>
        /// ip, port로 client 생성.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        public RedisVisitor(string address, int port)
        {            
            // The password is decrypted at construction; a failed decrypt throws here, not on
            // first use.
            client = new ServiceStack.Redis.RedisClient(address, port, AES256Cipher.Decrypt(HAEnvironment.REDIS_PASSWORD,HAEnvironment.AES256_CIPHER_KEY));            
        }

        /// <summary>
        /// 클러스터 Redis에서 ID/KEY 로 값을 조회.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public string Get(string id, string key)
        {
            if (client == null)
                return null;

            // Returns an empty string when the hash does not exist; if the hash exists but the
            // field is missing, TryGetValue sets ret to null.
            string ret = "";            
            
            Dictionary<string, string> currentDic = client.GetAllEntriesFromHash(id);
            if (currentDic.Count > 0) 
            {
                currentDic.TryGetValue(key, out ret);
            }                                    

            return ret;
        }

        public List<string> GetAllKeys()
        {
            if (client == null)
                return null;

            // Lists every key in the current database, not just this component's keys.
            return client.GetAllKeys();
        }

        /// <summary>
        /// 클러스터 Redis에 ID/KEY 로 값을 설정.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Set(string id, string key, string value)
        {
            if (client == null)
                return false;
    
            return client.SetEntryInHash(id, key, value);            
        }

        public void Dispose()
        {            
            if (client != null)
            {                
                client.Dispose();
                client = null;
            }            
        }  
    }
}
