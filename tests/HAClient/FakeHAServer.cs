using System;
using System.Collections.Concurrent;
using System.Linq;
using HAUtility.DataDefinition;
using HAUtility.Redis;

namespace Tests.HAClientSide
{
    /// <summary>
    /// Plays the HA server's side of the Redis channels the way 022's RedisMessageHandler does:
    /// approves login requests, records everything the clients send, and sends failover
    /// (CMD_CLIENT_CHANGE_ACTIVE) and failback (CMD_CLIENT_CHANGE_STANDBY) orders.
    /// </summary>
    internal sealed class FakeHAServer : IDisposable
    {
        private readonly RedisConsumer consumer;
        private readonly RedisPublishManager publisher;
        public readonly ConcurrentQueue<REDIS_MESSAGE> Received = new ConcurrentQueue<REDIS_MESSAGE>();

        public FakeHAServer(int redisPort)
        {
            publisher = new RedisPublishManager("127.0.0.1", REDIS_CHANNEL.SERVER_TO_CLIENT, null);
            publisher.Start("127.0.0.1", redisPort);
            consumer = new RedisConsumer("127.0.0.1", redisPort, null);
            consumer.AddSubscription<REDIS_MESSAGE>(REDIS_CHANNEL.CLIENT_TO_SERVER, OnMessage);
            consumer.Start();
            HAClientHost.WaitUntil(() => consumer.GetStatus == ModuleStatus.Started && publisher.GetStatus == ModuleStatus.Started, 5000);
        }

        private void OnMessage(REDIS_MESSAGE message)
        {
            Received.Enqueue(message);
            publisher.PublishMessageClearOne(message);
            bool login = message.MessageType == REDIS_MESSAGE_TYPE.CLIENT_LOGIN_ACTIVE || message.MessageType == REDIS_MESSAGE_TYPE.CLIENT_LOGIN_STANDBY;
            if (login && message.MessageResponse.ResponseType == RESPONSE_TYPE.NO)
                publisher.Respond(message, new MESSAGE_RESPONSE(RESPONSE_TYPE.APPROVAL, true));
        }

        public int Count(REDIS_MESSAGE_TYPE type)
        {
            return Received.Count(m => m.MessageType == type);
        }

        public void Order(REDIS_MESSAGE_TYPE type, string clientAddress, string serviceAddress, string serviceSubnet)
        {
            publisher.Publish(REDIS_CHANNEL.SERVER_TO_CLIENT,
                new REDIS_MESSAGE(clientAddress, serviceAddress, serviceSubnet, type, "127.0.0.1", clientAddress, null), false);
        }

        public void Dispose()
        {
            consumer.Stop();
            publisher.Stop();
        }
    }
}
