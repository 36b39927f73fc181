/*
 * Service and session states as plain codes from 0 to 21, one state per value rather than
 * combinable bits.
 */
namespace CommonLib
{
    public enum SERVICE_STATUS
    {
        NONE = 0,
        START = 1,
        /// <summary>
        /// CONTINUE has the same value as START, so CONTINUE == START is true and ToString of 1 may
        /// print either name.
        /// </summary>
        CONTINUE = 1,
        PAUSE = 2,
        STOP = 3,
        CLOSE = 4,
        // members the callers name
        DEMON = 5,
        IDLE = 6,
        LOGINED = 7,
        LOGOUTED = 8,
        Ready_Yes = 9,
        SERVICE_DOWN = 10,
        SERVICE_IDLE = 11,
        SS_CONNECTED = 12,
        SS_INITIALIZE = 13,
        SS_LOCKED = 14,
        SS_RUNNING = 15,
        SS_STOP = 16,
        SS_STOPPED = 17,
        SS_UNSTABLE = 18,
        STT_RN = 19,
        STT_ST = 20,
        UNINIT = 21,
    }
}
