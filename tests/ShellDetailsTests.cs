/*
 * Checks IShellDetails from the shell's side. GetDetailsOf is taken from vtable slot 3 and called
 * with a native ITEMIDLIST and a guard-filled SHELLDETAILS buffer. The test then sees both how
 * ItemIdListMarshaler turns the list into managed ids and how ShellDetails lands in native memory.
 * A second test round-trips lists through ItemIdListMarshaler alone, including an empty id and the
 * empty list.
 */
namespace WindowsShell.Tests
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;
	using WindowsShell.Interop;
	using Xunit;

	public class ShellDetailsTests
	{
		/// <summary>
		/// The extension's part: it keeps the ids it is handed and answers with a fixed text.
		/// </summary>
		class Details : IShellDetails
		{
			public byte[][] Ids;

			public void GetDetailsOf(ItemIdList pidl, UInt32 iColumn, out ShellDetails psd)
			{
				Ids = pidl.Ids;
				psd = new ShellDetails();
				psd.pOleStr = "Reports";
			}

			public int ColumnClick(UInt32 iColumn)
			{
				return 1;
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int GetDetailsOfCall(IntPtr self, IntPtr pidl, UInt32 iColumn, IntPtr psd);

		[Fact]
		public void ShellCallsGetDetailsOfThroughTheVtable()
		{
			Details details = new Details();
			IntPtr unknown = Marshal.GetComInterfaceForObject(details, typeof(IShellDetails));
			// Two items, as the shell lays them out: cb, bytes, cb, bytes, then the 2-byte zero.
			byte[] native = { 5, 0, 1, 2, 3, 4, 0, 0xAA, 0xBB, 0, 0 };
			// Tracing the list: cb 5 leaves 3 data bytes (1, 2, 3); the next cb, at offset 5, is
			// 4, leaving 0xAA and 0xBB; offset 9 holds the terminator.
			IntPtr pidl = Marshal.AllocCoTaskMem(native.Length);
			Marshal.Copy(native, 0, pidl, native.Length);
			// SHELLDETAILS is fmt and cxChar (8 bytes), then STRRET: uType at 8 and a 260-byte
			// union aligned to the pointer. On 64-bit the union sits at 16 (16+260=276, padded to
			// 280); on 32-bit it sits at 12 (272).
			int size = IntPtr.Size == 8 ? 280 : 272;
			// Eight 0xCC guard bytes follow the struct and are checked at offset size after the
			// call.
			IntPtr psd = Marshal.AllocCoTaskMem(size + 8);
			for (int i = 0; i < size + 8; i++)
				Marshal.WriteByte(psd, i, 0xCC);

			IntPtr slot = Marshal.ReadIntPtr(Marshal.ReadIntPtr(unknown), 3 * IntPtr.Size);
			GetDetailsOfCall call = (GetDetailsOfCall)Marshal.GetDelegateForFunctionPointer(slot, typeof(GetDetailsOfCall));
			int hr = call(unknown, pidl, 0, psd);

			Assert.Equal(0, hr);
			Assert.Equal(size, Marshal.SizeOf(typeof(ShellDetails)));
			Assert.Equal(2, details.Ids.Length);
			Assert.Equal(new byte[] { 1, 2, 3 }, details.Ids[0]);
			Assert.Equal(new byte[] { 0xAA, 0xBB }, details.Ids[1]);
			// A uType of 0 is STRRET_WSTR, which tells the caller to read pOleStr.
			Assert.Equal(0, Marshal.ReadInt32(psd, 8));
			IntPtr text = Marshal.ReadIntPtr(psd, IntPtr.Size == 8 ? 16 : 12);
			// The shell would free the text; Mono points it into the managed string instead, so it is left.
			Assert.Equal("Reports", Marshal.PtrToStringUni(text));
			Assert.Equal(0xCC, Marshal.ReadByte(psd, size));
			// The native list the caller owns must come back unchanged after the call.
			Assert.Equal(native, ReadBytes(pidl, native.Length));
			Marshal.FreeCoTaskMem(psd);
			Marshal.FreeCoTaskMem(pidl);
			Marshal.Release(unknown);
		}

		static byte[] ReadBytes(IntPtr p, int length)
		{
			byte[] bytes = new byte[length];
			Marshal.Copy(p, bytes, 0, length);
			return bytes;
		}

		[Fact]
		public void ListKeepsItsIdsThroughNativeAndBack()
		{
			ItemIdListMarshaler marshaler = new ItemIdListMarshaler();
			IntPtr pidl = marshaler.MarshalManagedToNative(new ItemIdList(new byte[][] { Encoding.Unicode.GetBytes("Documents"), new byte[0], new byte[] { 7 } }));
			// "Documents" is 9 UTF-16 chars, or 18 bytes, so its cb is 20. The empty id is cb 2 at
			// offset 20, the one-byte id is cb 3 at 22, and the terminator sits at 25.
			ItemIdList list = (ItemIdList)marshaler.MarshalNativeToManaged(pidl);
			Assert.Equal(new byte[] { 20, 0 }, ReadBytes(pidl, 2));
			Assert.Equal(new byte[] { 0, 0 }, ReadBytes(new IntPtr(pidl.ToInt64() + 20 + 2 + 3), 2));
			// Freeing before the asserts is fine, because MarshalNativeToManaged copied every id
			// into new arrays.
			marshaler.CleanUpNativeData(pidl);
			Assert.Equal(3, list.Ids.Length);
			Assert.Equal("Documents", Encoding.Unicode.GetString(list.Ids[0]));
			Assert.Empty(list.Ids[1]);
			Assert.Equal(new byte[] { 7 }, list.Ids[2]);

			// An empty list becomes just the 2-byte zero terminator, and reading it back gives no
			// ids.
			IntPtr desktop = marshaler.MarshalManagedToNative(new ItemIdList(new byte[0][]));
			Assert.Equal(new byte[] { 0, 0 }, ReadBytes(desktop, 2));
			Assert.Empty(((ItemIdList)marshaler.MarshalNativeToManaged(desktop)).Ids);
			marshaler.CleanUpNativeData(desktop);
		}
	}
}
