using System;

namespace Taldaza.Data
{
	/// <summary>
	/// No table mapping is known for an entity type.
	/// </summary>
	public class MappingNotFoundException : Exception
	{
		public MappingNotFoundException(Type type) : base("No table mapping found for " + type.FullName + ".")
		{
		}
	}
}
