/*
 * Configures the shared parallax and particle singletons from stored theme data, and switches the
 * parallax camera between a GUI mode and normal play. LoadTheme looks up a theme through the
 * themes data provider resolved at construction. It rebuilds the particle settings and parallax
 * layers only when the id differs from the last theme applied, and on every call it re-anchors the
 * particles to the parallax reference object and resets positions. BeginGuiMode and EndGuiMode
 * form a pair: the first sets zoom-out to 1.05 and makes the parallax follow a reference target,
 * and the second restores NormalMaxZoomFactor and stops following.
 */
using System;
using System.Linq;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Parallax;
using UnityEngine;

namespace DominoRun.Core
{
	public class ParallaxThemeManager : Singleton<ParallaxThemeManager>
	{
		private IThemesDataProvider _themesDataProvider;
		/// <summary>
		/// Id of the last theme that was found and applied. It is null until one loads, so the
		/// first LoadTheme call always rebuilds. It is set only when GetTheme returns a theme, so
		/// an id that is not found keeps the old value and is looked up again on the next call.
		/// </summary>
		private long? _lastThemeID;

		protected ParallaxThemeManager()
		{
			_themesDataProvider = Singleton<ServiceManager>.Instance.Resolve<IThemesDataProvider>();

			// Zoom-out limit that EndGuiMode restores after BeginGuiMode has set it to 1.05.
			NormalMaxZoomFactor = 1.2f;
		}

		public float NormalMaxZoomFactor { get; set; }

		public void BeginGuiMode()
		{
			SingletonBehaviour<ParallaxManager>.Instance.MaxZoomOutFactor = 1.05f;
			SingletonBehaviour<ParallaxManager>.Instance.FollowRefTargetPosition = true;
			// MaxDistance becomes the current distance from the main camera to the parallax
			// manager object, so GUI mode keeps the gap the two have at this moment.
			SingletonBehaviour<ParallaxManager>.Instance.MaxDistance = (Camera.main.transform.position - SingletonBehaviour<ParallaxManager>.Instance.gameObject.transform.position).magnitude;
			Debug.Log(">>>>>>>>>>>>>>>>>BeginGuiMode Camera Pos " + Camera.main.transform.position);

			// The reference target starts at the initial camera position, and MoveReferenceTarget
			// moves it from there while FollowRefTargetPosition is true.
			SingletonBehaviour<ParallaxManager>.Instance.RefTargetPosition = SingletonBehaviour<ParallaxManager>.Instance.InitialCameraPosition;
		}

		public void EndGuiMode()
		{
			SingletonBehaviour<ParallaxManager>.Instance.MaxZoomOutFactor = NormalMaxZoomFactor;
			SingletonBehaviour<ParallaxManager>.Instance.FollowRefTargetPosition = false;
		}
		
		public void MoveReferenceTarget(Vector3 position)
		{
			SingletonBehaviour<ParallaxManager>.Instance.RefTargetPosition = position;
		}

		public void LoadTheme(long themeID)
		{
			// A repeated call with the same id skips the rebuild and goes straight to the
			// repositioning at the end.
			if (!_lastThemeID.HasValue || themeID != _lastThemeID.Value)
			{
				Debug.Log("LoadTheme " + themeID + " LastTheme " + (_lastThemeID.HasValue ? _lastThemeID.Value : -1));
				var theme = _themesDataProvider.GetTheme(themeID);
				if (theme != null) 
				{
					_lastThemeID = themeID;
					Debug.Log("LoadTheme new theme" + themeID);
					// Existing parallax content is cleared before the new elements are added, so
					// layers from the previous theme do not remain.
					SingletonBehaviour<ParallaxManager>.Instance.Clear();

					// Only the first detail of the particles type is used. Without one, Load with
					// an empty string destroys the current particle copies and creates none.
					var particleDetail = theme.Details.FirstOrDefault(d => d.Type == (int)Data.ThemeDetailType.Particles);
					if (particleDetail != null)
					{
						var particleProps = new ParallaxLayerThemeDetailProperties();
						particleProps.Parse(particleDetail.Properties);
						SingletonBehaviour<ParticleManager>.Instance.AutoScrolling = (ScrollDirection)particleProps.AutoScrolling;
						SingletonBehaviour<ParticleManager>.Instance.AutoScrollingSpeed = particleProps.AutoScrollingSpeed;
						SingletonBehaviour<ParticleManager>.Instance.ScrollingSpeedFactorX = particleProps.ScrollingSpeedFactorX;
						SingletonBehaviour<ParticleManager>.Instance.ScrollingSpeedFactorY = particleProps.ScrollingSpeedFactorY;
						SingletonBehaviour<ParticleManager>.Instance.Load(particleProps.Resource);
					}
					else
					{
						SingletonBehaviour<ParticleManager>.Instance.Load(string.Empty);
					}

					// Each parallax detail adds its resource to its layer, then the first layer
					// with that number gets the scrolling settings and PlaceElements. Two details
					// with the same layer number write to the same layer, and the later one's
					// settings win.
					foreach (var detail in theme.ParallaxLayerDetails)
					{
						var layerProp = new ParallaxLayerThemeDetailProperties();
						layerProp.Parse(detail.Properties);
						SingletonBehaviour<ParallaxManager>.Instance.AddElement(layerProp.Resource, layerProp.Layer);

						var parallaxLayer = SingletonBehaviour<ParallaxManager>.Instance.Layers.FirstOrDefault(f => f.Layer == layerProp.Layer);
						if (parallaxLayer != null)
						{
							parallaxLayer.ScrollingSpeedFactorX = layerProp.ScrollingSpeedFactorX;
							parallaxLayer.ScrollingSpeedFactorY = layerProp.ScrollingSpeedFactorY;
							parallaxLayer.AutoScrolling = (ScrollDirection) layerProp.AutoScrolling;
							parallaxLayer.AutoScrollingSpeed = layerProp.AutoScrollingSpeed;
							parallaxLayer.PlaceElements();
						}
					}
				}
			}

			// Runs on every call, even when nothing was rebuilt or the theme was not found. The
			// particle manager follows the parallax reference transform, whose setter records the
			// start position so the first Update does not scroll by the whole offset. Then
			// positions are reset and the particles are moved to the parallax manager's position.
			SingletonBehaviour<ParticleManager>.Instance.FollowObject = SingletonBehaviour<ParallaxManager>.Instance.Ref.transform;
			SingletonBehaviour<ParallaxManager>.Instance.ResetPositions();
			SingletonBehaviour<ParticleManager>.Instance.UpdatePosition(SingletonBehaviour<ParallaxManager>.Instance.transform.position);
		}
	}
}
