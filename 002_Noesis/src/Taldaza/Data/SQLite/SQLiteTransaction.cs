/*
 * Issues BEGIN on the connection when constructed and ends the transaction with COMMIT or
 * ROLLBACK, each run as its own command. Connection is cleared once the transaction has ended: after
 * a ROLLBACK (whether or not it succeeded) or a successful COMMIT. A failed COMMIT leaves the
 * transaction open, so it can still be rolled back.
 */
using System;


namespace Taldaza.Data.SQLite
{
	public class SQLiteTransaction : IDbTransaction
	{
		private bool _isDisposed;
		private SQLiteConnection _sqLiteConnection;


		public SQLiteTransaction(SQLiteConnection connection)
		{
			_sqLiteConnection = connection;
			
			Connection = connection;
			
			try
			{
				using (IDbCommand command = Connection.CreateCommand())
				{
					command.CommandText = "BEGIN";
					command.ExecuteNonQuery();
				}
			}
			catch (SQLiteException)
			{
				// If BEGIN fails, the constructor rethrows with Connection cleared, the same state
				// as after a finished transaction.
				Connection = null;
				throw;
			}
		}


		~SQLiteTransaction() 
		{
			Dispose(false);
		}


		public IDbConnection Connection { get; private set; }

		public IsolationLevel IsolationLevel { get; internal set; }


		public void Commit()
		{
			try
			{
				using (IDbCommand command = Connection.CreateCommand())
				{
					command.CommandText = "COMMIT";
					command.ExecuteNonQuery();
				}
				Connection = null;
			}
			catch (SQLiteException)
			{
				throw;
			}
		}

		public void Rollback()
		{
			try
			{
				using (IDbCommand command = Connection.CreateCommand())
				{
					command.CommandText = "ROLLBACK";
					command.ExecuteNonQuery();
				}
			}
			catch (SQLiteException)
			{
				throw;
			}
			finally
			{
				Connection = null;
			}
		}


		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (_isDisposed)
				return;

			_isDisposed = true;
		}
	}
}
