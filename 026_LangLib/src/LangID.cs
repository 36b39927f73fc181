/*
 * Holds one shared list of lowercase language names that any code can read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LangLib
{
    public static class LangID
    {
        /// <summary>
        /// The field is public and not readonly, so callers can change or replace the list at
        /// runtime.
        /// </summary>
        public static List<string> Languages = new List<string>() { "chinese", "english", "french", "german", "italian", "japanese", "korean", "russian", "spanish", "turkish", "polish", "czech", "serbian", "romanian", "portuguese", "dutch", "croatian", "hungarian", "greek", "traditionalchinese", "sweden", "denmark", "norway", "finland" };
    }
}
