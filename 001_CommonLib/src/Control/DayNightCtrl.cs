using System;
using CommonLib;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    //[NTCIP] DayNightCtrl
    [Serializable]
    public class DayNightCtrl : BaseCommand
    {
        //command params
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Mode")]
        public int m_nMode;   //[Req] 0(auto) 1(day) 2(night) 3(base)
    }
}
