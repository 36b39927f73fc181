using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace DllWebService
{
    // The XML bodies of the SM's V1 REST API that WebService sends and reads, with the members it
    // uses, and the JSON body of the v2 monitoring API.

    /// <summary>Serialize / Deserialize of an XML body, as the generated DEVICEINFOLIST has them.</summary>
    public abstract class XmlBody<T> where T : XmlBody<T>
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(T));

        public virtual string Serialize()
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                return writer.ToString();
            }
        }

        public static T Deserialize(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }

    public class LOGINREQUEST : XmlBody<LOGINREQUEST>
    {
        public string ID { get; set; }
        public long IP { get; set; }
        public int Service { get; set; }
    }

    public class LoginResponse : XmlBody<LoginResponse>
    {
        public string SessionId { get; set; }
    }

    /// <summary>Answer to a creation: the UID the SM gave the new unit.</summary>
    public class RESULT : XmlBody<RESULT>
    {
        public long UID { get; set; }
    }

    public class MEDIAGATEWAY : XmlBody<MEDIAGATEWAY>
    {
        public long UID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class DEVICEINFO : XmlBody<DEVICEINFO>
    {
        public long UID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class Component : XmlBody<Component>
    {
        public int Type { get; set; }
        public long UID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }

    /// <summary>One unit's resource report (v2/monitoring).</summary>
    public class ResourceInfo
    {
        public int Type { get; set; }
        public long UID { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class ResourceInfoList
    {
        public List<ResourceInfo> ResourceInfo { get; set; } = new List<ResourceInfo>();
    }
}
