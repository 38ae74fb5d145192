using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Taldaza.Unity.Storage
{
	public abstract class UnityStorage<TStorage> : UnityStorage
		where TStorage : UnityStorage
	{
		/// <summary>
		/// Gets the name of the base.
		/// </summary>
		/// <value>The name of the base.</value>
		protected virtual string BaseName
		{
			get
			{
				if(_baseName == null)
				{
					_baseName = GetType().Name;
				}

				return _baseName;
			}
		}

		/// <summary>
		/// The base name.
		/// </summary>
		string _baseName;

		protected UnityStorage() : base() {}

		#region Getters

		/// <summary>
		/// Gets the value associated with the propery.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="expression">Expression.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected T GetValue<T, U>(Expression<Func<TStorage, U>> expression)
		{
			return GetValue<T>(GetKeyName(expression), default(T));
		}

		/// <summary>
		/// Gets the value associated with the propery.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="expression">Expression.</param>
		/// <param name="defaultValue">Default value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected T GetValue<T, U>(Expression<Func<TStorage, U>> expression, T defaultValue)
		{
			return GetValue<T>(GetKeyName(expression), defaultValue);
		}

		/// <summary>
		/// Tries to get the value associated with the propery.
		/// </summary>
		/// <returns>The get value.</returns>
		/// <param name="expression">Expression.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected bool TryGetValue<T, U>(Expression<Func<TStorage, U>> expression, out T value)
		{
			return TryGetValue<T>(GetKeyName(expression), out value);
		}

		#endregion

		#region Setters

		/// <summary>
		/// Sets the value associated with the property.
		/// </summary>
		/// <param name="expression">Expression.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected void SetValue<T, U>(Expression<Func<TStorage, U>> expression, T value)
		{
			SetValue(GetKeyName(expression), value);
		}

		/// <summary>
		/// Tries to set the value associated with the property.
		/// </summary>
		/// <returns><c>true</c>, if set value was tryed, <c>false</c> otherwise.</returns>
		/// <param name="expression">Expression.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected bool TrySetValue<T, U>(Expression<Func<TStorage, U>> expression, T value)
		{
			return TrySetValue(GetKeyName(expression), value);
		}

		/// <summary>
		/// Sets the value associated with the property, then saves the value to disk.
		/// </summary>
		/// <param name="expression">Expression.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected void SaveValue<T, U>(Expression<Func<TStorage, U>> expression, T value)
		{
			SaveValue(GetKeyName(expression), value);
		}

		/// <summary>
		/// Tries to set the value associated with the property, then saves the value to disk.
		/// </summary>
		/// <returns><c>true</c>, if value was set and saved to disk, <c>false</c> otherwise.</returns>
		/// <param name="expression">Expression.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected bool TrySaveValue<T, U>(Expression<Func<TStorage, U>> expression, T value)
		{
			return TrySaveValue(GetKeyName(expression), value);
		}

		#endregion

		/// <summary>
		/// Indicates if the storage contains a value mapped to the specified key.
		/// </summary>
		/// <returns><c>true</c>, if key was found, <c>false</c> otherwise.</returns>
		/// <param name="expression">Expression.</param>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		protected bool Contains<U>(Expression<Func<TStorage, U>> expression)
		{
			return Contains(GetKeyName(expression));
		}

		/// <summary>
		/// Gets the name of the key.
		/// </summary>
		/// <returns>The key name.</returns>
		/// <param name="expression">Expression.</param>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		string GetKeyName<U>(Expression<Func<TStorage, U>> expression)
		{
			var propertyInfo = ReflectionHelper.GetPropertyInfo(expression);

			if(propertyInfo == null)
			{
				throw new NullReferenceException("PropertyInfo is null");
			}

			return BaseName + "." + propertyInfo.Name;
		}

		/// <summary>
		/// Gets the type of the property.
		/// </summary>
		/// <returns>The property type.</returns>
		/// <param name="expression">Expression.</param>
		/// <typeparam name="U">The 2nd type parameter.</typeparam>
		Type GetPropertyType<U>(Expression<Func<TStorage, U>> expression)
		{
			var propertyInfo = ReflectionHelper.GetPropertyInfo(expression);

			if(propertyInfo == null)
			{
				throw new NullReferenceException("PropertyInfo is null");
			}

			return propertyInfo.PropertyType;
		}
	}
}
