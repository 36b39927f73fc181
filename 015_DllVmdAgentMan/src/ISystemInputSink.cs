/*
 * Sink tagged as agent manager sending to the VMD manager; it forwards each request unchanged to
 * the BaseMan given at construction.
 */
using CommonLib.IManager;

namespace DllVmdAgentMan
{
    unsafe class ISystemInputSink : IManInputSink
    {
        public ISystemInputSink(BaseMan baseMan)
        {
            m_nManType = CommonLib.MAN_TYPE.AGENT_MANAGER;
            m_nDestManType = CommonLib.MAN_TYPE.VMD_MANAGER;
            m_BaseMan = baseMan;
        }

        public override int Request(ref CommonLib.RequestObj ReqObj)
        {
            return m_BaseMan.Request(ref ReqObj);
        }
    }
}
