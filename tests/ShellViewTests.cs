/*
 * Calls a managed IShellView2 through its raw vtable, as the shell would. It checks that the
 * inherited IShellView methods and IShellView2's own GetView sit in the slots native callers
 * expect. One 16-byte buffer serves three roles in turn: the out HWND, a pointer value passed
 * through unchanged, and the GUID that GetView writes.
 */
namespace WindowsShell.Tests
{
	using System;
	using System.Runtime.InteropServices;
	using WindowsShell.Interop;
	using Xunit;

	public class ShellViewTests
	{
		/// <summary>
		/// GetView reports this view id, and the test reads it back from native memory and compares
		/// all 16 bytes.
		/// </summary>
		static readonly Guid Details = new Guid("137E7700-3573-11CF-AE69-08002B2E1262");

		/// <summary>
		/// The extension's view: it keeps what the shell hands it.
		/// </summary>
		class View : IShellView2
		{
			public IntPtr Pfn;
			public int Lparam;
			public uint ViewType;

			/// <summary>
			/// A fixed handle value lets the test recognise it in the buffer.
			/// </summary>
			public void GetWindow(out IntPtr phwnd) { phwnd = new IntPtr(0x1234); }
			public void ContextSensitiveHelp(bool fEnterMode) { }
			public int TranslateAcceleratorA(IntPtr pmsg) { return 1; }
			public void EnableModeless(bool fEnable) { }
			public void UIActivate(uint uState) { }
			public void Refresh() { }
			public void CreateViewWindow(IntPtr psvPrevious, ref FOLDERSETTINGS pfs, IShellBrowser psb, ref RECT prcView, ref IntPtr phWnd) { }
			public void DestroyViewWindow() { }
			public void GetCurrentInfo(ref FOLDERSETTINGS pfs) { }
			/// <summary>
			/// Only stores the callback pointer and lparam; neither is called.
			/// </summary>
			public void AddPropertySheetPages(uint dwReserved, IntPtr pfnPtr, int lparam) { Pfn = pfnPtr; Lparam = lparam; }
			public void SaveViewState() { }
			public void SelectItem(IntPtr pidlItem, uint uFlags) { }
			public int GetItemObject(uint uItem, ref Guid riid, ref IntPtr ppv) { return 0; }
			public void GetView(out Guid pvid, uint uView) { pvid = Details; ViewType = uView; }
			public void CreateViewWindow2(IntPtr lpParams) { }
			public void HandleRename(IntPtr pidlNew) { }
			public void SelectAndPositionItem(IntPtr pidlItem, uint uFlags, IntPtr point) { }
		}

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int PointerCall(IntPtr self, IntPtr p);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int AddPagesCall(IntPtr self, uint dwReserved, IntPtr pfn, int lparam);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int GetViewCall(IntPtr self, IntPtr pvid, uint uView);

		[Fact]
		public void ShellCallsTheView2InItsNativeSlotOrder()
		{
			View view = new View();
			IntPtr unknown = Marshal.GetComInterfaceForObject(view, typeof(IShellView2));
			IntPtr buffer = Vtable.Filled(16, 0);

			// IShellView's own slots come first: GetWindow is slot 3, AddPropertySheetPages 12.
			Assert.Equal(0, Vtable.Slot<PointerCall>(unknown, 3)(unknown, buffer));
			Assert.Equal(new IntPtr(0x1234), Marshal.ReadIntPtr(buffer));
			// The buffer's address is passed as pfn and must arrive unchanged in view.Pfn.
			Assert.Equal(0, Vtable.Slot<AddPagesCall>(unknown, 12)(unknown, 0, buffer, 42));
			Assert.Equal(buffer, view.Pfn);
			Assert.Equal(42, view.Lparam);
			// GetView is slot 16: three IUnknown slots, then GetWindow and ContextSensitiveHelp,
			// then the eleven IShellView methods up to GetItemObject at 15.
			Assert.Equal(0, Vtable.Slot<GetViewCall>(unknown, 16)(unknown, buffer, 3));
			Assert.Equal(3u, view.ViewType);
			byte[] guid = new byte[16];
			// GetView wrote the GUID over the first 16 bytes, replacing the HWND written earlier.
			Marshal.Copy(buffer, guid, 0, 16);
			Assert.Equal(Details, new Guid(guid));
			Marshal.FreeCoTaskMem(buffer);
			Marshal.Release(unknown);
		}
	}
}
