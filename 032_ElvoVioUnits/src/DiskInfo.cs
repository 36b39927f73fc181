using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 저장 공간 정보
	[Serializable]
	public class DiskInfo : BaseObj
	{
		public DRIVE_TYPE			m_nDriveType;		// 디스크 타입
		public string				m_strName;		// 디스크 이름
		public string				m_strVolumeName;	// 볼륨 이름
		/// <summary>
		/// The three sizes are set separately. Nothing here makes total equal free plus used, so
		/// check all three when reading them.
		/// </summary>
		public ulong				m_nFreeSpace;	// 디스크 여유 공간
		public ulong				m_nUsedSpace;	// 디스크 사용된 공간
		public ulong				m_nTotalSpace;	// 디스크 전체 공간
		public DISK_STATUS			m_nDiskStatus;		// 디스크의 상태
		public FORMAT_STATUS 		m_nFormatStatus;		// 디스크의 포멧 상태
		/// <summary>
		/// Percentage of the format done, meant to run 0 to 100 while m_nFormatStatus shows a
		/// format in progress.
		/// </summary>
		public int					m_nFormatRate;		// 디스크 포멧 진행퍼센트
		public int					m_nDoFormat;
		public uint					m_nStorageUID;		// 디스크가 속해있는 스토리지 UID
		public string				m_strDeviceID;		// 디스크의 ID
		public uint					m_nWriteBandwidth;	// 저장 대역폭(Mega Bit)
		public DISPLAY_OPTION		m_nDisplayOption;	// 디스플레이 처리유형 0:경고 1:정보
	
		/// <summary>
		/// m_nStorageUID is left at 0. A new disk reads as released, already formatted, 0% done,
		/// and of unknown drive type.
		/// </summary>
		public DiskInfo()
		{
			m_nDriveType = DRIVE_TYPE.UNKNOWN;
			m_strName = "";
			m_strVolumeName = "";
			m_nFreeSpace = 0;
			m_nUsedSpace = 0;
			m_nTotalSpace = 0;
			m_nDiskStatus = DISK_STATUS.RELEASE;
			m_nFormatStatus = FORMAT_STATUS.FORMATTED;
			m_nFormatRate = 0;
			m_nDoFormat = 0;
			m_strDeviceID = "";
			m_nWriteBandwidth = 0;	
			// Defaults to the write-bandwidth warning, the "0: warning" case in the field comment.
			m_nDisplayOption = DISPLAY_OPTION.WARNING_WRITE_BANDWIDTH_EXCEED;	
		}
	};
}
