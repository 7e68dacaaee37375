using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;
using System.Windows.Forms;

namespace WindowsShell.Interop 
{
	#region PInvoke/DLL Enums
	/// <summary>
	/// dwDropEffect values used in IDropSource and IDropTarget
	/// </summary>
	[Flags]
	public enum eDROPEFFECT : int
	{
		/// <summary>
		/// No drop action performed
		/// </summary>
		eNone = 0,

		/// <summary>
		/// The data is to be copied into the dropped location
		/// </summary>
		eCopy = 1,

		/// <summary>
		/// The data is to be moved into the dropped location
		/// </summary>
		eMove = 2,

		/// <summary>
		/// a link back to the orginal data was created at the dropped location
		/// </summary>
		eLink = 4,

		/// <summary>
		/// Scroll is about to start or is currently scrolling
		/// </summary>
		eScroll = unchecked((int)0x80000000)	
	}

	/// <summary>
	/// Bits combine by field: button set in TYPEMASK, icon in ICONMASK, default button in DEFMASK,
	/// modality in MODEMASK; pick at most one value per field, e.g. YESNO | ICONQUESTION |
	/// DEFBUTTON2 = 0x124.
	/// </summary>
	[Flags]
	public enum eMesssageBoxTypes : int
	{
		/// <summary>
		/// Message box contains one push button: OK (default)
		/// </summary>
		OK = 0x00000000,

		/// <summary>
		/// Message box contains two push buttons: OK and Cancel
		/// </summary>
		OKCANCEL = 0x00000001,

		/// <summary>
		/// Message box contains three push buttons: Abort, Retry, and Ignore
		/// </summary>
		ABORTRETRYIGNORE = 0x00000002,

		/// <summary>
		/// Message box contains three push buttons: Yes, No, and Cancel
		/// </summary>
		YESNOCANCEL = 0x00000003,

		/// <summary>
		/// Message box contains two push buttons: Yes and No
		/// </summary>
		YESNO = 0x00000004,

		/// <summary>
		/// Message box contains two push buttons: Retry and Cancel
		/// </summary>
		RETRYCANCEL = 0x00000005,

		/// <summary>
		/// A stop-sign icon appears in the message box
		/// </summary>
		ICONHAND = 0x00000010,

		/// <summary>
		/// A question-mark icon appears in the message box
		/// </summary>
		ICONQUESTION = 0x00000020,

		/// <summary>
		/// An exclamation-point icon appears in the message box
		/// </summary>
		ICONEXCLAMATION = 0x00000030,

		/// <summary>
		/// An icon consisting of a lowercase letter I in a circle
		/// </summary>
		ICONASTERISK = 0x00000040,

		/// <summary>
		/// An icon that is defined by the caller of the MessageBox function
		/// </summary>
		USERICON = 0x00000080,

		/// <summary>
		/// An exclamation-point icon appears
		/// </summary>
		ICONWARNING = ICONEXCLAMATION,

		/// <summary>
		/// A stop-sign icon appears
		/// </summary>
		ICONERROR = ICONHAND,

		/// <summary>
		/// An icon consisting of a lowercase letter i in a circle appears
		/// </summary>
		ICONINFORMATION = ICONASTERISK,

		/// <summary>
		/// A stop-sign icon appears
		/// </summary>
		ICONSTOP = ICONHAND,

		/// <summary>
		/// The first button is the default button
		/// </summary>
		DEFBUTTON1 = 0x00000000,

		/// <summary>
		/// The second button is the default button
		/// </summary>
		DEFBUTTON2 = 0x00000100,

		/// <summary>
		/// The third button is the default button
		/// </summary>
		DEFBUTTON3 = 0x00000200,

		/// <summary>
		/// The fourth button is the default button
		/// </summary>
		DEFBUTTON4 = 0x00000300,

		/// <summary>
		/// The user must respond to the message box before continuing work
		/// in the window identified by the hWnd parameter
		/// </summary>
		APPLMODAL = 0x00000000,

		/// <summary>
		/// All top-level windows belonging to the current task are disabled 
		/// </summary>
		SYSTEMMODAL = 0x00001000,

		/// <summary>
		/// Same as the APPLMODAL flag
		/// </summary>
		TASKMODAL = 0x00002000,

		/// <summary>
		/// Adds a Help button to the message box
		/// </summary>
		HELP = 0x00004000,

		/// <summary>
		/// Used to indicate that the message box is a foreground
		/// window modal dialog box
		/// </summary>
		NOFOCUS = 0x00008000,

		/// <summary>
		/// The message box becomes foreground window
		/// </summary>
		SETFOREGROUND = 0x00010000,

		/// <summary>
		/// Desktop owns the message box
		/// </summary>
		DEFAULT_DESKTOP_ONLY = 0x00020000,

		/// <summary>
		/// The message box is created with the WS_EX_TOPMOST window style
		/// </summary>
		TOPMOST = 0x00040000,

		/// <summary>
		/// The text is right-justified
		/// </summary>
		RIGHT = 0x00080000,

		/// <summary>
		/// Displays message and caption text using right-to-left reading order
		/// </summary>
		RTLREADING = 0x00100000,

		/// <summary>
		/// The caller is a service notifying the user
		/// </summary>
		SERVICE_NOTIFICATION = 0x00200000,

		/// <summary>
		/// Windows NT/2000: Same as SERVICE_NOTIFICATION
		/// Windows 95/98/Me: When this flag is set, the service
		/// notification dialog box is a system modal message box
		/// </summary>
		SERVICE_NOTIFICATION_NT3X = 0x00040000,

		/// <summary>
		/// The type of message box the function displays
		/// </summary>
		TYPEMASK = 0x0000000f,

		/// <summary>
		/// The icon the function displays
		/// </summary>
		ICONMASK = 0x000000f0,

		/// <summary>
		/// Which message box button is the default
		/// </summary>
		DEFMASK = 0x00000f00,

		/// <summary>
		/// The modality of the dialog box
		/// </summary>
		MODEMASK = 0x00003000,

		/// <summary>
		/// Specifies if the caption text and message box text will be shows
		/// in a right-to-left or left-to-right reading order
		/// </summary>
		MISCMASK = 0x0000C000
	}

	/// <summary>
	/// Bit values mirror the grfKeyState flags passed to drag and drop callbacks; test with bitwise
	/// AND since several keys and buttons can be down at once.
	/// </summary>
	[Flags]
	public enum eKeystates : int
	{
		MK_LBUTTON	= 0x0001,
		MK_RBUTTON	= 0x0002,
		MK_SHIFT	= 0x0004,
		MK_CONTROL	= 0x0008,
		MK_MBUTTON	= 0x0010,
		MK_ALT		= 0x0020
	}

	/// <summary>
	/// Two 32-bit halves of one 64-bit count; combine as ((ulong)dwHighDateTime &lt;&lt; 32) |
	/// dwLowDateTime, and keep this field order because it matches the native layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=4)]
	[CLSCompliant(false)]
	public struct _FILETIME
	{
		public uint dwLowDateTime; 
		public uint dwHighDateTime; 
	}
	#endregion

	#region ENUMS NOT IN BINDINGS
	/// <summary>
	/// Specifies a type of storage
	/// </summary>
	[CLSCompliant(false)]
	public enum TYMED : uint
	{
		/// <summary>
		/// Stop data is stored in a global memory block
		/// </summary>
		TYMED_HGLOBAL = 1,

		/// <summary>
		/// Stop data is stored in a disk file
		/// </summary>
		TYMED_FILE = 2,

		/// <summary>
		/// Stop data is stored in a stream object
		/// </summary>
		TYMED_ISTREAM = 4,

		/// <summary>
		/// Stop data is stored in a storage object
		/// </summary>
		TYMED_ISTORAGE = 8,

		/// <summary>
		/// Stop data is stored in a GDI bitmap object
		/// </summary>
		TYMED_GDI = 16,

		/// <summary>
		/// Stop data is stored in a metafile picture object
		/// </summary>
		TYMED_MFPICT = 32,

		/// <summary>
		/// /Stop data is stored in a enhanced metafile object 
		/// </summary>
		TYMED_ENHMF = 64,

		/// <summary>
		/// NULL
		/// </summary>
		TYMED_NULL = 0
	}

	/// <summary>
	/// Specifies a type of storage, for use in structures STGMEDIUM and FORMATETC
	/// </summary>
	public enum StorageMedia : int {
		/// <summary>
		/// No type specified
		/// </summary>
		None = 0,
		/// <summary>
		/// Stop data is stored in a global memory block
		/// </summary>
		HGlobal = 1,
		/// <summary>
		/// Stop data is stored in a disk file
		/// </summary>
		File = 2,
		/// <summary>
		/// Stop data is stored in a stream object
		/// </summary>
		IStream = 4,
		/// <summary>
		/// Stop data is stored in a storage object
		/// </summary>
		IStorage = 8,
		/// <summary>
		/// Stop data is stored in a GDI bitmap object
		/// </summary>
		Gdi = 16,
		/// <summary>
		/// Stop data is stored in a metafile picture object
		/// </summary>
		MFPict = 32,
		/// <summary>
		/// /Stop data is stored in a enhanced metafile object 
		/// </summary>
		EnhMF = 64
	}

	/// <summary>
	/// Values are single bits so a status can combine more than one of them.
	/// </summary>
	public enum PROPPAGESTATUS
	{
		PROPPAGESTATUS_DIRTY        = 0x01,         // Puts the check mark next to our name
		PROPPAGESTATUS_VALIDATE     = 0x02,         // The page wants to do validation
		PROPPAGESTATUS_CLEAN        = 0x04          // Not explicitly said in the documentation
	}

	/// <summary>
	/// The high 16 bits carry flags and the low 16 bits carry a column index, so split a value with
	/// BitMask and ColumnMask before comparing columns.
	/// </summary>
	[CLSCompliant(false)]
	public enum eSHCIDS : uint
	{
		AllFields = 0x80000000,
		CanonicalOnly = 0x10000000,
		BitMask = 0xffff0000,
		ColumnMask = 0x0000ffff
	}

	[CLSCompliant(false)]
	public struct sSTGMEDIUM 
	{
	   /// <summary>
	   /// Holds a TYMED value saying which kind of handle unionmember carries.
	   /// </summary>
	   public uint tymed;
	   public System.IntPtr unionmember;
	   public uint pUnkForRelease;
	}

	#endregion







	#region Generated defs
	//you don't have to wrap structs and COM interfaces using "unsafe"
	//you can use the Marshal class or StructLayout attributes whichever technique you prefer
	#pragma warning disable 169 //yeah yeah I know those fields are not unused, they are marshaled from unmanaged code ;-)

	[CLSCompliant(false)]
	public struct NMHDR {
		/// <summary>
		/// Declared as 32-bit, so handle values only fit on a 32-bit process.
		/// </summary>
		public uint hwndFrom; //void *
		public uint idFrom;
		public uint code;
	}

	[CLSCompliant(false)]
	public struct RECT {
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	[CLSCompliant(false)]
	public struct POINT {
		public int x;
		public int y;
	}

	[CLSCompliant(false)]
	public struct MSG {
		/// <summary>
		/// Field order and sizes must follow the native MSG layout because the struct is marshaled
		/// as is.
		/// </summary>
		public IntPtr hwnd; //HWND__ *
		public uint message;
		public uint wParam;
		public int lParam;
		public uint time;
		public int x;
		public int y;
	}

	/// <summary>
	/// Method order must match the native vtable exactly, inherited IOleWindow members first;
	/// inserting or reordering members calls the wrong slot.
	/// </summary>
	[ComImportAttribute(), GuidAttribute("000214E3-0000-0000-C000-000000000046"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IShellView {
	   void GetWindow(out System.IntPtr phwnd);
	   void ContextSensitiveHelp(bool fEnterMode);
	   /// <summary>
	   /// PreserveSig returns the raw HRESULT instead of throwing, so the caller can tell handled
	   /// from not handled without an exception.
	   /// </summary>
	   [MethodImplAttribute(MethodImplOptions.PreserveSig)]
	   int TranslateAcceleratorA(System.IntPtr pmsg);
	   void EnableModeless(bool fEnable);
	   void UIActivate(uint uState);
	   void Refresh();
	   /// <summary>
	   /// phWnd receives the created view window handle; prcView gives its bounds inside the host.
	   /// </summary>
	   void CreateViewWindow(System.IntPtr psvPrevious, ref FOLDERSETTINGS pfs, WindowsShell.Interop.IShellBrowser psb, ref WindowsShell.Interop.RECT prcView, ref System.IntPtr phWnd);
	   void DestroyViewWindow();
	   void GetCurrentInfo(ref FOLDERSETTINGS pfs);
	   void AddPropertySheetPages(uint dwReserved, System.IntPtr pfnPtr, int lparam);
	   void SaveViewState();
	   void SelectItem(System.IntPtr pidlItem, uint uFlags);
	   /// <summary>
	   /// PreserveSig lets a failed lookup come back as an HRESULT rather than an exception.
	   /// </summary>
	   [MethodImplAttribute(MethodImplOptions.PreserveSig)]
	   int GetItemObject(uint uItem, ref System.Guid riid, ref System.IntPtr ppv);
	}

	/// <summary>
	/// COM interop does not inherit base slots, so IShellView's members are declared again first,
	/// in their vtable order, and this order must stay fixed.
	/// </summary>
	[ComImportAttribute(), GuidAttribute("88E39E80-3578-11CF-AE69-08002B2E1262"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
	[CLSCompliant(false)]
	public interface IShellView2 : Interop.IShellView {
	   new void GetWindow(out System.IntPtr phwnd);
	   new void ContextSensitiveHelp(bool fEnterMode);
	   [MethodImplAttribute(MethodImplOptions.PreserveSig)]
	   new int TranslateAcceleratorA(System.IntPtr pmsg);
	   new void EnableModeless(bool fEnable);
	   new void UIActivate(uint uState);
	   new void Refresh();
	   new void CreateViewWindow(System.IntPtr psvPrevious, ref FOLDERSETTINGS pfs, WindowsShell.Interop.IShellBrowser psb, ref WindowsShell.Interop.RECT prcView, ref System.IntPtr phWnd);
	   new void DestroyViewWindow();
	   new void GetCurrentInfo(ref FOLDERSETTINGS pfs);
	   new void AddPropertySheetPages(uint dwReserved, System.IntPtr pfnPtr, int lparam);
	   new void SaveViewState();
	   new void SelectItem(System.IntPtr pidlItem, uint uFlags);
	   [MethodImplAttribute(MethodImplOptions.PreserveSig)]
	   new int GetItemObject(uint uItem, ref System.Guid riid, ref System.IntPtr ppv);
	   void GetView(out Guid pvid, uint uView);
	   void CreateViewWindow2(IntPtr lpParams);
	   void HandleRename(System.IntPtr pidlNew);
	   void SelectAndPositionItem(System.IntPtr pidlItem, uint uFlags, System.IntPtr point);
	}

	/// <summary>
	/// Flags picking which MENUITEMINFO fields are valid; combine those needed.
	/// </summary>
	[CLSCompliant(false)]
	public enum MIIM : uint
	{
		STATE = 0x00000001,
		ID = 0x00000002,
		SUBMENU = 0x00000004,
		CHECKMARKS = 0x00000008,
		TYPE = 0x00000010,
		DATA = 0x00000020,
		STRING = 0x00000040,
		BITMAP = 0x00000080,
		FTYPE = 0x00000100,
	}

	[CLSCompliant(false)]
	public struct SIZE {
		public int cx;
		public int cy;
	}

	/// <summary>
	/// Same bit layout as eSHCIDS, with the flags in the high 16 bits and the column in the low 16.
	/// </summary>
	[CLSCompliant(false)]
	public enum Shcids : ulong {
		AllFields = 2147483648,
		CanonicalOnly = 268435456,
		Bitmask = 4294901760,
		ColumnMask = 65535,
	}

	/// <summary>
	/// Passed to OnDefaultAction to report which confirm action the user chose.
	/// </summary>
	[ComVisible(false)]
	public enum ShellActionType {
		Open,
		Save,
		Unknown,
	}

	[CLSCompliant(false)]
	public struct PROPPAGEINFO {
		/// <summary>
		/// Set to the size of the struct before passing it to native code.
		/// </summary>
		public uint cb;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pszTitle;
		public WindowsShell.Interop.SIZE size;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pszDocString;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pszHelpFile;
		public uint dwHelpContext;
	}

	[CLSCompliant(false)]
	public enum LinkDisplayMode : uint
	{
		/// <summary>
		/// Numbers follow the ShowWindow codes (1, 3, 7) rather than running in order, so do not
		/// renumber.
		/// </summary>
		edmNormal = 1,
		edmMinimized = 7,
		edmMaximized = 3,
	}

	[CLSCompliant(false)]
	public struct SizeL {
		public uint Cx;
		public uint Cy;
	}

	[CLSCompliant(false)]
	public struct PointL {
		public uint X;
		public uint Y;
	}

	/// <summary>
	/// pUnkForRelease is marshaled as a COM object reference.
	/// </summary>
	public struct StgMedium {
		public WindowsShell.Interop.StorageMedia tymed;
		public System.IntPtr p;
		[MarshalAs(UnmanagedType.IUnknown)]
		public object pUnkForRelease;
	}

	#pragma warning restore 169
	#endregion
}
