namespace PipeLibrary
{
    /// <summary>
    /// Returned by SolralixPipe.Send and MediaSend instead of throwing. Only Success means the
    /// whole buffer was written.
    /// </summary>
    public enum PipeErrCode
    {
        Success = 0 ,
        NotConnect = 1,
        Exception = 2,
        UnauthorizedAccessException = 3,
        TimeoutException = 4,
        /// <summary>
        /// Stream 에 Null 이 들어갈 경우
        /// </summary>
        NullReferenceException = 5
    }
}
