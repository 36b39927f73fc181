/*
 * Converts objects to and from UTF-8 XML with XmlSerializer, with helpers that move text between
 * strings and UTF-8 bytes. SerializeObject returns bytes but DeserializeObject takes a string, so
 * serialized output must pass through UTF8ByteArrayToString before it can be read back. Both
 * conversion methods catch every exception and return null or default(T) instead of throwing.
 */
using System;
using System.Text;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;

namespace DllIPVProxy
{
   public class XMLSerializeManager
   {
       /// <summary>
       /// Not guarded: a null array throws here rather than returning a value.
       /// </summary>
       public static string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

       static byte[] StringToUTF8ByteArray(String xml)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(xml);
            return byteArray;
        }

        public static byte[] SerializeObject<T>(T obj)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                using (XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                {
                    XmlSerializer xs = new XmlSerializer(typeof(T));
                    xs.Serialize(xmlWriter, obj);
                    memoryStream = (MemoryStream)xmlWriter.BaseStream;
                }
                // Disposing the writer has already closed the stream, but MemoryStream.ToArray
                // still works on a closed stream, so the complete XML is returned.
                return memoryStream.ToArray();
            }
            catch
            {
                // Any failure, such as a type XmlSerializer cannot handle, yields null rather than
                // an exception.
                return null;
            }
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        public static T DeserializeObject<T>(string xml)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    byte[] arr = StringToUTF8ByteArray(xml);
                    memoryStream.Write(arr, 0, arr.Length);
                    // Rewinds to the start so the reader sees the bytes just written.
                    memoryStream.Position = 0;
                    using (XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                    {
                        XmlSerializer xs = new XmlSerializer(typeof(T));
                        if (xs != null)
                        {
                            XmlReaderSettings settings = new XmlReaderSettings();
                            // With DTDs prohibited, input containing a DOCTYPE makes the reader
                            // throw, and the catch turns that into default(T).
                            settings.DtdProcessing = DtdProcessing.Prohibit;
                            settings.XmlResolver = null;
                            using (XmlReader xmlReader = XmlReader.Create(memoryStream, settings))
                            {
                                return (T)xs.Deserialize(xmlReader);
                            }
                        }
                        else
                            return default(T);
                    }
                }
            }
            catch
            {
                // Null input, malformed XML or a root element that does not match T all end here.
                return default(T);
            }
        }
    }
}
