/*
 * Frames and unframes the binary packets of the control link and converts them to and from Base64
 * text. A packet is a fixed-length header with a start tag, a command value and a data length,
 * with a session ID in its last four bytes. The body follows the header, and an end tag comes
 * last. ParserReceiveData checks the tags and lengths and returns the body together with the
 * command and session ID. PackagingSendData builds the same layout around a body. In both, the
 * length field counts the body plus four.
 */
using System;

using System.IO.Compression;
using System.Diagnostics;

using CommonLib;

namespace DllIPVProxy
{
    class BaseRequest
    {
        public BaseRequest()
        {

        }

        #region 处理数据

        #region 解析数据包
        public byte[] Base64ToByteArray(string sContent)
        {
            // Convert.FromBase64String throws FormatException for text that is not valid Base64.
            return Convert.FromBase64String(sContent);
        }

        /// <summary>
        /// 检查数据的完整性，从解密的数据中得到message和xmolen的值
        /// </summary>
        /// <param name="btData">解压缩以后的XML字节流</param>
        public byte[] ParserReceiveData(byte[] btData, ref uint cmd, ref Int32 nSessionID)
        {
            // Anything shorter than the fixed header cannot hold the tags and length fields, so it
            // is rejected before any offset is read.
            if (btData == null || btData.Length < CommonClass.PROTOCOL_FIXED_LENGTH)
                return null;
            //检查是否为有效包
            byte byStart = btData[Win32API.OFFSETOF((_PTL)0, PTL.STARTTAG)];
            if (byStart != CommonClass.PROTOCOL_START_TAG)
            {
                // Debug.Assert reports only in debug builds; release builds just return null.
                Debug.Assert(false, "包头的标识符不正确");
                return null;
            }

            byte byEnd = btData[Win32API.OFFSETOF((_PTL)0, PTL.ENDTAG)];
            if (byEnd != CommonClass.PROTOCOL_END_TAG)
            {
                Debug.Assert(false, "包尾的标识符不正确");
                return null;
            }


            UInt32 nRealDataLen = 0;
            byte[] bt = new byte[4];
            Buffer.BlockCopy(btData, Win32API.OFFSETOF((_PTL)0, PTL.DATALEN),
                bt, 0, 4);
            nRealDataLen = (uint)Win32API.MemoryGetInt32(ref bt, false);
            // The length field counts four bytes beyond the body, so a value under four is
            // malformed; this check also keeps nRealDataLen - 4 from wrapping around as an
            // unsigned value.
            if (nRealDataLen < 4)
                return null;
            // Widened to long so a huge length field cannot overflow the sum. Example: a 10-byte
            // body gives a length field of 14, so the packet must be at least 10 +
            // PROTOCOL_FIXED_LENGTH bytes long.
            if ((long)btData.Length < (long)nRealDataLen - 4 + (long)CommonClass.PROTOCOL_FIXED_LENGTH)
                return null;

            Buffer.BlockCopy(btData, CommonClass.PROTOCOL_FIXED_LENGTH - 4, bt, 0, 4);
            nSessionID = (Int32)Win32API.MemoryGetInt32(ref bt, false);

            Buffer.BlockCopy(btData, Win32API.OFFSETOF((_PTL)0, PTL.REQVALUE), bt, 0, 4);
            cmd = (uint)Win32API.MemoryGetInt32(ref bt, false);

            // The array is nRealDataLen long but only nRealDataLen - 4 body bytes are copied into
            // it, so its last four bytes stay zero.
            byte[] buffer = new byte[nRealDataLen];
            System.Array.Copy(btData, CommonClass.PROTOCOL_FIXED_LENGTH, buffer, 0, nRealDataLen - 4);

            return buffer;
        }
        #endregion

        #region 打包数据包
        public String ByteArrayToBase64(byte[] bt)	//二进制转换成string -- Base64转码
        {
            if (bt == null)
            {
                return "";
            }
            else
            {
                return Convert.ToBase64String(bt);
            }
        }

        /// <summary>
        /// 按协议格式打包要发送的数据
        /// </summary>
        /// <param name="btMsg">XML字节流</param>
        public byte[] PackagingSendData(byte[] btMsg, REQ_TYPE cmd, Int32 nSessionID)
        {
            // The total is body plus fixed header plus one end-tag byte; the end tag is written into
            // the last byte, so that byte must not overlap the body.
            byte[] btResult = new byte[btMsg.Length + CommonClass.PROTOCOL_FIXED_LENGTH + 1];

            btResult[Win32API.OFFSETOF((_PTL)0, PTL.STARTTAG)] = CommonClass.PROTOCOL_START_TAG;

            byte[] bt = Win32API.MemoryInt32ToBytes((Int32)cmd, false);
            Buffer.BlockCopy(bt, 0, btResult, Win32API.OFFSETOF((_PTL)0, PTL.REQVALUE), bt.Length);

            // The length field counts the body plus four, which is the amount ParserReceiveData
            // subtracts again.
            bt = Win32API.MemoryInt32ToBytes(btMsg.Length + 4, false);
            Buffer.BlockCopy(bt, 0, btResult, Win32API.OFFSETOF((_PTL)0, PTL.DATALEN), bt.Length);

            bt = Win32API.MemoryInt32ToBytes(nSessionID, false);
            Buffer.BlockCopy(bt, 0, btResult, CommonClass.PROTOCOL_FIXED_LENGTH - 4, 4);

            Buffer.BlockCopy(btMsg, 0, btResult, CommonClass.PROTOCOL_FIXED_LENGTH, btMsg.Length);
            btResult[btResult.Length - 1] = CommonClass.PROTOCOL_END_TAG;

            return btResult;
        }
        #endregion
        #endregion
    }
}
