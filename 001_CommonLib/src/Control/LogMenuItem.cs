/*
 * Holds a list of device UID strings; Copy is shallow, so the copy and the original share that
 * same list.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [System.Serializable]
    public class LogMenuItem : BaseObj
    {
        public List<string> m_lstDevUID = new List<string>();

        public LogMenuItem()
        {

        }
        public LogMenuItem Copy()
        {
            return (LogMenuItem)MemberwiseClone();
        }
    }
}
