using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using HAUtility.DataDefinition;
using ServiceStack;
using ServiceStack.Redis;
using ServiceStack.Text;
using Xunit;

namespace Tests.HAServer
{
    /// <summary>
    /// Plays the HA clients' side: publishes 024's REDIS_MESSAGE on CLIENT_TO_SERVER as the client
    /// service does, and collects what the server publishes on SERVER_TO_CLIENT.
    /// </summary>
    public sealed class HAClientPlayer : IDisposable
    {
        private readonly IRedisClient publisher;
        private readonly IRedisClient subscriber;
        private readonly IRedisSubscription subscription;
        private readonly BlockingCollection<REDIS_MESSAGE> received = new BlockingCollection<REDIS_MESSAGE>();

        public HAClientPlayer(int redisPort)
        {
            publisher = new RedisClient("127.0.0.1", redisPort);
            subscriber = new RedisClient("127.0.0.1", redisPort);
            subscription = subscriber.CreateSubscription();
            ManualResetEvent subscribed = new ManualResetEvent(false);
            subscription.OnSubscribe = channel => subscribed.Set();
            subscription.OnMessage = (channel, text) =>
            {
                try { received.Add(TypeSerializer.DeserializeFromString<REDIS_MESSAGE>(text)); }
                catch (Exception e) { Errors.Add(e.Message + " in " + text); }
            };
            new Thread(() => subscription.SubscribeToChannels(REDIS_CHANNEL.SERVER_TO_CLIENT)) { IsBackground = true }.Start();
            Assert.True(subscribed.WaitOne(5000), "no subscription to SERVER_TO_CLIENT");
        }

        public IRedisClient Redis { get { return publisher; } }

        public readonly ConcurrentBag<string> Errors = new ConcurrentBag<string>();

        public void Send(REDIS_MESSAGE_TYPE type, string clientAddress, string serviceAddress = null, string mac = null)
        {
            REDIS_MESSAGE message = new REDIS_MESSAGE(clientAddress, serviceAddress, serviceAddress == null ? null : "255.255.255.0",
                type, clientAddress, "127.0.0.1", mac ?? clientAddress.Replace(".", ""));
            publisher.PublishMessage(REDIS_CHANNEL.CLIENT_TO_SERVER, message.SerializeToString());
        }

        /// <summary>The first message from the server that matches, within the time given; null if none.</summary>
        public REDIS_MESSAGE WaitFor(Func<REDIS_MESSAGE, bool> match, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            REDIS_MESSAGE message;
            while (received.TryTake(out message, (int)Math.Max(0, timeoutMs - watch.ElapsedMilliseconds)))
            {
                if (match(message))
                    return message;
            }
            return null;
        }

        /// <summary>
        /// The server's Redis record of a client (one hash per client) once it is as asked, within
        /// the time given; what it last held if not: the server writes it after it answers.
        /// </summary>
        public Dictionary<string, string> WaitForRecord(string clientAddress, Func<Dictionary<string, string>, bool> done, int timeoutMs = 30000)
        {
            Dictionary<string, string> record = null;
            Tests.Vmd.VmdRun.Until(() => done(record = publisher.GetAllEntriesFromHash(clientAddress)), timeoutMs);
            return record;
        }

        public void Dispose()
        {
            try { subscription.UnSubscribeFromAllChannels(); } catch (Exception) { }
            subscription.Dispose();
            subscriber.Dispose();
            publisher.Dispose();
        }
    }
}
