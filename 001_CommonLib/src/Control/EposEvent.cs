/*
 * Holds a long play time and an extra-info string, nothing more.
 */
using System;

namespace CommonLib.Control
{
    [System.Serializable]
    public class EposEvent : BaseObj
    {
        public long m_tPlayTime = 0;
        public string m_strExtInfo = "";
    }
}
