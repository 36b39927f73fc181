/*
 * Carries one recovery request: an IP, a start and an end string, a numeric cause and a run state.
 * It converts to and from XML bytes with XmlSerializer. XmlSerializer writes public fields, so all
 * five fields go into the bytes, and it needs the parameterless constructor to rebuild an
 * instance.
 */
using System;
using System.Linq;

using System.Xml;
using System.Xml.Serialization;
using System.IO; 

namespace HAUtility.DataDefinition
{
    [Serializable()]
    public class RecoveryInfo
    {
        public string ip;
        public string sDate;
        public string eDate;
        public int cause = 0;
        public StateInfo.state stateInfo = StateInfo.state.IDLE;
                
        public RecoveryInfo()
        {
            ip = "";
            sDate = "";
            eDate = "";
            cause = 0;
        }
        /// <summary>
        /// Leaves stateInfo at its IDLE initializer and cause at 0.
        /// </summary>
        public RecoveryInfo(string ip, string sDate, string eDate)
        {
            this.ip = ip;
            this.sDate = sDate;
            this.eDate = eDate;
            this.cause = 0;
        }
        /// <summary>
        /// Copies field by field, including stateInfo, which the other constructors leave at IDLE.
        /// </summary>
        public RecoveryInfo(RecoveryInfo src)
        {
            ip = src.ip;
            sDate = src.sDate;
            eDate = src.eDate;
            cause = src.cause;
            stateInfo = src.stateInfo;
        }
        public Byte[] Serialize()
        {
            // Create memory stream
            XmlSerializer serializer = new XmlSerializer(typeof(RecoveryInfo));
            MemoryStream stream = new MemoryStream();
            // Execution serialize
            serializer.Serialize(stream, this);
            // Return result of serialize
            return stream.ToArray();
        }

        public static RecoveryInfo Deserialize(Byte[] data)
        {
            // Create memory strean
            XmlSerializer serializer = new XmlSerializer(typeof(RecoveryInfo));
            MemoryStream stream = new MemoryStream(data);
            // Execution deserialize
            return (RecoveryInfo)serializer.Deserialize(XmlReader.Create(stream));
        }
        
        /// <summary>
        /// Returns only sDate, so any display that calls ToString shows just the start string.
        /// </summary>
        public override String ToString()
        {
            return sDate;
        }


    }
}
