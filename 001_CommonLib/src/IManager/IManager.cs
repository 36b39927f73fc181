
namespace CommonLib.IManager
{
    #region DeleRequestSync
    /// <summary>
    /// Nvr로부터 request 패킷을 받은 후에 caller에게 response를 보내는 요청을
    /// 해주기 위해서 caller가 입력한 Handler
    /// </summary>
    public delegate int DeleRequestSync(ref RequestObj ReqObj);
    #endregion
}
