using System;
using System.IO;
using HAUtility.SolralixInfo;
using LangLib;
using Xunit;

namespace Tests.Units
{
    // MultilingualOperation reads Language from MSInfo.ini and loads "Language\UpdateServer\SOLRALIX<language>.xml" (XDocument.Load takes the path as a URI, so the backslashes separate folders).
    public class LangLibTests : IDisposable
    {
        readonly string m_dir = Path.Combine(Path.GetTempPath(), "langlib_" + Guid.NewGuid().ToString("N")) + "/";
        readonly string m_oldPath;

        public LangLibTests()
        {
            m_oldPath = SolralixInfoManager.Path;
            Directory.CreateDirectory(m_dir + "Config");
            Directory.CreateDirectory(m_dir + "Language/UpdateServer");
            SolralixInfoManager.Path = m_dir;
        }

        public void Dispose()
        {
            SolralixInfoManager.Path = m_oldPath;
            Directory.Delete(m_dir, true);
        }

        static void WriteStrings(string file, string text)
        {
            File.WriteAllText(file, "<Strings><Item><Key>100000</Key><String>" + text + "</String></Item>"
                + "<Item><Key>100000</Key><String>second</String></Item></Strings>");
        }

        [Fact]
        public void TheLanguageSetInMSInfoIniPicksTheStringFile()
        {
            File.WriteAllText(m_dir + "Config/MSInfo.ini", "[Common]\nLanguage=German\n");
            WriteStrings(m_dir + "Language/UpdateServer/SOLRALIXGerman.xml", "Willkommen");
            WriteStrings(m_dir + "Language/UpdateServer/SOLRALIXEnglish.xml", "Welcome");

            // The first use reads the INI; the first entry of a repeated key wins; unknown ids give "".
            Assert.Equal("German", MultilingualOperation.Language);
            Assert.Equal("Willkommen", MultilingualOperation.GetText(100000));
            Assert.Equal("", MultilingualOperation.GetText(42));

            int changed = 0;
            EventHandler handler = (s, e) => changed++;
            MultilingualOperation.LanguageChanged += handler;
            try
            {
                MultilingualOperation.Language = "English";
                Assert.Equal("Welcome", MultilingualOperation.GetText(100000));
                Assert.Equal(1, changed);

                // A language without a file keeps the previous language and its strings, and raises no event.
                MultilingualOperation.Language = "Klingon";
                Assert.Equal("English", MultilingualOperation.Language);
                Assert.Equal("Welcome", MultilingualOperation.GetText(100000));
                Assert.Equal(1, changed);
            }
            finally
            {
                MultilingualOperation.LanguageChanged -= handler;
            }
        }
    }
}
