using Newtonsoft.Json;

namespace WebServiceStubDll
{
    /// <summary>
    /// nLevel carries the message's debug level.
    /// </summary>
    public delegate void Dele_WebserviceOutputDebugString(int nLevel,
        object obj, string strDebug);
    /// <summary>
    /// Values 200 to 503 match standard HTTP status numbers; codes from 600 up are not HTTP
    /// statuses and report service or client failures in the same type, so a new member must not
    /// reuse an existing number.
    /// </summary>
    public enum HTTP_STATUS_CODE
    {
        //정상
        HTTP_OK = 200,
        HTTP_BAD_REQUEST = 400,
        //권한 없음
        HTTP_UNAUTHORIZED = 401,
        HTTP_NOT_FOUND = 404,
        HTTP_NOT_ACCEPTABLE = 406,  //응답받은 데이타에 문제가 있음

        //The body that the request is sending was not parsable.
        HTTP_PRECONDITION_FAILED = 412,   //요청 매개변수에 문제가 있음
        HTTP_NOT_IMPLEMENTED = 501,
        HTTP_SERVICE_UNAVAILABLE = 503,

        SESSION_CREATE_FAIL = 600,
        SESSION_CHECK_FAIL = 601,
        DB_SELECT_FAIL = 602,
        DB_INSERT_FAIL = 603,
        DB_UPDATE_FAIL = 604,
        DB_DELETE_FAIL = 605,
        DB_IMPORT_FAIL = 606,
        DB_INIT_FAIL = 607,
        DB_EXPORT_FAIL = 608,
        DB_CONNECTION_FAIL = 610,
        NO_AUTHORITY = 613,
        GET_MQSERVICE_FAIL = 618,
        DUPLICATE_NAME = 620,
        DB_SERVICE_UNAVAILABLE = 630,

        SQL_ERROR = 650,
        LOGIN_ID_ERROR = 651,
        LOGIN_PASSWORD_ERROR = 700,

        //서버 접속 에러
        CONNECT_FAIL = 4000,
        NO_SESSION = 4001,   //Frontand.Session 없음..
        NO_URL = 4002,

        ERR_UNKNOWN = 9999
    }


}
