using Xunit;

namespace Tests.DataMan
{
    /// <summary>One broker for every test class that needs it (they run one after another).</summary>
    [CollectionDefinition("Broker")]
    public class BrokerCollection : ICollectionFixture<BrokerFixture>
    {
    }
}
