// Stands in for the SM's side of its message broker: when a unit is added, changed or deleted
// through the REST API, the SM publishes a DB-update notice on the topic its clients subscribe to
// (018's MQServiceImplementation through MQClient: /topic/CMS_TOPIC, the JSON envelope
// {"mesgType":"DBUpdateMsg","message":{UpdatedUnit, ParentUID, Type, CRUDOperation, FromWhere}}).
// The broker (ActiveMQ, STOMP on port 61616, as the clients reach it) runs on the SM's host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;

namespace SM
{
    public partial class SmServer
    {
        public const int BROKER_PORT = 61616;
        public const string NOTICE_TOPIC = "/topic/CMS_TOPIC";

        // CRUDOperation as 018's JH_CMS_DB_UPDATE_OPERATION_TYPE reads it.
        private const int DB_CREATE = 1, DB_UPDATE = 2, DB_DELETE = 4;

        /// <summary>
        /// The notices of what a store request added (the UIDs it answered), changed or deleted (the
        /// unit its path names): the unit's parent is the one its collection lies under
        /// (/v2/components/{parent}/channels), its type the unit's "type" member (a media gateway's: UNIT_TYPE.MEDIA_GATEWAY).
        /// </summary>
        private void PublishDbUpdates(string strMethod, string path, SmAnswer answer, JObject deleted)
        {
            List<string> ids = new List<string>();
            string collection = path, id;
            if (strMethod == "POST")
            {
                JToken uid = JObject.Parse(answer.Body)["UID"];
                ids.AddRange(uid is JArray ? uid.Values<string>() : new[] { (string)uid });
            }
            else if (SplitItem(path, out collection, out id) && IsId(id))
                ids.Add(id);
            string[] seg = collection.Split('/');
            string strParentUid = seg.Length >= 3 && IsId(seg[seg.Length - 2]) ? seg[seg.Length - 2] : "";
            foreach (string strUid in ids)
            {
                JObject unit = deleted ?? Unit(collection + "/" + strUid);
                JToken type = unit != null ? unit["type"] : null;
                int nType = type != null && type.Type == JTokenType.Integer ? (int)type : 0;
                // a media gateway is kept among the servers by its server type; the notice names its unit type
                PublishDbUpdate(strMethod, strUid, strParentUid, nType == (int)CommonLib.CHANNEL_TYPE.MEDIA_GATEWAY ? (int)CommonLib.UNIT_TYPE.MEDIA_GATEWAY : nType);
            }
        }

        /// <summary>The unit stored at path (collection/id), or null.</summary>
        private JObject Unit(string path)
        {
            string parent, id;
            lock (m_lock)
            {
                Collection c = SplitItem(path, out parent, out id) ? Owner(ref parent, id) : null;
                return c != null ? c.Items[id] : null;
            }
        }

        /// <summary>The notice of a unit (its id, the unit it lies under, its "type") added, changed or deleted.</summary>
        private void PublishDbUpdate(string strMethod, string strUid, string strParentUid, int nType)
        {
            int nOperation = strMethod == "POST" ? DB_CREATE : strMethod == "DELETE" ? DB_DELETE : DB_UPDATE;
            JObject notice = new JObject
            {
                { "mesgType", "DBUpdateMsg" },
                { "message", new JObject { { "UpdatedUnit", strUid }, { "ParentUID", strParentUid ?? "" }, { "Type", nType }, { "CRUDOperation", nOperation }, { "FromWhere", "" } } }
            };
            string strHost = Address == "+" || Address == "*" ? "127.0.0.1" : Address;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(strHost, BROKER_PORT);
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    // STOMP: CONNECT, SEND (no content-length: the broker keeps it a text message), a receipt, DISCONNECT.
                    Frame(stream, "CONNECT\naccept-version:1.2\nhost:" + strHost + "\nheart-beat:0,0\n\n");
                    Frame(stream, "SEND\ndestination:" + NOTICE_TOPIC + "\ncontent-type:text/plain\nreceipt:notice\n\n" + notice.ToString(Newtonsoft.Json.Formatting.None));
                    byte[] end = Encoding.UTF8.GetBytes("DISCONNECT\n\n\0");
                    stream.Write(end, 0, end.Length);
                }
                Told("notice " + nOperation + " " + strUid + " " + NOTICE_TOPIC);
            }
            catch (Exception e)
            {
                Told("notice " + nOperation + " " + strUid + " not published: " + e.Message);
            }
        }

        private void Told(string strLine)
        {
            Action<string> served = Served;
            if (served != null)
                served(strLine);
        }

        /// <summary>Writes one frame and reads the broker's answer (CONNECTED or RECEIPT; an ERROR throws).</summary>
        private static void Frame(Stream stream, string strFrame)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(strFrame + "\0");
            stream.Write(bytes, 0, bytes.Length);
            StringBuilder answer = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) > 0 || (b == 0 && answer.ToString().Trim('\n', '\r').Length == 0))
            {
                if (b > 0)
                    answer.Append((char)b);
            }
            if (b < 0 || answer.ToString().TrimStart('\n', '\r').StartsWith("ERROR"))
                throw new IOException("the broker answered " + answer.ToString().Split('\n')[0]);
        }
    }
}
