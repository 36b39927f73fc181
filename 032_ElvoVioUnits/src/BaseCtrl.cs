/*
 * Serializable base for the control types: it tags each instance with the CONTROL base type and
 * zeroes both UID fields.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
    [Serializable]
    public class BaseCtrl : BaseObj
    {
        public uint m_nUID;
        public uint m_nParentUID;

        public BaseCtrl()
        {
            this.m_nUID = 0u;
            this.m_nParentUID = 0u;
            this.m_nBaseType = BASE_OBJ_TYPE.CONTROL;
        }
    }
}
