using System;
using System.Collections.Generic;

namespace Taldaza
{
	/// <summary>
	/// Registry of services by interface. Nothing is created at registration: a type is instantiated
	/// when it is resolved, once for singletons, on every Resolve otherwise.
	/// </summary>
	public class ServiceManager : Singleton<ServiceManager>
	{
		private class Registration
		{
			public Type Type;
			public bool IsSingleton;
			public object Instance;
		}

		private readonly Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();

		/// <summary>
		/// Raised with each instance the manager creates.
		/// </summary>
		public event Action<object> TypeInstantiated;

		protected ServiceManager() {}

		public void RegisterType<TInterface, TClass>() where TClass : TInterface
		{
			_registrations[typeof(TInterface)] = new Registration { Type = typeof(TClass) };
		}

		public void RegisterTypeAsSingleton<TInterface, TClass>() where TClass : TInterface
		{
			_registrations[typeof(TInterface)] = new Registration { Type = typeof(TClass), IsSingleton = true };
		}

		public void RegisterInstanceAsSingleton<TInterface>(TInterface instance)
		{
			_registrations[typeof(TInterface)] = new Registration { Type = instance.GetType(), IsSingleton = true, Instance = instance };
		}

		public void Unregister<TInterface>()
		{
			_registrations.Remove(typeof(TInterface));
		}

		/// <summary>
		/// Resolves the service registered for <typeparamref name="TInterface"/>; throws when none is.
		/// </summary>
		public TInterface Resolve<TInterface>()
		{
			Registration registration;
			if (!_registrations.TryGetValue(typeof(TInterface), out registration))
			{
				throw new InvalidOperationException("No service registered for " + typeof(TInterface).FullName);
			}
			return (TInterface)GetInstance(registration);
		}

		/// <summary>
		/// Resolves the service registered for <typeparamref name="TInterface"/>, or gives the default when none is.
		/// </summary>
		public TInterface TryResolve<TInterface>()
		{
			Registration registration;
			if (!_registrations.TryGetValue(typeof(TInterface), out registration))
			{
				return default(TInterface);
			}
			return (TInterface)GetInstance(registration);
		}

		private object GetInstance(Registration registration)
		{
			if (registration.Instance != null)
			{
				return registration.Instance;
			}

			object instance = Activator.CreateInstance(registration.Type);
			if (registration.IsSingleton)
			{
				registration.Instance = instance;
			}

			if (TypeInstantiated != null)
			{
				TypeInstantiated(instance);
			}
			return instance;
		}
	}
}
