/*
 * Describes one talk file by index, revision, type, size, file name and unique name; Copy is a
 * shallow MemberwiseClone.
 */
using System;

namespace CommonLib.Control
{
    [System.Serializable]
    public class TalkFileInfo : BaseObj
    {
        public int m_nIndex;
        public int m_nRev;
        public int m_nFileType;
        public int m_nFileSize;
        public string m_strFileName;
        public string m_strUniqueName;

        public TalkFileInfo Copy()
        {
            return (TalkFileInfo)MemberwiseClone();
        }
    }
}
