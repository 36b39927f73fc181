/*
 * Plain data holder grouping a numeric ID, request text, a new password value and a server
 * configuration.
 */
namespace HAUtility.HAFileInterface.FileMessage
{
    public class RequestToServer
    {
        public ulong ID { get; set; }
        public string ProcessRequest { get; set; }
        public string NewPassword { get; set; }
        public HAUtility.Configuration.ServerConfigurations ServerConfig { get; set; }
    }
}
