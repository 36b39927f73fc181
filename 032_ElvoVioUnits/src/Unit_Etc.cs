/*
 * Two serializable messages: a settings-file import and session data pairing one session ID and
 * client type with a list of session IDs.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
	// 설정파일 import
	[Serializable]
	public class ConfgImport : BaseObj
	{
		public byte[]				m_byteOID;			// 설정파일 OID
		public string			m_strFileName;		// 설정파일 경로
		public int				m_nFileSize;
		public CFG_IMPORT_TYPE 	m_CfgImportType;

		public ConfgImport()
		{
			// The OID starts as ten zero bytes.
			m_byteOID = new byte[10];
			m_strFileName = "";
			m_nFileSize = 0;
			m_CfgImportType = CFG_IMPORT_TYPE.NONE;
		}
	}
	
	// Session 정보
	[Serializable]
	public class SessionInfo : BaseObj
	{
		/// <summary>
		/// Starts empty; it is kept apart from the single m_sessionID below.
		/// </summary>
		public System.Collections.Generic.List<UInt32> m_lstSessionID;
		
		public uint				m_sessionID;				// Session ID
		public CLIENT_TYPE		m_clientType;				// Session 연결 타입

		public SessionInfo()
		{
			m_lstSessionID = new System.Collections.Generic.List<UInt32>();
			m_sessionID = 0;
			m_clientType = CLIENT_TYPE.NONE;
		}	
	};
}
