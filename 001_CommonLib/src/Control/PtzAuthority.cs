/*
 * A command carrying only a PTZ authority result code, which defaults to RES_CODE.NOERR.
 */
using System;

namespace CommonLib.Control
{
    [Serializable()]
    public class PtzAuthority : BaseCommand
    {
        public RES_CODE m_resCode = RES_CODE.NOERR;
    }
}
