using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Taldaza.Data.Mapping;

namespace Taldaza.Data
{
	/// <summary>
	/// Holds one table mapping per entity type. Discovery creates every concrete table mapping
	/// class of an assembly; discovering an assembly again replaces its mappings with new ones.
	/// </summary>
	public class MappingStore
	{
		private readonly Dictionary<Type, ITableMapping> _mappings = new Dictionary<Type, ITableMapping>();

		public IEnumerable<ITableMapping> ReadOnlyMappings
		{
			get { return _mappings.Values.ToList(); }
		}

		public void DiscoverMappings()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
			{
				DiscoverMappings(assembly);
			}
		}

		public void DiscoverMappings(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (!type.IsAbstract && !type.ContainsGenericParameters && typeof(ITableMapping).IsAssignableFrom(type)
					&& type.GetConstructor(Type.EmptyTypes) != null)
				{
					var mapping = (ITableMapping)Activator.CreateInstance(type);
					_mappings[mapping.Type] = mapping;
				}
			}
		}

		public ITableMapping GetMapping<T>()
		{
			ITableMapping mapping;
			return _mappings.TryGetValue(typeof(T), out mapping) ? mapping : null;
		}
	}
}
