namespace ElvoVio.Units
{
	// Unit Default Values
    public enum UNIT_DEFAULT
    {
        /// <summary>
        /// Both defaults are plain integers; PRE_ALARM of zero means no lead time before an alarm.
        /// </summary>
        PRE_ALARM = 0,
        POST_ALARM = 10
    }
}
