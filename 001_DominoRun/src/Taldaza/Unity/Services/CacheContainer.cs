using System;

namespace Taldaza.Unity.Services
{
	/// <summary>
	/// Cache container class. Encapsulates the associated data structures.
	/// </summary>
    /// <typeparam name="T">Type </typeparam>
    public class CacheContainer<T>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CacheContainer{T}"/> class.
		/// </summary>
		/// <param name="data">The data.</param>
		public CacheContainer (T data)
		{
			this.Data = data;
		}

		#region Properties
		/// <summary>
		/// Gets or sets a value indicating whether this instance has changed.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance has changed; otherwise, <c>false</c>.
		/// </value>
		public bool HasChanged { get; set; }
		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <value>
		/// The data.
		/// </value>
		public T Data { get; private set; }
		#endregion
	}
}
