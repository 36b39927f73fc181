/*
 * Reads and writes per-PC settings in the current model's section of config.ini through INI_VALUE,
 * returning caller defaults for missing keys, and holds a few shared constant holders.
 * EX_LANGUAGE_TYPE keeps a static table from index to language name. InitLanguageTypes must fill
 * that table before GetLanguageValue can return anything but an empty string.
 */
using System;
using System.Collections.Generic;

namespace CommonLib
{
    /// <summary>
    /// 프로그램 초기화 설정파일 DataClass
    /// SM에 별도로 등록되는 값이 아닌 내 PC에만 등록되는  설정값
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// 환경 설정의 값을 가져온다.
        /// </summary>
        public static String GetValue(String strKey, String strDefault)
        {
            String strConfigValue = INI_VALUE.GetIniValue(strKey);
            if (strConfigValue.Length == 0)
                return strDefault;

            return strConfigValue;
        }

        /// <summary>
        /// 환경 설정의 값을 가져온다.
        /// </summary>
        public static int GetValue(String strKey, int nDefault)
        {
            // A missing key returns nDefault, but text that fails to parse returns 0, not
            // nDefault: "abc" gives 0 and "12" gives 12.
            Int32 nReturn = 0;
            try
            {
                String strConfigValue = INI_VALUE.GetIniValue(strKey);
                if (strConfigValue.Length == 0)
                    return nDefault;

                nReturn = Int32.Parse(strConfigValue);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("[EXCEPTION] SystemConfig.GetValue() : " + e.Message);
                nReturn = 0;
            }
            return nReturn;
        }

        /// <summary>
        /// config.ini에 설정값을 저장한다.
        /// </summary>
        public static long SetValue(String strKey, string value)
        {
            return INI_VALUE.SetIniValue(strKey, value);
        }

        public static long SetValue(String strKey, int value)
        {
            return INI_VALUE.SetIniValue(strKey, string.Format("{0}", value));
        }
    }

    public class RES_SM_CODE
    {
        public RES_SM_CODE() { }

        public static string ERR_DUPLICATE_OBJECT = "801";
    }


    #region :::: Function 처리하는 Package ::::

    public class EX_LANGUAGE_TYPE
    {
        public static void InitLanguageTypes()
        {
            // Clearing first lets the table be rebuilt on each call without duplicate-key
            // exceptions.
            dicLanguage.Clear();

            List<String> lstLanguageTypes = Language.GetInstance().GetLanguageTypes();
            dicLanguage.Add(0, "NONE");

            // Entries 0 and 1 of the language list are skipped, and later entries move down by one
            // key. For [a, b, c, d] the table becomes {0: NONE, 1: c, 2: d}.
            for (int i = 2; i < lstLanguageTypes.Count; i++)
                dicLanguage.Add(i - 1, lstLanguageTypes[i]);
        }

        public static String GetLanguageValue(int key)
        {
            String returnValue = "";

            // Unknown keys, including any lookup made before InitLanguageTypes, give an empty
            // string.
            if (dicLanguage.ContainsKey(key))
                returnValue = dicLanguage[key];

            return returnValue;
        }

        static private Dictionary<int, String> dicLanguage = new Dictionary<int, string>();
    }
    #endregion

    public class MQ_EVENT_PARAM_KEY
    {
        public MQ_EVENT_PARAM_KEY() { }

        public static readonly String MESSAGE = "message";

        public static readonly String PLAYTIME = "playtime";

        public static readonly String NAME = "name";
        public static readonly String NAME2 = "name2";
    }
}
