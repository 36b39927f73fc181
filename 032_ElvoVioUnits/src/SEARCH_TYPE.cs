
namespace ElvoVio.Units
{
    /// <summary>
    /// 검색 종류
    /// </summary>
    public enum SEARCH_TYPE : int
    {
        /// <summary>
        /// NONE is the implicit zero default.
        /// </summary>
        NONE,

        /// <summary>
        /// 모든 카메라를 대상으로 동시간 검색을 수행합니다.
        /// </summary>
        SYNC,

        /// <summary>
        /// 시간에 제한 없이 각 카메라를 각각 검색 수행합니다.
        /// </summary>
        NONSYNC,
    }
}
