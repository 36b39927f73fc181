/*
 * Keeps a list of ports in an INI file through the Win32 profile-string functions, one port per
 * numbered section "0", "1", … under the key "port". Reads stop at the first missing section, so
 * the list must stay gap-free: DeletePort shifts later entries down one slot, and AddRegistredPort
 * writes right after the last one. At most 50 sections are scanned.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace DllVmdViewMan
{
  public class IPWallInfo
  {		/// <summary>
		/// Unmanaged 함수 획득
		/// </summary>
		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

    private static readonly string iniFilePath = ".\\IPWallInfo.ini";
    private static readonly int maximumVMDCount = 50;


		/// <param name="Section">Section Name</param>
		/// <param name="Key">Key Name</param>
		public static string GetIniValue(string Section, string Key)
		{
			// Values longer than the 255-character buffer are cut off; the empty default makes a
			// missing key come back as an empty string, which the loops below treat as the end of
			// the list.
			System.Text.StringBuilder stb = new System.Text.StringBuilder(255);
			GetPrivateProfileString(Section, Key, "", stb, 255, iniFilePath);
			return stb.ToString();
		}

    /// <param name="Section">Section Name</param>
    /// <param name="Key">Key Name</param>
    /// <param name="Value">해당 Key 값에 할당하고자 하는 값</param>
    public static void SetIniValue(string Section, string Key, string Value)
    {
      WritePrivateProfileString(Section, Key, Value, iniFilePath);
    }


    //포트 정보를 INI 파일에서 가져온다
    public static ArrayList GetRegistredPorts()
    {
      // Holds the port strings as read, in section order; e.g. sections 0=9000 and 1=9001 with no
      // section 2 give ["9000","9001"].
      ArrayList observers = new ArrayList();

      string strPort;

      for (int i = 0; i < maximumVMDCount; i++)
      {
        strPort = IPWallInfo.GetIniValue(i.ToString(), "port");
        if (strPort != string.Empty)
        {
          observers.Add(strPort);
        }
        else break;
      }

      return observers;
    }

    public static bool DeletePort(int port)
    {
      bool portExists=false;

      ArrayList ObserversArrayList = GetRegistredPorts();
      // Index of the removed slot, then of the next slot to refill; it stays -1 until the port is
      // found.
      int start_power_order = -1;

      for (int i = 0; i < ObserversArrayList.Count; i++)
      {
        // After a match, each later port moves down one section; e.g. deleting B from [A,B,C]
        // removes section 1, rewrites section 1 as C, then removes section 2.
        if (start_power_order > -1)
        {
          SetIniValue((start_power_order++).ToString(), "port", Convert.ToInt32(ObserversArrayList[i]).ToString());
          if (start_power_order == ObserversArrayList.Count - 1)
          {
            // A null key deletes the whole section, dropping the last slot, whose port now sits
            // one section lower.
            SetIniValue(start_power_order.ToString(), null, null);
          }
        }

        if (Convert.ToInt32(ObserversArrayList[i]) == port)
        {
          SetIniValue(i.ToString(), null, null);
          start_power_order = i;
          portExists = true;
        }
      }
      return portExists;
    }

    //포트 번호를 INI 파일에 등록한다
    public static bool AddRegistredPort(int port)
    {
      // ObserversArrayList저장.
      ArrayList ObserversArrayList = new ArrayList();

      string strPort;

      // Counts the filled sections so the new port lands right after them; e.g. with sections 0
      // and 1 filled it goes into section 2.
      for (int i = 0; i < maximumVMDCount; i++)
      {
        strPort = IPWallInfo.GetIniValue(i.ToString(), "port");
        if (strPort != string.Empty)
        {
          ObserversArrayList.Add(port);
        }
        else break;
      }

      IPWallInfo.SetIniValue((ObserversArrayList.Count).ToString(), "port", port.ToString());

      return false;
    }

  }
}
