/*
 * A WebClient subclass that attaches the caller-supplied CookieContainer in m_container to each
 * request it builds, so cookies set by one response are sent on later calls that share the
 * container.
 */
using System;

using System.Net;
using LogLib;

namespace DllDataMan
{
    public class CookieAwareWebClient : WebClient
    {
        public CookieContainer m_container = null;
        public CookieAwareWebClient() : base()
        {
     
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest result = base.GetWebRequest(address);

            // A request that is not an HttpWebRequest fails the cast; the error is logged and the
            // request is returned without cookies.
            try
            {
                ((HttpWebRequest)result).CookieContainer = this.m_container;
            }
            catch (Exception err)
            {
                LogManager.OutputDebugString(LogLib.LOG_LEVEL.LOG_LEVEL_INFO, this, "[EXCEPTION] CookieAwareWebClient : " + err.Message, SUB_LOG_TYPE.SUBLOG_TYPE_CLIENT);
            }

            return result;
        }
    }
}
