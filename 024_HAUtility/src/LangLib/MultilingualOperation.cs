/*
 * Keeps the process-wide UI language and a table of translated texts keyed by numeric string IDs.
 * Setting Language loads the matching XML file into a fresh dictionary, swaps it in and raises
 * LanguageChanged; any failure restores the previous language and table. GetText reads the table
 * and falls back to the ID itself. RetrieveLanguagePath returns the second line of a configuration
 * file chosen by OS bitness, or a fixed install path when that file can't be read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace HAUtility.LangLib
{   
    public static class MultilingualOperation
    {

        #region    Variables Definition

        /// <summary>
        /// Starts as English with an empty table, so GetText returns bare IDs until Language is
        /// first set successfully.
        /// </summary>
        private static string language = "English";
        private static Dictionary<string, string> languageDictionary = new Dictionary<string, string>();
        
        #endregion

        #region    UI Convert Method
        /// <summary>
        /// 应用改变语言时发生事件
        /// </summary>
        public static event EventHandler LanguageChanged;

        public static int Count
        {
            get { return languageDictionary.Count; }
        }


        public static string Language
        {
            get
            {
                return language;
            }
            set
            {
                string previousLanguage = language;
                Dictionary<string, string> previousDictionary = languageDictionary;
                try
                {
                    // Language takes the new value before loading; it is restored when the
                    // file fails to load.
                    language = value;
                    string languageFilePath = HAUtility.HAEnvironment.PATH_HA_LANGFILE + language + ".xml";
                    // Texts load into a new dictionary; a failed load restores the old one.
                    languageDictionary = new Dictionary<string, string>();
                    // The concatenated path goes through string.Format, so a {0} in it receives
                    // the language name, and a stray brace throws FormatException, which the catch
                    // turns into a rollback.
                    string languagePath = string.Format(languageFilePath, language);
                    XDocument xDoc = XDocument.Load(languagePath);
                    IEnumerable<XNode> xElements = xDoc.Elements().Nodes();
                    // Each child of the root must be an element whose first child element holds
                    // the key and whose last holds the text; a comment, a text node or an empty
                    // element throws inside the loop and rolls the change back.
                    foreach (XElement item in xElements)
                    {
                        string key = (item.FirstNode as XElement).Value;
                        string val = (item.LastNode as XElement).Value;
                        // On duplicate keys the first entry wins.
                        if (!languageDictionary.ContainsKey(key))
                        {
                            languageDictionary.Add(key, val);
                        }
                    }
                    // Handlers run inside the try with null sender and args, so an exception from
                    // a handler also reverts the language and table.
                    if(LanguageChanged != null)
                    {
                        LanguageChanged(null, null);
                    }
                }
                catch (Exception)
                {
                    // if the language file can't be read, the previous language stays.
                    language = previousLanguage;
                    languageDictionary = previousDictionary;
                }
            }
        }

        public static string GetText(int stringID)
        {
            string key = stringID.ToString();
            if (languageDictionary.ContainsKey(key))
            {

                return languageDictionary[key];
            }
            // A missing ID returns its digits, e.g. GetText(42) gives "42".
            return stringID.ToString();
        }


        #endregion

        #region    Language Path
        private static string RetrieveLanguagePath()
        {
            if (Environment.Is64BitOperatingSystem)
            {
                try
                {
                    using (IEnumerator<string> enumerator = File.ReadLines(HAEnvironment.LANG_CONFIGURATION_PATH_X64).GetEnumerator())
                    {
                        // The first MoveNext moves to line one and the second to line two, whose
                        // text is returned as the path.
                        enumerator.MoveNext();
                        enumerator.MoveNext();
                        return enumerator.Current;
                    }
                }
                catch (Exception)
                {
                    return "C:\\Program Files (x86)\\Fensafen\\MediaServer\\Language\\Client\\SOLRALIX";
                }

            }
            else
            {
                try
                {
                    using (IEnumerator<string> enumerator = File.ReadLines(HAEnvironment.LANG_CONFIGURATION_PATH_X86).GetEnumerator())
                    {
                        enumerator.MoveNext();
                        enumerator.MoveNext();
                        return enumerator.Current;
                    }
                }
                catch (Exception)
                {
                    return "C:\\Program Files\\Fensafen\\MediaServer\\Language\\Client\\SOLRALIX";
                }
            }
        }

        #endregion    
    }
}
