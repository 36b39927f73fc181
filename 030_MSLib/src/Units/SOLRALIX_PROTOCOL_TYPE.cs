namespace MSLib.Units
{
    /// <summary>
    /// Defines the protocol types.
    /// </summary>
    public enum SOLRALIX_PROTOCOL_TYPE
    {
        /// <summary>
        /// The values are implicit: WVNP is 0 and WXML is 1.
        /// </summary>
        WVNP,
        WXML,
    }
}
