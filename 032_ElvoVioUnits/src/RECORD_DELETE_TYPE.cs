
namespace ElvoVio.Units
{
    /// <summary>
    /// 삭제 타입
    /// </summary>
    public enum RECORD_DELETE_TYPE : int 
    {
        /// <summary>
        /// 삭제하지 않습니다.
        /// </summary>
        NONE,

        /// <summary>
        /// 녹화된 모든 파일을 삭제합니다.
        /// </summary>
        ALL,

        /// <summary>
        /// 입력된 날짜 이전 영상을 삭제합니다.
        /// </summary>
        DAY_BEFORE,

        /// <summary>
        /// 입력된 날짜 이후의 모든 영상을 삭제합니다.
        /// </summary>
        DAY_AFTER_ALL,
    }
}
