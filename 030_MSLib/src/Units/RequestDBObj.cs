/*
 * Extends RequestObj with a query mode, which starts as NONE_MODE, and an object to query.
 */
using System;
using CommonLib;

namespace MSLib.Units
{
    [Serializable]
    public class RequestDBObj : RequestObj
    {
        public QUERY_MODE m_nQryMode;
        public BaseObj m_qryObj;

        public RequestDBObj()
        {
            m_nQryMode = QUERY_MODE.NONE_MODE;
        }
    }
}
