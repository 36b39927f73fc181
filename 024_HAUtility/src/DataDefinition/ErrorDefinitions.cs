using System.Xml.Serialization;

namespace HAUtility.DataDefinition
{
    /// <summary>
    /// Codes run in two blocks: ERROR_0000 to ERROR_0047 are 1000 to 1047, and ERROR_1000 to
    /// ERROR_1005 are 2000 to 2005. Each member is one more than the one before it.
    /// </summary>
    public enum ERROR_CODE
    {
        ERROR_0000 = 1000,
        ERROR_0001,
        ERROR_0002,
        ERROR_0003,
        ERROR_0004,
        ERROR_0005,
        ERROR_0006,
        ERROR_0007,
        ERROR_0008,
        ERROR_0009,
        ERROR_0010,
        ERROR_0011,
        ERROR_0012,
        ERROR_0013,
        ERROR_0014,
        ERROR_0015,
        ERROR_0016,
        ERROR_0017,
        ERROR_0018,
        ERROR_0019,
        ERROR_0020,
        ERROR_0021,
        ERROR_0022,
        ERROR_0023,
        ERROR_0024,
        ERROR_0025,
        ERROR_0026,
        ERROR_0027,
        ERROR_0028,
        ERROR_0029,
        ERROR_0030,
        ERROR_0031,
        ERROR_0032,
        ERROR_0033,
        ERROR_0034,
        ERROR_0035,
        ERROR_0036,
        ERROR_0037,
        ERROR_0038,
        ERROR_0039,
        ERROR_0040,
        ERROR_0041,
        ERROR_0042,
        ERROR_0043,
        ERROR_0044,
        ERROR_0045,
        ERROR_0046,
        ERROR_0047,

        ERROR_1000 = 2000,
        ERROR_1001,
        ERROR_1002,
        ERROR_1003,
        ERROR_1004,
        ERROR_1005
    }

    public delegate void ErrorCallback(ErrorInfo errorInfo);

    /// <summary>
    /// NULL is 0, so this is the value of a field that was never set.
    /// </summary>
    public enum ErrorMessageType
    {
        NULL = 0,
        REDIS_MESSAGE,
        STRING
    }

}
