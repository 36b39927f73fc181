using System.Net.Sockets;

namespace NetworkLib
{
    public delegate void Dele_AddSession(BaseSession session);
    public delegate void Dele_DeleteSession(uint nSessID);

    /// <summary>
    /// Values are matched together with type and port to identify a listener.
    /// </summary>
    public enum PROTOCOL_TYPE
    {
        NONE = 0,
        TCP = 1,
        UDP = 2,
        UDP_MULTICAST = 3,
        TCP_SSL = 4,
        // Names the managers use for this same TLS-over-TCP transport (client, listener, accepted server session).
        TCP_TLS = TCP_SSL,
        SSL_TCP = TCP_SSL,
        SERVER_SSL = TCP_SSL,
        PROTOCOL_TCP_SERVER = TCP_SSL,
        WEBSOCKET = 5,
        // The media gateway's control session names its plain and TLS transports so (MediaMan); its reconnect goes on as TCP.
        CIG_TCP = TCP,
        CIG_SSL = TCP_SSL,
    }
}
