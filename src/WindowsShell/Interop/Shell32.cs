/*
 * Declares interop types for the Windows shell: flag enums, native struct layouts and COM
 * interfaces for context menus, data transfer, drag and drop, icon extraction, property pages, the
 * shell browser and column details. Each interface is ComImport with InterfaceIsIUnknown, so its
 * methods map in declared order to the vtable slots after the three IUnknown slots. Reordering,
 * inserting or removing a method shifts every later call to the wrong native function. PreserveSig
 * methods hand back the native HRESULT, and the rest turn a failing HRESULT into a thrown
 * exception.
 */
namespace WindowsShell.Interop
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using WindowsShell.Nspace;
	using WindowsShell.Interop;
	/// <summary>
	/// Shell formats are registered at run time, and their ids are cast to this.
	/// </summary>
	[CLSCompliant(false)]
	public enum CLIPFORMAT : ushort
	{
	}
	/// <summary>
	/// Context-menu query flags, combined by OR; for example, CMF_EXPLORE | CMF_CANRENAME is 0x14.
	/// </summary>
	[CLSCompliant(false)]
	public enum CMF : uint
	{
		CMF_NORMAL =        0x00000000,
		CMF_DEFAULTONLY =   0x00000001,
		CMF_VERBSONLY =     0x00000002,
		CMF_EXPLORE =       0x00000004,
		CMF_NOVERBS =       0x00000008,
		CMF_CANRENAME =     0x00000010,
		CMF_NODEFAULT =     0x00000020,
		CMF_INCLUDESTATIC = 0x00000040,
		/// <summary>
		/// Covers the whole high 16 bits, so any combination of the named low flags leaves these
		/// bits clear.
		/// </summary>
		CMF_RESERVED =      0xffff0000
	}
	/// <summary>
	/// Layout of the native CWPRETSTRUCT: the message result comes first, then lParam, wParam, the
	/// message id and the window handle.
	/// </summary>
	[CLSCompliant(false)]
	public struct CWPRETSTRUCT 
		{
			public int lResult;
			public int lParam;
			public UInt32 wParam;
			public UInt32 message;
			public IntPtr hwnd;
		}
	[CLSCompliant(false)]
	public struct CWPSTRUCT
	{
		public int lParam;
		public UInt32 wParam;
		public UInt32 message;
		public IntPtr hwnd;
	}
	/// <summary>
	/// Each aspect is a distinct bit (1, 2, 4, 8), matching the native DVASPECT values.
	/// </summary>
	[CLSCompliant(false)]
	public enum DVASPECT : uint
	{
		DVASPECT_CONTENT =             1,
		DVASPECT_THUMBNAIL =           2,
		DVASPECT_ICON =                4,
		DVASPECT_DOCPRINT = 			 8
	}
	[CLSCompliant(false)]
	public enum EShellLinkGP : uint
	{
		SLGP_SHORTPATH =    1,
		SLGP_UNCPRIORITY =  2
	}
	/// <summary>
	/// SLR_NO_UI_WITH_MSG_PUMP is 0x101, which is SLR_NO_UI (0x1) plus bit 0x100, so testing (flags
	/// &amp; SLR_NO_UI) != 0 is true for both.
	/// </summary>
	[Flags]
	[CLSCompliant(false)]
	public enum EShellLinkResolveFlags : uint
	{
		SLR_ANY_MATCH =     0x2,
		SLR_INVOKE_MSI =    0x80,
		SLR_NOLINKINFO =    0x40,
		SLR_NO_UI =         0x1,
		SLR_NO_UI_WITH_MSG_PUMP = 0x101,
		SLR_NOUPDATE =      0x8,
		SLR_NOSEARCH =      0x10,
		SLR_NOTRACK =       0x20,
		SLR_UPDATE =        0x4
	}
	/// <summary>
	/// Has no named members, so values from native calls are carried as raw uint bits cast to this
	/// type.
	/// </summary>
	[Flags]
	[CLSCompliant(false)]
	public enum ExtractIconFlags : uint
	{
	}
	[Flags]
	[CLSCompliant(false)]
	public enum ExtractIconOptions : uint
	{
	}
	/// <summary>
	/// Two 32-bit fields, in the native order: view mode, then flags.
	/// </summary>
	[CLSCompliant(false)]
	public struct FOLDERSETTINGS 
	{
		public UInt32 ViewMode;
		public UInt32 fFlags;
	}
	/// <summary>
	/// Inside this namespace this name hides the global FORMATETC, so the IDataObject declared
	/// below uses this typed version. STGMEDIUM has no declaration here, so it still resolves to
	/// the global struct.
	/// </summary>
	[CLSCompliant(false)]
	public struct FORMATETC
	{
		public CLIPFORMAT cfFormat;
		public UInt32 ptd;
		public DVASPECT dwAspect;
		public Int32 lindex;
		public TYMED tymed;
	}
	/// <summary>
	/// Each bit marks one file descriptor field as valid; for example, FileSize | WritesTime gives
	/// 0x40 | 0x20 = 0x60.
	/// </summary>
	[Flags]
	[CLSCompliant(false)]
	public enum FileDescriptorFlags : uint
	{
		ClsId =                0x00000001,
		SizePoint =            0x00000002,
		Attributes =           0x00000004,
		CreateTime =           0x00000008,
		AccessTime =           0x00000010,
		WritesTime =           0x00000020,
		FileSize =             0x00000040,
		ProgressUi =           0x00004000,
		LinkUi =               0x00008000
	}

	/// <summary>
	/// A third FORMATETC layout, with an IntPtr ptd and a uint format id. IAdviseSink and
	/// IEnumFormatEtc use this one.
	/// </summary>
	[CLSCompliant(false)]
	public struct FormatEtc
	{
		public uint cfFormat;
		public IntPtr ptd;
		public DVASPECT dwAspect;
		public Int32 lindex;
		public StorageMedia tymed;
	}
	
	/// <summary>
	/// Every method is void and PreserveSig, so no HRESULT is read back and no exception is raised
	/// from a notification.
	/// </summary>
	[ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("0000010f-0000-0000-C000-000000000046"), CLSCompliant(false)]
	public interface IAdviseSink
	{
		[PreserveSig()]
		void OnDataChange([In] ref FormatEtc pFormatetc, [In] ref StgMedium pStgmed);
		[PreserveSig()]
		void OnViewChange([In] DVASPECT dwAspect, [In] Int32 lindex);
		[PreserveSig()]
		void OnRename([In] IntPtr pmk);
		[PreserveSig()]
		void OnSave();
		[PreserveSig()]
		void OnClose();
	}
	/// <summary>
	/// Same IID as the global IDataObject, but declared separately with its own parameter types.
	/// Every method is PreserveSig and returns the Int32 HRESULT, with 0 meaning success.
	/// </summary>
	[ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("0000010e-0000-0000-C000-000000000046"), CLSCompliant(false)]
	public interface IDataObject
	{
		[PreserveSig()]
		Int32 GetData(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium);
		[PreserveSig()]
		Int32 GetDataHere(Int32 pformatetc, ref STGMEDIUM pmedium);
		[PreserveSig()]
		Int32 QueryGetData(Int32 pformatetc);
		[PreserveSig()]
		Int32 GetCanonicalFormatEtc(Int32 pformatetcIn, ref Int32 pformatetcOut);
		[PreserveSig()]
		Int32 SetData(Int32 pformatetc, Int32 pmedium, Int32 fRelease);
		[PreserveSig()]
		Int32 EnumFormatEtc(UInt32 dwDirection, [MarshalAs(UnmanagedType.Interface)] out IEnumFormatEtc ppenumFormatEtc);
		[PreserveSig()]
		Int32 DAdvise(Int32 pformatetc, UInt32 advf, IAdviseSink pAdvSink, ref UInt32 pdwConnection);
		[PreserveSig()]
		Int32 DUnadvise(UInt32 dwConnection);
		[PreserveSig()]
		Int32 EnumDAdvise([MarshalAs(UnmanagedType.IUnknown)] out Object ppenumAdvise);
	}

	/// <summary>
	/// No PreserveSig, so a failing HRESULT from any of these methods is thrown. DragEnter and
	/// DragOver take pdwEffect by reference, so the chosen drop effect is written back into the
	/// caller's variable.
	/// </summary>
	[ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("00000122-0000-0000-C000-000000000046"), CLSCompliant(false)]
	public interface IDropTarget
	{
		void DragEnter(IntPtr pDataObj, int grfKeyState, POINT pt, ref Int32 pdwEffect);
		void DragOver(int grfKeyState, POINT pt, ref Int32 pdwEffect);
		void DragLeave();
		void Drop(IntPtr pDataObj, int grfKeyState, POINT pt, IntPtr pdwEffect);
	}

	[ComImport(), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("00000103-0000-0000-C000-000000000046"), CLSCompliant(false)]
	public interface IEnumFormatEtc
	{
		/// <summary>
		/// Fills up to celt entries into rgelt, whose length comes from parameter 0 through
		/// SizeParamIndex, and reports the count actually fetched in pceltFetched. The int result
		/// is the HRESULT: 0 when all celt entries were fetched, and S_FALSE (1) when fewer were.
		/// </summary>
		[PreserveSig]
		int Next ([In] uint celt, 
			[Out, MarshalAs( UnmanagedType.LPArray, SizeParamIndex = 0)] FormatEtc[] rgelt,
			out uint pceltFetched);
		void Skip([In] uint celt);
		void Reset();
		void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumFormatEtc ppenum);
	}
	
	/// <summary>
	/// ANSI variant: Extract's file name marshals as LPStr. GetIconLocation writes into a buffer of
	/// cchMax characters that the caller allocates at szIconFile.
	/// </summary>
	[ComImport(), CLSCompliant(false), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("000214EB-0000-0000-C000-000000000046")]
	public interface IExtractIconA
	{
		[PreserveSig()]
		int GetIconLocation([In] ExtractIconOptions uFlags,
			[In()] IntPtr szIconFile, [In] 
			UInt32 cchMax, out Int32 piIndex, out ExtractIconFlags pwFlags);
		[PreserveSig()]
		int Extract([In, MarshalAs(UnmanagedType.LPStr)] string pszFile, UInt32 nIconIndex,
			[Out] IntPtr phiconLarge, [Out] IntPtr phiconSmall, [In] UInt32 nIconSize);
	}

	/// <summary>
	/// Same slot order as IExtractIconA, but Extract's file name marshals as LPWStr, so a cchMax
	/// buffer for GetIconLocation needs two bytes per character.
	/// </summary>
	[ComImport(), CLSCompliant(false), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("000214FA-0000-0000-C000-000000000046")]
	public interface IExtractIconW
	{
		[PreserveSig()]
		int GetIconLocation([In] ExtractIconOptions uFlags,
			[In()] IntPtr szIconFile, [In] 
			UInt32 cchMax, out Int32 piIndex, out ExtractIconFlags pwFlags);
		[PreserveSig()]
		int Extract([In, MarshalAs(UnmanagedType.LPWStr)] string pszFile, UInt32 nIconIndex,
			[Out] IntPtr phiconLarge, [Out] IntPtr phiconSmall, [In] UInt32 nIconSize);
	}

	/// <summary>
	/// CharSet is Unicode, but parameters and directory carry an explicit LPStr, so those two
	/// strings still marshal as ANSI.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode), CLSCompliant(false)]
	public struct INVOKECOMMANDINFO
	{
		public UInt32 cbSize;
		public UInt32 fMask;
		public UInt32 wnd;
		public Int32 verb;
		[MarshalAs(UnmanagedType.LPStr)]
		public string parameters;
		[MarshalAs(UnmanagedType.LPStr)]
		public string directory;
		public int Show;
		public uint HotKey;
		public UInt32 hIcon;
	}

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("00000114-0000-0000-C000-000000000046"), CLSCompliant(false)]
	public interface IOleWindow
	{
		/// <summary>
		/// No PreserveSig, so the window handle comes back through phwnd and any failure is thrown.
		/// </summary>
		void GetWindow(out IntPtr phwnd);
		void ContextSensitiveHelp(bool fEnterMode);
	}
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("B196B28D-BAB4-101A-B69C-00AA00341D07"), CLSCompliant(false)]
	public interface IPropertyPage
	{
		void SetPageSite(IPropertyPageSite pPageSite);
		void Activate(IntPtr hWndParent, ref RECT pRect, bool bModal);
		void Deactivate();
		void GetPageInfo(ref PROPPAGEINFO pPageInfo);
		void SetObjects(UInt32 cObjects, IntPtr ppUnk);
		void Show(UInt32 nCmdShow);
		void Move(ref RECT pRect);
		/// <summary>
		/// Only IsPageDirty keeps its HRESULT, so the caller can tell 0 (S_OK, dirty) from 1
		/// (S_FALSE, clean) without catching an exception.
		/// </summary>
		[PreserveSig()]
		int IsPageDirty();
		void Apply();
		void Help(string pszHelpDir);
		void TranslateAccelerator(ref MSG pMsg);
	}

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("B196B28C-BAB4-101A-B69C-00AA00341D07"), CLSCompliant(false)]
	public interface IPropertyPageSite
	{
		void OnStatusChange(UInt32 dwFlags);
		void GetLocaleID(ref UInt32 LocaleID);
		/// <summary>
		/// The container is returned as a bare IUnknown object for the caller to cast.
		/// </summary>
		void GetPageContainer([MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);
		void TranslateAccelerator(ref MSG pMsg);
	}
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("00021500-0000-0000-c000-000000000046"), CLSCompliant(false)]
	public interface IQueryInfo
	{
		/// <summary>
		/// Both methods take raw IntPtr arguments for their results, so allocating and reading the
		/// output memory is left to the caller.
		/// </summary>
		void GetInfoTip(UInt32 dwFlags, IntPtr ppwszTipString);
		void GetInfoFlags(IntPtr dwFlags);
	}

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("000214E2-0000-0000-C000-000000000046"), CLSCompliant(false)]
	public interface IShellBrowser
	{
		/// <summary>
		/// Repeats the two IOleWindow methods first, because a ComImport interface does not inherit
		/// vtable slots and must list them itself.
		/// </summary>
		void GetWindow(out IntPtr phwnd);
		void ContextSensitiveHelp(bool fEnterMode);
		void InsertMenusSB(IntPtr hmenuShared, ref IntPtr lpMenuWidths);
		void SetMenuSB(IntPtr hmenuShared, IntPtr holemenuRes, IntPtr hwndActiveObject);
		void RemoveMenusSB(IntPtr hmenuShared);
		void SetStatusTextSB(string pszStatusText);
		void EnableModelessSB(bool fEnable);
		void TranslateAcceleratorSB(IntPtr pmsg, Int16 wID);
		void BrowseObject(IntPtr pidl, uint wFlags);
		void GetViewStateStream(Int32 grfMode, ref UCOMIStream ppStrm);
		void GetControlWindow(UInt32 id, ref IntPtr phwnd);
		void SendControlMsg(UInt32 id, UInt32 uMsg, Int16 wParam, int lParam, ref Int32 pret);
		void QueryActiveShellView(ref IShellView ppshv);
		void OnViewWindowActive(IShellView pshv);
		void SetToolbarItems(IntPtr lpButtons, UInt32 nButtons, UInt32 uFlags);
	}
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("000214EC-0000-0000-C000-000000000046"), CLSCompliant(false)]
	public interface IShellDetails
	{
		/// <summary>
		/// The ItemIdList goes through the custom marshaler named by string, ItemIdListMarshaler,
		/// and the column details come back by value in ShellDetails.
		/// </summary>
		void GetDetailsOf(
			[In, MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="WindowsShell.Interop.ItemIdListMarshaler")]
			ItemIdList pidl, [In] UInt32 iColumn, out ShellDetails psd);

		/// <summary>
		/// Returns its HRESULT, so a caller can inspect a failure code without catching an
		/// exception.
		/// </summary>
		[PreserveSig()]
		int ColumnClick([In] UInt32 iColumn);
	}

	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
	Guid("000214e8-0000-0000-c000-000000000046"), CLSCompliant(false)]
	public interface IShellExtInit
	{
		/// <summary>
		/// The folder ID list and the data object arrive as raw pointers, and the HRESULT is
		/// returned to the shell unchanged.
		/// </summary>
		[PreserveSig()]
		int Initialize(IntPtr pidlFolder, IntPtr lpdobj, uint hKeyProgID);
	}
	/// <summary>
	/// The native SHELLDETAILS with its STRRET in the STRRET_WSTR case (uType 0): the text is a
	/// CoTaskMem wide string, and unionRest fills the union out to its native 260 bytes.
	/// </summary>
	[CLSCompliant(false)]
	public struct ShellDetails
	{
		public int fmt;
		public int cxChar;
		public UInt32 uType;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string pOleStr;
		/// <summary>
		/// On a 32-bit process the 4-byte pOleStr pointer plus these 256 bytes gives the 260-byte
		/// union.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=256)]
		public byte[] unionRest;
	}
}
