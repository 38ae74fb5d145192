/*
 * Wraps a native SQLite database handle. The database path comes from ConnectionProperties, which
 * are either passed in or parsed from a connection string. Open stores the native handle and sets
 * State to Open. Close releases the handle, but only while the connection is open. Dispose closes
 * once. Commands and transactions are created against this connection and use Handle for native
 * calls and error text.
 */
using System;

namespace Taldaza.Data.SQLite
{
	public class SQLiteConnection : IDisposable, IDbConnection
	{
		bool _isDisposed;
		ConnectionProperties _connectionProperties;
		IntPtr _handle;

		#region Constructors/Destructors

		public SQLiteConnection(ConnectionProperties connectionProperties)
		{
			if (connectionProperties == null)
			{
				throw new ArgumentNullException("connectionProperties");
			}

			_connectionProperties = connectionProperties;
			
			// Database is set here and by the ConnectionString setter, and Open uses that value.
			Database = connectionProperties.DataSource;
		}

		public SQLiteConnection(String connectionString)
		{
			if (String.IsNullOrEmpty(connectionString))
			{
				throw new ArgumentNullException("connectionString");
			}

			_connectionProperties = new ConnectionProperties(connectionString);

			Database = _connectionProperties.DataSource;
		}

		~SQLiteConnection()
		{
			Dispose(false);
		}

		#endregion Constructors/Destructors

		public IntPtr Handle
		{
			get
			{
				return _handle;
			}
			private set
			{
				_handle = value;
			}
		}

		#region Properties

		public String Database
		{
			get;
			private set;
		}

		public String ConnectionString
		{
			get
			{
				return _connectionProperties.ConnectionString;
			}
			set
			{
                // New ConnectionProperties are parsed only when the text differs, and Database
                // follows their DataSource for the next Open.
                if (value != _connectionProperties.ConnectionString)
                {
                    _connectionProperties = new ConnectionProperties(value);
                    Database = _connectionProperties.DataSource;
                }
			}
		}

		public Int32 ConnectionTimeout 
		{ 
			get
            {
                return _connectionProperties.Timeout;
			}
		}

		public ConnectionState State 
		{ 
			get; 
			private set; 
		}

		#endregion Properties

		#region Methods

		public void Open()
		{
			// Null or empty paths are rejected before any native call.
			if (String.IsNullOrEmpty(Database))
			{
				throw new InvalidOperationException("Database not set.");
			}

            // The native open writes straight into _handle. State changes only after Ok, so a
            // failed open leaves the connection Closed.
            Interop.Result result = Interop.SQLiteInterop.Open(Database, out _handle);
            if (result != Interop.Result.Ok)
            {
                throw new SQLiteException(result, String.Format("Could not open database file '{0}' ({1}).", Database, result));
            }

		    State = ConnectionState.Open;
		}

		public void Close()
		{
			// Closing when not open does nothing, so repeated Close calls are harmless. If the
			// native close fails, State stays Open.
			if (State == ConnectionState.Open)
			{
                Interop.Result result = Interop.SQLiteInterop.Close(Handle);

                if (result != Interop.Result.Ok)
                {
                    throw new SQLiteException(result, String.Format("Could not close database file '{0}' ({1}).", Database, result));
                }

				State = ConnectionState.Closed;
			}
		}

		public IDbTransaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.ReadCommitted);
		}

		/// <summary>
		/// The connection must be open, and only Serializable or ReadCommitted are accepted. The
		/// parameterless overload passes ReadCommitted.
		/// </summary>
		public IDbTransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			if (State != ConnectionState.Open)
			{
				throw new InvalidOperationException();
			}

			if (isolationLevel != IsolationLevel.Serializable &&
				isolationLevel != IsolationLevel.ReadCommitted)
			{
				throw new ArgumentException("isolationLevel");
			}

			return new SQLiteTransaction(this) { IsolationLevel = isolationLevel };
		}

		public void ChangeDatabase(String databaseName)
		{
			throw new NotImplementedException();
		}

		public IDbCommand CreateCommand()
		{
			return new SQLiteCommand(this);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The disposing flag is not consulted, so the finalizer also closes the handle. If Close
		/// throws, _isDisposed stays false and a later Dispose tries again.
		/// </summary>
		void Dispose(Boolean disposing)
		{
			if (!_isDisposed)
			{
                Close();

                _isDisposed = true;
			}
		}

		#endregion Methods
	}
}
