/*
 * Runs one SQL text against a SQLiteConnection and hands back readers, affected-row counts or a
 * single value. Every execute path builds a SQLiteDataReader over this command. On its first Read
 * the reader calls GetNextStatement, which compiles CommandText into one SQLiteStatement, prepares
 * it, binds the command's Parameters and records it for disposal. ExecuteNonQuery steps that
 * statement to the end, and ExecuteScalar reads only its first row. A reader returned by ExecuteReader stays linked to the
 * command, so disposing the command while that reader is open moves the command's own disposal to
 * the reader's Close.
 */
using System;
using System.Collections.Generic;

namespace Taldaza.Data.SQLite
{
	public class SQLiteCommand : IDisposable, IDbCommand
	{
		/// <summary>
		/// Set once the statements are disposed; a hand-off to an open reader leaves it unset
		/// until the reader's Close disposes the command.
		/// </summary>
		bool _isDisposed;
		/// <summary>
		/// Only ExecuteReader sets this, because only those readers outlive the call that made
		/// them.
		/// </summary>
		SQLiteDataReader _reader;
        SQLiteStatement _currentStatement;
		List<SQLiteStatement> _statements;
        int _currentStatementIndex = -1;

		#region Constructors/Destructors

		public SQLiteCommand(SQLiteConnection connection) : this(null, connection, null)
		{
		}

		public SQLiteCommand(string commandText, SQLiteConnection connection) : this(commandText, connection, null)
		{
		}

		public SQLiteCommand(string commandText, SQLiteConnection connection, SQLiteTransaction transaction)
		{
			this.CommandText = commandText;
			this.Connection = connection;
			this.Transaction = transaction;
			this.Parameters = new List<object>();
		}

		~SQLiteCommand()
		{
			Dispose(false);
		}

		#endregion Constructors/Destructors

		#region Properties

		public String CommandText
		{
			get;
			set;
		}

		/// <summary>
		/// Values bound in order to the statement's ? placeholders when it is prepared.
		/// </summary>
		public IList<object> Parameters
		{
			get;
			private set;
		}

		public Int32 CommandTimeout
		{
			get;
			set;
		}

		public CommandType CommandType
		{
			get;
			set;
		}

		internal SQLiteConnection SQLiteConnection
		{
			get;
			private set;
		}

		public IDbConnection Connection
		{
			get
			{
				return this.SQLiteConnection;
			}
			set
			{
				// The "as" cast turns any IDbConnection that is not a SQLiteConnection into a null
				// SQLiteConnection.
				this.SQLiteConnection = value as SQLiteConnection;
			}
		}

		public SQLiteTransaction SQLiteTransaction
		{
			get;
			private set;
		}

		public IDbTransaction Transaction
		{
			get
			{
				return this.SQLiteTransaction;
			}
			set
			{
				// As with Connection, a transaction of another type is stored as null.
				this.SQLiteTransaction = value as SQLiteTransaction;
			}
		}

		internal SQLiteStatement CurrentStatement
		{
			get
			{
				return _currentStatement;
			}
		}

		#endregion Properties

		#region Methods

		public void Cancel()
		{
		}

		public IDbDataParameter CreateParameter()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// NextResult steps the same statement one row at a time until SQLite reports Done, and at
		/// that point the reader records the change count returned here.
		/// </summary>
		public Int32 ExecuteNonQuery()
		{
			using (SQLiteDataReader reader = new SQLiteDataReader(this, CommandBehavior.Default))
			{
				while (reader.NextResult())
				{
				}
				return reader.RecordsAffected;
			}
		}

		public IDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			_reader = new SQLiteDataReader(this, behavior);
			return _reader;
		}

		/// <summary>
		/// Only the first row is stepped, and column 0 comes through GetValue, so its type follows
		/// the column's storage class; with no row the result is null.
		/// </summary>
		public Object ExecuteScalar()
		{
			using (SQLiteDataReader reader = new SQLiteDataReader(this, CommandBehavior.Default))
			{
				if (reader.Read())
				{
					return reader[0];
				}
			}
			return null;
		}

		/// <summary>
		/// Throws until GetNextStatement has created a statement, and prepares it at most once
		/// because of the IsPrepared check.
		/// </summary>
		public void Prepare()
		{
		    if (_currentStatement == null)
		    {
		        throw new InvalidOperationException("Can't prepare statement as it is null.");
		    }

            if (!_currentStatement.IsPrepared)
            {
                var result = _currentStatement.Prepare();

                if (result != Interop.Result.Ok)
                {
                    throw new SQLiteException(result, Interop.SQLiteInterop.GetErrorMessage(SQLiteConnection.Handle));
                }
            }
		}

		/// <summary>
		/// Creates a statement from the current CommandText for each execution, so the command
		/// can run again, also after CommandText has changed.
		/// </summary>
		internal SQLiteStatement GetNextStatement()
		{
            _currentStatement = new SQLiteStatement(SQLiteConnection, CommandText);
		    // Prepare works on _currentStatement, so it must come after the assignment above.
		    Prepare();

		    for (int i = 0; i < Parameters.Count; i++)
		    {
		        _currentStatement.BindParameter(i + 1, Parameters[i]);
		    }

		    if (_statements == null)
		    {
                _statements = new List<SQLiteStatement>();
            }

            _statements.Add(_currentStatement);
		    
            return _currentStatement;
        }

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void DisposeStatements()
		{
			if (_statements != null)
			{
				foreach (var s in _statements)
				{
					s.Dispose();
				}
			}
		}

		/// <summary>
		/// On explicit disposal a still-open reader is told to dispose this command when it closes,
		/// and the statements stay until then. Otherwise they are disposed outside the guard, so
		/// every call, including the finalizer's, disposes them.
		/// </summary>
		void Dispose(bool disposing)
		{
			if (!_isDisposed)
			{
				if (disposing)
				{
					if (_reader != null && !_reader.IsClosed)
					{
						_reader.DisposeCommand = true;
						_reader = null;
						return;
					}
				}
				_isDisposed = true;
			}

			DisposeStatements();
		}

		#endregion Methods
	}
}
