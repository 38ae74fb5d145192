/*
 * Wraps one native prepared statement: Prepare compiles the query and fills the handle that Step,
 * Reset and finalization then use, so Prepare must run first. Prepare and Reset turn any non-Ok
 * code into an SQLiteException carrying the connection's current error message. Step returns the
 * engine's code unchanged.
 */
using System;
using System.Text;
using Taldaza.Data.SQLite.Interop;


namespace Taldaza.Data.SQLite
{
	public class SQLiteStatement : IDisposable
	{
		private bool _isDisposed;

		private SQLiteConnection _connection;
		private string _query;

		private IntPtr _handle;


		public SQLiteStatement(SQLiteConnection connection, string query)
		{
			_connection = connection;
			_query = query;
		}

		~SQLiteStatement()
		{
			Dispose(false);
		}

		public IntPtr Handle
		{
			get { return _handle; }
		}

		internal bool IsPrepared { get; private set; }
		public int CurrentStep { get; private set; }


		/// <summary>
		/// Binds the value to the ?-placeholder at the 1-based index: null as NULL, int and long as
		/// integers, anything else as its text.
		/// </summary>
		public void BindParameter(int index, object value)
		{
			Result result = value == null ? SQLiteInterop.BindNull(Handle, index)
				: value is long || value is int ? SQLiteInterop.BindInt64(Handle, index, Convert.ToInt64(value))
				: SQLiteInterop.BindText(Handle, index, value.ToString(), -1, new IntPtr(-1));

			if (result != Result.Ok)
				throw new SQLiteException(result, SQLiteInterop.GetErrorMessage(_connection.Handle));
		}
		
		public Result Prepare()
		{
			// The length passed is the query's UTF-8 byte count, not its character count, so "é"
			// counts as 2 bytes, not 1.
			Result result = SQLiteInterop.Prepare2(
				_connection.Handle,
				_query,
				Encoding.UTF8.GetByteCount(_query),
				out _handle,
				IntPtr.Zero);
			
			if (result != Result.Ok)
				throw new SQLiteException(result, SQLiteInterop.GetErrorMessage(_connection.Handle));

			IsPrepared = true;
			return result;
		}

		public Result Reset()
		{
			Result result = SQLiteInterop.Reset(Handle); 

			if (result != Result.Ok)
				throw new SQLiteException(result, SQLiteInterop.GetErrorMessage(_connection.Handle));

			return result;
		}

		public Result Step()
		{
			Result result = SQLiteInterop.Step(Handle);
			// Counts every call, including calls that return done or an error code.
			CurrentStep++;
			return result;
		}


		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Keeps a repeated Dispose call from finalizing the native handle a second time.
			if (_isDisposed)
				return;

			if (disposing)
			{
			}

			// Dispose unmanaged resources
			SQLiteInterop.Finalize(Handle);

			_isDisposed = true;
		}


		private void FinalizeStatement()
		{
			SQLiteInterop.Finalize(Handle);
		}
	}
}
