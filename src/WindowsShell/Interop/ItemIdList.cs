namespace WindowsShell.Interop
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	/// <summary>
	/// A managed copy of a native ITEMIDLIST: each id is the bytes that follow its SHITEMID's
	/// 2-byte cb count, in list order.
	/// </summary>
	public class ItemIdList
	{
		private readonly byte[][] ids;

		public ItemIdList(byte[][] ids)
		{
			this.ids = ids;
		}

		public byte[][] Ids
		{
			get { return ids; }
		}
	}

	/// <summary>
	/// Named by string in IShellDetails.GetDetailsOf, so its full name must stay as it is. Native
	/// lists are CoTaskMem blocks of cb-prefixed ids ending in a 2-byte zero.
	/// </summary>
	public class ItemIdListMarshaler : ICustomMarshaler
	{
		private static readonly ItemIdListMarshaler instance = new ItemIdListMarshaler();

		public static ICustomMarshaler GetInstance(string cookie)
		{
			return instance;
		}

		public object MarshalNativeToManaged(IntPtr pNativeData)
		{
			List<byte[]> ids = new List<byte[]>();
			int cb;
			for (int offset = 0; (cb = (ushort)Marshal.ReadInt16(pNativeData, offset)) != 0; offset += cb)
			{
				byte[] id = new byte[cb - 2];
				Marshal.Copy(new IntPtr(pNativeData.ToInt64() + offset + 2), id, 0, id.Length);
				ids.Add(id);
			}
			return new ItemIdList(ids.ToArray());
		}

		public IntPtr MarshalManagedToNative(object ManagedObj)
		{
			byte[][] ids = ((ItemIdList)ManagedObj).Ids;
			int size = 2;
			foreach (byte[] id in ids)
				size += 2 + id.Length;
			IntPtr pNativeData = Marshal.AllocCoTaskMem(size);
			int offset = 0;
			foreach (byte[] id in ids)
			{
				Marshal.WriteInt16(pNativeData, offset, (short)(2 + id.Length));
				Marshal.Copy(id, 0, new IntPtr(pNativeData.ToInt64() + offset + 2), id.Length);
				offset += 2 + id.Length;
			}
			Marshal.WriteInt16(pNativeData, offset, 0);
			return pNativeData;
		}

		public void CleanUpNativeData(IntPtr pNativeData)
		{
			Marshal.FreeCoTaskMem(pNativeData);
		}

		public void CleanUpManagedData(object ManagedObj)
		{
		}

		public int GetNativeDataSize()
		{
			return -1;
		}
	}
}
