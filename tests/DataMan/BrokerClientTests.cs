using System;
using System.Collections.Concurrent;
using System.Threading;
using MQClient;
using Xunit;

namespace Tests.DataMan
{
    /// <summary>
    /// The project's broker client (MQClient.ActiveMQMessageClient) against a real ActiveMQ
    /// broker that the fixture starts on loopback.
    /// </summary>
    [Collection("Broker")]
    public class BrokerClientTests
    {
        private readonly BrokerFixture m_broker;

        public BrokerClientTests(BrokerFixture broker)
        {
            m_broker = broker;
            Assert.True(broker.StartError == null, "broker not started: " + broker.StartError);
        }

        [Fact]
        public void ConsumerReceivesWhatIsPublishedToItsTopic()
        {
            ActiveMQMessageClient client = new ActiveMQMessageClient();
            BlockingCollection<string> received = new BlockingCollection<string>();
            try
            {
                Assert.Equal(0, client.Connect(BrokerFixture.Host, BrokerFixture.Port, (code, msg) => { }));
                Assert.Equal("127.0.0.1", client.GetClientIp().ToString());
                Assert.Equal(0, client.AddConsumer("EVENT_TOPIC", 1, "user", "group", "", text => received.Add(text)));

                m_broker.Publish("OTHER_TOPIC", "not for us");
                m_broker.Publish("EVENT_TOPIC", "{\"id\":\"42\",\"text\":\"héllo\"}");

                string message;
                Assert.True(received.TryTake(out message, 5000), "no message delivered");
                Assert.Equal("{\"id\":\"42\",\"text\":\"héllo\"}", message);
                Assert.False(received.TryTake(out message, 300), "a message of another topic was delivered: " + message);
            }
            finally
            {
                client.Disconnect();
            }
        }

        [Fact]
        public void RemovedConsumerGetsNothingAndDisconnectIsNoFault()
        {
            ActiveMQMessageClient client = new ActiveMQMessageClient();
            BlockingCollection<string> received = new BlockingCollection<string>();
            int faults = 0;
            Assert.Equal(0, client.Connect(BrokerFixture.Host, BrokerFixture.Port, (code, msg) => Interlocked.Increment(ref faults)));
            Assert.Equal(0, client.AddConsumer(1, "user", "group", "", text => received.Add(text)));

            client.RemoveConsumer();
            m_broker.Publish(ActiveMQMessageClient.DEFAULT_TOPIC, "late");
            string message;
            Assert.False(received.TryTake(out message, 500));

            client.Disconnect();
            Thread.Sleep(200);
            Assert.Equal(0, faults);
            Assert.NotEqual(0, client.AddConsumer(1, "user", "group", "", text => received.Add(text)));
        }

        [Fact]
        public void ConnectToAPortWithoutBrokerFails()
        {
            ActiveMQMessageClient client = new ActiveMQMessageClient();
            Assert.NotEqual(0, client.Connect("127.0.0.1", 1, (code, msg) => { }));
        }
    }
}
