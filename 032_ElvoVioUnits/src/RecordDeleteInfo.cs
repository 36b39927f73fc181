/*
 * Carries a request to delete one camera's record files, by UID, 10-byte OID, date and delete
 * type.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 기록 파일 삭제
	[Serializable]
	public class RecordDeleteInfo : BaseObj
	{
		public uint					m_nCameraUID;
		public byte[]				m_byteCameraOID;
		public DateTime				m_tDate;
		public RECORD_DELETE_TYPE	m_deleteType;
		
		public RecordDeleteInfo()
		{
			m_nCameraUID = 0;
			m_byteCameraOID = new byte[10];
			// Defaults to the current UTC time.
			m_tDate = DateTime.UtcNow;
			m_deleteType = RECORD_DELETE_TYPE.NONE;
		}	
	};
}
