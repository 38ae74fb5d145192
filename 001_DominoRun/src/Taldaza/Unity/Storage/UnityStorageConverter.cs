using System;

namespace Taldaza.Unity.Storage
{
	/// <summary>
	/// Provides an interface for converting target types to their respective source types, and storing their coresponding values.
	/// </summary>
	/// <typeparam name="TSource">The 1st type parameter.</typeparam>
	/// <typeparam name="TTarget">The 2nd type parameter.</typeparam>
	public abstract class UnityStorageConverter<TSource, TTarget> : IUnityStorageConverter, IUnityStorageConverter<TTarget>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Taldaza.Unity.Storage.UnityStorageConverter`2"/> class.
		/// </summary>
		/// <param name="typeConverter">Type converter.</param>
		public UnityStorageConverter(ITypeConverter<TSource, TTarget> typeConverter)
		{
			TypeConverter = typeConverter;
			SourceType = typeof(TSource);
			TargetType = typeof(TTarget);
		}

		/// <summary>
		/// Gets the type of the source.
		/// </summary>
		/// <value>The type of the source.</value>
		public Type SourceType { get; private set; }
		/// <summary>
		/// Gets the type of the target.
		/// </summary>
		/// <value>The type of the target.</value>
		public Type TargetType { get; private set; }
		/// <summary>
		/// Gets the type converter.
		/// </summary>
		/// <value>The type converter.</value>
		protected ITypeConverter<TSource, TTarget> TypeConverter { get; private set; }

		#region Unchecked

		/// <summary>
		/// Gets the value from storage.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="key">Key.</param>
		protected abstract TSource GetValue(string key);

		/// <summary>
		/// Sets the value to storage.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		protected abstract void SetValue(string key, TSource value);

		#endregion

		#region Checked

		/// <summary>
		/// Gets the value from storage, and converts it to its target representation.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="key">Key.</param>
		public TTarget Get(string key)
		{
			return TypeConverter.ToTarget(GetValue(key));
		}

		/// <summary>
		/// Converts the value to its source representaiton and sets it to storage.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void Set(string key, TTarget value)
		{
			SetValue(key, TypeConverter.ToSource(value));
		}

		#endregion
	}

	/// <summary>
	/// Int unity storage converter.
	/// </summary>
	public class IntUnityStorageConverter<TTarget> : UnityStorageConverter<int, TTarget>
	{
		/// <summary>
		/// The get int.
		/// </summary>
		Func<string, int> _getInt;

		/// <summary>
		/// The set int.
		/// </summary>
		Action<string, int> _setInt;

		public IntUnityStorageConverter(ITypeConverter<int, TTarget> typeConverter, Func<string, int> getInt, Action<string, int> setInt) : base(typeConverter)
		{
			_getInt = getInt;
			_setInt = setInt;
		}

		protected override int GetValue(string key)
		{
			return _getInt(key);
		}

		protected override void SetValue(string key, int value)
		{
			_setInt(key, value);
		}
	}


	/// <summary>
	/// Float unity storage converter.
	/// </summary>
	public class FloatUnityStorageConverter<TTarget> : UnityStorageConverter<float, TTarget>
	{
		/// <summary>
		/// The get float.
		/// </summary>
		Func<string, float> _getFloat;

		/// <summary>
		/// The set float.
		/// </summary>
		Action<string, float> _setFloat;

		public FloatUnityStorageConverter(ITypeConverter<float, TTarget> typeConverter, Func<string, float> getFloat, Action<string, float> setFloat) : base(typeConverter)
		{
			_getFloat = getFloat;
			_setFloat = setFloat;
		}

		protected override float GetValue(string key)
		{
			return _getFloat(key);
		}

		protected override void SetValue(string key, float value)
		{
			_setFloat(key, value);
		}
	}

	/// <summary>
	/// String unity storage converter.
	/// </summary>
	public class StringUnityStorageConverter<TTarget> : UnityStorageConverter<string, TTarget>
	{
		/// <summary>
		/// The get string.
		/// </summary>
		Func<string, string> _getString;

		/// <summary>
		/// The set string.
		/// </summary>
		Action<string, string> _setString;

		/// <summary>
		/// Initializes a new instance of the <see cref="Taldaza.Unity.Storage.StringUnityStorageConverter`1"/> class.
		/// </summary>
		/// <param name="typeConverter">Type converter.</param>
		/// <param name="getString">Get string.</param>
		/// <param name="setString">Set string.</param>
		public StringUnityStorageConverter(ITypeConverter<string, TTarget> typeConverter, Func<string, string> getString, Action<string, string> setString) : base(typeConverter)
		{
			_getString = getString;
			_setString = setString;
		}

		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="key">Key.</param>
		protected override string GetValue(string key)
		{
			return _getString(key);
		}

		protected override void SetValue(string key, string value)
		{
			_setString(key, value);
		}
	}
}
