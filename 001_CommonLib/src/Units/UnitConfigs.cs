using System;
using System.Collections.Generic;

namespace CommonLib.Units
{
    // Settings records a Server or Camera carries that the units library names but does not hold.

    [Serializable]
    public class DDNSInfo : BaseObj
    {
    }

    /// <summary>
    /// System configuration of a server: its network cards (_SystemInfo.GetSystemConfig).
    /// </summary>
    [Serializable]
    public class SystemCfg : BaseObj
    {
        public List<NicInfo> m_lstNicInfo = new List<NicInfo>();
    }

    [Serializable]
    public class Record : BaseObj
    {
        public void CopyData(Record source)
        {
        }
    }

    [Serializable]
    public class Archive : BaseObj
    {
    }

    [Serializable]
    public class EdgeStoregeBackup : BaseObj
    {
        public void CopyData(EdgeStoregeBackup source)
        {
        }
    }
}
