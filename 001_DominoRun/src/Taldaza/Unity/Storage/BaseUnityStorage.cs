using System;
using System.Collections.Generic;
using Taldaza.Unity.Storage.TypeConverters;
using UnityEngine;

namespace Taldaza.Unity.Storage
{

	/// <summary>
	/// Provides an interface that wraps the native Unity storage system (PlayerPrefs).
	/// </summary>
	public abstract class BaseUnityStorage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Taldaza.Unity.Storage.BaseUnityStorage"/> class.
		/// </summary>
		protected BaseUnityStorage()
		{
			RegisterTypes();
			Load();
		}

		/// <summary>
		/// Registers the types.
		/// </summary>
		private void RegisterTypes()
		{
			// Primitives
			Register(new IntTypeConverter());
			Register(new FloatTypeConverter());
			Register(new StringTypeConverter());
			Register(new BooleanTypeConverter());
			Register(new LongTypeConverter());

			// Arrays
			Register(new IntArrayTypeConverter());
			Register(new FloatArrayTypeConverter());

			// Common Unity Types
			Register(new ColorTypeConverter());
			Register(new ColorArrayTypeConverter());
			Register(new RectTypeConverter());
			Register(new RectArrayTypeConverter());
			Register(new QuaternionTypeConverter());
			Register(new QuaternionArrayTypeConverter());
			Register(new Vector2TypeConverter());
			Register(new Vector2ArrayTypeConverter());
			Register(new Vector3TypeConverter());
			Register(new Vector3ArrayTypeConverter());

			OnRegisterTypes();
		}

		/// <summary>
		/// Gets the registered converters.
		/// </summary>
		private Dictionary<Type, IUnityStorageConverter> _registeredConverters = new Dictionary<Type, IUnityStorageConverter>();

		#region Registration

		public void Register<TTarget>(ITypeConverter<int, TTarget> typeConverter)
		{
			_registeredConverters[typeof(TTarget)] = new IntUnityStorageConverter<TTarget>(typeConverter, GetInt, SetInt);
		}

		public void Register<TTarget>(ITypeConverter<float, TTarget> typeConverter)
		{
			_registeredConverters[typeof(TTarget)] = new FloatUnityStorageConverter<TTarget>(typeConverter, GetFloat, SetFloat);
		}

		public void Register<TTarget>(ITypeConverter<string, TTarget> typeConverter)
		{
			_registeredConverters[typeof(TTarget)] = new StringUnityStorageConverter<TTarget>(typeConverter, GetString, SetString);
		}

		public bool IsRegisteredType<T>()
		{
			return IsRegisteredType(typeof(T));
		}

		public bool IsRegisteredType(Type type)
		{
			return _registeredConverters.ContainsKey(type);
		}

		#endregion

		#region Required Protected / Abstract Methods

		/// <summary>
		/// Indicates if a value exists for the specified key.
		/// </summary>
		/// <returns><c>true</c>, if key was found, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		protected abstract bool HasKey(string key);

		/// <summary>
		/// Saves values to disk.
		/// </summary>
		protected abstract void SaveValues();

		/// <summary>
		/// Gets an integer from storage.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="key">Key.</param>
		protected abstract int GetInt(string key);

		/// <summary>
		/// Sets an integer to storage.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		protected abstract void SetInt(string key, int value);

		/// <summary>
		/// Gets a float from storage.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="key">Key.</param>
		protected abstract float GetFloat(string key);

		/// <summary>
		/// Sets a float to storage.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		protected abstract void SetFloat(string key, float value);

		/// <summary>
		/// Gets a string from storage.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="key">Key.</param>
		protected abstract string GetString(string key);

		/// <summary>
		/// Sets a string to storage.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		protected abstract void SetString(string key, string value);

		/// <summary>
		/// Deletes the key and its value from storage.
		/// </summary>
		/// <param name="key">Key.</param>
		protected abstract void DeleteKey(string key);

		/// <summary>
		/// Deletes all keys and values from storage.
		/// </summary>
		protected abstract void DeleteAllKeys();

		#endregion

		#region Methods

		/// <summary>
		/// Indicates if the storage contains a value mapped to the specified key.
		/// </summary>
		/// <returns><c>true</c>, if key was found, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		public bool Contains(string key)
		{
			return HasKey(key);
		}

		/// <summary>
		/// Gets the value of type T associated with the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetValue<T>(string key)
		{
			return GetValue<T>(key, default(T));
		}

		/// <summary>
		/// Gets the value of type T associated with the specified key or returns defaultValue if Contains(key) == false.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetValue<T>(string key, T defaultValue)
		{
			if (!IsRegisteredType<T>())
			{
				throw new Exception("Type is not registered.");
			}

			if (!Contains(key))
			{
				return defaultValue;
			}

			var converter = _registeredConverters[typeof(T)] as IUnityStorageConverter<T>;
			if (converter != null)
			{
				return converter.Get(key);
			}

			return defaultValue;
		}


		/// <summary>
		/// Tries to get the value of type T associated with the specified key.
		/// </summary>
		/// <returns>The get value.</returns>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public bool TryGetValue<T>(string key, out T value)
		{
			var success = false;

			try
			{
				value = GetValue<T>(key);
				success = true;
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
				value = default (T);
			}

			return success;
		}

		/// <summary>
		/// Gets a value with the specified key, and creates a new one if does not exist.
		/// </summary>
		/// <returns>The or create value.</returns>
		/// <param name="key">Key.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetOrCreateValue<T>(string key)
		{
			return GetOrCreateValue<T>(key, default(T));
		}

		/// <summary>
		/// Gets a value with the specified key, and creates a new one if does not exist.
		/// </summary>
		/// <returns>The or create value.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultValue">Default value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public T GetOrCreateValue<T>(string key, T defaultValue)
		{
			if (Contains(key))
			{
				return GetValue<T>(key);
			}
			else
			{
				SaveValue<T>(key, defaultValue);
				return defaultValue;
			}
		}

		/// <summary>
		/// Tries to get a value with the specified key, and creates a new one with the default value if does not exist.
		/// </summary>
		/// <returns><c>true</c>, if get or create value was tryed, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public bool TryGetOrCreateValue<T>(string key, out T value)
		{
			var success = false;

			try
			{
				value = GetOrCreateValue<T>(key);
				success = true;
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
				value = default (T);
			}

			return success;
		}

		/// <summary>
		/// Sets a value with the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void SetValue<T>(string key, T value)
		{
			if (!IsRegisteredType<T>())
			{
				throw new InvalidOperationException("Is not supported");
			}

			var converter = _registeredConverters[typeof(T)] as IUnityStorageConverter<T>;
			if (converter != null)
			{
				converter.Set(key, value);
			}
		}

		/// <summary>
		/// Attempts to set a value with the specified key.
		/// </summary>
		/// <returns><c>true</c>, if value was set, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public bool TrySetValue<T>(string key, T value)
		{
			var success = false;

			try
			{
				SetValue(key, value);
				success = true;
			}
			catch (Exception ex)
			{
				Debug.LogException(ex);
			}

			return success;
		}

		/// <summary>
		/// Sets a value with the specified key and saves values to storage.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public void SaveValue<T>(string key, T value)
		{
			SetValue(key, value);
			SaveValues();
		}

		/// <summary>
		/// Tries to set a value with the specified key and saves values to storage.
		/// </summary>
		/// <returns><c>true</c>, if value was set and saved, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public bool TrySaveValue<T>(string key, T value)
		{
			if (TrySetValue(key, value))
			{
				SaveValues();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Deletes the key and it's value from storage.
		/// </summary>
		/// <param name="key">Key.</param>
		public void Delete(string key)
		{
			DeleteKey(key);
		}

		/// <summary>
		/// Deletes ALL keys and values from the storage.
		/// </summary>
		public void DeleteAll()
		{
			DeleteAllKeys();
		}

		/// <summary>
		/// Loads data in.
		/// </summary>
		public void Load()
		{
			OnLoad();
		}

		/// <summary>
		/// Saves session data.
		/// </summary>
		public void Save()
		{
			OnSave();
			SaveValues();
		}

		#endregion

		#region Listeners

		/// <summary>
		/// Called when [register types].
		/// </summary>
		protected virtual void OnRegisterTypes()
		{
		}

		/// <summary>
		/// What do we do when we load data?
		/// </summary>
		protected virtual void OnLoad()
		{
		}

		/// <summary>
		/// What do we do when we save data?
		/// </summary>
		protected virtual void OnSave()
		{
		}

		#endregion
	}
}
