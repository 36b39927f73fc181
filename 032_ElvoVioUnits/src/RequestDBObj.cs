/*
 * Serializable request pairing a query mode, which starts at NONE_MODE, with a query object left
 * null.
 */
using System;

namespace ElvoVio.Units
{
    [Serializable]
    public class RequestDBObj : RequestObj
    {
        public QUERY_MODE m_nQryMode;
        public BaseObj m_qryObj;
        public RequestDBObj()
        {
            this.m_nQryMode = QUERY_MODE.NONE_MODE;
        }
    }
}
