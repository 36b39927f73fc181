/*
 * States of a session's link to its parent node, and the callback shapes used when connecting
 * completes or the link drops.
 */
using NetworkLib;

namespace DllIPVProxy
{
    enum REMOTE_STAT
    {
        STAT_INIT = 0,          // 初始状态
        STAT_CONNECTING = 1,        // 和父节点正在连接中
        STAT_CONNECTED = 2,     // 和父节点连接成功
        STAT_DISCONNECTING = 3,     // 和父节点正在断开中
        STAT_DISCONNECTED = 4       // 和父节点断开
    }

    delegate void DeleOnConnected(int nErrCode, BaseSession session);
    delegate void DeleOnDisConnected(BaseSession session);
}
