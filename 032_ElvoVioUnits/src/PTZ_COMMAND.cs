
namespace ElvoVio.Units
{
    /// <summary>
    /// PTZ 명령 종류
    /// </summary>
    public enum PTZ_COMMAND
    {
        /// <summary>
        /// Values are implicit, so a new command must go at the end to keep the existing numbers.
        /// </summary>
        NONE,

        /// <summary>
        /// PTZ 이동
        /// </summary>
        MOVE_PTZ,

        /// <summary>
        /// PPTZ 이동
        /// </summary>
        MOVE_PPTZ,

        /// <summary>
        /// Menu
        /// </summary>
        MENU,

        /// <summary>
        /// Preset
        /// </summary>
        PRESET,

        /// <summary>
        /// Autopan
        /// </summary>
        AUTOPAN,

        /// <summary>
        /// Scan
        /// </summary>
        SCAN,

        /// <summary>
        /// Pattern
        /// </summary>
        PATTERN,

        /// <summary>
        /// Area Zoom
        /// </summary>
        AREA_ZOOM,

        /// <summary>
        /// Zoom 1x
        /// </summary>
        ZOOM_1x,

        /// <summary>
        /// Swing
        /// </summary>
        SWING,

        /// <summary>
        /// Tour
        /// </summary>
        TOUR,

        /// <summary>
        /// Area Zoom Absolute
        /// </summary>
        AREA_ZOOM_ABS,
    }
}
