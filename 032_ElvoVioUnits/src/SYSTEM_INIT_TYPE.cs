using ElvoVio.Units;

namespace ElvoVio.Units
{
    /// <summary>
    /// 초기화 타입
    /// </summary>
    public enum SYSTEM_INIT_TYPE : int
    {
        /// <summary>
        /// 아무 동작도 하지 않습니다.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 하드웨어 설정 정보가 초기화됩니다.
        /// </summary>
        HARDWARE = 0x00000001,

        /// <summary>
        /// 녹화 설정 정보가 초기화됩니다.
        /// </summary>
        RECORDING = 0x00000002,

        /// <summary>
        /// 이벤트 설정 정보가 초기화됩니다.
        /// </summary>
        EVENT = 0x00000004,

        /// <summary>
        /// 백업 설정 정보가 초기화됩니다.
        /// </summary>
        BACKUP = 0x00000008,

        /// <summary>
        /// 네트워크 설정 정보가 초기화됩니다.
        /// </summary>
        NETWORK = 0x00000010,

        /// <summary>
        /// 시스템 설정 정보가 초기화됩니다.
        /// </summary>
        SYSTEM = 0x00000020,
    }
}
