/*
 * Serializable value types used with log queries: a query kind code, an X/Y point whose fields are
 * written to JSON as "X" and "Y" and tagged for Command messages, and a struct that wraps a single
 * LogQuery.
 */
using System;

namespace CommonLib.Control
{
    [Serializable]
    public enum LogQueryType
    {
        BASIC           = 0,
        REPORT          = 1,
        SCHEDULEDREPORT = 2,
        SAVEXML         = 3
    }

    [System.Serializable]
    public struct POINT
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "X"), CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.Command)]
        public Int32 m_nX;

        [Newtonsoft.Json.JsonProperty(PropertyName = "Y"), CommonLib.Json.MessageDistributor(CommonLib.Json.MessageType.Command)]
        public Int32 m_nY;
    }

    [Serializable]
    public struct WrapperClassOfLogQuery
    {
        public CommonLib.Control.LogQuery logQuery;
    }
}
