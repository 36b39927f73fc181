/*
 * Models a sensor channel that keeps the guids of linked cameras, tagged as status data, and a
 * separate list of linked camera OID strings that has no JSON name or tag.
 */
using System;
using System.Collections.Generic;
using CommonLib.Json;
using Newtonsoft.Json;

namespace CommonLib.Channels
{
    public class Sensor : BaseChannel
    {
        [MessageDistributor(MessageType.Status)]
        [JsonProperty("LinkedCameraGuidList")]
        public List<Guid> m_lstCameraGuid = new List<Guid>();
        public List<string> m_lstLinkedCameraOID = new List<string>();

        public Sensor(Guid uuid, Guid parent_uuid)
            : base(uuid, parent_uuid, CHANNEL_TYPE.SENSOR)
        {
        }
    }
}
