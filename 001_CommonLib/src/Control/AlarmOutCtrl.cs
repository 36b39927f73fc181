/*
 * Command carrying one Int32 status for an alarm output, sent under the JSON name "Status".
 */
using System;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Control
{
    [Serializable]
    public class AlarmOutCtrl : BaseCommand
    {
        [MessageDistributor(MessageType.Command)]
        [JsonProperty("Status")]
        public Int32 m_nStatus;

        public AlarmOutCtrl()
        {
        }
    }
}
