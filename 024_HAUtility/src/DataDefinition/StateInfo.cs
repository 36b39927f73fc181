/*
 * Wraps one state value, IDLE by default, and defines the state enumeration.
 */
using System;

namespace HAUtility.DataDefinition
{
    [Serializable()]
    public class StateInfo
    {
        public state thisState = state.IDLE;
        public enum state { NONE, IDLE, RUNNING, STOP, NOT_DEFINED, BUSY };
    }
}
