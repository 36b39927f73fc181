using HAUtility;
using HAUtility.DataDefinition;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// 리디스 Recevie를 위한 인터페이스
    /// </summary>
    public interface IRedisListener
    {
        /// <summary>
        /// Redis Message를 수신하기위한 함수
        /// </summary>
        /// <param name="message">Redis Message</param>
        void OnRedisMessage(REDIS_MESSAGE message);
    }
}
