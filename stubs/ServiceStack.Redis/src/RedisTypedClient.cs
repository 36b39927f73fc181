// Stands in for ServiceStack.Redis's IRedisTypedClient<T> (the package is not served): entities
// kept as JSON (ServiceStack.Text) under "urn:<type>:<Id>", through StackExchange.Redis.
using System;
using StackExchange.Redis;
using ServiceStack.Text;

namespace ServiceStack.Redis.Generic
{
    public interface IRedisTypedClient<T> : IDisposable
    {
        void Store(T entity);
        T GetById(object id);
        bool ExpireEntryIn(object id, TimeSpan expireIn);
        void DeleteById(object id);
    }

    internal class RedisTypedClient<T> : IRedisTypedClient<T>
    {
        private readonly RedisClient client;

        internal RedisTypedClient(RedisClient client)
        {
            this.client = client;
        }

        private static string UrnKey(object id)
        {
            return "urn:" + typeof(T).Name.ToLowerInvariant() + ":" + id;
        }

        private IDatabase Db { get { return client.Connection.GetDatabase(); } }

        public void Store(T entity)
        {
            object id = typeof(T).GetProperty("Id").GetValue(entity, null);
            RedisClient.Call(() => Db.StringSet(UrnKey(id), JsonSerializer.SerializeToString(entity)));
        }

        public T GetById(object id)
        {
            string json = RedisClient.Call(() => (string)Db.StringGet(UrnKey(id)));
            return json == null ? default(T) : JsonSerializer.DeserializeFromString<T>(json);
        }

        public bool ExpireEntryIn(object id, TimeSpan expireIn)
        {
            return RedisClient.Call(() => Db.KeyExpire(UrnKey(id), expireIn));
        }

        public void DeleteById(object id)
        {
            RedisClient.Call(() => Db.KeyDelete(UrnKey(id)));
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
