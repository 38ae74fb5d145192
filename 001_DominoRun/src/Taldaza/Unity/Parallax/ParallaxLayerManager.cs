/*
 * Keeps the list of ParallaxLayer components under a ParallaxManager. FetchLayers rebuilds it from
 * existing children sorted by Layer. GetOrCreateLayer finds a layer by number or builds a new
 * GameObject for it, and Remove drops a layer from the list and destroys its GameObject.
 * Enumeration yields the list in stored order, which ParallaxManager walks when scrolling and
 * resetting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
	public class ParallaxLayerManager : IEnumerable<ParallaxLayer>
	{
		private ParallaxManager _parallaxManager;
		private readonly List<ParallaxLayer> _list = new List<ParallaxLayer>();

		public ParallaxLayerManager(ParallaxManager parallaxManager)
		{
			if (parallaxManager == null)
			{
				throw new ArgumentNullException("parallaxManager");
			}

			_parallaxManager = parallaxManager;
		}

		#region Implementation of IEnumerable

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		public ParallaxLayer GetOrCreateLayer(int layer)
		{
			// The lookup is linear and takes the first layer with a matching number.
			var item = _list.FirstOrDefault(l => l.Layer == layer);
			if (item == null)
			{
				item = Create(layer);
			}
			return item;
		}

		public ParallaxLayer Create()
		{
			// Numbers the new layer with the current count, so with two layers stored it creates
			// layer 2, whatever numbers those two hold.
			return Create(_list.Count);
		}

		public void Remove(ParallaxLayer parallaxLayer)
		{
			if (parallaxLayer == null)
			{
				throw new ArgumentNullException("parallaxLayer");
			}

			_list.Remove(parallaxLayer);
			OnRemove(parallaxLayer);
		}

		public void FetchLayers()
		{
			_list.Clear();
			var layers = _parallaxManager.GetComponentsInChildren<ParallaxLayer>();
			_list.AddRange(layers.OrderBy(l => l.Layer));
			ReIndex();
		}

		private ParallaxLayer Create(int layer)
		{
			Debug.Log("Create Layer: " + layer);
			var go = new GameObject("Layer " + layer);
			var item = go.AddComponent<ParallaxLayer>();
			item.Layer = layer;
			_list.Add(item);
			OnAdd(item);
			ReIndex();
			return item;
		}

		private void ReIndex()
		{
			for (var index = 0; index < _list.Count; index++)
			{
				
			}
		}

		private void OnAdd(ParallaxLayer parallaxLayer)
		{
			// Parents the layer to the manager and zeroes its local rotation and position, so it
			// starts aligned with the manager's transform.
			parallaxLayer.gameObject.SetParent(_parallaxManager.gameObject);
			parallaxLayer.gameObject.transform.localEulerAngles = Vector3.zero;
			parallaxLayer.gameObject.transform.localPosition = Vector3.zero;
		}

		private void OnRemove(ParallaxLayer parallaxLayer)
		{
			UnityEngine.GameObject.Destroy(parallaxLayer.gameObject);
		}

		#region Implementation of IEnumerable<out ParallaxLayer>

		public IEnumerator<ParallaxLayer> GetEnumerator()
		{
			return _list.GetEnumerator();
		}

		#endregion
	}
}
