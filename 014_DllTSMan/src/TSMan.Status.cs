using System;
using CommonLib;
using CommonLib.Channels;
using static DllTSMan.JSonSchema;

namespace DllTSMan
{
    public partial class TSMan
    {
        /// <summary>
        /// Reads the status of a transaction server and of its child devices from the server
        /// (query/status) and reports each unit whose status is known here as a DEV_STATUS event:
        /// the server is connected when it answers, a child device when the server lists it.
        /// Returns the server's result code (RES_CODE_OK when it answers).
        /// </summary>
        private int LoadTSStatus(Guid nTSUID, bool bRegister)
        {
            int nResCode = 0;
            webServiceManager.GetTSStatus(nTSUID, ref nResCode);
            bool bConnected = (nResCode == (int)RES_CODE.RES_CODE_OK);

            BaseUnit ts = m_DataCenter.GetChannel(nTSUID);
            if (ts != null)
            {
                ts.Status = bConnected ? ENTITY_STATUS.CONNECT : ENTITY_STATUS.DISCONNECT;
                ReportStatus(ts);
            }
            if (!bConnected)
            {
                return nResCode;
            }

            int nChildResCode = 0;
            Res_TSStatus status = webServiceManager.GetTSChildDeviceStatus(nTSUID, ref nChildResCode, nTSUID);
            if (nChildResCode == (int)RES_CODE.RES_CODE_OK && status.TSStatusItemInfo != null)
            {
                foreach (TSStatusItem item in status.TSStatusItemInfo)
                {
                    Guid nUID;
                    if (!Guid.TryParse(item.uid, out nUID))
                        continue;
                    BaseUnit device = m_DataCenter.GetChannel(nUID);
                    if (device == null)
                        continue;
                    device.Status = ENTITY_STATUS.CONNECT;
                    ReportStatus(device);
                }
            }
            return nResCode;
        }

        private void ReportStatus(BaseUnit unit)
        {
            EventObj evt = new EventObj(EVENT_TYPE.DEV_STATUS, SUB_EVENT_TYPE.TS);
            evt.m_nParam = (int)MAN_TYPE.TSMAN;
            evt.m_lstData.Add(unit);
            OnEventEx(evt);
        }
    }
}
