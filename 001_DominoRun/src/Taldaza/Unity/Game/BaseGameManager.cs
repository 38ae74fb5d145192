using System;
using System.Collections.Generic;
using System.Linq;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.Services;
using Taldaza.Updates;
using UnityEngine;

namespace Taldaza.Unity.Game
{
	/// <summary>
	/// Starts the game before the first frame: database, data providers, services, updates, then
	/// the services' Start, GUI style, languages and the stored settings. Each frame it handles
	/// input and updates the services registered to be driven.
	/// </summary>
	public abstract class BaseGameManager<T> : SingletonBehaviour<T>
		where T : BaseGameManager<T>
	{
		private readonly List<Func<IService>> _serviceResolvers = new List<Func<IService>>();
		private readonly List<IService> _services = new List<IService>();

		private void Awake()
		{
			OnSetupDatabase();
			OnRegisterDataProviders();
			OnRegisterServices();
			OnApplyUpdates();
			StartServices();
			OnSetupGui();
			OnRegisterLanguages();
			OnApplyGameSettings();
		}

		private void Update()
		{
			OnHandleInput();
			foreach (var service in _services)
			{
				service.Update(Time.deltaTime);
			}
		}

		private void FixedUpdate()
		{
			foreach (var service in _services)
			{
				service.FixedUpdate(Time.fixedDeltaTime);
			}
		}

		private void LateUpdate()
		{
			foreach (var service in _services)
			{
				service.LateUpdate(Time.deltaTime);
			}
		}

		#region Hooks

		protected virtual void OnSetupDatabase()
		{
		}

		protected virtual void OnRegisterDataProviders()
		{
		}

		/// <summary>
		/// Registers the GUI's display and navigation services, driven every frame, and its
		/// localization service.
		/// </summary>
		protected virtual void OnRegisterServices()
		{
			RegisterService<IGuiDisplayService, GuiDisplayService>(true);
			RegisterService<IGuiNavigationService, GuiNavigationService>(true);
			Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<ILocalizationService, LocalizationService>();
		}

		protected virtual void OnApplyUpdates()
		{
		}

		protected virtual void OnSetupGui()
		{
		}

		protected virtual void OnRegisterLanguages()
		{
		}

		protected virtual void OnApplyGameSettings()
		{
		}

		protected virtual void OnHandleInput()
		{
		}

		#endregion

		protected string GetPersistentDataPath()
		{
			return Application.persistentDataPath;
		}

		/// <summary>
		/// Registers a service as a singleton. A driven service is started after the updates and
		/// updated every frame.
		/// </summary>
		protected void RegisterService<TInterface, TImplementation>(bool isDriven = false)
			where TImplementation : TInterface
		{
			Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<TInterface, TImplementation>();
			if (isDriven)
			{
				_serviceResolvers.Add(() => (IService)ResolveService<TInterface>());
			}
		}

		protected TInterface ResolveService<TInterface>()
		{
			return Singleton<ServiceManager>.Instance.Resolve<TInterface>();
		}

		/// <summary>
		/// Applies, in version order, every update newer than the current version.
		/// </summary>
		/// <returns>The version of the last update applied, or null when none was.</returns>
		protected VersionInfo DiscoverAndApplyUpdates(VersionInfo currentVersion)
		{
			var updates = typeof(T).GetAssembly().FindAllDerivedTypes<IUpdate>()
				.Where(t => !t.IsAbstract && !t.IsInterface)
				.Select(t => (IUpdate)Activator.CreateInstance(t))
				.Where(u => u.Version > currentVersion)
				.OrderBy(u => u.Version)
				.ToList();

			foreach (var update in updates)
			{
				Debug.Log("Applying update " + update.Version);
				update.Apply();
			}

			return updates.Count > 0 ? updates.Last().Version : null;
		}

		protected void RegisterLanguageResource(string languageKey, string resourceDictionaryPath, bool isDefault = false)
		{
			SingletonBehaviour<GuiBehaviour>.Instance.RegisterLanguageResource(languageKey, resourceDictionaryPath, isDefault);
		}

		protected void SetActiveLanguage(string languageKey)
		{
			SingletonBehaviour<GuiBehaviour>.Instance.SetActiveLanguage(languageKey);
		}

		private void StartServices()
		{
			foreach (var resolve in _serviceResolvers)
			{
				var service = resolve();
				service.Start();
				_services.Add(service);
			}
		}
	}
}
