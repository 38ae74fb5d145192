/*
 * Reads native memory that SQLite hands back: UTF-16 text and blob bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Taldaza.Data.SQLite.Interop
{
	public static class ConversionHelper
	{
		public static string ToString(IntPtr utf16Text)
		{
			return Marshal.PtrToStringUni(utf16Text);
		}

		public static void CopyBytes(IntPtr source, long sourceOffset, byte[] destination, int destinationOffset, int length)
		{
			if (length > 0)
			{
				Marshal.Copy(new IntPtr(source.ToInt64() + sourceOffset), destination, destinationOffset, length);
			}
		}
	}
}
