/*
 * Steps a command's single prepared statement and reads the current row through native column
 * accessors. The first Read fetches the statement from the command. Each Read steps once and
 * refreshes FieldCount, then returns true for a row or records the change count when SQLite
 * reports Done, after which Read returns false without stepping; any other result throws with
 * the SQL text attached. Typed getters check the index against FieldCount, and some also check
 * the column's storage class against a DbType. GetValue maps a storage class to null, byte[],
 * long, double or string. Close disposes the command only when DisposeCommand is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Taldaza.Data.SQLite.Interop;

namespace Taldaza.Data.SQLite
{
	public class SQLiteDataReader : IDisposable, IDataReader, IDataRecord
	{
		bool _isDisposed;
		SQLiteConnection _connection;
		SQLiteCommand _command;
		SQLiteStatement _currentStatement;
		/// <summary>
		/// Name-to-ordinal map, built on the first GetOrdinal call that finds columns (after a
		/// Read), from the column names at that moment.
		/// </summary>
		Dictionary<String, Int32> _fieldNameIndices;
		/// <summary>
		/// Set when a step returns Done, after which Read no longer steps: SQLite would reset the
		/// statement and run it again.
		/// </summary>
		bool _isDone;

		#region Constructors/Destructors

		internal SQLiteDataReader(SQLiteCommand command, CommandBehavior commandBehavior)
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}

			_command = command;
			// The connection is captured here and supplies the change count and error messages.
			_connection = command.SQLiteConnection;
		}

		~SQLiteDataReader()
		{
			Dispose(false);
		}

		#endregion Constructors/Destructors

		#region Properties

        /// <summary>
        /// SQLiteCommand.Dispose sets this while the reader is still open, and Close then disposes
        /// the command as well.
        /// </summary>
        internal bool DisposeCommand { get; set; }

		public Int32 Depth
		{
			get
			{
				return 0;
			}
		}
		
		/// <summary>
		/// Stays 0 until the first Read, so every index check fails before a Read.
		/// </summary>
		public Int32 FieldCount
		{
		    get;
		    private set;
		}

		public Boolean IsClosed
		{
			get
			{
				return _command == null;
			}
		}

		/// <summary>
		/// Updated only when a step returns Done, and 0 before that.
		/// </summary>
		public Int32 RecordsAffected
		{
		    get;
		    private set;
		}

		public object this[Int32 i]
		{
			get
			{
				return GetValue(i);
			}
		}

		public object this[String name]
		{
			get
			{
				return GetValue(GetOrdinal(name));
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Clearing _command makes a second Close do nothing.
		/// </summary>
		public void Close()
		{
			if (_command != null)
			{
				if (DisposeCommand)
				{
					_command.Dispose();
				}
				_command = null;
				_currentStatement = null;
				_connection = null;
			}
		}

		/// <summary>
		/// There is only one statement, so this just steps it again, and returns false once it
		/// has reached Done. ExecuteNonQuery relies on it returning false at Done.
		/// </summary>
		public Boolean NextResult()
		{
			return Read();
		}

		public Boolean Read()
		{
			Boolean returnValue = false;

		    // The command prepares the statement inside GetNextStatement.
		    if (_currentStatement == null)
		    {
		        _currentStatement = _command.GetNextStatement();
		    }

		    if (_isDone)
		    {
		        return false;
		    }

		    Interop.Result result = _currentStatement.Step();
            // The column count is read after every step, including the one that returns Done.
            FieldCount = Interop.SQLiteInterop.ColumnCount(_currentStatement.Handle);

            if (result == Interop.Result.Row)
            {
                returnValue = true;
            }
            else if (result == Interop.Result.Done)
            {
                // Changes gives the rows modified by the most recent completed statement on this
                // connection.
                RecordsAffected = Interop.SQLiteInterop.Changes(_connection.Handle);
                _isDone = true;
                returnValue = false;
            }
            else
            {
                throw new SQLiteException(result, Interop.SQLiteInterop.GetErrorMessage(_connection.Handle) + " SQL: " + _command.CommandText);
            }

			return returnValue;
		}

		public bool GetBoolean(int i)
		{
			CheckValidFieldIndex(i);

			return Convert.ToBoolean(GetValue(i), CultureInfo.CurrentCulture);
		}

		public byte GetByte(int i)
		{
			CheckValidFieldIndex(i);

            // The column is read as a 32-bit integer. Convert.ToByte throws OverflowException
            // outside 0..255, for example on 300.
            return Convert.ToByte(Interop.SQLiteInterop.ColumnInt(_currentStatement.Handle, i));
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
		{
			CheckValidFieldIndex(i);

            // With a null buffer the whole blob size is returned, so the call works as a size
            // query; with a buffer, at most the bytes left after fieldOffset are copied and counted.
            int sourceSize = Interop.SQLiteInterop.ColumnBytes(_currentStatement.Handle, i);

            if (buffer != null)
            {
                length = (int)Math.Min(length, Math.Max(0, sourceSize - fieldOffset));
                var sourcePointer = new IntPtr(Interop.SQLiteInterop.ColumnBlob(_currentStatement.Handle, i).ToInt64() + fieldOffset);
                ConversionHelper.CopyBytes(sourcePointer, 0, buffer, bufferOffset, length);
                return length;
            }

            return sourceSize;
		}

		public byte[] GetBytes(int i)
		{
			CheckValidFieldIndex(i);

            int size = Interop.SQLiteInterop.ColumnBytes(_currentStatement.Handle, i);
            IntPtr pointer = Interop.SQLiteInterop.ColumnBlob(_currentStatement.Handle, i);

            // A zero-length blob gives an empty array.
            byte[] returnValue = new byte[size];

            ConversionHelper.CopyBytes(pointer, 0, returnValue, 0, size);

			return returnValue;
		}

		public char GetChar(int i)
		{
			CheckValidFieldIndex(i);

			// The integer is taken as a UTF-16 code, for example 65 gives 'A'.
			return Convert.ToChar(Interop.SQLiteInterop.ColumnInt(_currentStatement.Handle, i));
		}

		public long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length)
		{
			CheckValidFieldIndex(i);

			// The whole string is read on every call. CopyTo throws ArgumentOutOfRangeException
			// when fieldOffset plus length runs past the end of the string or the buffer.
			var result = GetString(i);
			var resultLength = result.Length;

            if (buffer != null)
            {
                result.CopyTo((int)fieldOffset, buffer, bufferOffset, length);
            }

			return resultLength;
		}

		public IDataReader GetData(int i)
		{
			CheckValidFieldIndex(i);

			throw new NotImplementedException();
		}

		public string GetDataTypeName(int i)
		{
			CheckValidFieldIndex(i);

			throw new NotImplementedException();
		}

		public DateTime GetDateTime(int i)
		{
			CheckValidFieldIndex(i);

			throw new NotImplementedException();
		}

		public decimal GetDecimal(int i)
		{
			CheckValidFieldIndex(i);

            // SQLite writes numbers as text with a dot, so Decimal.Parse reads them invariantly; it
            // throws FormatException on non-numeric text.
            String value = ConversionHelper.ToString(Interop.SQLiteInterop.ColumnText16(_currentStatement.Handle, i));
			return Decimal.Parse(value, CultureInfo.InvariantCulture);
		}

		public double GetDouble(int i)
		{
			CheckValidFieldIndex(i);

            return Interop.SQLiteInterop.ColumnDouble(_currentStatement.Handle, i);
		}

        public Type GetFieldType(int i)
        {
            CheckValidFieldIndex(i);

            throw new NotImplementedException();
        }

		public float GetFloat(int i)
		{
			CheckValidFieldIndex(i);

            // Narrowing from double can lose precision, for example 0.1 becomes the nearest float.
            return Convert.ToSingle(Interop.SQLiteInterop.ColumnDouble(_currentStatement.Handle, i));
		}

		public Guid GetGuid(int i)
		{
			CheckValidFieldIndex(i);
			// Only Text or Blob storage passes. A blob must be exactly 16 bytes for the Guid
			// constructor, and text must be in a format Guid(string) accepts.
			CheckValidFieldType(i, DbType.Guid);

            SQLiteTypes type = Interop.SQLiteInterop.ColumnType(_currentStatement.Handle, i);

            if (type == SQLiteTypes.Blob)
            {
                return new Guid(GetBytes(i));
            }
            else
            {
                return new Guid(GetString(i));
            }
		}

		public short GetInt16(int i)
		{
			CheckValidFieldIndex(i);
			// Only Integer storage passes. Convert.ToInt16 throws OverflowException outside
			// -32768..32767.
			CheckValidFieldType(i, DbType.Int16);

            return Convert.ToInt16(Interop.SQLiteInterop.ColumnInt(_currentStatement.Handle, i));
		}

		public Int32 GetInt32(int i)
		{
			CheckValidFieldIndex(i);
			CheckValidFieldType(i, DbType.Int32);

		    return Interop.SQLiteInterop.ColumnInt(_currentStatement.Handle, i);
		}

		public Int64 GetInt64(int i)
		{
			CheckValidFieldIndex(i);
			CheckValidFieldType(i, DbType.Int64);

            return Interop.SQLiteInterop.ColumnInt64(_currentStatement.Handle, i);
		}

		public String GetName(int i)
		{
			CheckValidFieldIndex(i);

            // Column names are read through the UTF-16 accessor.
            return ConversionHelper.ToString(Interop.SQLiteInterop.ColumnName16(_currentStatement.Handle, i));
		}

		public int GetOrdinal(String name)
		{
			if (_fieldNameIndices == null || _fieldNameIndices.Count == 0)
			{
				GenerateFieldNameIndices();
			}

            int ordinal;

            // The lookup is case-sensitive because the map uses the default string comparer.
            if (!_fieldNameIndices.TryGetValue(name, out ordinal))
            {
                throw new IndexOutOfRangeException("name wasn't found.");
            }

            return ordinal;
		}

		public String GetString(int i)
		{
			CheckValidFieldIndex(i);

            return Interop.ConversionHelper.ToString(Interop.SQLiteInterop.ColumnText16(_currentStatement.Handle, i));
		}

		public object GetValue(int i)
		{
			CheckValidFieldIndex(i);

            // Integer columns go through GetInt64 and float columns through GetDouble, so values
            // keep their full width.
            SQLiteTypes type = Interop.SQLiteInterop.ColumnType(_currentStatement.Handle, i);

            if (type == SQLiteTypes.Null)
            {
                return null;
            }
            else if (type == SQLiteTypes.Blob)
            {
                return GetBytes(i);
            }
            else if (type == SQLiteTypes.Integer)
            {
                return GetInt64(i);
            }
            else if (type == SQLiteTypes.Float)
            {
                return GetDouble(i);
            }
            else
            {
                return GetString(i);
            }
		}

		/// <summary>
		/// Copies min(FieldCount, values.Length) values, for example 3 for a 5-column row and a
		/// 3-slot array.
		/// </summary>
		public Int32 GetValues(object[] values)
		{
			var count = FieldCount;
            if (values.Length < count)
            {
                count = values.Length;
            }

			for (int i = 0; i < count; i++)
			{
				values[i] = GetValue(i);
			}

			return count;
		}

		public Boolean IsDBNull(int i)
		{
			CheckValidFieldIndex(i);

            SQLiteTypes type = Interop.SQLiteInterop.ColumnType(_currentStatement.Handle, i);
			return type == SQLiteTypes.Null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		void CheckValidFieldIndex(int i)
		{
            // Valid indices are 0 through FieldCount - 1, taken from the most recent Read.
            if (i < 0 || i >= FieldCount)
            {
                throw new IndexOutOfRangeException("Index i is out of range.");
            }
		}

        /// <summary>
        /// Each storage class has a list of DbTypes it may be read as, and the matching storage
        /// class is returned. Any other pair throws InvalidCastException, for example a Float
        /// column asked for Int32. Null storage always throws.
        /// </summary>
        SQLiteTypes CheckValidFieldType(int i, DbType dbType)
		{
            SQLiteTypes type = Interop.SQLiteInterop.ColumnType(_currentStatement.Handle, i);

            if (type == SQLiteTypes.Integer)
            {
                switch (dbType)
                {
                    case DbType.Byte:
                    case DbType.Boolean:
                    case DbType.DateTime:
                    case DbType.Decimal:
                    case DbType.Double:
                    case DbType.Int16:
                    case DbType.Int32:
                    case DbType.Int64:
                    case DbType.Single:
                        {
                            return SQLiteTypes.Integer;
                        }
                }
            }
            else if (type == SQLiteTypes.Float)
            {
                switch (dbType)
                {
                    case DbType.Decimal:
                    case DbType.Double:
                    case DbType.Single:
                        {
                            return SQLiteTypes.Float;
                        }
                }
            }
            else if (type == SQLiteTypes.Text)
            {
                switch (dbType)
                {
                    case DbType.DateTime:
                    case DbType.Decimal:
                    case DbType.Guid:
                    case DbType.SByte:
                    case DbType.String:
                        {
                            return SQLiteTypes.Text;
                        }
                }
            }
            else if (type == SQLiteTypes.Blob)
            {
                switch (dbType)
                {
                    case DbType.Binary:
                    case DbType.Guid:
                    case DbType.String:
                        {
                            return SQLiteTypes.Blob;
                        }
                }
            }

		    throw new InvalidCastException();
		}

		void GenerateFieldNameIndices()
		{
			if (_fieldNameIndices == null)
			{
				_fieldNameIndices = new Dictionary<string, int>();
			}

            // Of duplicate column names, such as two columns both named id, the first one wins.
            for (int i = 0; i < FieldCount; i++)
            {
                if (!_fieldNameIndices.ContainsKey(GetName(i)))
                {
                    _fieldNameIndices.Add(GetName(i), i);
                }
            }
		}

		/// <summary>
		/// Close runs only on explicit disposal and only once, and the finalizer just sets the
		/// flag.
		/// </summary>
		private void Dispose(Boolean disposing)
		{
			if (!_isDisposed)
			{
				if (disposing)
				{
				    Close();
				}
				_isDisposed = true;
			}
		}

		#endregion Methods
	}
}
