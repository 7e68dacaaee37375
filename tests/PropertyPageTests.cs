/*
 * Plays the property frame against a managed IPropertyPage and IPropertyPageSite, calling their
 * vtable slots directly with native-shaped arguments. The first test hands the page its site,
 * activates it with a RECT laid out in unmanaged memory, and queries IsPageDirty, checking what
 * arrives on the managed side. The second test asks the site for its container and checks the
 * interface pointer written back. Each pointer and buffer taken is released or freed at the end.
 */
namespace WindowsShell.Tests
{
	using System;
	using System.Runtime.InteropServices;
	using WindowsShell.Interop;
	using Xunit;

	public class PropertyPageTests
	{
		/// <summary>
		/// The extension's page: it keeps its site and where it is shown, and is never dirty.
		/// </summary>
		class Page : IPropertyPage
		{
			public IPropertyPageSite Site;
			public RECT Rect;
			public bool Modal;

			public void SetPageSite(IPropertyPageSite pPageSite) { Site = pPageSite; }
			public void Activate(IntPtr hWndParent, ref RECT pRect, bool bModal) { Rect = pRect; Modal = bModal; }
			public void Deactivate() { }
			public void GetPageInfo(ref PROPPAGEINFO pPageInfo) { }
			public void SetObjects(UInt32 cObjects, IntPtr ppUnk) { }
			public void Show(UInt32 nCmdShow) { }
			public void Move(ref RECT pRect) { }
			/// <summary>
			/// The 1 comes back as the slot's HRESULT, which the frame test reads as S_FALSE.
			/// </summary>
			public int IsPageDirty() { return 1; }
			public void Apply() { }
			public void Help(string pszHelpDir) { }
			public void TranslateAccelerator(ref MSG pMsg) { }
		}

		/// <summary>
		/// A site that is its own page container.
		/// </summary>
		class Site : IPropertyPageSite
		{
			public void OnStatusChange(UInt32 dwFlags) { }
			public void GetLocaleID(ref UInt32 LocaleID) { }
			/// <summary>
			/// Hands out itself. Native callers receive it as an IUnknown pointer, which the second
			/// test compares with GetIUnknownForObject.
			/// </summary>
			public void GetPageContainer(out object ppUnk) { ppUnk = this; }
			public void TranslateAccelerator(ref MSG pMsg) { }
		}

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int PointerCall(IntPtr self, IntPtr p);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int ActivateCall(IntPtr self, IntPtr hWndParent, IntPtr pRect, int bModal);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int Call(IntPtr self);

		[Fact]
		public void FrameSetsUpThePageThroughItsSlots()
		{
			Page page = new Page();
			Site site = new Site();
			IntPtr unknown = Marshal.GetComInterfaceForObject(page, typeof(IPropertyPage));
			IntPtr siteUnknown = Marshal.GetComInterfaceForObject(site, typeof(IPropertyPageSite));
			IntPtr rect = Vtable.Filled(16, 0);
			// RECT is four 4-byte ints (left, top, right, bottom), so this writes 10, 20, 30 and
			// 40 in that order.
			for (int i = 0; i < 4; i++)
				Marshal.WriteInt32(rect, 4 * i, 10 * (i + 1));

			// Slot 3 is SetPageSite. Passing the site's wrapper back into managed code yields the
			// original Site object, which Assert.Same checks.
			Assert.Equal(0, Vtable.Slot<PointerCall>(unknown, 3)(unknown, siteUnknown));
			Assert.Same(site, page.Site);
			// Slot 4 is Activate. The int 1 for bModal must arrive as true, and the page ignores
			// hWndParent, so 0x1234 need not be a real window.
			Assert.Equal(0, Vtable.Slot<ActivateCall>(unknown, 4)(unknown, new IntPtr(0x1234), rect, 1));
			Assert.Equal(new int[] { 10, 20, 30, 40 }, new int[] { page.Rect.left, page.Rect.top, page.Rect.right, page.Rect.bottom });
			Assert.True(page.Modal);
			// S_FALSE: the page is clean.
			Assert.Equal(1, Vtable.Slot<Call>(unknown, 10)(unknown));
			Marshal.FreeCoTaskMem(rect);
			Marshal.Release(siteUnknown);
			Marshal.Release(unknown);
		}

		[Fact]
		public void SiteHandsOutItsContainerAsAnInterfacePointer()
		{
			Site site = new Site();
			IntPtr unknown = Marshal.GetComInterfaceForObject(site, typeof(IPropertyPageSite));
			IntPtr container = Vtable.Filled(24, 0);

			// Slot 5 is GetPageContainer, after OnStatusChange and GetLocaleID. The out object is
			// written as one pointer at the start of the zeroed buffer.
			Assert.Equal(0, Vtable.Slot<PointerCall>(unknown, 5)(unknown, container));
			IntPtr expected = Marshal.GetIUnknownForObject(site);
			Assert.Equal(expected, Marshal.ReadIntPtr(container));
			// The out parameter added one reference and GetIUnknownForObject another, so both are
			// released.
			Marshal.Release(Marshal.ReadIntPtr(container));
			Marshal.Release(expected);
			Marshal.FreeCoTaskMem(container);
			Marshal.Release(unknown);
		}
	}
}
