/*
 * Converts objects of type T to and from XML with XmlSerializer, working through MemoryStream
 * buffers. SerializeObject returns the serialized bytes, and DeserializeObject encodes a string as
 * UTF-8 bytes and reads it back with DTD processing prohibited and no resolver. Both turn any
 * failure into a plain result, null bytes or default(T), instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace HAUtility.WebServiceClient
{
    public class XMLSerializeManager
    {
        static string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return (constructedString);
        }

        static byte[] StringToUTF8ByteArray(string xml)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(xml);
        }

        /// <summary>
        /// Any exception, such as a type XmlSerializer cannot handle, yields null rather than a
        /// partial array. The whole stream is copied from position 0 after writing, so the array
        /// holds exactly the serialized output.
        /// </summary>
        public static byte[] SerializeObject<T>(T obj)
        {
            try
            {
                MemoryStream memoryStream = new MemoryStream();
                XmlSerializer xs = new XmlSerializer(typeof(T));
                xs.Serialize(memoryStream, obj);
                byte[] bytes = new byte[memoryStream.Length];
                memoryStream.Position = 0;
                memoryStream.Read(bytes, 0, (int)memoryStream.Length);
                return bytes;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// A null xml makes the UTF-8 conversion throw, and an empty or malformed one makes
        /// Deserialize throw; both end in the outer catch and return default(T), so callers cannot
        /// tell a failure from a document that deserialized to default.
        /// </summary>
        public static T DeserializeObject<T>(string xml)
        {
            byte[] byteArray;
            Object obj;
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    byteArray = StringToUTF8ByteArray(xml);
                    memoryStream.Write(byteArray, 0, byteArray.Length);
                    memoryStream.Position = 0;
                    XmlTextWriter xtWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
                    try
                    {
                        if (memoryStream != null)
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(T));
                            XmlReaderSettings settings = new XmlReaderSettings();
                            // A document containing a DTD throws instead of being processed, and
                            // with no resolver no external resource is resolved; either way the
                            // result is default(T).
                            settings.DtdProcessing = DtdProcessing.Prohibit;
                            settings.XmlResolver = null;
                            obj = xs.Deserialize(XmlReader.Create(memoryStream, settings));
                            if (obj != null)
                            {
                                return (T)obj;
                            }
                            else
                            {
                                return default(T);
                            }
                        }
                        else
                        {
                            return default(T);
                        }
                    }
                    finally
                    {
                        if (xtWriter != null)
                        {
                            ((IDisposable)xtWriter).Dispose();
                        }
                    }
                }
            }
            catch
            {
                return default(T);
            }
        }
    }
}
