/*
 * Gathers Win32 message, style and flag constants, P/Invoke declarations for user32, kernel32 and
 * winmm, the structs they marshal, and a few static helpers. GetScrollRHorz reads a window's
 * horizontal scroll range. ScrollH sends LVM_SCROLL to a list view. GetTickDiff measures the gap
 * between two GetTickCount readings across the 32-bit wrap. Struct fields must stay in native
 * order, because the imports pass the structs to Windows by reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CommonLib
{
	public class Win32API
	{
		/// <summary>
		/// Sending WM_NCLBUTTONDOWN with HT_CAPTION after ReleaseCapture makes Windows handle a
		/// mouse press as if it were on the title bar, which starts a window drag.
		/// </summary>
		public const int	WM_NCLBUTTONDOWN		= 0x00A1;
		public const int	HT_CAPTION				= 0x0002;
		/// <summary>
		/// Show commands for ShowWindow's nCmdShow; SW_SHOWMAXIMIZED and SW_MAXIMIZE share the
		/// value 3.
		/// </summary>
		public const int	SW_NORMAL				= 1;
		public const int	SW_SHOWMINIMIZED		= 2;
		public const int	SW_SHOWMAXIMIZED		= 3;
		public const int	SW_MAXIMIZE				= 3;
		public const int	SW_MINIMIZE				= 6;
		public const int	WM_LBUTTONDBLCLK		= 0x0203;	//for Maximize when double click
		/// <summary>
		/// It is declared before LVM_FIRST, which C# constants allow because their order in a class
		/// does not matter; it evaluates to 0x1036.
		/// </summary>
		public const int	LVM_SETEXTENDEDLISTVIEWSTYLE = LVM_FIRST + 54; //(0x1000 + 54)
		public const int	LVS_EX_SUBITEMIMAGES	= 0x0002;	//for sub item image
		public const int	LVM_FIRST				= 0x1000;	//use for listview highlight item up down issue
		/// <summary>
		/// List-view messages are offsets from LVM_FIRST: LVM_SCROLL is 0x1014, LVM_SETITEM 0x104C,
		/// LVM_GETITEM 0x1005 and LVM_GETHEADER 0x101F.
		/// </summary>
		public const int	LVM_SCROLL				= (LVM_FIRST + 20);
		public const int	LVM_SETITEM				= (LVM_FIRST + 76);
		public const int	LVM_GETITEM				= (LVM_FIRST + 5);
		/// <summary>
		/// LVIF_* bits go into LVITEM.mask and tell Windows which LVITEM fields to read or fill;
		/// for example, LVIF_TEXT | LVIF_IMAGE = 0x0003.
		/// </summary>
		public const int	LVIF_TEXT				= 0x0001;
		public const int	LVIF_IMAGE				= 0x0002;
		public const int	LVIF_PARAM				= 0x0004;
		public const int	LVIF_STATE				= 0x0008;
		public const int	LVIF_INDENT				= 0x0010;
		public const int	LVIF_NORECOMPUTE		= 0x0800;
		/// <summary>
		/// SB_LINEUP and SB_LINEDOWN are WM_VSCROLL wParam codes. SB_VERT and SB_HORZ choose the
		/// bar for GetScrollPos, GetScrollInfo and GetScrollRange. Both pairs reuse the values 0
		/// and 1.
		/// </summary>
		public const int	SB_LINEUP				= 0;
		public const int	SB_LINEDOWN				= 1;
		public const int	WM_VSCROLL				= 0x0115; //Windows Message Constants
		public const int	SB_VERT					= 1;
		public const int	SB_HORZ					= 0;
		/// <summary>
		/// Notification codes count down from LVN_FIRST, so LVN_BEGINSCROLL is -100 - 80 = -180.
		/// </summary>
		public const int	LVN_FIRST				= -100; //(0U-100U)
		public const int	LVN_BEGINSCROLL			= (LVN_FIRST - 80);
		public const int	WM_KEYDOWN				= 0x0100;
		public const int	SIF_RANGE				= 0x0001;
		public const int	SIF_PAGE				= 0x0002;
		public const int	SIF_POS					= 0x0004;
		public const int	SIF_DISABLENOSCROLL		= 0x0008;
		public const int	SIF_TRACKPOS			= 0x0010;
		/// <summary>
		/// The SIF bits are distinct, so adding them equals OR-ing them: 1 + 2 + 4 + 16 = 23
		/// (0x17). SIF_DISABLENOSCROLL is left out.
		/// </summary>
		public const int	SIF_ALL					= (SIF_RANGE + SIF_PAGE + SIF_POS + SIF_TRACKPOS);
		public const int	LVS_EX_TRACKSELECT		= 0x00000008;
		public const int	LVS_SHAREIMAGELISTS		= 0x0040;
		/// <summary>
		/// WA_* values arrive in the low word of WM_ACTIVATE's wParam.
		/// </summary>
		public const int	WA_INACTIVE				= 0;
		public const int	WA_ACTIVE				= 1;
		public const int	WA_CLICKACTIVE			= 2;
		public const int	WM_ACTIVATE				= 0x0006;
		public const int	WM_ACTIVATEAPP			= 0x001C;
		public const int	WM_MOUSEMOVE			= 0x0200;
		public const int	WM_MOVE					= 0x0003;
		public const int	WM_LBUTTONUP			= 0x0202;
		/// <summary>
		/// Window handles cannot be C# constants, so the HWND_* insert-after values for
		/// SetWindowPos are static fields. They are not readonly, so an assignment anywhere changes
		/// them for every caller.
		/// </summary>
		public static IntPtr HWND_TOP				= IntPtr.Zero;
		public static IntPtr HWND_TOPMOST			= new IntPtr(-1);
		public static IntPtr HWND_NOTOPMOST			= new IntPtr(-2);
		/// <summary>
		/// SWP_NOSIZE is a uint and goes straight into SetWindowPos flags. SWP_SHOWWINDOW below is
		/// an int and needs a cast.
		/// </summary>
		public static uint   SWP_NOSIZE				= 0x0001;
		public const int	LVM_GETHEADER			= (LVM_FIRST + 31);
	
		/// <summary>
		/// Flags for mouse_event's dwFlags, combined by OR; for example, LBDOWN | LBUP = 0x6
		/// presses and releases the left button in one call. With WHEEL, dwData carries the wheel
		/// amount.
		/// </summary>
		public const uint	LBDOWN		= 0x2;
		public const uint	LBUP		= 0x4;
		public const uint	RBDOWN		= 0x8;
		public const uint	RBUP		= 0x10;
		public const uint	MBDOWN		= 0x20;
		public const uint	MBUP		= 0x40;
		public const uint	WHEEL		= 0x0800;

		public const int	SWP_SHOWWINDOW				= 0x0040;				// window未表示時、表示する
		/// <summary>
		/// Passed as uAction to SystemParametersInfo, which then writes a nonzero value into
		/// lpvParam while a screen saver is running.
		/// </summary>
		public const int	SPI_GETSCREENSAVERRUNNING   = 114;  

		[DllImport("kernel32.dll", EntryPoint="GetLastError", CallingConvention = CallingConvention.Cdecl)]
		public static extern int GetLastError();

		/// <summary>
		/// Returns milliseconds since boot as a 32-bit value that wraps about every 49.7 days; take
		/// differences with GetTickDiff.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="GetTickCount", CallingConvention = CallingConvention.Cdecl)]
		public static extern uint GetTickCount();

		//格キー状態の判定
		[DllImport("User32.dll", EntryPoint="GetKeyState")]
		public static extern short GetKeyState(int keyCode);

		//カーソル位置の設定
		[DllImport("User32.dll", EntryPoint="SetCursorPos")]
		public static extern int SetCursorPos(int x,int y);

		//クリックイベント発生
		[DllImport("User32.dll", EntryPoint="mouse_event")]
		public static extern void mouse_event(uint dwFlags,uint dx,uint dy,int dwData,int dwExtraInfo);

		// 指定したWindowを移動する
		[DllImport("user32.dll")]
		public static extern bool MoveWindow(IntPtr hWnd, int x ,int y, int cx,int cy,bool repaint);

		/// <summary>
		/// Two SendMessage overloads bind to the same user32 export. This one takes 32-bit
		/// parameters; the IntPtr one below is the one ScrollH resolves to.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, Int32 wParam, Int32 lParam);

		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		/// <summary>
		/// HandleRef keeps the owning object alive until the call returns, and the window's screen
		/// rectangle is written into RECT.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(HandleRef hwnd, out RECT lpRect);	

		/// <summary>
		/// Sequential layout puts the four ints in the order GetWindowRect writes them. Right and
		/// Bottom are edges, so the width is Right - Left.
		/// </summary>
		[StructLayout(LayoutKind.Sequential), Serializable()]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		[DllImport("user32")]
		public static extern IntPtr SendMessage(IntPtr Handle, Int32 msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Marshals LVITEM by reference so Windows can read and fill it. CharSet.Auto here and on
		/// LVITEM keeps pszText's character width in agreement.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessageLVI(IntPtr hWnd, int msg, int wParam, ref LVITEM lvi);

		[DllImport("user32")]
		public static extern int GetScrollPos(IntPtr Handle, int nBar);

		[DllImport("User32.dll", SetLastError = true)]
		public static extern bool GetScrollInfo(IntPtr hWnd, Int32 fnBar, ref SCROLLINFO info);

		[DllImport("user32")]
		public static extern bool GetScrollRange(IntPtr Handle, int nBar, ref IntPtr min, ref IntPtr max);

		/// <summary>
		/// Fills min and max with the horizontal scroll range of the given window and returns false
		/// if the call fails.
		/// </summary>
		public static bool GetScrollRHorz(IntPtr listhandle, ref IntPtr min, ref IntPtr max)
		{
			return Win32API.GetScrollRange(listhandle, SB_HORZ, ref min, ref max);
		}

		/// <summary>
		/// LVM_SCROLL takes the horizontal amount in wParam and the vertical amount in lParam.
		/// Passing zero there scrolls the list view sideways only, and negative values scroll left.
		/// </summary>
		public static void ScrollH(IntPtr listhandle, int pixelsToScroll){
			SendMessage(listhandle, LVM_SCROLL, new IntPtr(pixelsToScroll), IntPtr.Zero);
		}

		/// <summary>
		/// Field order must match the native item structure. Callers set mask with LVIF_* bits,
		/// plus iItem and iSubItem to pick the cell, before sending LVM_GETITEM or LVM_SETITEM
		/// through SendMessageLVI.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct LVITEM
		{
			public int mask;
			public int iItem;
			public int iSubItem;
			public int state;
			public int stateMask;
			[MarshalAs(UnmanagedType.LPTStr)]
			public String pszText;
			public int cchTextMax;
			public int iImage;
			public IntPtr lParam;
			public int ilndent;
			public int iGroupId;
			public int cColumns;
			public int puColumns;
		};

		/// <summary>
		/// Before calling GetScrollInfo, set cbSize to Marshal.SizeOf of this struct (seven ints,
		/// 28 bytes) and set fMask to the SIF_* bits wanted; only the fields named in fMask are
		/// filled.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SCROLLINFO
		{
			public int cbSize;
			public int fMask;
			public int nMin;
			public int nMax;
			public int nPage;
			public int nPos;
			public int nTrackPos;
		}

		/// <summary>
		/// When nCur is below nPre, the counter is taken to have wrapped. For example, nPre =
		/// 0xFFFFFFF0 and nCur = 0x10 give 0xFFFFFFFF - 0xFFFFFFF0 + 0x10 = 15 + 16 = 31. Equal
		/// inputs give 0.
		/// </summary>
		public static uint GetTickDiff(uint nPre, uint nCur)
		{
			if (nCur >= nPre){
				return (nCur - nPre);
			}
			else{
				return uint.MaxValue - nPre + nCur;
			}
		}

		public enum Platform 
		{
			X86 = 0,
			X64 = 1,
			IA64 = 2,
			Unknown = 3
		}

		// define PlaySound flags
		[Flags()]
			public enum PlaySoundFlags : int
		{
			/// <summary>
			/// Flags combine by OR; for example, SND_FILENAME | SND_ASYNC = 0x00020001 plays a file
			/// and returns at once.
			/// </summary>
			SND_SYNC = 0x0000,  // play synchronously (default)
			SND_ASYNC = 0x0001,  // play asynchronously
			SND_NODEFAULT = 0x0002,  // silence (!default) if sound not found
			SND_LOOP = 0x0008,  // loop the sound until next sndPlaySound
			SND_NOSTOP = 0x0010,  // don't stop any currently playing sound
			SND_NOWAIT = 0x00002000, // don't wait if the driver is busy
			SND_FILENAME = 0x00020000, // name is file name
			SND_RESOURCE = 0x00040004,  // name is resource name or atom
		}

		// declare PlaySound external function
		[DllImport("winmm.DLL", CharSet = CharSet.Unicode, SetLastError = true, ThrowOnUnmappableChar = true)]
		public static extern bool PlaySound(string szSound, IntPtr hMod, PlaySoundFlags flags);

		/// <summary>
		/// flags takes SWP_* values; with SWP_NOSIZE the width and height arguments are ignored and
		/// the current size is kept.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern void SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int X, int Y, int width, int height, uint flags);

		[DllImport("user32.dll")]
		public static extern bool SetWindowText(IntPtr hWnd, String lpString);

		/// <summary>
		/// Returns nonzero on success. The three counts are in bytes, and the first reflects any
		/// per-user quota, so it can be lower than the total free bytes.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern Int32 GetDiskFreeSpaceEx(string lpDirectoryName,out ulong lpFreeBytesAvailable,out ulong lpTotalNumberOfBytes,			out ulong lpTotalNumberOfFreeBytes);

		[DllImport("user32.dll")]
		public static extern int BringWindowToTop(IntPtr hwnd);

		[DllImport("user32.dll")]
		public static extern void SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int SystemParametersInfo(
			int uAction,
			int uParam,
			ref int lpvParam,
			int fuWinIni);

		/// <summary>
		/// Passing false turns off WOW64 file-system redirection for the calling thread, so a
		/// 32-bit process sees the real System32; passing true turns it back on.
		/// </summary>
		[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall)]
		public static extern bool Wow64EnableWow64FsRedirection(
			bool Wow64FsEnableRedirection);

		[DllImport("kernel32.dll")]
		public static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

		/// <summary>
		/// Unlike GetSystemInfo, it reports the machine's own processor architecture, even inside a
		/// 32-bit process on 64-bit Windows.
		/// </summary>
		[DllImport("kernel32.dll")]
		public static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

		/// <summary>
		/// No StructLayout is given, and a C# struct then defaults to sequential layout, the order
		/// the imports depend on. The IntPtr and UIntPtr fields change size with the process
		/// bitness.
		/// </summary>
		public struct SYSTEM_INFO {
			public ushort wProcessorArchitecture;
			public ushort wReserved;
			public uint dwPageSize;
			public IntPtr lpMinimumApplicationAddress;
			public IntPtr lpMaximumApplicationAddress;
			public UIntPtr dwActiveProcessorMask;
			public uint dwNumberOfProcessors;
			public uint dwProcessorType;
			public uint dwAllocationGranularity;
			public ushort wProcessorLevel;
			public ushort wProcessorRevision;
		}

		/// <summary>
		/// Compare SYSTEM_INFO.wProcessorArchitecture against these; other values can occur and
		/// match none of them.
		/// </summary>
		public const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
		public const ushort PROCESSOR_ARCHITECTURE_IA64 = 6;
		public const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
		public const ushort PROCESSOR_ARCHITECTURE_UNKNOWN = 0xffff;
	}
}
