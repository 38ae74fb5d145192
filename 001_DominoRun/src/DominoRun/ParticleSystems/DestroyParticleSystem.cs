/*
 * Destroys its GameObject once none of the particle systems collected at Awake from it and its
 * children is still alive, checking every frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DominoRun.ParticleSystems
{
	public class DestroyParticleSystem : MonoBehaviour
	{
		private List<ParticleSystem> _particleSystems;

		private void Awake()
		{
			useGUILayout = false;
			_particleSystems = new List<ParticleSystem>();
			var particleSystems = GetComponentsInChildren<ParticleSystem>();
			_particleSystems.AddRange(particleSystems);
		}

		private void Update()
		{
			// If no particle systems were found, the count is 0 and the object is destroyed on its
			// first Update.
			var aliveCount = _particleSystems.Where(p => p.IsAlive()).Count();
			if (aliveCount == 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
