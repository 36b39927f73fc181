/*
 * Serializable holders that pair cameras with an authentication flag and group them with a list of
 * session values.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Units
{
    [Serializable]
    public class AuthCamInfo : BaseObj
    {
        public Camera       m_Camera;
        public bool         m_bAuthentication;
    }

    [Serializable]
    public class AuthCamSessionInfo : BaseObj
    {
        /// <summary>
        /// Both lists start null, so callers must assign them before adding items.
        /// </summary>
        public List<AuthCamInfo>    m_lstAuthCamInfo;
        public List<uint>           m_lstSession;
    }

}
