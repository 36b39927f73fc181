/*
 * Handles replies that arrive on a control connection to a video wall and turns connect and
 * disconnect replies into state-change events for the layer above. ProcessResponse dispatches on
 * the command: connect replies go to OnRequestConnect, and heartbeats get NEOE_OK with no other
 * action. Disconnects go to OnRequestClose, and every other command falls through to
 * ClientSession's own handling.
 */
using NetworkLib;
using CommonLib;
using CommonLib.IManager;
using CommonLib_Xsd;

namespace DllIPVProxy
{
    class ControlSession : ClientSession, IProcessResponse
    {

        private STREAM_TYPE m_nSessType = STREAM_TYPE.STREAM_CONTROL;
        public STREAM_TYPE nSessType
        {
            get { return m_nSessType; }
        }
        private uint m_nUID = 0;
        public uint nUID
        {
            get { return m_nUID; }
        }

        ~ControlSession()
        {
        }

        public ControlSession(STREAM_TYPE nSessionType, uint nUID, IManager.DeleOnResponse _OnResponse, IManager.DeleOnEvent _OnEvent)
            : base(_OnResponse, _OnEvent)
        {
        }

        public CommonLib.RES_CODE ProcessResponse(CommonLib.REQ_TYPE nCommand, RequestObj ResObj, BaseSession session)
        {
            switch (nCommand)
            {
                case REQ_TYPE.RRQ_CONTROL_CONNECT:
                    return OnRequestConnect(ResObj);
                case REQ_TYPE.RRQ_CONTROL_HEARTBEAT:
                    break;
                case REQ_TYPE.RRQ_CONTROL_DISCONNECT:
                    return OnRequestClose(ResObj);
                default:
                    return base.ProcessResponse(nCommand, ResObj);
            }
            return RES_CODE.NEOE_OK;
        }

        public RES_CODE OnRequestConnect(RequestObj ResObj)
        {
            
            // Expects at least one data item, and inspects the login result only when that item's
            // exact type is WrapperAckLogin.
            BaseObj ro = ResObj.m_lstData[0];
            if (ro.GetType() == typeof(WrapperAckLogin))
            {
                // A confirmed login starts data processing and a rejected one drops all
                // outstanding requests; either way the event below is still raised.
                if ((((WrapperAckLogin)ro).acklogin as ackLogin).Confirm == true)
                {
                    DataStartup();//启动数据处理线程
                    
                }
                else
                {
                    //the username or password error
                    DeleteAllRequest();
                }
            }
            // ResObj对象到最后应该回释放掉，通过事件通知上层应用
            EventObj evtObj = new EventObj(
                    EVENT_TYPE.EVT_STATE_CHANGED,
                    SUB_EVENT_TYPE.SUBEVT_DEVICE_AGENT);
            evtObj.m_nSessID = ResObj.m_nSessID;

            // The event's result shows whether the connection closed abnormally, not whether the
            // login was confirmed.
            if (IsExceptClosed())
            {
                evtObj.m_nResCode = RES_CODE.NEOE_ERROR;
            }
            else
            {
                evtObj.m_nResCode = RES_CODE.NEOE_OK;
            }
            OnEvent(evtObj);

            return RES_CODE.NEOE_OK;
        }
        private RES_CODE OnRequestClose(RequestObj ResObj)
        {
            EventObj evtObj = new EventObj(
                EVENT_TYPE.EVT_STATE_CHANGED,
                SUB_EVENT_TYPE.SUBEVT_DEVICE_AGENT);
            // A disconnect is always reported as a state change with NEOE_ERROR, tagged with this
            // session's Uuid.
            evtObj.m_nResCode = RES_CODE.NEOE_ERROR;
            evtObj.m_nSessID = ResObj.m_nSessID;
            evtObj.Uuid = this.Uuid;
            OnEvent(evtObj);

            return RES_CODE.NEOE_OK;
        }
        
    }
}
