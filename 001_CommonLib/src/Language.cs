/*
 * Serves localized UI text and error-message text from XML files through one shared instance.
 * InitLanguage must run first: it picks the text file, and for some model types an error-code
 * file, under the install path. It loads every ns1:Raws element and indexes it by its IDS_CMS_
 * attribute in two sorted lists. SetLanguage then picks which attribute of each element holds the
 * text. GetText, GetTextByErrorCode and the language-list readers look elements up under a lock on
 * the list and read that attribute, while GetCulture maps the same chosen language type to a
 * culture name.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

namespace CommonLib
{
    class TextEntry
    {
        public string strIndex = "";
        public string strText = "";
    }

    public class Language
    {
        /// <summary>
        /// Built once in the static constructor, so GetInstance hands the same non-null object to
        /// every caller.
        /// </summary>
        private static Language m_Instance;
        /// <summary>
        /// Elements of the main text file keyed by their IDS_CMS_ attribute; null until
        /// InitLanguage runs and replaced by a fresh list on each run. Readers lock on the list
        /// object itself.
        /// </summary>
        private SortedList<string, XmlElement> m_xmlNodeList;
        /// <summary>
        /// Elements of the error-code file, keyed the same way; stays empty for model types that
        /// get no error-code file.
        /// </summary>
        private SortedList<string, XmlElement> m_xmlNodeList_ErrCode;

        // 언어 설정
        private String m_strLanguage = "";
        /// <summary>
        /// Holds the enum's default value until SetLanguage runs; GetCulture and nLanguageType read
        /// it. The m_strLanguage field above it holds the XML attribute name that GetText and
        /// GetTextByErrorCode read from each element.
        /// </summary>
        private LANGUAGE_TYPE m_nLangType;

        /*******************************************************************************************************/
        /* GetInstance                                                                                         */
        /*******************************************************************************************************/
        public static Language GetInstance()
        {   
             return m_Instance;
        }

        /// <summary>
        /// The static constructor runs before the class is first used, so m_Instance exists before
        /// any GetInstance call; the private constructor keeps other code from making more
        /// instances.
        /// </summary>
        static Language()
        {
            // 본 클래스의 유일한 인스턴스를 생성하고 초기화한다.
             m_Instance = new Language();
        }

        //--------[ private methods ]----------------------------------
        /*******************************************************************************************************/
        /* Constructor for Language Class                                                                      */
        /*******************************************************************************************************/
        Language()
        {

        }

        /*******************************************************************************************************/
        /* Destructor for Language Class                                                                       */
        /*******************************************************************************************************/
       ~Language()
        {

        }

        /*******************************************************************************************************/
        /* Load Default Language file and Set Default Language                                                 */
        /*******************************************************************************************************/
        public bool InitLanguage()
        {
           // Any exception while reading either file is logged and turned into false; lists
           // already created may then hold only part of the entries.
           try
           {
                // Install directory from CommUtil; an empty result returns false before any list
                // is created, which leaves GetText answering "No text".
                String strFilePath = CommUtil.GetInstPathRegValue();
                String strFilePathErrCode = "";

                if (strFilePath == "")
                    return false;

                // Chooses the text file by model type. Only the first four cases also set an
                // error-code path, so in every other model GetTextByErrorCode echoes codes back.
                // Model types not listed keep the bare install directory as the path.
                switch (CommUtil.GetModelType())
                {
                    case MODEL_TYPE.CONSOLE:
                    case MODEL_TYPE.CONFIG_MANAGER:
                    case MODEL_TYPE.HEALTH_CHECKER:
                    case MODEL_TYPE.SVM_VMD:
                        strFilePath += "\\System\\dalbeRex.xml";
                        strFilePathErrCode = CommUtil.GetInstPathRegValue();
                        strFilePathErrCode += "\\System\\CALDAVIOErrCode.xml";
                        break;
                    case MODEL_TYPE.UPDATER:
                        strFilePath += "\\Updater.xml";
                        break;
                    case MODEL_TYPE.SERVICE_MANAGER:
                        strFilePath += "\\ServiceManager.xml";
                        break;
                    case MODEL_TYPE.SCHEDULE_BACKUP:
                        strFilePath += "\\ScheduleBackup.xml";
                        break;
                    case MODEL_TYPE.SVM_VMM:
                        strFilePath += "\\System\\dalbeRex_SVM.xml";
                        break;
                }

                // Fresh lists on each call, made before loading, so a failed load still leaves
                // non-null, possibly partly filled lists.
                m_xmlNodeList = new SortedList<string, XmlElement>();
                m_xmlNodeList_ErrCode = new SortedList<string, XmlElement>();

                XmlDocument xmldoc_enu = new XmlDataDocument();
                // A null resolver stops the loader from fetching external DTDs or entities.
                xmldoc_enu.XmlResolver = null;
                xmldoc_enu.Load(strFilePath);
                // Matches elements by qualified name, so the file must use the ns1 prefix exactly.
                XmlNodeList nodes = xmldoc_enu.DocumentElement.GetElementsByTagName("ns1:Raws");
                if (nodes == null)
                    return false;

                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes.Item(i);
                    XmlElement elem = (XmlElement)node;
                    if (elem != null)
                    {
                        string strId = elem.GetAttribute("IDS_CMS_");
                        // On duplicate ids the first element in document order is kept; Add would
                        // throw on an existing key.
                        if (!m_xmlNodeList.ContainsKey(strId))
                        {
                            m_xmlNodeList.Add(strId, elem);
                        }
                    }
                }

                // Empty when the switch chose a model without an error-code file, which skips this
                // second load.
                if (strFilePathErrCode.Length > 0)
                {
                    xmldoc_enu = new XmlDataDocument();
                    xmldoc_enu.XmlResolver = null;
                    xmldoc_enu.Load(strFilePathErrCode);
                    nodes = xmldoc_enu.DocumentElement.GetElementsByTagName("ns1:Raws");
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        XmlNode node = nodes.Item(i);
                        XmlElement elem = (XmlElement)node;
                        if (elem != null)
                        {
                            string strId = elem.GetAttribute("IDS_CMS_");
                            if (!m_xmlNodeList_ErrCode.ContainsKey(strId))
                            {
                                m_xmlNodeList_ErrCode.Add(strId, elem);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("[LANGUAGE EXCEPTION] Language Setting Failed : " + ex.Message);
                return false;
            }
            return true;
        }

        public bool SetLanguage(LANGUAGE_TYPE nLangType)
        {
            try
            {
                // Stored before the mapping, so GetCulture follows the type even when the default
                // branch handles it.
                m_nLangType = nLangType;
                // Each case names the XML attribute that GetText reads; KOREAN makes it return an
                // element's "Korean" attribute. Short enum names such as KOR or JAP have no case
                // here and go to the default branch.
                switch (nLangType)
                {
                    case LANGUAGE_TYPE.ENGLISH: m_strLanguage = "English"; break;
                    case LANGUAGE_TYPE.KOREAN: m_strLanguage = "Korean"; break;
                    case LANGUAGE_TYPE.CHINESE: m_strLanguage = "Chinese"; break;
                    case LANGUAGE_TYPE.CROATIAN: m_strLanguage = "Croatian"; break;
                    case LANGUAGE_TYPE.CZECH: m_strLanguage = "Czech"; break;
                    case LANGUAGE_TYPE.DANISH: m_strLanguage = "Danish"; break;
                    case LANGUAGE_TYPE.FRENCH: m_strLanguage = "French"; break;
                    case LANGUAGE_TYPE.GERMAN: m_strLanguage = "German"; break;
                    case LANGUAGE_TYPE.GREEK: m_strLanguage = "Greek"; break;
                    case LANGUAGE_TYPE.HUNGARIAN: m_strLanguage = "Hungarian"; break;
                    case LANGUAGE_TYPE.ITALIAN: m_strLanguage = "Italian"; break;
                    case LANGUAGE_TYPE.JAPANESE: m_strLanguage = "Japanese"; break;
                    case LANGUAGE_TYPE.POLISH: m_strLanguage = "Polish"; break;
                    case LANGUAGE_TYPE.PORTUGUESE: m_strLanguage = "Portuguese"; break;
                    case LANGUAGE_TYPE.ROMANIAN: m_strLanguage = "Romanian"; break;
                    case LANGUAGE_TYPE.RUSSIAN: m_strLanguage = "Russian"; break;
                    case LANGUAGE_TYPE.SERBIAN: m_strLanguage = "Serbian"; break;
                    case LANGUAGE_TYPE.SPANISH: m_strLanguage = "Spanish"; break;
                    case LANGUAGE_TYPE.SWEDISH: m_strLanguage = "Swedish"; break;
                    case LANGUAGE_TYPE.TURKISH: m_strLanguage = "Turkish"; break;
                    case LANGUAGE_TYPE.DUTCH: m_strLanguage = "Dutch"; break;
                    case LANGUAGE_TYPE.NORWEGIAN: m_strLanguage = "Norwegian"; break;
                    case LANGUAGE_TYPE.FINNISH: m_strLanguage = "Finnish"; break;
                    case LANGUAGE_TYPE.BULGARIAN: m_strLanguage = "Bulgarian"; break;
                    case LANGUAGE_TYPE.TAIWANESE: m_strLanguage = "Taiwanese"; break;
                    case LANGUAGE_TYPE.THAI: m_strLanguage = "Thai"; break;
                    default:
                        // Types without a case are looked up through EX_LANGUAGE_TYPE by integer
                        // value; a null answer falls back to the "English" attribute.
                        string strLangName = EX_LANGUAGE_TYPE.GetLanguageValue((int)nLangType);
                        if (strLangName != null)
                        {
                            m_strLanguage = strLangName;
                            break;
                        }
                        m_strLanguage = "English";
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("[LANGUAGE EXCEPTION] Language Setting Failed : " + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>The culture name (e.g. "en-US") of the language set; English when none is.</summary>
        public string GetCulture()
        {
            // Long and short enum names for one language, such as KOREAN and KOR, give the same
            // culture.
            switch (m_nLangType)
            {
                case LANGUAGE_TYPE.KOREAN: case LANGUAGE_TYPE.KOR: return "ko-KR";
                case LANGUAGE_TYPE.BULGARIAN: return "bg-BG";
                case LANGUAGE_TYPE.CHINESE: case LANGUAGE_TYPE.CHI: return "zh-CN";
                case LANGUAGE_TYPE.CROATIAN: return "hr-HR";
                case LANGUAGE_TYPE.CZECH: return "cs-CZ";
                case LANGUAGE_TYPE.DANISH: return "da-DK";
                case LANGUAGE_TYPE.DUTCH: return "nl-NL";
                case LANGUAGE_TYPE.FINNISH: return "fi-FI";
                case LANGUAGE_TYPE.FRENCH: case LANGUAGE_TYPE.FRA: return "fr-FR";
                case LANGUAGE_TYPE.GERMAN: case LANGUAGE_TYPE.GER: return "de-DE";
                case LANGUAGE_TYPE.GREEK: return "el-GR";
                case LANGUAGE_TYPE.HUNGARIAN: return "hu-HU";
                case LANGUAGE_TYPE.ITALIAN: case LANGUAGE_TYPE.ITA: return "it-IT";
                case LANGUAGE_TYPE.JAPANESE: case LANGUAGE_TYPE.JAP: return "ja-JP";
                case LANGUAGE_TYPE.NORWEGIAN: return "nb-NO";
                case LANGUAGE_TYPE.POLISH: return "pl-PL";
                case LANGUAGE_TYPE.PORTUGUESE: return "pt-PT";
                case LANGUAGE_TYPE.ROMANIAN: return "ro-RO";
                case LANGUAGE_TYPE.RUSSIAN: case LANGUAGE_TYPE.RUS: return "ru-RU";
                case LANGUAGE_TYPE.SERBIAN: return "sr-Latn-RS";
                case LANGUAGE_TYPE.SPANISH: case LANGUAGE_TYPE.SPA: return "es-ES";
                case LANGUAGE_TYPE.SWEDISH: return "sv-SE";
                case LANGUAGE_TYPE.TAIWANESE: return "zh-TW";
                case LANGUAGE_TYPE.THAI: return "th-TH";
                case LANGUAGE_TYPE.TURKISH: case LANGUAGE_TYPE.TUR: return "tr-TR";
                default: return "en-US";
            }
        }


        /// <summary>
        /// Returns the chosen language's attribute of the element whose id is strID. It returns "No
        /// text" when InitLanguage has not run, the id is unknown or an exception occurs. An
        /// element without that attribute yields an empty string, since XmlElement.GetAttribute
        /// returns empty for a missing attribute.
        /// </summary>
        public string GetText(string strID)
        {
            String strResult = "";
            try
            {
                XmlElement elem;
                if (null != m_xmlNodeList)
                {
                    SortedList<string, XmlElement> lockObj;
                    // Only the lookup is locked; the attribute is read after the lock is released.
                    lock (lockObj = m_xmlNodeList)
                    {
                        elem = null;
                        if (m_xmlNodeList.ContainsKey(strID))
                        {
                            elem = m_xmlNodeList[strID];
                        }
                    }

                    if (elem != null)
                    {
                        strResult = elem.GetAttribute(m_strLanguage);
                    }
                    else
                    {
                        strResult = "No text";
                    }
                    return strResult;
                }
                else
                {
                    strResult = "No text";
                }
            }

            catch (System.Exception ex)
            {
                Trace.WriteLine("[LANGUAGE EXCEPTION] Language Load Failed at " + strID +"and"+ strResult+" : " + ex.Message);
                strResult = "No text";
            }
            return strResult;
        }

        /// <summary>
        /// Returns the names of all attributes of the IDS_CMS_LANGUAGE_LIST element in document
        /// order, the IDS_CMS_ id attribute included; the list is empty when that element is
        /// absent. InitLanguage must have run first, since locking the still-null list throws
        /// ArgumentNullException and nothing here catches it.
        /// </summary>
        public List<string> GetLanguageTypes()
        {
            List<string> objLangs = new List<string>();
            XmlElement node = null;

            SortedList<string, XmlElement> lockObj;
            lock (lockObj = m_xmlNodeList)
            {
                if (m_xmlNodeList.ContainsKey("IDS_CMS_LANGUAGE_LIST"))
                {
                    node = m_xmlNodeList["IDS_CMS_LANGUAGE_LIST"];
                }
            }

            if (node == null)
                return objLangs;

            for (int i = 0; i < node.Attributes.Count; ++i)
            {
                objLangs.Add(node.Attributes[i].Name);
            }
            return objLangs;
        }

        /// <summary>
        /// Reads the same element in the same order as GetLanguageTypes but returns attribute
        /// values, so index i in both lists belongs to the same attribute.
        /// </summary>
        public List<string> GetLanguageValues()
        {
            List<string> objLangs = new List<string>();
            XmlElement node = null;

            SortedList<string, XmlElement> lockObj;
            lock (lockObj = m_xmlNodeList)
            {
                if (m_xmlNodeList.ContainsKey("IDS_CMS_LANGUAGE_LIST"))
                { 
                    node = m_xmlNodeList["IDS_CMS_LANGUAGE_LIST"]; 
                }
            }

            if (node == null)
                return objLangs;

            for (int i = 0; i < node.Attributes.Count; ++i)
            {
                objLangs.Add(node.Attributes[i].Value);
            }
            return objLangs;
        }

        /// <summary>
        /// Looks up "IDS_ERR_" plus the code in the error-code list; code "1001" gives the key
        /// "IDS_ERR_1001". A null code returns "NULL". An unknown code or a missing error-code list
        /// returns the code unchanged, so callers still get something to display.
        /// </summary>
        public string GetTextByErrorCode(string strErrCode)
        {
            string strResult = "";
            if (strErrCode == null)
                return "NULL";
            string strErrName = "IDS_ERR_" + strErrCode;
            try
            {
                XmlElement elem;
                if (null != m_xmlNodeList_ErrCode)
                {
                    SortedList<string, XmlElement> lockObj;
                    lock (lockObj = m_xmlNodeList_ErrCode)
                    {
                        elem = null;
                        if (m_xmlNodeList_ErrCode.ContainsKey(strErrName))
                        {
                            elem = m_xmlNodeList_ErrCode[strErrName];
                        }
                    }

                    if (elem != null)
                    {
                        strResult = elem.GetAttribute(m_strLanguage);
                    }
                    else
                    {
                        strResult = strErrCode;
                    }
                    return strResult;
                }
                else
                {
                    return strErrCode;
                }
            }

            catch (System.Exception ex)
            {
                Trace.WriteLine("[LANGUAGE EXCEPTION] ErrCode Language Load Failed at " + strErrName + "and" + strResult + " : " + ex.Message);
                return "strErrCode";
            }
        }
        
        /// <summary>
        /// Read-only view of the type last passed to SetLanguage.
        /// </summary>
        public LANGUAGE_TYPE nLanguageType
        {
            get { return m_nLangType;  }
        }
    }
}
