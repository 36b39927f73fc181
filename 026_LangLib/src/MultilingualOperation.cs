using HAUtility.SolralixInfo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Diagnostics;

namespace LangLib
{
    public static class MultilingualOperation
    {
        const string filepathTemplate = "SOLRALIXLangXml/SOLRALIX{0}.xml";

        static string language = "English";

        static Dictionary<string, string> languageDictionary = new Dictionary<string, string>();

        static bool IsDebugMode = false;

        //언어가 변경되었을 시 호출
        public static event EventHandler LanguageChanged;

        public static int Count
        {
            get
            {
                return languageDictionary.Count;
            }
        }
        /// <summary>
        /// 현재언어을 반환하거나 설정한다.
        /// </summary>
        public static string Language
        {
            get
            {
                return language;
            }
            set
            {
                try
                {
                    // The new name is stored only after the file loads. If the load fails, the
                    // previous name and dictionary stay, and no event is raised.

                    StringBuilder filepath = new StringBuilder();
                    filepath.Append(SolralixInfoManager.Path);
                    // {0} is filled with the language name as given, so "English" reads
                    // SOLRALIXEnglish.xml under the UpdateServer folder.
                    filepath.Append("Language" + "\\" + "UpdateServer" + "\\" + "SOLRALIX{0}.xml");

                    string pathFormat;
                    pathFormat = filepath.ToString();

                    //현재 언어 팩을 제거
                    var newDictionary = new Dictionary<string, string>();
                    //새로운 언어파일의 경로를 조합.
                    var path = string.Format(pathFormat, value);
                    //새로운 언어 파일을 딕셔너리에 추가한다.
                    XDocument doc = XDocument.Load(path);
                    foreach (XElement node in doc.Elements().Nodes())
                    {
                        #region XML Schema

                        //<Item>
                        //  <Key>100000</Key>
                        //  <String>Welcome to SOLRALIX</String>
                        //</Item>

                        #endregion
                        string key = (node.FirstNode as XElement).Value;
                        string text = (node.LastNode as XElement).Value;

                        // On a duplicate key the first entry is kept, and later ones are only
                        // logged.
                        if (!newDictionary.ContainsKey(key))
                            newDictionary.Add(key, text);
                        else {
                            Debug.WriteLine(string.Format("[Solralix][Lang] 이미 포함되어있습니다. : {0}", text));
                        }
                    }

                    language = value;
                    languageDictionary = newDictionary;

                    //언어 해석기가 변경 되기전에 String을 불러왔을 경우 적용하는 이벤트.
                    if (LanguageChanged != null) LanguageChanged(null, null);
                }
                catch(Exception e)
                {
                    Debug.WriteLine("[Solralix][Lang] : " + e.ToString());
                }
            }
        }

        static MultilingualOperation()
        {
            try
            {
                // The setter catches its own errors, so an empty dictionary after it also
                // falls back to English.
                Language = SolralixInfoManager.IniReadValue(SolralixInfoManager.CommonSession, "Language");
                if (languageDictionary.Count == 0)
                    Language = "English";
            }
            catch
            {
                Language = "English";
            }
        }

        public static string GetText(int stringID)
        {
            // Lookup uses the plain decimal form, so file key "0100" never matches ID 100.
            string convert = stringID.ToString();

            if (languageDictionary.ContainsKey(convert))
                return languageDictionary[convert];
            else
            {
                #region 오류 스트링, 유의할 것

                //언어팩에서 문자열을 찾지 못했을 때 리턴 흐름 제어.
                return "";
                #endregion
            }
        }
    }
}
