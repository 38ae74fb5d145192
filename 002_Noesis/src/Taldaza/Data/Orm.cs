using System;
using System.Linq;
using System.Reflection;

namespace Taldaza.Data
{
	/// <summary>
	/// Creates the ORM of a dialect: the IOrm class named after it ("SQLite" gives SQLiteOrm) in
	/// the given assembly, configured with the given configuration.
	/// </summary>
	public static class Orm
	{
		public static IOrm GetOrm(string dialect, Assembly ormAssembly, Configuration configuration)
		{
			if (dialect == null) throw new ArgumentNullException("dialect");
			if (dialect.Length == 0) throw new ArgumentException("Dialect cannot be empty.", "dialect");

			Type ormType = ormAssembly.FindAllDerivedTypes<IOrm>()
				.FirstOrDefault(t => !t.IsAbstract && string.Equals(t.Name, dialect + "Orm", StringComparison.OrdinalIgnoreCase));
			if (ormType == null) throw new ArgumentException("No ORM found for dialect " + dialect + ".", "dialect");

			var orm = (IOrm)Activator.CreateInstance(ormType);
			orm.Configure(configuration);
			return orm;
		}
	}
}
