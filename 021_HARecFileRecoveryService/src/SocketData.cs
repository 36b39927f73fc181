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
            MemoryStream stream = new MemoryStream(data);
            SocketData socketData = null;

            try
            {
                socketData = (SocketData)formatter.Deserialize(stream);
            }
            catch (Exception)
            {
                return null;
            }

            return socketData;
        }
    }
}
