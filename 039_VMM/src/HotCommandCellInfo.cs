namespace VMM
{
    /// <summary>
    /// 핫커맨드 핫키 하나의 설정 정보
    /// </summary>
    public class HotCommandCellInfo
    {
        /// <summary>
        /// n번째 HotKey
        /// </summary>
        public uint nIndex = 0;
        /// <summary>
        /// Command Type
        /// </summary>
        public COMMAND_TYPE nCommandType = COMMAND_TYPE.NONE;
        /// <summary>
        /// Object index or TabIndex 
        /// </summary>
        public uint nObjectSourceUID = 0;
        /// <summary>
        /// MonitorIndex
        /// </summary>
        public uint nMonitorIndex = 0;
        /// <summary>
        /// TileIndex
        /// </summary>
        public uint nTileIndex = 0u;
        /// <summary>
        /// Hot key에 대한 설명
        /// </summary>
        public string strDescription = "";

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public HotCommandCellInfo() { }

        /// <summary>
        /// 복사본을 리턴한다.
        /// </summary>
        /// <returns></returns>
        public HotCommandCellInfo Copy()
        {
            // MemberwiseClone makes a shallow copy, so assigning a field on the copy never changes
            // this instance. The description string is shared between both, which is fine because
            // strings are immutable.
            return (HotCommandCellInfo)this.MemberwiseClone();
        }
    }
}
