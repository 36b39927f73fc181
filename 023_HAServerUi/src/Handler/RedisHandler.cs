namespace HAServerUi.Handler
{
    using System.Net;
    using System.Net.Sockets;
    using HAUtility.Configuration;
    using HAUtility.Redis;

    /// <summary>
    /// The UI's reader of the client records the service keeps in its Redis (one hash per client,
    /// keyed by the client's control address): 024's RedisVisitor on the configured server.
    /// </summary>
    public class RedisHandler : RedisVisitor
    {
        public RedisHandler(ServerConfigurationHandler configuration)
            : base(configuration.ServerAddress, configuration.ServerPort)
        {
        }

        /// <summary>Whether a Redis key is a client's record: a dotted IPv4 address.</summary>
        public static bool IsValiedIP(string ip)
        {
            IPAddress address;
            return !string.IsNullOrEmpty(ip) && ip.Split('.').Length == 4
                && IPAddress.TryParse(ip, out address) && address.AddressFamily == AddressFamily.InterNetwork;
        }
    }
}
