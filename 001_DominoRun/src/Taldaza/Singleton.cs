using System;

namespace Taldaza
{
	/// <summary>
	/// Holds the one instance of <typeparamref name="T"/>, created on first use. Derived classes may
	/// keep their constructors private or protected.
	/// </summary>
	/// <typeparam name="T">Type of the instance</typeparam>
	public class Singleton<T>
		where T : class
	{
		private static readonly object _lock = new object();
		private static T _instance;

		/// <summary>
		/// Gets the instance.
		/// </summary>
		public static T Instance
		{
			get
			{
				lock (_lock)
				{
					if (_instance == null)
					{
						_instance = (T)Activator.CreateInstance(typeof(T), true);
					}
					return _instance;
				}
			}
		}
	}
}
