// Stands in for ServiceStack.Redis's IRedisSubscription (the package is not served): a
// subscription on StackExchange.Redis's subscriber.
using System;
using System.Collections.Generic;
using System.Threading;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
    public interface IRedisSubscription : IDisposable
    {
        Action<string> OnSubscribe { get; set; }
        Action<string> OnUnSubscribe { get; set; }
        Action<string, string> OnMessage { get; set; }
        long SubscriptionCount { get; }
        /// <summary>Subscribes and blocks, handing each message to OnMessage, until unsubscribed.</summary>
        void SubscribeToChannels(params string[] channels);
        void UnSubscribeFromAllChannels();
    }

    internal class RedisSubscription : IRedisSubscription
    {
        private readonly ISubscriber subscriber;
        private readonly List<string> channels = new List<string>();
        private readonly ManualResetEvent unsubscribed = new ManualResetEvent(false);

        public Action<string> OnSubscribe { get; set; }
        public Action<string> OnUnSubscribe { get; set; }
        public Action<string, string> OnMessage { get; set; }

        public long SubscriptionCount
        {
            get { lock (channels) { return channels.Count; } }
        }

        internal RedisSubscription(ISubscriber subscriber)
        {
            this.subscriber = subscriber;
        }

        public void SubscribeToChannels(params string[] channels)
        {
            unsubscribed.Reset();
            foreach (string channel in channels)
            {
                RedisClient.Call(() =>
                {
                    subscriber.Subscribe(new RedisChannel(channel, RedisChannel.PatternMode.Literal),
                        (ch, message) => { if (OnMessage != null) OnMessage(ch, message); });
                    return true;
                });
                lock (this.channels) { this.channels.Add(channel); }
                if (OnSubscribe != null) OnSubscribe(channel);
            }
            unsubscribed.WaitOne();
        }

        public void UnSubscribeFromAllChannels()
        {
            string[] current;
            lock (channels) { current = channels.ToArray(); channels.Clear(); }
            foreach (string channel in current)
            {
                RedisClient.Call(() => { subscriber.Unsubscribe(new RedisChannel(channel, RedisChannel.PatternMode.Literal)); return true; });
                if (OnUnSubscribe != null) OnUnSubscribe(channel);
            }
            unsubscribed.Set();
        }

        public void Dispose()
        {
            unsubscribed.Set();
        }
    }
}
