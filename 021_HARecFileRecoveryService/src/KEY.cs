namespace HARecFileRecoveryService
{
    /// <summary>
    /// Ini파일에 저장되는 Key 네임
    /// </summary>
    static class KEY
    {
        /// <summary>
        /// IP, STDATE, ETDATE and CAUSE are the keys RecFileRecoveryList reads and writes. Changing
        /// a value makes files already stored unreadable under the new name.
        /// </summary>
        public const string IP = "IP";
        public const string STDATE = "STDATE";
        public const string ETDATE = "ETDATE";
        public const string CAUSE = "CAUSE";
        public const string SCHEDULER_CYCLE = "SCHEDULER_CYCLE";
        public const string MIN_HARD_SPACE = "MIN_HARD_SPACE";
        public const string RECFILE_EXTENSION = "RECFILE_EXTENSION";
        public const string RECVERY_FOLDER_NAME = "RECVERY_FOLDER_NAME"; //iniFile을 저장할 폴더이름
        public const string RECID = "RECID";
        public const string HA_RECOVERY_COMPLETE = "HAFailBack"; //리커버리파일에서 양측의 정보를 확인하는 값
        public const string RECOVERY_DEVICE = "RecoveryDrive"; //이관할 드라이브 위치
    }
}
