
namespace CommonLib.IManager
{
    #region DeleRequestSync
    /// <summary>
    /// Nvr로부터 request 패킷을 받은 후에 caller에게 response를 보내는 요청을
    /// 해주기 위해서 caller가 입력한 Handler
    /// </summary>
    public delegate int DeleRequestSync(ref RequestObj ReqObj);
    #endregion

    /// <summary>
    /// Results of the manager calls (BaseFormMan returns the same numbers).
    /// </summary>
    public enum RESULT
    {
        SUCCESS = 0,
        EXIST_REQUESTOR = 259,
        NOT_EXIST_MAN = 260,
        NOT_SUPPORT = 261
    }
}
