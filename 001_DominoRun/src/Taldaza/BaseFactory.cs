using System;
using System.Collections.Generic;

namespace Taldaza
{
	/// <summary>
	/// Creates components by a type key. Derived classes register a class for each key and build it.
	/// </summary>
	public abstract class BaseFactory<TComponent, TType>
	{
		private Dictionary<TType, Type> _types;

		protected abstract void RegisterTypes();

		protected abstract TComponent Create(Type type);

		protected void RegisterType(TType type, Type componentType)
		{
			_types[type] = componentType;
		}

		/// <summary>
		/// Creates the component registered for the key.
		/// </summary>
		public TComponent Create(TType type)
		{
			if (_types == null)
			{
				_types = new Dictionary<TType, Type>();
				RegisterTypes();
			}
			return Create(_types[type]);
		}
	}
}
