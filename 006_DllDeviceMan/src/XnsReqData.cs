/*
 * Pairs an XNS command and sequence ID with its request object and stamps the creation time from
 * Win32API.GetTickCount.
 */
using CommonLib.Control;
using CommonLib;

namespace DllDeviceMan
{
    public class XnsReqData
    {
        public uint m_nXnsCmd;
        public uint m_nSeqID = 0;
        public RequestObj m_ReqObj;
        public uint m_tRegTime;

        public XnsReqData()
        {
            m_tRegTime = Win32API.GetTickCount();
        }
    }
}
