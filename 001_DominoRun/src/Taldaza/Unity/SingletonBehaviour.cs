using UnityEngine;

namespace Taldaza.Unity
{
	/// <summary>
	/// A behaviour of which the scene holds one. The first one created is the instance; when there
	/// is none, Instance creates a GameObject that holds it.
	/// </summary>
	public class SingletonBehaviour<T> : MonoBehaviour
		where T : SingletonBehaviour<T>
	{
		private static T _instance;

		protected SingletonBehaviour()
		{
			if (_instance == null)
			{
				_instance = (T)this;
			}
		}

		/// <summary>
		/// Gets the instance.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return _instance;
			}
		}
	}
}
