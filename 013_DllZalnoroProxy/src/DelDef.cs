/*
 * Declares error codes, remote connection states and callback signatures for session connect and
 * disconnect events.
 */
namespace DllZalnoroProxy
{
    public enum SVM_ERR_CODE
    {
        ERR_NONE=0,
        ERR_SESSIONID  = 1,        //sessionid错误
        ERR_NOTSUPPORT_VIEWTYPE = 2,//不支持的查看类型
    }
    enum REMOTE_STAT
    {
        STAT_INIT=0,
        STAT_CONNECTING=1,
        STAT_CONNECTED=2,
        STAT_DISCONNECTING=3,
        STAT_DISCONNECTED=4,
    }
    /// <summary>
    /// Unlike the disconnect callback, this one also carries an integer error code alongside the
    /// session.
    /// </summary>
    delegate void DeleOnConnected(int nErrCode, NetworkLib.BaseSession session);
    delegate void DeleOnDisConnected(NetworkLib.BaseSession session);
}
