/*
 * Older layer bookkeeping built on TestList. It keeps a separate _layers list beside the base list
 * and creates layer GameObjects parented under ParallaxManager. Each new layer is placed at the
 * screen centre, projected at a depth derived from its number. AddLayer picks the lowest free
 * layer number, and ReIndex renumbers base-list entries by their position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Taldaza.Unity.Parallax
{
	public class ParallaxLayerManagerOld : TestList<ParallaxLayer>
	{
		private readonly IList<ParallaxLayer> _layers = new List<ParallaxLayer>();

		public ParallaxLayerManagerOld(ParallaxManager parallaxManager)
		{
			ParallaxManager = parallaxManager;
		}

		public ParallaxManager ParallaxManager { get; private set; }

		public ParallaxLayer CreateLayer()
		{
			var go = new GameObject("Layer " + (_list.Count + 1));
			go.AddComponent<SpriteRenderer>();
			var parallaxLayer = go.AddComponent<ParallaxLayer>();
			parallaxLayer.Layer = _list.Count;
			Add(parallaxLayer);
			return parallaxLayer;
		}

		public ParallaxLayer AddLayer()
		{
			var layer = 0;
			// Walks the layers in ascending order, counting up from 0, and stops at the first gap:
			// layers 0, 1, 3 give 2, and layers 0, 1, 2 give 3.
			foreach (var parallaxLayer in _layers.OrderBy(l => l.Layer))
			{
				if (parallaxLayer.Layer > layer)
					break;

				layer++;
			}

			var newLayer = CreateLayer(layer);
			_layers.Add(newLayer);
			return newLayer;
		}

		public void ReIndex()
		{
			for (var i = 0; i < _list.Count; i++)
			{
				_list[i].Layer = i;
				Debug.Log("Index: "+i);
			}
		}

		public ParallaxLayer AddLayer(int layer)
		{
			var parallaxLayer = CreateLayer(layer);
			_layers.Add(parallaxLayer);
			return parallaxLayer;
		}

		public ParallaxLayer GetOrCreateLayer(int layer)
		{
			var parallaxLayer = _layers.FirstOrDefault(l => l.Layer == layer);
			if (parallaxLayer == null)
			{
				// A layer created here goes into both _layers and the base list, while AddLayer
				// records it only in _layers.
				parallaxLayer = CreateLayer(layer);
				_layers.Add(parallaxLayer);
				Add(parallaxLayer);
			}
			return parallaxLayer;
		}

		protected override void OnAdd(ParallaxLayer item)
		{
			base.OnAdd(item);
			item.SetParent(ParallaxManager);
			CalculateLayerDistance(item.transform, 10f, item.Layer);
		}

		private ParallaxLayer CreateLayer(int layer)
		{
			var go = new GameObject("Layer " + layer);

			var parallaxLayer = go.AddComponent<ParallaxLayer>();
			parallaxLayer.Layer = layer;

			go.SetParent(ParallaxManager.transform);

			CalculateLayerDistance(parallaxLayer.transform, 10f, layer);

			return parallaxLayer;
		}

		private void CalculateLayerDistance(Transform transform, float distanceToCamera, float layerDistance)
		{
			// Depth shrinks as the layer number grows: camera distance 10 and layer 3 give depth
			// 7, so higher layers are projected nearer the camera.
			var depth = distanceToCamera - layerDistance;
			var min = ParallaxManager.Camera.ScreenToWorldPoint(new Vector3(0, 0, depth));
			var max = ParallaxManager.Camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, depth));
			var center = ParallaxManager.Camera.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height/2, depth));
			transform.localPosition = center;
		}
	}
}
