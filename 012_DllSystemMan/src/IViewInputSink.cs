/*
 * Forwards each request sent to the system manager straight to the BaseFormMan given at
 * construction; the request is passed by ref, so changes made there reach the caller.
 */
using System.Windows.Forms;

using CommonLib;
using CommonLib.IManager;
using CommonLib.Channels;

namespace DllSystemMan
{
    public class IViewInputSink : IManInputSink
    {
        public IViewInputSink(BaseFormMan baseMan, MAN_TYPE nDestManType)
        {
            m_nManType = MAN_TYPE.MAN_SYSTEM;
            m_nDestManType = nDestManType;
            m_BaseMan = baseMan;
        }

        ~IViewInputSink()
        {

        }

        public override int Request(ref RequestObj ReqObj)
        {
            return m_BaseMan.Request(ref ReqObj);
        }
    }
}
