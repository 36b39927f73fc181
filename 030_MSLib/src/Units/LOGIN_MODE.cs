namespace MSLib.Units
{
    /// <summary>
    /// Defines the login modes for the system.
    /// </summary>
    public enum LOGIN_MODE
    {
        /// <summary>
        /// These are sequential modes, not bits. Zero is the default when no login mode is set.
        /// </summary>
        NONE = 0x00,
        NETI = 0x01,
        SOLRALIX_SETUP = 0x02,
        WEB_SETUP = 0x03,
        WEB_VIEWER = 0x04,
    }
}
