/*
 * Serializable record describing one window: its text fields, type and ID, native handle, control
 * ID, bStatus, position, size, z-order and isIcon. ToString lists every field except nWinUnitType,
 * and Copy is a shallow clone.
 */
using System;
using System.Net.Sockets;

namespace CommonLib
{
	[Serializable()]
	public class WINUNIT : BaseObj
	{
		/// <summary>
		/// ByValTStr with SizeConst fixes an inline character buffer when marshalled. Longer
		/// strings are cut to 63 characters (254 for strPath) to leave room for the terminator.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(
			 System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=64)]
		public string strWindowTitle = "";
		[System.Runtime.InteropServices.MarshalAs(
			 System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=64)]
		public string strNaming = "";
		public WIN_UNIT_TYPE nWinUnitType;
		public uint nWinUnitUID;
		[System.Runtime.InteropServices.MarshalAs(
			 System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=255)]
		public string strPath = "";
		public UInt64 nhandle;
		public uint controlID;
		public bool bStatus;
		public int nX;
		public int nY;
		public uint nWidth;
		public uint nHeight;
		public uint nzOrder;
		public bool isIcon;

		//For Debug
		public override string ToString()
		{
			return string.Format("nWinUnitUID({0}), strWindowTitle({1}), strNaming({2}), nhandle({3}), controlID({4}), bStatus({5}), nX({6}), nY({7}), nWidth({8}), nHeight({9}), nzOrder({10}), isIcon({11}), strPath({12})",
				nWinUnitUID, strWindowTitle, strNaming, nhandle, controlID, bStatus, nX, nY, nWidth, nHeight, nzOrder, isIcon, strPath);	
		}

		public WINUNIT Copy()
		{
		return (WINUNIT) this.MemberwiseClone();
		}
	}//WINUNIT
}
