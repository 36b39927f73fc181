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
    }
}
