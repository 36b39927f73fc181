/*
 * Converts pipe payloads to and from bytes. StringManager turns strings into UTF-16 bytes and
 * back. ObjectManager uses BinaryFormatter to serialize any [Serializable] object graph into a
 * byte array and to restore it. Both ends of a pipe must use the same helper and the same types
 * for a payload to round-trip.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Binary;

namespace PipeLibrary
{
    namespace PipeUtility
    {
        /// <summary>
        /// byte[] 과 string 간의 상호 변환 제공
        /// </summary>
        public static class StringManager
        {
            /// <summary>
            /// UnicodeEncoding with default arguments is UTF-16 little-endian, so each char becomes
            /// two bytes; for example, "AB" gives four bytes.
            /// </summary>
            private static UnicodeEncoding streamEncoding = new UnicodeEncoding();
            public static string ByteToString(this byte[] array)
            {
                try
                {
                    return streamEncoding.GetString(array);
                }
                catch
                {
                    // Any failure, such as a null array, yields an empty string instead of an
                    // exception.
                    return "";
                }
            }
            public static byte[] StringToByte(this string msg)
            {
                try
                {
                    return streamEncoding.GetBytes(msg);
                }
                catch
                { 
                    // A null string yields a zero-length array instead of throwing.
                    return new byte[0];
                }
            }
        }

        /// <summary>
        /// Object 을 Byte[] 형태로 변환, Byte[] 를 Object 으로 복원 
        /// </summary>
        public class ObjectManager
        {
            /// <summary>
            /// Object 객체를 BtyeStream(byte[]) 으로 변환
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public static byte[] ObjectToBytes(object obj)
            {
                BinaryFormatter formatterTemp = new BinaryFormatter();

                MemoryStream memorystreamTemp = new MemoryStream();

                formatterTemp.Serialize(memorystreamTemp, obj);

                byte[] bytes = new byte[memorystreamTemp.Length];

                // GetBuffer exposes the stream's internal buffer, which can be longer than the
                // written data, so only Length bytes are copied. Serialization errors in this
                // method are not caught and reach the caller.
                Buffer.BlockCopy(memorystreamTemp.GetBuffer(), 0, bytes, 0, bytes.Length);

                return bytes;
            }

            /// <summary>
            /// BinaryStream 에서 원본 object 로 복원한다., 
            /// [Seriablized 선언시만 적용가능]
            /// </summary>
            /// <param name="buf"></param>
            /// <returns></returns>
            public static object BytesToObject(byte[] buf)
            {
                try
                {
                    BinaryFormatter formatterTemp = new BinaryFormatter();
                    MemoryStream memorystreamTemp = new MemoryStream();

                    memorystreamTemp.Write(buf, 0, buf.Length);

                    memorystreamTemp.Seek(0, SeekOrigin.Begin);

                    return formatterTemp.Deserialize(memorystreamTemp);
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                }
                catch (Exception)
                {
                }
                // Reached when deserialization fails for any reason, including a null or truncated
                // buffer, so callers must check the result for null.
                return null;
            }
        }
    }
}
