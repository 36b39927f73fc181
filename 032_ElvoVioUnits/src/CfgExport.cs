/*
 * Serializable control holding a unit type, two file names, a file size and an OID buffer, all
 * starting empty or zero.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
    [Serializable]
    public class CfgExport : BaseCtrl
    {
        public byte[] m_byteOID;
        public UNIT_TYPE m_nUnitType;
        public string m_strFileName;
        public string m_strFileName2;
        public uint m_nFileSize;

        public CfgExport()
        {
            this.m_nUnitType = UNIT_TYPE.NONE;
            this.m_nFileSize = 0u;
            // The OID buffer is allocated at a fixed 10 bytes, so it is never null on a new
            // instance.
            this.m_byteOID = new byte[10];
            this.m_strFileName = "";
            this.m_strFileName2 = "";
        }
    }
}
