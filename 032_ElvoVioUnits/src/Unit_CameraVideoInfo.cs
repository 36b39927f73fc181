using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;

namespace ElvoVio.Units
{
	/// <summary>
	/// Describes a video setting change for one camera. The values apply only when the change type
	/// is VIDEO_CHANGED.
	/// </summary>
	[Serializable]
	public class CameraVideoInfo : BaseObj
	{
		public uint					m_nUID;			// 카메라 uid
		public VIDEO_CHANGE_TYPE	m_ChangedType;	// REASON 의 값이 type이 VIDEO_CHANGED일때 유효.
		public CODEC_TYPE			m_CodecType;	// 변경될 비디오 코덱 정보
		public ushort				m_Quality;		// 변경될 Kbps 정보
		public ushort				m_Compression;	// 변경될 포멧 정보
		public ushort				m_FrameRate;	// 변경될 FPS 정보
		public CameraResolution		m_Resolution;
		
		public CameraVideoInfo()
		{
			// Created up front so m_Resolution is never null on a new object.
			m_Resolution = new CameraResolution();
		}	
	};
	
	// 특정 코덱에 대한 프레임 정보
	[Serializable]
	public class CodecInfo : BaseObj
	{
		/// <summary>
		/// Valid IDs start at 1, so 0 means the codec was never filled in.
		/// </summary>
		public ushort				m_nCodecID;	// 코덱 아이디 ( 1 이상 )
		public VIDEO_CHANGE_TYPE	m_ChangedType;	// REASON 의 값이 type이 VIDEO_CHANGED일때 유효.
		public CODEC_TYPE			m_CodecType;	// 코덱 타입
		
		/// <summary>
		/// Each Count/Value pair is set on its own. Nothing here ties a count to the length of the
		/// matching list.
		/// </summary>
		public ushort				m_nQualityCount;	// 전송비율 표시 개수
		public ushort				m_nQualityValue;	// 전송비율 표시값

		public ushort				m_nCompressionCount;	// 압축포맷 표시 개수
		public ushort				m_nCompressionValue;	// 압축포맷 표시값

		public ushort				m_nFrameRateCount;	// 프레임 표시 개수
		public ushort				m_nFrameRateValue;	// 프레임 표시값
		
		public ushort				m_nResolutionCount;	// 해상도 표시 개수
		public ushort				m_nResolutionValue;	// 해상도 표시값

		/// <summary>
		/// Both lists start empty, not null, so they can be added to straight away.
		/// </summary>
		public List<UInt16>			m_lstFrameRateInfo;		// 가변적인 프로임 정보
		
		public List<CameraResolution>  m_lstResolutionInfo;	//  가변적인 해상도 정보
		
		public CodecInfo()
		{
			m_lstFrameRateInfo = new List<UInt16>();	
			m_lstResolutionInfo = new List<CameraResolution>();
		}	
	};

	// 가변적인 코덱의 정보
	[Serializable]
	public class VideoGetInfo : BaseObj
	{
		public uint					m_nUID;				// 카메라 uid
		/// <summary>
		/// Set separately from m_lstCodecInfo. A reader should not assume it equals the list's
		/// Count.
		/// </summary>
		public ushort				m_nCodecCount;		// 코덱의 개수
		/// <summary>
		/// Meant to match the m_nCodecID of one entry in m_lstCodecInfo.
		/// </summary>
		public ushort				m_nCurrentCodecID;	// 현재 코덱 ID
		
		public List<CodecInfo>		m_lstCodecInfo;		// 코덱 리스트
		
		public VideoGetInfo()
		{
			m_lstCodecInfo = new List<CodecInfo>();
		}	
	};
}
