/*
 * Holds one entity, fixed at construction, alongside a HasChanged flag that callers set.
 */
using DominoRun.Data;

namespace DominoRun.DataProviders.Orm
{
	public class CacheContainer<T> where T : BaseEntity
	{
		#region Constructor

		public CacheContainer(T data)
		{
			Data = data;
		}

		#endregion

		#region Properties

		public bool HasChanged { get; set; }

		public T Data { get; private set; }

		#endregion
	}
}
