namespace HARecFileRecoveryService
{
    /// <summary>
    /// Ini 파일에 저장되는 Section 네임
    /// </summary>
    static class SECTION
    {
        /// <summary>
        /// Every recovery file keeps its values under this section. Renaming it hides the values of
        /// files already stored.
        /// </summary>
        public const string RECFILERECOVERY = "HA Client Rec File Recovery";
        public const string RECORD = "Record";
        public const string RECORD_CONFIG = "RECORD_CONFIG";
    }
}
