/*
 * Wraps a command byte and a payload object of any type for the socket link, and converts it to
 * and from bytes with BinaryFormatter. Both directions return null on a formatter failure instead
 * of throwing. Deserialize installs SocketDataBinder, which limits the types the incoming bytes
 * may create.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace HARecFileRecoveryService
{
    [Serializable]
    public class SocketData
    {
        public byte command;
        public object data;
        public SocketData()
        {
        }

        public SocketData(byte cmd, object sendData)
        {
            command = cmd;
            data = sendData;
        }

        public byte[] Serialize()
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            try
            {
                // The whole object graph is serialized, including data, so every payload type must
                // be marked Serializable; otherwise the call lands in the catch and returns null.
                formatter.Serialize(stream, this);
            }
            catch (Exception)
            {
                return null;
            }

            return stream.ToArray();
        }


        public static SocketData Deserialize(byte[] data)
        {
            IFormatter formatter = new BinaryFormatter();
            formatter.Binder = new SocketDataBinder();
            MemoryStream stream = new MemoryStream(data);
            SocketData socketData = null;

            try
            {
                // A disallowed type makes the binder throw SerializationException, which this
                // catch turns into a null result.
                socketData = (SocketData)formatter.Deserialize(stream);
            }
            catch (Exception)
            {
                return null;
            }

            return socketData;
        }

        private sealed class SocketDataBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type from its name and assembly with throwOnError false. A type
                // that cannot be found yields null and is rejected with the same exception as a
                // disallowed one.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Type not permitted: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their innermost element type, so int[][] is checked as int.
                // The only generic type allowed is List<T>, with each argument checked
                // recursively: List<RecFileInfo> passes and Dictionary<string, int> fails. Any
                // other type passes only if it comes from this assembly or RecFileInfo's, or is a
                // primitive, an enum, string, decimal, DateTime, Guid or TimeSpan.
                while (type.IsArray)
                    type = type.GetElementType();
                if (type.IsGenericType)
                {
                    if (type.GetGenericTypeDefinition() != typeof(System.Collections.Generic.List<>))
                        return false;
                    foreach (Type arg in type.GetGenericArguments())
                        if (!IsAllowed(arg))
                            return false;
                    return true;
                }
                return type.Assembly == typeof(SocketData).Assembly || type.Assembly == typeof(HAUtility.DataDefinition.RecFileInfo).Assembly || type.IsPrimitive || type.IsEnum
                    || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(Guid) || type == typeof(TimeSpan);
            }
        }
    }
}
