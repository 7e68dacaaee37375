namespace WindowsShell.Tests
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The shell's side of a call: slot i of a COM interface pointer's vtable, and buffers filled
	/// with a guard byte so that what a call writes past its end shows.
	/// </summary>
	static class Vtable
	{
		public static T Slot<T>(IntPtr unknown, int slot) where T : class
		{
			IntPtr method = Marshal.ReadIntPtr(Marshal.ReadIntPtr(unknown), slot * IntPtr.Size);
			return Marshal.GetDelegateForFunctionPointer(method, typeof(T)) as T;
		}

		public static IntPtr Filled(int size, byte value)
		{
			IntPtr buffer = Marshal.AllocCoTaskMem(size);
			for (int i = 0; i < size; i++)
				Marshal.WriteByte(buffer, i, value);
			return buffer;
		}
	}
}
