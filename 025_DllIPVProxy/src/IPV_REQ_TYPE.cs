// The tests drive the internal ControlSession against a loopback wall.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace DllIPVProxy
{
    /// <summary>
    /// Message codes in the 8-byte header (code, size) in front of each XML document: requests
    /// the proxy sends, and the answers and notices the wall sends back.
    /// </summary>
    enum IPV_REQ_TYPE : int
    {
        IPV_LOGIN_REQ = 1,
        IPV_LOGIN_ACK = 2,
        IPV_SERVER_INFO_REQ = 3,
        IPV_SERVER_INFO_ACK = 4,
        IPV_UNIT_LIST_REQ = 5,
        IPV_UNIT_LIST_ACK = 6,
        IPV_WIN_CREATE_REQ = 7,
        IPV_WIN_CLOSE_REQ = 8,
        IPV_WIN_MAXIMIZE_REQ = 9,
        IPV_WIN_MINIMIZE_REQ = 10,
        IPV_WIN_RESTORE_REQ = 11,
        IPV_WIN_TOP = 12,
        IPV_WIN_MOVE_REQ = 13,
        IPV_WIN_CLEAR_REQ = 14,
        IPV_NETPC_LIST_ADD_REQ = 15,
        IPV_NETPC_LIST_DELETE_REQ = 16,
        IPV_NETPC_LIST_MODIFY_REQ = 17,
        IPV_NETPC_CREATE_REQ = 18,
        IPV_DIR_INFO_REQ = 19,
        IPV_DIR_INFO_ACK = 20,
        IPV_SEND_UNIT_LIST = 21,
        IPV_SEND_WIN_UNIT = 22,
        IPV_SEND_WIN_TOP = 23,
        IPV_SEND_WIN_DESTROY = 24,
        IPV_SEND_WIN_CREATE = 25,
        IPV_SEND_WIN_TEXT = 26,
        IPV_SEND_NETPC_LIST = 27,
    }

    /// <summary>Return codes of the proxy's sessions.</summary>
    static class CommDef
    {
        public const int ERR_OK = 0;
    }
}
