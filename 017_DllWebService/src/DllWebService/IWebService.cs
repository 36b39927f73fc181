using System;

namespace DllWebService
{
    /// <summary>
    /// Called when the heartbeat job finds the session gone; nEventType is the HTTP status the
    /// session refresh got.
    /// </summary>
    public delegate void Event(int nEventType);

    /// <summary>The SM REST client that WebService implements.</summary>
    public interface IWebService
    {
        string ADDRESS { get; set; }
        string PORT { get; set; }
        string LOGIN_ID { get; set; }
        string LOGIN_PW { get; set; }
        string SESSION { get; set; }

        void INIT(String strAddress, String strPort, String strUserID, String strUserPW, String strSession);
        void CLEAR_SESSION();
        void START_SERVICE(int nType, int nUID, String strName, String strAddress);
        void STOP_SERVICE();
        int GET(String strURL, ref String strResBuffer, bool bUser, bool bJson);
        int POST(String strURL, ref String strResBuffer, byte[] bReqBuffer, bool bUser, bool bJson);
        int PUT(String strURL, ref String strResBuffer, byte[] bReqBuffer, bool bUser, bool bJson);
        int DELETE(String strURL, bool bUser, bool bJson);
        int POST_SESSION(String strUserID, String strUserPW, Event OnEvent, ref LoginResponse loginRes, bool bUser);
        int DELETE_SESSION(Boolean bUser);
        int PUT_SESSION(Boolean bUser);
        int POST_MEDIAGATEWAY(MEDIAGATEWAY mediagateway, ref RESULT result, bool bUser);
        int PUT_MEDIAGATEWAY(long nUID, MEDIAGATEWAY mediagateway, bool bUser);
        int GET_MEDIAGATEWAY(long nUID, ref MEDIAGATEWAY mediagateway, bool bUser);
        int DELETE_MEDIAGATEWAY(long nUID, bool bUser);
        int POST_DEVICE(long nMGUID, DEVICEINFO deviceInfo, ref RESULT result, bool bUser);
        int PUT_DEVICE(long nMGUID, long nDeviceUID, DEVICEINFO deviceInfo, bool bUser);
        int GET_DEVICE(long nUID, ref DEVICEINFO deviceInfo, bool bUser);
        int DELETE_DEVICE(long nUID, bool bUser);
        int INSERT_RESOURCE(ResourceInfoList resource, Boolean bUser);
        int GET_RESOURCE(String strType, ref ResourceInfoList resourceInfoList, Boolean bUser);
        int INSERT_REDIS(Boolean bUser);
        int GET_REDIS(ref String buffer, Boolean bUser);
        int GET_REDIS(long nUID, ref String buffer, Boolean bUser);
        int POST_COMPONENT(Component component, ref RESULT result, Boolean bUser);
        int POST_EVENT(HAUtility.EventMessage eventmsg, bool bUser);
    }
}
