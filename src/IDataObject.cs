/*
 * Declares the COM IDataObject interface over the global FORMATETC and STGMEDIUM structs. GetData
 * and GetDataHere lack PreserveSig, so a failing HRESULT from them is thrown as an exception. The
 * other methods return the raw HRESULT as a uint for the caller to test.
 */
using System;	
using System.Runtime.InteropServices;

[ComImport()]
[CLSCompliant(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid ("0000010e-0000-0000-C000-000000000046")]
public interface IDataObject
{
	void GetData(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium);
	void GetDataHere(ref FORMATETC pformatetc, ref STGMEDIUM pmedium);
	[PreserveSig]
	uint QueryGetData(ref FORMATETC pformatetc);
	[PreserveSig]
	uint GetCanonicalFormatEtc(ref FORMATETC pformatectIn, ref FORMATETC pformatetcOut);
	[PreserveSig]
	uint SetData(ref FORMATETC pformatetc, ref STGMEDIUM pmedium, bool fRelease);
	[PreserveSig]
	uint EnumFormatEtc(uint dwDirection, ref IntPtr ppenumFormatEtc);
	[PreserveSig]
	uint DAdvise(ref FORMATETC pformatetc, uint advf, IntPtr pAdvSink, out uint pdwConnection);
	[PreserveSig]
	uint DUnadvise(uint dwConnection);
	[PreserveSig]
	uint EnumDAdvise(ref IntPtr ppenumAdvise);
}
