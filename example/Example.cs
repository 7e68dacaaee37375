namespace WindowsShell.Example
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;
	using WindowsShell.Interop;
	/// <summary>
	/// The extension's part: each id is a name's UTF-16 bytes, and the details text is the names
	/// joined with backslashes.
	/// </summary>
	class NameDetails : IShellDetails
	{
		public void GetDetailsOf(ItemIdList pidl, UInt32 iColumn, out ShellDetails psd)
		{
			string[] names = new string[pidl.Ids.Length];
			for (int i = 0; i < names.Length; i++)
				names[i] = Encoding.Unicode.GetString(pidl.Ids[i]);
			psd = new ShellDetails();
			psd.pOleStr = String.Join("\\", names);
		}

		public int ColumnClick(UInt32 iColumn)
		{
			return 1;
		}
	}

	/// <summary>
	/// The shell's part: it calls GetDetailsOf through the COM vtable, as Explorer does.
	/// </summary>
	class Program
	{
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int GetDetailsOfCall(IntPtr self, IntPtr pidl, UInt32 iColumn, IntPtr psd);

		static void Main(string[] args)
		{
			byte[][] ids = new byte[args.Length][];
			for (int i = 0; i < args.Length; i++)
				ids[i] = Encoding.Unicode.GetBytes(args[i]);
			ItemIdListMarshaler marshaler = new ItemIdListMarshaler();
			IntPtr pidl = marshaler.MarshalManagedToNative(new ItemIdList(ids));
			IntPtr details = Marshal.GetComInterfaceForObject(new NameDetails(), typeof(IShellDetails));
			IntPtr psd = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(ShellDetails)));

			IntPtr slot = Marshal.ReadIntPtr(Marshal.ReadIntPtr(details), 3 * IntPtr.Size);
			GetDetailsOfCall getDetailsOf = (GetDetailsOfCall)Marshal.GetDelegateForFunctionPointer(slot, typeof(GetDetailsOfCall));
			Marshal.ThrowExceptionForHR(getDetailsOf(details, pidl, 0, psd));
			IntPtr text = Marshal.ReadIntPtr(psd, (int)Marshal.OffsetOf(typeof(ShellDetails), "pOleStr"));
			Console.WriteLine(Marshal.PtrToStringUni(text));

			// A shell frees the text too; under Mono it points into the managed string, so it is left.
			Marshal.FreeCoTaskMem(psd);
			Marshal.Release(details);
			marshaler.CleanUpNativeData(pidl);
		}
	}
}
