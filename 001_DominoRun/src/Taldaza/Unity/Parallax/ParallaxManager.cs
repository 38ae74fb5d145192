/*
 * Singleton that drives all parallax layers from one reference object. Awake picks the camera,
 * collects child layers, resets positions and sets up a helper reference. Each Update copies the
 * camera's rotation, follows its position with a tilt-based vertical offset, and turns the
 * reference's movement since the last frame into a velocity passed to every layer's Scroll.
 * FollowRefTargetPosition swaps the reference for the helper, which then eases toward
 * RefTargetPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;


namespace Taldaza.Unity.Parallax
{
	public class ParallaxManager : SingletonBehaviour<ParallaxManager>
	{
		public Camera Camera;
		public Transform Player;
		public GameObject Ref;
		public float DistanceCorrection;
		public float MaxDistance;
		public float MaxZoomOutFactor = 1;

		private GameObject _initialRef;
		private GameObject _helperRefObject;
		private Vector3 _previousCameraPosition;
		private Vector3 _previousReferencePosition;

		private readonly object _lockObject = new object();

		private ParallaxLayerManager _layers;

		private bool _followRefTargetPosition = false;



		#region Properties

		public ParallaxLayerManager Layers
		{
			get
			{
				
				if (_layers == null)
				{
					lock (_lockObject)
					{
						if (_layers == null)
						{
							_layers = new ParallaxLayerManager(this);
						}
					}
				}
				return _layers;
			}
		}

		public Vector3 RefTargetPosition { get; set; }

		public bool FollowRefTargetPosition
		{
			get { return _followRefTargetPosition; }
			// Needs Awake to have set _helperRefObject and _initialRef. Turning this on starts the
			// helper where the original reference is, so scrolling continues from that point;
			// turning it off restores the original.
			set
			{
				if (value != _followRefTargetPosition)
				{
					_followRefTargetPosition = value;

					if (_followRefTargetPosition)
					{
						Ref = _helperRefObject;
						Ref.transform.position = _initialRef.transform.position;
					}
					else
					{
						Ref = _initialRef;
					}
				}
			}
		}

		public Vector3 InitialCameraPosition { get; private set; }

		[SerializeField]
		private int _test;
		public int Test
		{
			get { return _test; }
			set
			{
				_test = value;
				Debug.Log("Test set to: " + value);
			}
		}


		#endregion

		#region Unity Methods

		public void Awake()
		{
			if (Camera == null)
			{
				Camera = Camera.main;
			}

			InitialCameraPosition = Camera.transform.position;
			Layers.FetchLayers();
			ResetPositions();

			_helperRefObject = GameObject.Find("ParallaxHelperReference");
			if (_helperRefObject == null)
			{
				_helperRefObject = new GameObject("ParallaxHelperReference");
				_helperRefObject.transform.position = Camera.transform.position;
			}
			_initialRef = Ref;
		}

		private void Update()
		{
			if (Ref == null)
				return;

			if (FollowRefTargetPosition)
			{
				var position = Ref.transform.position;

				// Lerp clamps its factor to 1, so at a deltaTime of 0.02 or more the helper snaps
				// to the target; at 60 fps the factor is about 0.83.
				position = Vector3.Lerp(position, RefTargetPosition, 50*Time.deltaTime);

				Ref.transform.position = position;
			}

			if (Camera.transform.rotation != gameObject.transform.rotation)
			{
				gameObject.transform.rotation = Camera.transform.rotation;
			}

			if (Camera.transform.position != _previousCameraPosition)
			{
				// A tilt of 45° and a camera z of -10 give dist -10, so the manager sits 30 units
				// below the camera on y.
				var dist = Mathf.Tan(Camera.transform.rotation.eulerAngles.x * Mathf.Deg2Rad) * Camera.transform.position.z;
				gameObject.transform.position = new Vector3(Camera.transform.position.x, Camera.transform.position.y + 3 * dist, gameObject.transform.position.z);
				_previousCameraPosition = Camera.transform.position;
			}

			if (Ref.transform.position != _previousReferencePosition)
			{
				// Previous minus current is opposite to the reference's motion: moving it +2 on x
				// gives (-2, 0, 0), so the layers scroll Left.
				var velocity = _previousReferencePosition - Ref.transform.position;


				foreach (var layer in Layers)
				{
					layer.Scroll(velocity);
				}

				_previousReferencePosition = Ref.transform.position;
			}
		}

		public void ResetPositions()
		{
			var dist = Mathf.Tan(Camera.transform.rotation.eulerAngles.x * Mathf.Deg2Rad) * Camera.transform.position.z;
			gameObject.transform.position = new Vector3(Camera.transform.position.x, Camera.transform.position.y + 3 * dist, gameObject.transform.position.z);
			_previousCameraPosition = Camera.transform.position;

			if (Ref != null)
			{
				RefTargetPosition = Ref.transform.position;
				_previousReferencePosition = Ref.transform.position;

				foreach (var layer in Layers)
				{
					layer.ResetPosition();
				}
			}
		}

		public void AddElement(string resource, int layer)
		{
			var texture = Resources.Load(resource) as Texture2D;
			if (texture == null)
			{
				Debug.LogError("Parallax Sprite not found: " + resource);
				return;
			}
			// Uses a centre pivot at 100 pixels per unit, so a 512-pixel-wide texture gives a
			// sprite 5.12 units wide.
			var sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
			sprite.name = texture.name;

			if (sprite != null)
			{
				AddElement(sprite, layer);
			}
			else
			{
				Debug.LogError("Parallax Sprite not found: " + resource);
			}
		}

		public void AddElement(Sprite sprite, int layer)
		{
			var go = new GameObject("Element " + sprite.name);
			var renderer = go.AddComponent<SpriteRenderer>();
			// The layer number doubles as the sorting order, so higher layers draw on top.
			renderer.sortingOrder = layer;
			renderer.sprite = sprite;

			var parallaxElement = go.AddComponent<ParallaxElement>();
			parallaxElement.Sprite = sprite;

			var parallaxLayer = Layers.GetOrCreateLayer(layer);
			parallaxLayer.AddElement(parallaxElement);
			go.SetParent(parallaxLayer.transform);
		}

		public void Clear()
		{
			// ToList takes a snapshot because Remove edits the list being enumerated.
			foreach (var parallaxLayer in Layers.ToList())
			{
				Layers.Remove(parallaxLayer);
			}
		}

		#endregion

		private Material CreateMaterial(Texture texture)
		{
			var shader = Shader.Find("Unlit/Transparent");
			var material = new Material(shader);
			material.mainTexture = texture;
			return material;
		}
	} 
}
