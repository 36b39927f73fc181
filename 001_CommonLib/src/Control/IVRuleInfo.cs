/*
 * Holds the virtual-line rule settings: line and area rules, each with a polygon of points, plus a
 * full-view rule, two size-filter entries and a sensitivity step. The constructor creates every
 * nested object, so callers can read m_arrSizeObj[0] and [1], m_FullObj and m_Sensitivity without
 * null checks. Copy gives a duplicate with its own three rule lists.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
	[Serializable]
	public class IVRuleInfo : BaseCtrl
	{
		//////////////////////////////////////////////////////////////////////////
		// 가상선 설정하는 단계 설정 명령어
		//////////////////////////////////////////////////////////////////////////
		public enum IV_RULE_TYPE
		{
			NONE				=	0,		
			IV_RULE_LINE		=	1,
			IV_RULE_AREA		=	2,
			IV_RULE_FULL		=	3,
			IV_RULE_SIZEFILTER	=	4,
		};
	
		public uint				m_nCommand;
		public bool				m_bActivated;
		public bool				m_bFullViewSet;
		public bool				m_bSizeFilterSet;
		public List<RuleObject>		m_lstLineObj;

		public List<RuleObject>	m_lstAreaObj;
		/// <summary>
		/// Created by its field initializer, not by the constructor. Copy still gives the duplicate
		/// its own list.
		/// </summary>
		public List<RuleObject>	m_lstMotionObj = new List<RuleObject>();
		public RuleSizeObject[]	m_arrSizeObj;
		public RuleFullObject	m_FullObj;
		public RuleSensitivity	m_Sensitivity;
		
		/// <summary>A copy whose rule lists can change without touching this one.</summary>
		public IVRuleInfo Copy()
		{
			IVRuleInfo info = (IVRuleInfo)MemberwiseClone();
			// MemberwiseClone copies references, so without these three lines both objects would
			// add to and remove from the same lists. The RuleObject items, m_arrSizeObj, m_FullObj
			// and m_Sensitivity stay shared.
			info.m_lstLineObj = new List<RuleObject>(m_lstLineObj);
			info.m_lstAreaObj = new List<RuleObject>(m_lstAreaObj);
			info.m_lstMotionObj = new List<RuleObject>(m_lstMotionObj);
			return info;
		}

		public IVRuleInfo()
		{
			m_nCommand = 0;

			m_bFullViewSet = false;
			m_bSizeFilterSet = false;

			m_lstLineObj = new List<RuleObject>();
			m_lstAreaObj = new List<RuleObject>();
			
			// Fixed at two entries. The loop below fills both, so neither slot is null.
			m_arrSizeObj = new RuleSizeObject[2];
			 
			for(int x=0; x<m_arrSizeObj.Length; x++)m_arrSizeObj[x] = new RuleSizeObject();

			m_FullObj = new RuleFullObject();
			m_Sensitivity = new RuleSensitivity();

		}
		public class POINT
		{
			public int m_nX;
			public int m_nY;
			
			public POINT()
			{
				m_nX = 0;
				m_nY = 0;
			}
		};
		public class RuleObject
		{
			public bool				m_bEnable;
			public int				m_nID;
			public IV_RULE_TYPE		m_nType;
			public int[]			m_arrStatus;
			
			public List<POINT>		m_lstPoint;	// 폴리곤 좌표
			
			public RuleObject()
			{
				m_bEnable = false;
				
				m_nID = 0;

				m_nType = IV_RULE_TYPE.NONE;

				// Each line or area rule has four status slots. The full-view rule has three.
				m_arrStatus = new int[4];
				
				m_lstPoint = new List<POINT>();
			}
		};
		
		public class RuleFullObject
		{
			public bool				m_bEnable;
			public IV_RULE_TYPE		m_nType;
			public int[]			m_arrStatus;
			
			public RuleFullObject()
			{
				m_bEnable = false;

				m_nType = IV_RULE_TYPE.NONE;

				m_arrStatus = new int[3];
			}
		};

		public class RuleSizeObject
		{
			public bool				m_bEnable;
			public IV_RULE_TYPE		m_nType;

			public int				m_nSizeFilterType;
			public int				m_nBlobWidth;
			public int				m_nBlobHeight;
			
			public RuleSizeObject()
			{
				m_bEnable = false;
				
				m_nType = IV_RULE_TYPE.NONE;

				m_nSizeFilterType = 0;
				m_nBlobWidth = 0;
				m_nBlobHeight = 0;
				
			}
		};
		public class RuleSensitivity
		{
			public int				m_nStep;
			
			public RuleSensitivity()
			{
				// A new rule starts at step 3.
				m_nStep = 3;	// 500ms ~ 2000ms (500단위)
			}
		};
	};
}
