using System;
using System.IO;

namespace PipeLibrary
{
    
    /// <summary>
    /// 파이프 Stream 을 기준으로 Read Write 를 처리 한다. 
    /// byte[] 의 선두 4바이트에 길이 정보를 삽입하는 방식으로 해결
    /// </summary>
    public static class PipeStream
    {
        /// <summary>
        /// 재시도 버전
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static byte[] Read(this Stream stream)
        {
            int nLength = 0;
            // The first 4 bytes carry the payload length in machine byte order, as Write puts
            // them.
            byte[] pLength = new byte[4];
            stream.Read(pLength, 0, 4);

            nLength = BitConverter.ToInt32(pLength, 0);

            // A header of 0 gives an empty array. A 10-byte message arrives as 14 bytes: 4 of
            // length, then 10 of data.
            byte[] pReadData = new byte[nLength];
            int nRead = 0;
            // Read can return fewer bytes than asked, so loop until the full length arrives. If
            // the stream ends early, the unread tail stays zero.
            while (nRead < nLength)
            {
                int nCount = stream.Read(pReadData, nRead, nLength - nRead);
                if (nCount <= 0) break;
                nRead += nCount;
            }

            // Closing ends the connection, so each pipe connection carries exactly one message.
            stream.Close();
            return pReadData;
        }

        public static int Write(this Stream stream, byte[] src)
        {
            // With a null src this line throws before anything is written. Dispose relies on that
            // to connect without sending data.
            byte[] pLength = BitConverter.GetBytes(src.Length);

            // Prefix and data go into one buffer so a single Write sends both.
            byte[] mergeData = new byte[src.Length + pLength.Length];

            Buffer.BlockCopy(pLength, 0, mergeData, 0, pLength.Length);
            Buffer.BlockCopy(src, 0, mergeData, pLength.Length, src.Length);

            stream.Write(mergeData, 0, mergeData.Length);
            stream.Flush();
            stream.Close();

            // The count includes the 4-byte prefix, so 10 bytes of data return 14.
            return mergeData.Length;
        }
    }
}
