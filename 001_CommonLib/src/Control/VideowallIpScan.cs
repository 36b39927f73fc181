/*
 * Holds a video wall IP scan's fields: wait time, the wall's numeric id, uuid and OID string,
 * model name, IP address, two ports and an IP install flag. All start at zero, empty or false, and
 * none carries JSON attributes.
 */
using System;
using CommonLib.Json;

namespace CommonLib.Control
{
    [Serializable()]
    public class VideoWallIpScan : BaseCommand
    {
        public int m_nScanWaitTime = 0;
        public uint m_nVideoWallUID = 0;
        public Guid m_VideoWallUuid = Guid.Empty;
        public string m_strVideoWallOID = "";

        public string m_strModelName = "";
        public string m_strIPAddress = "";
        public ushort m_nPort = 0;
        public ushort m_nControlPort = 0;
        public bool m_bIpInstall = false;
    }
}
