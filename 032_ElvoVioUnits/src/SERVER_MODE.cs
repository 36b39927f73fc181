
namespace ElvoVio.Units
{
    /// <summary>
    /// 서버모드 종류
    /// </summary>
    public enum SERVER_MODE : int
    {
        /// <summary>
        /// None
        /// </summary>
        NONE,

        /// <summary>
        /// 메인
        /// </summary>
        MAIN,

        /// <summary>
        /// 서브
        /// </summary>
        SUB,
    }
}
