namespace CommonLib
{
    /// <summary>
    /// START and CONTINUE share 1, so a value of 1 turned back into a name can yield either.
    /// </summary>
    public enum SERVICE_STATUS
    {
        NONE = 0,
        START = 1,
        CONTINUE = 1,
        PAUSE = 2,
        STOP = 3,
        CLOSE = 4,
    }
}
