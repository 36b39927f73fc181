/*
 * Enumerates service states, with NoError as zero and four distinct failures numbered 1 to 4.
 */
using System.ServiceProcess;

using MSLib.Diagnostics;

namespace MSLib.Control.Service
{
    public enum SeviceStatus
    {
        NoError = 0,
        ChangedNICAddress = 1,
        NotFoundedNIC = 2,
        NoHeartbeatMaster = 3,
        NoHeartbeatStorage = 4
    }
}
