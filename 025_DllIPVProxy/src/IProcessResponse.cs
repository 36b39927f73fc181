/*
 * Declares how a session handles a reply for one command and returns a result code.
 */
using System.Net.Sockets;

using NetworkLib;
using CommonLib ;
using CommonLib.IManager ;

namespace DllIPVProxy
{
    interface IProcessResponse
    {
        CommonLib.RES_CODE ProcessResponse(CommonLib.REQ_TYPE nCommand, RequestObj ResObj, BaseSession session);
    };
}
