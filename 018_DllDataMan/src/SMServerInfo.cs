/*
 * Holds a server index and a Guid key, both set once in the constructor; IsSMKey reports whether a
 * given Guid equals the stored key.
 */
using System;
using CommonLib;

namespace DllDataMan
{
    public class SMServerInfo
    {
        private uint m_nServerIndex;
        private Guid m_nSMKey;

        public SMServerInfo(uint nServerIndex, Guid nSMKey)
        {
            m_nServerIndex = nServerIndex;
            m_nSMKey = nSMKey;
        }

        public Boolean IsSMKey(Guid nSMKey)
        {
            if (m_nSMKey == nSMKey)
            {
                return true;
            }

            return false;
        }
    }
}
