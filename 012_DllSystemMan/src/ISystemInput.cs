/*
 * Passes responses, events and media addressed to the system manager on to the BaseFormMan given
 * at construction. Live-alarm responses are handled directly on the calling thread. Other
 * responses go through PushMessage when called off the form's UI thread, so baseMan must be a
 * SystemMan or the cast throws.
 */
using CommonLib;
using CommonLib.IManager;

using CommonLib.Channels;

namespace DllSystemMan
{
    public class ISystemInput : IManInput
    {
        public ISystemInput(BaseFormMan baseMan, MAN_TYPE nDestManType)
        {
            m_nManType = MAN_TYPE.MAN_SYSTEM;
            m_nDestManType = nDestManType;

            m_BaseMan = baseMan;
        }

        public override int OnResponse(RequestObj ResObj)
        {
            if (ResObj.m_nCommand == REQ_TYPE.REQ_BEHAVIOR
                && ResObj.m_nSubCommand == SUB_REQ_TYPE.REQ_LIVE_ALARM_RECEIVE)
            {
                return m_BaseMan.OnResponse(ResObj);
            }
            else
            {
                // InvokeRequired is true off the form's creating thread; in that case ERR_NONE is
                // returned at once instead of the handler's result.
                if (((SystemMan)m_BaseMan).InvokeRequired)
                {
                    ((SystemMan)m_BaseMan).PushMessage(ResObj);
                    return (int)ERROR_CODE.ERR_NONE;
                }
                return m_BaseMan.OnResponse(ResObj);
            }
        }

        public override int OnEvent(EventObj EvtObj)
        {
            return m_BaseMan.OnEvent(EvtObj);
        }

        public override int OnMedia(MediaObj MedObj)
        {
            return m_BaseMan.OnMedia(MedObj);
        }
    }
}
