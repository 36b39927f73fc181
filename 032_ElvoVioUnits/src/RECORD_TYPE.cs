
namespace ElvoVio.Units
{
    /// <summary>
    /// 녹화 타입
    /// </summary>
    public enum RECORD_TYPE : int 
    {
        /// <summary>
        /// Bit flags, so one value can hold several record causes.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 연결상실 시 녹화
        /// </summary>
        VIDEOLOSS = 0x00000001,

        /// <summary>
        /// 알람 시 녹화
        /// </summary>
        ALARM = 0x00000002,

        /// <summary>
        /// 모션 시 녹화
        /// </summary>
        MOTION = 0x00000004,

        /// <summary>
        /// 수동 녹화
        /// </summary>
        MANUAL = 0x00000008,

        /// <summary>
        /// 연속 녹화
        /// </summary>
        CONTINUOUS = 0x00000010,

        /// <summary>
        /// 녹화 이벤트 녹화
        /// </summary>
        EVENT = 0x00000020,

        /// <summary>
        /// 북마크 이벤트 녹화
        /// </summary>
        BOOKMARK = 0x00000040,

        /// <summary>
        /// IV 이벤트 녹화
        /// </summary>
        IV = 0x00000080,

        /// <summary>
        /// face detection 이벤트 녹화
        /// </summary>
        FACE_DETECTION = 0x00004000,

        /// <summary>
        /// 전체 녹화
        /// </summary>
        ALL = 0x0000FFFF,
    }
}
