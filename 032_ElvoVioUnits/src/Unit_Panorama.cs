/*
 * Panorama request and response, each keyed by a 10-byte OID. The response adds a creation time
 * string, empty by default.
 */
using System;
using CommonLib;

namespace ElvoVio.Units
{
	[Serializable]
	public class PanoramaReq : BaseObj
	{
		public byte[]			m_byteOID;
		
		public PanoramaReq()
		{
			m_byteOID = new byte[10];
		}	
	}
	[Serializable]
	public class PanoramaRes : BaseObj
	{
		public byte[]			m_byteOID;
		public string			m_strCreateTime;
		
		public PanoramaRes()
		{
			m_byteOID = new byte[10];
			m_strCreateTime = "";
		}	
	}
}
