/*
 * Holds two small data types. TileCamera pairs a tile number with a camera id, both zero until
 * set, and is marked serializable. SVM_ERROR keeps the last error code together with its message
 * from a fixed table.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.NetworkInformation;
using System.Net.Sockets;

using LogLib;
using NetworkLib;
using CommonLib;
using CommonLib.Channels;
using DllZalnoroProxy;

namespace DllZalnoroProxy
{
    [Serializable]
    public class TileCamera
    {
        public UInt32 nTile = 0;
        public UInt32 nCameraUid = 0;

        public TileCamera()
        {
            nTile = 0;
            nCameraUid = 0;
        }
    }

    public class SVM_ERROR
    {
        private readonly string[] DEF_ERRSTRING = {
        "[0]성공",
        "[1]세션 아이디가 틀립니다.",
        "[2]명령을 받은 모니터는 해당 명령을 지원하지 않습니다."
        };
        
        private SVM_ERR_CODE m_LstErrorCode = SVM_ERR_CODE.ERR_NONE;
        private String m_LstErrorString = "";
        public SVM_ERROR()
        {
            m_LstErrorCode = SVM_ERR_CODE.ERR_NONE;
            m_LstErrorString = "";
        }

        public void SetErrorCode(SVM_ERR_CODE _value)
        {
            m_LstErrorCode = _value;
            // The code indexes the message table directly, so only values 0 to 2 have a message;
            // any other value throws IndexOutOfRangeException after the code is already stored.
            m_LstErrorString = DEF_ERRSTRING[(int)_value];
        }
    }
}
