namespace MSLib.Units
{
    /// <summary>
    /// Defines maximum lengths for adapter properties.
    /// </summary>
    public static class MAX_ADAPTER
    {
        /// <summary>
        /// These are const lengths, so callers build the numbers into their own code. Changing a
        /// length means rebuilding every assembly that uses it.
        /// </summary>
        public const int DESCRIPTION_LENGTH = 128;              /* Description */
        public const int NAME_LENGTH = 256;                     /* Name */
        public const int ADDRESS_LENGTH = 8;                    /* MAC address */
    }
}
