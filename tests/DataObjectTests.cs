/*
 * Calls a managed IDataObject and IAdviseSink the way native code would, through raw vtable slots
 * from Vtable.Slot, and checks the bytes the interop layer reads or writes in FORMATETC- and
 * STGMEDIUM-shaped buffers. The first test asks the data object for its format enumerator, calls
 * Next, and reads each field of the returned entry at its pointer-size-dependent offset. Guard
 * bytes after each buffer show that nothing is written past the struct. The second test hands the
 * sink buffers pre-filled with 0xCC and checks that the tymed fields still arrive intact. Each
 * test releases the interface pointers it took and frees its buffers.
 */
namespace WindowsShell.Tests
{
	using System;
	using System.Runtime.InteropServices;
	using WindowsShell.Interop;
	using Xunit;

	public class DataObjectTests
	{
		/// <summary>
		/// The extension's data: one file drop (CF_HDROP, 15) in global memory.
		/// </summary>
		class Formats : IEnumFormatEtc
		{
			/// <summary>
			/// Always fills rgelt[0] with the single CF_HDROP entry and reports one fetched. It
			/// returns 0 (S_OK) only when exactly one entry was asked for, and 1 (S_FALSE)
			/// otherwise.
			/// </summary>
			public int Next(uint celt, FormatEtc[] rgelt, out uint pceltFetched)
			{
				rgelt[0] = new FormatEtc();
				rgelt[0].cfFormat = 15;
				rgelt[0].dwAspect = DVASPECT.DVASPECT_CONTENT;
				// -1 is the lindex FORMATETC uses for the whole of the data.
				rgelt[0].lindex = -1;
				rgelt[0].tymed = StorageMedia.HGlobal;
				pceltFetched = 1;
				return celt == 1 ? 0 : 1;
			}

			public void Skip(uint celt) { }
			public void Reset() { }
			public void Clone(out IEnumFormatEtc ppenum) { ppenum = this; }
		}

		class Data : WindowsShell.Interop.IDataObject
		{
			public Formats Formats = new Formats();

			public Int32 GetData(ref WindowsShell.Interop.FORMATETC pformatetcIn, ref STGMEDIUM pmedium) { return 1; }
			public Int32 GetDataHere(Int32 pformatetc, ref STGMEDIUM pmedium) { return 1; }
			public Int32 QueryGetData(Int32 pformatetc) { return 1; }
			public Int32 GetCanonicalFormatEtc(Int32 pformatetcIn, ref Int32 pformatetcOut) { return 1; }
			public Int32 SetData(Int32 pformatetc, Int32 pmedium, Int32 fRelease) { return 1; }
			/// <summary>
			/// This is the only method that succeeds. It hands out the same Formats object on every
			/// call, so the test can compare interface pointers.
			/// </summary>
			public Int32 EnumFormatEtc(UInt32 dwDirection, out IEnumFormatEtc ppenumFormatEtc) { ppenumFormatEtc = Formats; return 0; }
			public Int32 DAdvise(Int32 pformatetc, UInt32 advf, IAdviseSink pAdvSink, ref UInt32 pdwConnection) { return 1; }
			public Int32 DUnadvise(UInt32 dwConnection) { return 1; }
			public Int32 EnumDAdvise(out Object ppenumAdvise) { ppenumAdvise = null; return 1; }
		}

		/// <summary>
		/// A sink that keeps the storage types of the last change.
		/// </summary>
		class Sink : IAdviseSink
		{
			public StorageMedia FormatTymed, MediumTymed;

			public void OnDataChange(ref FormatEtc pFormatetc, ref StgMedium pStgmed) { FormatTymed = pFormatetc.tymed; MediumTymed = pStgmed.tymed; }
			public void OnViewChange(DVASPECT dwAspect, Int32 lindex) { }
			public void OnRename(IntPtr pmk) { }
			public void OnSave() { }
			public void OnClose() { }
		}

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate void DataChangeCall(IntPtr self, IntPtr pFormatetc, IntPtr pStgmed);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int EnumFormatEtcCall(IntPtr self, UInt32 dwDirection, IntPtr ppenum);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int NextCall(IntPtr self, UInt32 celt, IntPtr rgelt, IntPtr pceltFetched);

		[Fact]
		public void ShellEnumeratesTheFormatsOfTheData()
		{
			Data data = new Data();
			IntPtr unknown = Marshal.GetComInterfaceForObject(data, typeof(WindowsShell.Interop.IDataObject));
			// This zeroed buffer receives the out enumerator pointer, and only its first
			// pointer-sized part is read.
			IntPtr enumerator = Vtable.Filled(24, 0);
			int p = IntPtr.Size;
			// FORMATETC is a 2-byte cfFormat, then the ptd pointer aligned to p, then dwAspect,
			// lindex and tymed as 4-byte ints. On 64-bit that is 8+8+4+4+4=28, padded to 32; on
			// 32-bit it is 4+4+4+4+4=20.
			int size = p == 8 ? 32 : 20;
			// The 8 extra 0xCC bytes after one entry reveal any write past it.
			IntPtr formats = Vtable.Filled(size + 8, 0xCC);
			IntPtr fetched = Vtable.Filled(8, 0xCC);

			// Slot 8 is EnumFormatEtc: three IUnknown slots come first, then GetData through
			// SetData at 3 to 7. A dwDirection of 1 asks for the formats GetData can supply.
			Assert.Equal(0, Vtable.Slot<EnumFormatEtcCall>(unknown, 8)(unknown, 1, enumerator));
			IntPtr expected = Marshal.GetComInterfaceForObject(data.Formats, typeof(IEnumFormatEtc));
			IntPtr enumFormats = Marshal.ReadIntPtr(enumerator);
			// The pointer written out is the wrapper of data.Formats itself.
			Assert.Equal(expected, enumFormats);
			// Next is slot 3, the first after IUnknown. Asking for one entry gives S_OK.
			Assert.Equal(0, Vtable.Slot<NextCall>(enumFormats, 3)(enumFormats, 1, formats, fetched));

			Assert.Equal(1, Marshal.ReadInt32(fetched));
			// pceltFetched is 4 bytes, so byte 4 must keep its guard value.
			Assert.Equal(0xCC, Marshal.ReadByte(fetched, 4));
			Assert.Equal(size, Marshal.SizeOf(typeof(FormatEtc)));
			Assert.Equal(15, Marshal.ReadInt16(formats));
			// With the layout above, ptd at p is null, dwAspect at 2p is 1 (DVASPECT_CONTENT),
			// lindex is at 2p+4, and tymed at 2p+8 is 1 (HGlobal).
			Assert.Equal(IntPtr.Zero, Marshal.ReadIntPtr(formats, p));
			Assert.Equal(1, Marshal.ReadInt32(formats, 2 * p));
			Assert.Equal(-1, Marshal.ReadInt32(formats, 2 * p + 4));
			Assert.Equal(1, Marshal.ReadInt32(formats, 2 * p + 8));
			Assert.Equal(0xCC, Marshal.ReadByte(formats, size));
			// Each pointer holds one reference: enumFormats from the out parameter, and expected
			// from GetComInterfaceForObject.
			Marshal.Release(enumFormats);
			Marshal.Release(expected);
			Marshal.FreeCoTaskMem(fetched);
			Marshal.FreeCoTaskMem(formats);
			Marshal.FreeCoTaskMem(enumerator);
			Marshal.Release(unknown);
		}

		[Fact]
		public void SinkReadsTheStorageTypeOfAChange()
		{
			Sink sink = new Sink();
			IntPtr unknown = Marshal.GetComInterfaceForObject(sink, typeof(IAdviseSink));
			int p = IntPtr.Size;
			// Native padding is not cleared: it keeps whatever the memory held.
			IntPtr format = Vtable.Filled(p == 8 ? 32 : 20, 0xCC);
			// STGMEDIUM is a tymed int padded to p, the union pointer at p, and pUnkForRelease at
			// 2p, which is zeroed below.
			IntPtr medium = Vtable.Filled(3 * p, 0xCC);
			Marshal.WriteInt32(format, 2 * p + 8, (int)StorageMedia.HGlobal);
			Marshal.WriteInt32(medium, 0, (int)StorageMedia.HGlobal);
			Marshal.WriteIntPtr(medium, 2 * p, IntPtr.Zero);

			// Slot 3 is OnDataChange. It returns nothing, so only the fields the sink stored show
			// the result.
			Vtable.Slot<DataChangeCall>(unknown, 3)(unknown, format, medium);
			Assert.Equal(StorageMedia.HGlobal, sink.FormatTymed);
			Assert.Equal(StorageMedia.HGlobal, sink.MediumTymed);
			Marshal.FreeCoTaskMem(medium);
			Marshal.FreeCoTaskMem(format);
			Marshal.Release(unknown);
		}
	}
}
