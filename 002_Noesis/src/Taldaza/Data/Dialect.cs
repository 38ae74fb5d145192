using System;
using Taldaza.Data.Mapping;

namespace Taldaza.Data
{
	/// <summary>
	/// The parts of SQL that differ between databases.
	/// </summary>
	public abstract class Dialect
	{
		public virtual string CreateTableString
		{
			get { return "CREATE TABLE"; }
		}

		public abstract string GetCreateColumnStatement(Column column);

		/// <summary>
		/// The SQL for a method called on a member in a where lambda, with {0} for its argument;
		/// null when the method has no SQL form.
		/// </summary>
		public abstract string GetFormatStringForMethod(Type declaringType, string methodName);
	}
}
