namespace HAUtility.LangLib
{
    /// <summary>Text IDs of the language table that the UIs name by key.</summary>
    public static class LANG_KEY
    {
        /// <summary>The tray menu item that opens the server's configuration window.</summary>
        public const int LK_VIEW_SERVER_CONFIG = (int)LangManager.HALanguage.HA_SERVER_CONFIGURATION;
    }
}
