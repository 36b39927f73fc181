using System;
using System.Collections.Generic;

namespace CommonLib
{
    // Control Message Information(client->master)
    [Serializable]
    public class RequestObj : BaseObj
    {
        public REQ_TYPE m_nCommand; //	(private) command - constructor
        public SUB_REQ_TYPE m_nSubCommand;   // (protected) sub command - SetSubCommand
        public uint m_nSeqID;           // (private) sequence id - constructor
        public uint m_nStorageUID;      // (protected) storage uid - onlySetStorageUID()
        public UInt16 m_lSessionID;     // (private) session id - SetSessionID()
        public int m_nParam;            // (protected) param - constructor
        public MAN_TYPE m_DestMan;      // (public) manager the request is meant for
        public Stack<Requestor> m_Requestor;
        public List<BaseObj> m_lstData; // (protected) data - AddData
        public bool m_bSyncResponse;    // (protected) set request method (default - asynchronous) - SetSyncResponse()
        public SOLRALIX_PROTOCOL_TYPE m_ProtocolType;  // (public) protocol type - SetProtocolType()
        public RES_CODE m_nResCode;     // (public) result type - SetResCode()
        public uint m_nSessID;          // session the request came in on / goes out on
        public uint m_nScreenID;        // screen (monitor) the request is for
        public int m_nNodeID;
        public Guid m_nNodeUuid;        // channel (node) of the request by its uuid (008)           // tile (node) of the screen the request is for; the reply carries it back
        public string m_strFileName;    // file a request reads or writes
        public CommonLib.Control.MetaInfo m_MetaInfo;   // meta data carried with the request

        public RequestObj()
        {
            m_nCommand = REQ_TYPE.NONE;
            m_nSeqID = 0;
            m_nStorageUID = 0;
            m_nParam = 0;
            m_nResCode = RES_CODE.NOERR;
            m_bSyncResponse = false;
            m_nBaseType = BASE_OBJ_TYPE.REQUEST;

            m_Requestor = new Stack<Requestor>();
            m_lstData = new List<BaseObj>();
            m_ProtocolType = SOLRALIX_PROTOCOL_TYPE.WVNP;
        }

        public RequestObj(REQ_TYPE nCommand)
            : this()
        {
            m_nCommand = nCommand;
        }

        public RequestObj(REQ_TYPE nCommand, SUB_REQ_TYPE nSubCommand)
            : this(nCommand)
        {
            m_nSubCommand = nSubCommand;
        }

        ~RequestObj()
        {
            m_Requestor = null;
            m_lstData = null;
        }

        public RequestObj Copy()
        {
            RequestObj retRequest = (RequestObj)MemberwiseClone();

            Stack<Requestor> reversedStack = new Stack<Requestor>(m_Requestor.ToArray());
            retRequest.m_Requestor = new Stack<Requestor>(reversedStack.ToArray());

            return retRequest;
        }

        public void PushRequestor(MAN_TYPE nManType, uint nSeqID)
        {
            Requestor rq = new Requestor(nManType, nSeqID);
            m_Requestor.Push(rq);
        }

        // The manager pushes itself with the request's current sequence id.
        public void PushRequestor(MAN_TYPE nManType)
        {
            PushRequestor(nManType, m_nSeqID);
        }

        public int PopRequestor(ref MAN_TYPE nManType)
        {
            uint nSeqID = 0;
            return PopRequestor(ref nManType, ref nSeqID);
        }

        public int PopRequestor(ref MAN_TYPE nManType, ref uint nSeqID)
        {
            if (m_Requestor.Count <= 0)
                return -1;

            Requestor rq = m_Requestor.Pop();

            nManType = rq.m_nManType;
            nSeqID = rq.m_nSeqID;

            return m_Requestor.Count;
        }

        public uint PeekLastSeqID()                 // myslave - slave method 
        {
            if (m_Requestor.Count <= 0)
                return 0;

            Requestor rq = m_Requestor.Peek();
            return rq.m_nSeqID;
        }

        public MAN_TYPE PeekLastManType()
        {
            if (m_Requestor.Count <= 0)
                return MAN_TYPE.NONE;

            Requestor rq = m_Requestor.Peek();
            return rq.m_nManType;
        }

        [Serializable]
        public class Requestor
        {
            public MAN_TYPE m_nManType;
            public uint m_nSeqID;

            public Requestor(MAN_TYPE nManType, uint nSeqID)
            {
                m_nManType = nManType;
                m_nSeqID = nSeqID;
            }
        }
    }
}
