namespace MSLib.Units
{
    /// <summary>
    /// Defines the types of intelligent video (IV) events.
    /// </summary>
    public enum IV_EVENT_TYPE
    {
        /// <summary>
        /// Every event is its own bit, so several can be ORed into one value. For example, ENTERING
        /// | EXITING gives 0x06.
        /// </summary>
        NONE = 0x00,
        PASSING = 0x01,
        ENTERING = 0x02,
        EXITING = 0x04,
        APPEARING = 0x08,
        DISAPPEARING = 0x10,
        SCENE_CHANGE = 0x20,
        FACE_DETECTION = 0x40,
    }
}
