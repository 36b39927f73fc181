
namespace ElvoVio.Units
{
    /// <summary>
    /// PTZ 행동 종류
    /// </summary>
    public enum PTZ_ACTION
    {
        /// <summary>
        /// 아무런 행동이 없어요.
        /// </summary>
        NONE,

        /// <summary>
        /// TILT UP
        /// </summary>
        UP,

        /// <summary>
        /// TILT_DOWN
        /// </summary>
        DOWN,

        /// <summary>
        /// PAN LEFT
        /// </summary>
        LEFT,

        /// <summary>
        /// PAN RIGHT
        /// </summary>
        RIGHT,

        /// <summary>
        /// PAN,TILT UP
        /// </summary>
        UP_LEFT,

        /// <summary>
        /// CANCEL
        /// </summary>
        CANCEL,

        /// <summary>
        /// These three take their values from position after CANCEL, so they come after it in
        /// numbering even though they are movement directions.
        /// </summary>
        UP_RIGHT,

        DOWN_LEFT,

        DOWN_RIGHT,

        /// <summary>
        /// ZOOM IN
        /// </summary>
        ZOOM_IN,

        /// <summary>
        /// ZOOM OUT
        /// </summary>
        ZOOM_OUT,

        /// <summary>
        /// FOCUS NEAR
        /// </summary>
        FOCUS_NEAR,

        /// <summary>
        /// FOCUS FAR
        /// </summary>
        FOCUS_FAR,

        /// <summary>
        /// FOCUS STOP
        /// </summary>
        FOCUS_STOP,

        /// <summary>
        /// IRIS OPEN
        /// </summary>
        IRIS_OPEN,

        /// <summary>
        /// IRIS CLOSE
        /// </summary>
        IRIS_CLOSE,

        /// <summary>
        /// FREE MOVE
        /// </summary>
        FREE_MOVE,

        /// <summary>
        /// SPEED ZOOM IN
        /// </summary>
        SPEED_ZOOM_IN,

        /// <summary>
        /// SPEED ZOOM OUT
        /// </summary>
        SPEED_ZOOM_OUT,

        /// <summary>
        /// STOP
        /// </summary>
        STOP,

        /// <summary>
        /// ENTER
        /// </summary>
        ENTER,

        /// <summary>
        /// ON
        /// </summary>
        ON,

        /// <summary>
        /// OFF
        /// </summary>
        OFF,

        /// <summary>
        /// MOVE
        /// </summary>
        MOVE,

        /// <summary>
        /// LIST GET
        /// </summary>
        LIST_GET,

        /// <summary>
        /// LIST ADD
        /// </summary>
        LIST_ADD,

        /// <summary>
        /// LIST DELETE
        /// </summary>
        LIST_DELETE,

        /// <summary>
        /// LIST DELETE ALL
        /// </summary>
        LIST_DELETE_ALL,
        // joined from 030's version
        HOME_GO,
        HOME_SET,
        SIMPLE_FOCUS,
    }
}
