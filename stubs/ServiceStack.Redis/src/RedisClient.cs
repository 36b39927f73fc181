// Stands in for ServiceStack.Redis's RedisClient, IRedisClient, RedisClientFactory and
// RedisException (the package is not served): only the members the HA parts call, each handed on
// to StackExchange.Redis against a real redis-server.
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack.Redis.Generic;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
    /// <summary>A Redis command or connection failed.</summary>
    public class RedisException : Exception
    {
        public RedisException(string message, Exception innerException) : base(message, innerException) { }
    }

    public interface IRedisClient : IDisposable
    {
        string Password { get; set; }
        IRedisSubscription CreateSubscription();
        /// <summary>Publishes; returns how many subscribers got the message.</summary>
        int PublishMessage(string toChannel, string message);
        IRedisTypedClient<T> As<T>();
        bool ContainsKey(string key);
        List<string> GetAllKeys();
        bool Remove(string key);
        Dictionary<string, string> GetAllEntriesFromHash(string hashId);
        /// <summary>Returns true when the field is new to the hash.</summary>
        bool SetEntryInHash(string hashId, string key, string value);
    }

    public class RedisClientFactory
    {
        public static RedisClientFactory Instance { get; } = new RedisClientFactory();

        public IRedisClient CreateRedisClient(string host, int port)
        {
            return new RedisClient(host, port);
        }
    }

    /// <summary>
    /// One connection to one redis-server. It connects on first use, so a Password set after
    /// construction is the one sent.
    /// </summary>
    public class RedisClient : IRedisClient
    {
        private readonly string host;
        private readonly int port;
        private ConnectionMultiplexer connection;

        public string Password { get; set; }

        public RedisClient(string host, int port) : this(host, port, null) { }

        public RedisClient(string host, int port, string password)
        {
            this.host = host;
            this.port = port;
            Password = password;
        }

        internal ConnectionMultiplexer Connection
        {
            get
            {
                if (connection == null)
                {
                    ConfigurationOptions options = new ConfigurationOptions
                    {
                        Password = string.IsNullOrEmpty(Password) ? null : Password,
                        ConnectTimeout = 3000,
                        SyncTimeout = 5000,
                        AbortOnConnectFail = true
                    };
                    options.EndPoints.Add(host, port);
                    connection = Call(() => ConnectionMultiplexer.Connect(options));
                }
                return connection;
            }
        }

        private IDatabase Db { get { return Connection.GetDatabase(); } }

        internal static T Call<T>(Func<T> command)
        {
            try
            {
                return command();
            }
            catch (RedisException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new RedisException(ex.Message, ex);
            }
        }

        public IRedisSubscription CreateSubscription()
        {
            return new RedisSubscription(Connection.GetSubscriber());
        }

        public int PublishMessage(string toChannel, string message)
        {
            return (int)Call(() => Connection.GetSubscriber().Publish(new RedisChannel(toChannel, RedisChannel.PatternMode.Literal), message));
        }

        public IRedisTypedClient<T> As<T>()
        {
            return new RedisTypedClient<T>(this);
        }

        public bool ContainsKey(string key)
        {
            return Call(() => Db.KeyExists(key));
        }

        public List<string> GetAllKeys()
        {
            RedisResult keys = Call(() => Db.Execute("KEYS", "*"));
            return ((RedisResult[])keys).Select(k => (string)k).ToList();
        }

        public bool Remove(string key)
        {
            return Call(() => Db.KeyDelete(key));
        }

        public Dictionary<string, string> GetAllEntriesFromHash(string hashId)
        {
            return Call(() => Db.HashGetAll(hashId)).ToDictionary(e => (string)e.Name, e => (string)e.Value);
        }

        public bool SetEntryInHash(string hashId, string key, string value)
        {
            return Call(() => Db.HashSet(hashId, key, value));
        }

        public void Dispose()
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }
    }
}
