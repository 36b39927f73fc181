using System;
namespace HARecFileRecoveryService
{
    /// <summary>
    /// 파이프 Recevie를 위한 인터페이스
    /// </summary>
    public interface IPipeListener
    {
        /// <summary>
        /// Byte Message를 수신하기위한 함수
        /// </summary>
        /// <param name="message">Byte Message</param>
        void OnPipeMessage(byte[] message);
    }
}
