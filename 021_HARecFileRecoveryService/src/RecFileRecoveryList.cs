using System;
using System.IO;
using System.ServiceProcess;
using System.Timers;
using System.Net.Sockets;
using System.Collections.Generic;
using HAUtility.DataDefinition;
using HAUtility;

using log4net;

namespace HARecFileRecoveryService
{
    /// <summary>
    /// 녹화파일 복구 리스트에 대한 처리 싱글톤 패턴으로 구현되었음
    /// </summary>
    [Serializable]
    public class RecFileRecoveryList
    {
        ///<summary>
        /// 싱글톤 변수
        /// </summary>
        public static readonly RecFileRecoveryList Inst = new RecFileRecoveryList();

        /// <summary>
        /// 리커버리 데이터 루트폴더
        /// </summary>
        private string rootPath;

        /// <summary>
        /// 현재 리커버리 목록의 인덱스
        /// </summary>
        private int infoIndex;
        
        /// <summary>
        /// 리커버리 정보 리스트
        /// </summary>
        private List<HAUtility.DataDefinition.RecoveryInfo> ListRecovery = new List<HAUtility.DataDefinition.RecoveryInfo>();

        /// <summary>
        /// 생성자
        /// </summary>
        public RecFileRecoveryList()
        {
            // Jobs stored as files by an earlier run are loaded here, so they are listed before
            // the first Pop.
            RefreshList();
        }

        /// <summary>
        /// 리커버리 리스트를 갱신하는 함수
        /// </summary>
        public void RefreshList()
        {
            // The index and list are reset before reloading so that Pop starts again at the first
            // entry and no file is listed twice.
            this.infoIndex = 0;
            this.ListRecovery.Clear();

            // The folder sits beside the executable, not in the working directory.
            string startPath = System.Windows.Forms.Application.StartupPath;
            this.rootPath = startPath + @"\recovery";
            if (!Directory.Exists(this.rootPath))
            {
                Directory.CreateDirectory(this.rootPath);
            }

            DirectoryInfo rootPathInfo = new DirectoryInfo(this.rootPath);
            FileInfo[] fileInfos = rootPathInfo.GetFiles();
            foreach (FileInfo file in fileInfos)
            {
                // The extension check ignores case, so ".INI" also counts. Any other file in the
                // folder is skipped.
                if (0 == String.Compare(".ini", file.Extension, true))
                {
                    // The file name is not parsed. All job data comes from the keys inside the
                    // file.
                    iniLoader INI = new iniLoader(rootPath + @"\" + file.Name);
                    RecoveryInfo info = new RecoveryInfo(INI.Get(SECTION.RECFILERECOVERY, KEY.IP),
                                                         INI.Get(SECTION.RECFILERECOVERY, KEY.STDATE),
                                                         INI.Get(SECTION.RECFILERECOVERY, KEY.ETDATE));
                    ListRecovery.Add(info);
                }
            }

        }

        /// <summary>
        /// 다음 리커버리 정보를 가져오는 함수
        /// </summary>
        /// <returns>리커버리 정보</returns>
        public RecoveryInfo Pop()
        {
            // infoIndex counts the entries already handed out. Once it reaches Count, this returns
            // null until RefreshList runs or Add appends an entry.
            if (this.ListRecovery.Count > 0 && this.ListRecovery.Count > this.infoIndex)
            {
                // This returns the current entry, then advances. After the first Pop, infoIndex is
                // 1.
                return this.ListRecovery[this.infoIndex++];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get 했던 리커버리 정보는 목록에서 제거하는 함수
        /// </summary>
        /// <returns></returns>
        public bool RemoveCurrentInfo()
        {
            if(this.infoIndex < 0) return false;
            int beforeInfoIndex = 0;
            if(this.infoIndex == 0)
            {
                beforeInfoIndex = this.infoIndex;
            }
            else
            {
                // Steps back to the entry handed out last, so the next Pop returns the entry that
                // moves into its slot. With infoIndex 2, entry 1 is removed and infoIndex becomes
                // 1.
                beforeInfoIndex = this.infoIndex = this.infoIndex - 1;
            }

            HAUtility.DataDefinition.RecoveryInfo info = this.ListRecovery[beforeInfoIndex];
            // The file is found by IP and start time, so entries with the same pair share one
            // file.
            iniLoader INI = new iniLoader(GetIniPath(info.ip, info.sDate));
            INI.RemoveFile();
            this.ListRecovery.RemoveAt(beforeInfoIndex);
            return true;
        }

        /// <summary>
        /// 리커버리가 저장되어 있는 Ini 파일을 제거하는 함수
        /// </summary>
        /// <returns>성공여부</returns>
        public bool ProcSuccess()
        {
            // An infoIndex of 0 means nothing has been handed out. Entry infoIndex - 1 is the last
            // one popped. Only its file is deleted; the entry stays in the list.
            if(this.infoIndex <= 0) return false;
            if(this.infoIndex > this.ListRecovery.Count) return false;

            HAUtility.DataDefinition.RecoveryInfo info = this.ListRecovery[this.infoIndex - 1];

            iniLoader INI = new iniLoader(GetIniPath(info.ip, info.sDate));
            INI.RemoveFile();
            return true;
        }

        /// <summary>
        /// 리커버리 데이터를 추가하는 함수
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="sTDate">시작시간</param>
        /// <param name="eTDate">종류시간</param>
        /// <param name="cause">실행이유</param>
        /// <returns>성공여부</returns>
        public bool Add(string ip, string sTDate, string eTDate, int cause = 0)
        {
            // The file is written before the entry is added. The same IP and start time overwrite
            // an existing file, but the list still gains another entry.
            iniLoader INI = new iniLoader(GetIniPath(ip, sTDate));
            INI.Set(SECTION.RECFILERECOVERY, KEY.IP, ip);
            INI.Set(SECTION.RECFILERECOVERY, KEY.STDATE, sTDate);
            INI.Set(SECTION.RECFILERECOVERY, KEY.ETDATE, eTDate);
            INI.Set(SECTION.RECFILERECOVERY, KEY.CAUSE, cause.ToString());

            RecoveryInfo info = new RecoveryInfo(ip, sTDate, eTDate);

            this.ListRecovery.Add(info);
            return true;
        }

        /// <summary>
        /// 리커버리 이유를 저장하는 함수
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="sTDate">시작날짜</param>
        /// <param name="cause">저장할 이유</param>
        /// <returns>성공여부</returns>
        public bool UpdateCAUSE(string ip, string sTDate, int cause)
        {
            iniLoader INI = new iniLoader(this.GetIniPath(ip, sTDate));
            INI.Set(SECTION.RECFILERECOVERY, KEY.CAUSE, cause.ToString()); 

            return false;
        }

        /// <summary>
        /// 리커버리 이유를 저장하는 함수
        /// </summary>
        /// <param name="index">-1이면 리스트 전체, 아니면 처리했던 인덱스 위치</param>
        /// <param name="cause">리커버리 이유</param>
        /// <returns></returns>
        public bool UpdateCAUSE(int index, int cause)
        {
            // A negative index applies the cause to every entry and every file.
            if (index < 0)
            {
                for (int i = 0; i < this.ListRecovery.Count; i++)
                {
                    this.ListRecovery[i].cause = cause;
                    iniLoader INI = new iniLoader(this.GetIniPath(this.ListRecovery[i].ip, this.ListRecovery[i].sDate));
                    INI.Set(SECTION.RECFILERECOVERY, KEY.CAUSE, cause.ToString()); 
                }
            }
            else
            {
                this.ListRecovery[index].cause = cause;
                iniLoader INI = new iniLoader(this.GetIniPath(this.ListRecovery[index].ip, this.ListRecovery[index].sDate));
                INI.Set(SECTION.RECFILERECOVERY, KEY.CAUSE, cause.ToString()); 
            }

            return true; 
        }

        /// <summary>
        /// 파일에 저장된 ini파일의 경로를 구하는 함수
        /// </summary>
        /// <param name="ip">IP</param>
        /// <param name="sTDate">시작날짜</param>
        /// <returns>ini 파일 경로</returns>
        public string GetIniPath(string ip, string sTDate)
        {
            return rootPath + @"\" + ip + "_" + sTDate + ".ini";
        }

        /// <summary>
        /// 모든 리커버리를 처리 했는지에 대한 체크 함수
        /// </summary>
        /// <returns>성공여부</returns>
        public bool IsAllProcessed()
        {
            // This also returns true for an empty list.
            if (this.infoIndex < this.ListRecovery.Count)
            {
                return false;
            }

            return true;
        }

        // 리커버리 리스트 카운트 함수
        public int GetCount()
        {
            return this.ListRecovery.Count;
        }


    }

}
