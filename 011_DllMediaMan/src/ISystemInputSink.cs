/*
 * Input sink that tags itself with manager type MM and destination type MC, and passes every
 * Request straight through to the BaseMan given at construction.
 */
using CommonLib;
using CommonLib.IManager;

namespace DllMediaMan
{
    class ISystemInputSink : IManInputSink
    {
        public ISystemInputSink(BaseMan baseMan)
        {
            m_nManType = MAN_TYPE.MM;
            m_nDestManType = MAN_TYPE.MC;
            m_BaseMan = baseMan;
        }

        /////////////////////////////////////////////////////////////////////////
        public override int Request(ref RequestObj ReqObj)
        {
            return m_BaseMan.Request(ref ReqObj);
        }
    }
}
