using System.Net.Sockets;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// Socket Recevie를 위한 인터페이스
    /// </summary>
    public interface ISocketListener
    {
        /// <summary>
        /// 녹화서버의 Socket 데이터 수신
        /// </summary>
        /// <param name="stateObject">Socket</param>
        void OnReceiveSocketListener(StateObject stateObject);

        /// <summary>
        /// 이중화서버의 Socket 데이터 수신
        /// </summary>
        /// <param name="stateObject">Socket</param>
        void OnReceiveSocketSender(StateObject stateObject);
    }
}
