/*
 * Turns received XML bytes back into typed control messages. Each method decodes the bytes as
 * UTF-8 text with XMLSerializeManager and then deserializes that text into one message class.
 */
using CommonLib;
using CommonLib_Xsd;

namespace DllIPVProxy
{
    class XMLParser
    {
        public XMLParser()
        { }

        #region login

        /// <summary>
        /// Parses the same reqLogin type that XMLMaker.MakeLoginData serializes.
        /// </summary>
        internal reqLogin ParserReqLoginData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<reqLogin>(s);
        }

        /// <summary>
        /// The resulting ackLogin carries the Confirm flag that IPVProxy.OnResponse and
        /// ControlSession.OnRequestConnect read through WrapperAckLogin.
        /// </summary>
        internal CommonLib_Xsd.ackLogin ParserAckLoginData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<ackLogin>(s);
        }


        /// <summary>
        /// Server-info replies are what complete a wall connection in IPVProxy.OnResponse.
        /// </summary>
        internal ackServerInfo ParserAckServerInfoData(byte[] btData)
        {
           string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
           return XMLSerializeManager.DeserializeObject<ackServerInfo>(s);
        }

        /// <summary>
        /// Unit-list replies arrive under DATA_ACK_UNIT_LIST, and IPVProxy renames them to
        /// REQ_CONTROL_LYT_REQ_UNIT_LIST.
        /// </summary>
        internal ackUnitList ParserAckUnitListData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<ackUnitList>(s);
        }


        /// <summary>
        /// The send* parsers from here on read message types that have no matching maker in
        /// XMLMaker.
        /// </summary>
        internal sendUnitList ParserSendUnitListData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<sendUnitList>(s);
        }

        internal sendWinUnit ParserSendWinUnitData(byte[] btData)
        {
             string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<sendWinUnit>(s);
        }

        internal sendWinTop ParserSendWinTopData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<sendWinTop>(s);
        }

        internal sendWinDestroy ParserSendWinDestroyData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<sendWinDestroy>(s);
        }
        internal sendWinCreate ParserSendWinCreateData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<sendWinCreate>(s);
        }
        
        internal sendWinText ParserSendWinTextData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<sendWinText>(s);
        }
        internal sendNetPcList ParserSendNetPcListData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<sendNetPcList>(s);
        }
        /// <summary>
        /// Pairs by name with the reqDirInfo that XMLMaker.MakeReqDirInfoData serializes.
        /// </summary>
        internal ackDirInfo ParserAckDirInfoData(byte[] btData)
        {
            string s = XMLSerializeManager.UTF8ByteArrayToString(btData);
            return XMLSerializeManager.DeserializeObject<ackDirInfo>(s);
        }
        #endregion
    }
}
