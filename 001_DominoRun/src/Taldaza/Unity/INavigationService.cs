/*
 * Generic navigation service over keyed entries. It registers entries by key, instance or type,
 * resolves them, and navigates to a name or an entry with an optional transition time, keeping a
 * stack for going back. It also exposes the current, from and to entries, the transition state and
 * an event raised when an entry is added.
 */
using System;
using System.Collections.Generic;
using Taldaza.Unity.Services;


namespace Taldaza.Unity
{
	public interface INavigationService<TEntry> : IService where TEntry : class, INavigationEntry
	{
		event EventHandler<NavigationEntryAddedEventArgs<TEntry>> NavigationEntryAdded;

		Dictionary<string, TEntry> RegisteredNavigationEntries
		{
			get;
		}
		List<TEntry> NavigationStack
		{
			get;
		}
		TEntry Current
		{
			get;
		}
		TEntry From
		{
			get;
		}
		TEntry To
		{
			get;
		}
		bool IsInTransition
		{
			get;
		}
		bool CanGoBack
		{
			get;
		}

		TEntry Get(string key);
		T Get<T>(string key) where T : class, TEntry, new();
		TEntry TryGet(string key);
		bool TryGet(string key, out TEntry entry);
		void Clear();
		bool NavigateTo(string name);
		bool NavigateTo(TEntry navigationEntry);
		bool NavigateTo(string name, float transitionTime);
		bool NavigateTo(TEntry navigationEntry, float transitionTime);
		void GoBack();
		void GoBack(float transitionTime);
		void Register(TEntry entry);
		void Register(string key, TEntry entry);
		void Register(string key, Type type);
		void Register<T>(string key) where T : class, TEntry, new();
		void Unregister(string key);
	}
}
