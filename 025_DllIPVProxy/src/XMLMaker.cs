/*
 * Serializes each kind of outgoing control request object to XML bytes, one method per request
 * type, and is the writing counterpart of XMLParser. Every method returns the result of
 * XMLSerializeManager.SerializeObject directly.
 */
using CommonLib;
using CommonLib_Xsd;

namespace DllIPVProxy
{
    class XMLMaker
    {
        public XMLMaker()
        {
        }

        #region make login
        /// <summary>
        /// The reqLogin serialized here is the type that IPVProxy.OnEvent fills with the wall's
        /// user name and password.
        /// </summary>
        internal byte[] MakeLoginData(reqLogin obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }


        /// <summary>
        /// IPVProxy sends a newly constructed reqServerInfo after a confirmed login, so nothing is
        /// set on it before serialization.
        /// </summary>
        internal byte[] MakeServerInfoData(reqServerInfo obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeUnitListData(reqUnitList obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeWinTopData(reqWinTop obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeWinMinimizeData(reqWinMinimize obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeWinMaximizeData(reqWinMaximize obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeWinRestoreData(reqWinRestore obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeWinCloseData(reqWinClose obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeClearData(reqClear obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeWinCreateData(reqWinCreate obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        /// <summary>
        /// Add, delete and modify requests for the NetPc list each have their own method, matching
        /// the three NetPcList commands that IPVProxy forwards.
        /// </summary>
        internal byte[] MakeNetPCListAddData(reqNetPcListAdd obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeWinMoveData(reqWinMove obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeNetPCListDeleteData(reqNetPcListDelete obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }

        internal byte[] MakeNetPCListModifyData(reqNetPcListModify obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }
        internal byte[] MakeNetPCCreateData(reqNetPcCreate obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }
        internal byte[] MakeReqDirInfoData(reqDirInfo obj, bool bUpdate)
        {
            return XMLSerializeManager.SerializeObject(obj);
        }
        #endregion
    }
}
