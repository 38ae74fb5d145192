/*
 * The SQLite C library functions the wrapper calls, bound to the system's libsqlite3. Text going
 * in (file names, SQL) is passed as UTF-8; the *16 functions hand back UTF-16 text.
 */
using System;
using System.Runtime.InteropServices;

namespace Taldaza.Data.SQLite.Interop
{
	public static class SQLiteInterop
	{
		private const string Library = "libsqlite3.so.0";

		[DllImport(Library, EntryPoint = "sqlite3_open")]
		public static extern Result Open([MarshalAs(UnmanagedType.LPUTF8Str)] string filename, out IntPtr db);

		// The _v2 form leaves a connection with unfinished statements to be closed by the last
		// finalize instead of failing with Busy.
		[DllImport(Library, EntryPoint = "sqlite3_close_v2")]
		public static extern Result Close(IntPtr db);

		[DllImport(Library, EntryPoint = "sqlite3_errmsg")]
		private static extern IntPtr ErrorMessage(IntPtr db);

		public static string GetErrorMessage(IntPtr db)
		{
			return Marshal.PtrToStringUTF8(ErrorMessage(db));
		}

		[DllImport(Library, EntryPoint = "sqlite3_prepare_v2")]
		public static extern Result Prepare2(IntPtr db, [MarshalAs(UnmanagedType.LPUTF8Str)] string sql, int nBytes, out IntPtr stmt, IntPtr tail);

		[DllImport(Library, EntryPoint = "sqlite3_step")]
		public static extern Result Step(IntPtr stmt);

		[DllImport(Library, EntryPoint = "sqlite3_reset")]
		public static extern Result Reset(IntPtr stmt);

		[DllImport(Library, EntryPoint = "sqlite3_finalize")]
		public static extern Result Finalize(IntPtr stmt);

		[DllImport(Library, EntryPoint = "sqlite3_bind_null")]
		public static extern Result BindNull(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_bind_int64")]
		public static extern Result BindInt64(IntPtr stmt, int index, long value);

		// A destructor of -1 (SQLITE_TRANSIENT) makes SQLite copy the text before the call returns.
		[DllImport(Library, EntryPoint = "sqlite3_bind_text")]
		public static extern Result BindText(IntPtr stmt, int index, [MarshalAs(UnmanagedType.LPUTF8Str)] string value, int nBytes, IntPtr destructor);

		[DllImport(Library, EntryPoint = "sqlite3_changes")]
		public static extern int Changes(IntPtr db);

		[DllImport(Library, EntryPoint = "sqlite3_column_count")]
		public static extern int ColumnCount(IntPtr stmt);

		[DllImport(Library, EntryPoint = "sqlite3_column_type")]
		public static extern SQLiteTypes ColumnType(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_column_int")]
		public static extern int ColumnInt(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_column_int64")]
		public static extern long ColumnInt64(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_column_double")]
		public static extern double ColumnDouble(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_column_bytes")]
		public static extern int ColumnBytes(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_column_blob")]
		public static extern IntPtr ColumnBlob(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_column_text16")]
		public static extern IntPtr ColumnText16(IntPtr stmt, int index);

		[DllImport(Library, EntryPoint = "sqlite3_column_name16")]
		public static extern IntPtr ColumnName16(IntPtr stmt, int index);
	}
}
