/*
 * Plain integer layouts of the OLE FORMATETC and STGMEDIUM structures, which the global
 * IDataObject declaration passes by reference.
 */
using WindowsShell.Nspace;
using WindowsShell.Interop;
using System;
using ComTypes = System.Runtime.InteropServices.ComTypes;

[CLSCompliant(false)]
public struct FORMATETC
{
	public ushort cfFormat;
	public IntPtr ptd;
	public Int32 dwAspect;
	public Int32 lindex;
	public Int32 tymed;
}

[CLSCompliant(false)]
public struct STGMEDIUM 
{
	public Int32 tymed;
	public IntPtr hGlobal;
	public IntPtr pUnkForRelease;
}
