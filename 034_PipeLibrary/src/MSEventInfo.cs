/*
 * Records an event type together with the UTC time the record was created, and is marked
 * serializable for binary transfer.
 */
using System;

namespace PipeLibrary
{
    public enum MS_EVENT_TYPE
    {
        NONE,

        MS_INIT_FAILED,
    }

    [Serializable()]
    public class MSEventUnit
    {
        public MS_EVENT_TYPE m_nCommand;
        public DateTime m_tEvent;
        public MSEventUnit()
        {
            m_tEvent = DateTime.UtcNow;
        }
    }
}
