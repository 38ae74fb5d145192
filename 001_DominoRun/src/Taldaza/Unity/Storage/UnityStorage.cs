using UnityEngine;

namespace Taldaza.Unity.Storage
{
	/// <summary>
	/// Unity storage.
	/// </summary>
	public class UnityStorage : BaseUnityStorage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Taldaza.Unity.Storage.UnityStorage"/> class.
		/// </summary>
		public UnityStorage() : base() { }

		#region BaseUnityStorage Implementation

		/// <summary>
		/// Indicates if a value exists for the specified key.
		/// </summary>
		/// <returns><c>true</c>, if key was found, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		protected override bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}

		/// <summary>
		/// Saves the values.
		/// </summary>
		protected override void SaveValues()
		{
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Gets the int.
		/// </summary>
		/// <returns>The int.</returns>
		/// <param name="key">Key.</param>
		protected override int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key);
		}

		/// <summary>
		/// Sets the int.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		protected override void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		/// <summary>
		/// Gets the float.
		/// </summary>
		/// <returns>The float.</returns>
		/// <param name="key">Key.</param>
		protected override float GetFloat(string key)
		{
			return PlayerPrefs.GetFloat(key);
		}

		/// <summary>
		/// Sets the float.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		protected override void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="key">Key.</param>
		protected override string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		/// <summary>
		/// Sets the string.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		protected override void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		/// <summary>
		/// Deletes the key.
		/// </summary>
		/// <param name="key">Key.</param>
		protected override void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}

		/// <summary>
		/// Deletes all keys.
		/// </summary>
		protected override void DeleteAllKeys()
		{
			PlayerPrefs.DeleteAll();
		}

		#endregion
	}
}
