using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Xml.Serialization;


using System.Reflection;
using log4net;

using System.Diagnostics;

using System.Net.NetworkInformation;


using Microsoft.Win32;

using System.Threading;



namespace HAUtility.SolralixInfo
{
    /// <summary>
    /// Static helper for the program's INI files. All paths are built from Path, which is worked
    /// out once from where this assembly lives.
    /// </summary>
    public static class SolralixInfoManager
    {
        //일반 경로
        public static string Path;

        // 프로그램 시스템 경로
        public static string SystemPath;

        public static string CommonSession { get { return "Common"; } }
        public static string UpdateSession { get { return "Update"; } }
        public static string InstallSession { get { return "Install"; } }
        public static string WatchDogSession { get { return "WatchDog"; } }
        public static string SetupToolSession { get { return "SetupTool"; } }

        /// <summary>
        /// Runs once per process, before the first use of any member. Example: an assembly at
        /// "C:\App\bin\service\ElvoVio.dll" gives Path "C:\App\" and SystemPath
        /// "C:\App\bin\service\".
        /// </summary>
        static SolralixInfoManager()
        {
            string executingFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location.ToLower();
            // Path keeps its trailing separator, which ConfigPath and the file paths below rely
            // on. If the assembly sits in none of the three folders, Path is the full lowercased
            // file path.
            System.Text.RegularExpressions.Match root = System.Text.RegularExpressions.Regex.Match(System.Reflection.Assembly.GetExecutingAssembly().Location, @"^(.*[\\/])bin[\\/](service|setup|updater)[\\/][^\\/]*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            Path = root.Success ? root.Groups[1].Value : executingFilePath;
            // This is not lowercased and Replace is case-sensitive, so only the exact spelling
            // "ElvoVio.dll" is stripped.
            SystemPath = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("ElvoVio.dll", "");

            bool bNew;
            //InitializedMutex를 만드는 이유는 또 다른 프로세서에서 해당 폴더와 파일이름이 없는 경우 생성하려고 시작할때 혹시 만들고 있었을지도 모르는 다른 프로세서의 코드가 실행안되도록 막기 위해서임...
            Mutex InitializedMutex = new Mutex(true, @"solralixInfoInit", out bNew);
            try
            {
                // Only the process that created the named mutex runs this setup. Other processes
                // skip it without waiting for it to finish.
                if (bNew)
                {
                    //Config 폴더가 없는 경우 생성
                    if (!Directory.Exists(ConfigPath))
                    {
                        Directory.CreateDirectory(ConfigPath);
                    }

                    //설치 파일이 있다면 - 설치 후 처음 한번만 실행되는 것임.
                    if (File.Exists(InstallPath))
                    {
                        //Language 정보 옮기기
                        string sLanguage = IniReadValue(InstallSession, "Language", InstallPath);
                        // An empty Language in Install.ini leaves the existing value untouched.
                        if (sLanguage != "")
                        {
                            IniWriteValue(CommonSession, "Language", sLanguage);
                        }
                        // "default" is replaced by the OS language recorded in Install.ini.
                        if (IniReadValue(CommonSession, "Language") == "default")
                        {
                            sLanguage = IniReadValue(InstallSession, "OSLanguage", InstallPath);
                            IniWriteValue(CommonSession, "Language", sLanguage);
                        } //InstallPath 파일 삭제..
                        // Deleting Install.ini makes this migration happen only once after
                        // install.
                        File.Delete(InstallPath);
                    }

                    //언어가 아직 default 이면 English 로 초기화
                    if (IniReadValue(CommonSession, "Language") == "default")
                    {
                        // Fallback when neither Install.ini nor an earlier run set a concrete
                        // language.
                        IniWriteValue(CommonSession, "Language", "English");
                    }

                    // Gives up ownership and then takes it again, waiting at most 10 seconds.
                    InitializedMutex.ReleaseMutex();
                    InitializedMutex.WaitOne(10000);
                }
            }
            catch (Exception E)
            {
                Trace.WriteLine(String.Format("SolralixInfoManager bNew = {0} Mes = {1}\n", bNew, E.Message));
                InitializedMutex.ReleaseMutex();
            }
        }

        #region INIT 입출력(IniReadValue, IniWriteValue)



        /// <summary>
        /// 설정을 쓰는 역할
        /// </summary>
        /// <param name="Section"> 섹션</param>
        /// <param name="Key">키</param>
        /// <param name="Value">Value</param>
        public static void IniWriteValue(string Section, string Key, string Value)
        {
            // Writes to MSInfo.ini under the Config folder.
            WritePrivateProfileString(Section, Key, Value, SolralixInfoPath);
        }

        /// <summary>
        /// 설정을 쓰는 역할
        /// </summary>
        /// <param name="Section"> 섹션</param>
        /// <param name="Key">키</param>
        /// <param name="Value">Value</param>
        /// <param name="avsPath">파일명</param>
        public static void IniWriteValue(string Section, string Key, string Value, string avsPath)
        {
            WritePrivateProfileString(Section, Key, Value, avsPath);
        }

        /// <summary>
        /// MSInfo.ini 파일의 Stirng을 읽는 역할을 합니다
        /// </summary>
        /// <returns> String  ex. OK, NOK </returns>
        public static string IniReadValue(string Section, string Key)
        {
            // A missing key or file gives "", the default passed below. Values longer than 1999
            // characters are cut, because the buffer also holds the terminating null.
            StringBuilder value = new StringBuilder(2000);
            GetPrivateProfileString(Section, Key, "", value, 2000, SolralixInfoPath);
            return value.ToString();
        }

        /// <summary>
        /// 지정한 ini 파일의 Stirng을 읽는 역할을 합니다
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="avsPath"></param>
        /// <returns></returns>
        public static string IniReadValue(string Section, string Key, string avsPath)
        {
            StringBuilder value = new StringBuilder(2000);
            GetPrivateProfileString(Section, Key, "", value, 2000, avsPath);
            return value.ToString();
        }

        #endregion

        #region Win32 API함수

        /// <summary>
        /// Inin파일을 읽기위한 함수
        /// </summary>
        /// <param name="section">세션</param>
        /// <param name="key">키</param>
        /// <param name="def">Default Value</param>
        /// <param name="retVal">Parameter로 돌리며 String을 Set 하여준다</param>
        /// <param name="size">retVal의 길이</param>
        /// <param name="filePath">읽을 파일의 전체 경로</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(
              string section,     //Ini 섹션 명
              string key,          //Ini 키
              string def,          //Default 값
              StringBuilder retVal,//리턴 값
              int size,            //리턴 값 버퍼의 사이스
              string filePath);    //ini 파일이 있는 위치

        /// <summary>
        /// Ini파일을 쓰기위한 Win32 API함수
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(
          string section,      //Ini 섹션 명
          string key,			   // Ini 키
          string val,			   // 입력하려는 벨류값
          string filePath);	   // Ini파일이 있는 경로

        #endregion

        public static string ConfigPath { get { return Path + @"Config"; } }

        public static string SolralixInfoPath { get { return Path + @"Config\MSInfo.ini"; } }

        public static string InstallPath { get { return Path + @"Config\Install.ini"; } }
        public static string NICInfoPath { get { return Path + @"Config\NICInfo.ini"; } }
        public static string XnsPath { get { return Path + @"Config\xns.reg"; } }
        /// <summary>
        /// Returns 0 for null or unparsable text. Parsing uses the current culture, so "1.5" and
        /// "1,5" may read differently depending on the system locale.
        /// </summary>
        public static double ToDouble(string value)
        {
            double ret = 0;
            double.TryParse(value, out ret);
            return ret;
        }

    }
}
