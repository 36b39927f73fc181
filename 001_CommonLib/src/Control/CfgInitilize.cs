using System;
using CommonLib;

namespace CommonLib.Control
{
    //[NTCIP] CfgInitilize
    [Serializable]
    public class CfgInitilize : BaseCommand
    {
        /// <summary>
        /// Unit type and config type together choose what is reset; progress is reported back from
        /// 0 upward.
        /// </summary>
        public UNIT_TYPE m_nUnitType;     // Config 초기화 유닛 타입. 0(ALL) 1(CCTV) 2(CCTV_ONVIF) 3(COM) 4(SIP) 5(COM_SERIAL)
        public CONFIG_TYPE m_nConfigType; // Config 초기화 설정 타입. 0(Init) 1(Network) 2(Device) 3(Streaming) 4(Parameter)
        public UInt32 m_nProgress = 0;   // Config 초기화 진행 상황
    }
}
