/*
 * Holds a media id and timestamp together with a recorded DateTime, with no logic.
 */
using System;

namespace CommonLib.Control
{
    [Serializable()]
    public class VAMMetaSync : BaseCommand
    {
        public UInt32 m_nMediaID = 0;
        public UInt32 m_nTimeStamp = 0;
        public DateTime m_tRecTime;
    }
}
