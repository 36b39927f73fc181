/*
 * Handles manager requests by command type: REQ_GET_SW_ID starts the license service, and every
 * request returns RET_ERR_COMMAND.
 */
using System.Windows.Forms;
using System.Management;

using CommonLib;
namespace DllLicenseMan.SystemControls
{
    class SystemControl
    {
        public RET_TYPE Request( ref RequestObj obj )
        {
            RET_TYPE ret = RET_TYPE.RET_ERR_COMMAND;
            REQ_TYPE req_type = obj.m_nCommand;

            if(req_type == REQ_TYPE.REQ_GET_SW_ID )
            {
                USBLicense.NET_iwareStart();
            }
            
            return ret;
        }
    }
}
