namespace MSLib.Units
{
    /// <summary>
    /// Defines the languages supported by the system.
    /// </summary>
    public enum LANGUAGE_TYPE
    {
        /// <summary>
        /// The values are implicit: NONE is 0, KOR is 1 and so on up to BRA at 15. Inserting or
        /// reordering a member changes every value after it.
        /// </summary>
        NONE,
        KOR,
        ENG,
        CHA,
        CZ,
        DAN,
        FR,
        GET,
        ITA,
        JAP,
        NL,
        POL,
        RUS,
        SPA,
        TUR,
        BRA
    }
}
