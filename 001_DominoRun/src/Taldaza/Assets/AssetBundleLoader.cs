using System;
using System.Collections.Generic;
using UnityEngine;

namespace Taldaza.Assets
{
	/// <summary>
	/// This class provides a simple interface for working with AssetBundles.
	/// </summary> 
	public class AssetBundleLoader
	{

		#region Private Assets

		internal class AssetBundleCache
		{
			/// <summary>
			/// The _asset bundle cache.
			/// </summary>
			private Dictionary<String, UnityEngine.AssetBundle> _bundleCache;

			/// <summary>
			/// Initializes a new instance of the <see cref="AssetBundleLoader.AssetBundleCache"/> class.
			/// </summary>
			public AssetBundleCache()
			{
				_bundleCache = new Dictionary<String, AssetBundle>();
			}

			/// <summary>
			/// Adds to asset bundle cache.
			/// </summary>
			/// <param name="key">Key.</param>
			/// <param name="bundle">Bundle.</param>
			public void AddToAssetBundleCache(String key, UnityEngine.AssetBundle bundle)
			{
				if(bundle != null && !_bundleCache.ContainsKey(key))
				{
					_bundleCache.Add(key, bundle);
				}
			}

			/// <summary>
			/// Removes from asset bundle cache.
			/// </summary>
			/// <param name="key">Key.</param>
			public void RemoveFromAssetBundleCache(String key)
			{
				AssetBundle bundle = GetFromAssetBundleCache(key);
				if(bundle != null)
				{
					_bundleCache.Remove(key);
					bundle.Unload(false);
				}
			}

			/// <summary>
			/// Gets from asset bundle cache.
			/// </summary>
			/// <returns>The from asset bundle cache.</returns>
			/// <param name="key">Key.</param>
			public AssetBundle GetFromAssetBundleCache(String key)
			{
				AssetBundle retVal = null; 
				if(_bundleCache.ContainsKey(key) && !_bundleCache.TryGetValue(key, out retVal))
				{
					retVal = null;
				}
				return retVal;
			}

			/// <summary>
			/// Clear this instance.
			/// </summary>
			public void Clear()
			{
				foreach(String key in new List<String>(_bundleCache.Keys))
				{
					RemoveFromAssetBundleCache(key);
				}
			}

		}

		private static AssetBundleCache globalAssetBundleCache = new AssetBundleCache();
		#endregion

		#region Public Methods
		/// <summary>
		/// Removes the bundle from cache.
		/// </summary>
		/// <param name="url">URL.</param>
		/// <param name="version">Version.</param>
		public static void RemoveBundleFromCache(string url, int version)
		{
			string key = url + version;
			globalAssetBundleCache.RemoveFromAssetBundleCache(key);
		}

		/// <summary>
		/// Preloads the bundle.
		/// </summary>
		/// <returns>The bundle.</returns>
		/// <param name="url">URL.</param>
		/// <param name="version">Version.</param>
		public static void PreloadBundle(string url, int version)
		{
			string key = url + version;

			WWW web = new WWW(url);
			while(!web.isDone) { }
			if(web.error != null)
			{
				Debug.LogError(web.error);
				web.Dispose();
				return;
			}
			AssetBundle bundle = web.assetBundle;
			web.Dispose();
			web = null;

			globalAssetBundleCache.AddToAssetBundleCache(key, bundle);
		}

		/// <summary>
		/// Loads the bundle.
		/// </summary>
		/// <param name="url">URL.</param>
		/// <param name="version">Version.</param>
		/// <param name="assetName">Asset name.</param>
		/// <param name="assetPath">Asset path.</param>
		/// <typeparam name="T">The type parameter.</typeparam>
		public static T LoadBundle<T>(string url, int version, string assetName, string assetPath) where T: UnityEngine.Object
		{
			bool useCache = true;
			T retVal = default(T);
			string key = url + version;
			AssetBundle bundle = null;

			if (useCache)
			{
				bundle = globalAssetBundleCache.GetFromAssetBundleCache(key);
			}

			if (bundle == null)
			{
				// Start a download of the given URL
				WWW web = new WWW(url);
				while (!web.isDone) { }

				if (web.error != null)
				{
					Debug.LogError(web.error);
					web.Dispose();
					return retVal;
				}

				bundle = web.assetBundle;
				web.Dispose();
				web = null;

				if (useCache)
				{
					globalAssetBundleCache.AddToAssetBundleCache(key, bundle);
				}
			}

			if (bundle != null)
			{
				if ((assetName == String.Empty) || (assetName == null))
				{
					retVal = (T)bundle.mainAsset;
				}
				else
				{
					retVal = bundle.LoadAsset<T>(assetName);
				}

			}
			else
			{
				Debug.LogError("assetBundle is null!");
			}

			//--------------cleanup---------------
			if (useCache == false)
			{
				bundle.Unload(false);
			}

			return retVal;
		}

		#endregion
	}
}
