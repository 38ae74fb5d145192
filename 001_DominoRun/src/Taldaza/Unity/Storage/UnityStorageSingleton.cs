namespace Taldaza.Unity.Storage
{
	public abstract class UnityStorageSingleton<TStorage> : UnityStorage<TStorage>
		where TStorage : UnityStorage
	{
		protected UnityStorageSingleton() : base() {}

		/// <summary>
		/// Singleton component.
		/// </summary>
		private static SingletonComponent<TStorage> _singleton = new SingletonComponent<TStorage>();
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static TStorage Instance { get { return _singleton.Instance; } }
	}
}
