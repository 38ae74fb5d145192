using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DominoRun.ParticleSystems
{
	public class DestroyParticleSystem : MonoBehaviour
	{
		private List<ParticleSystem> _particlesSystems;

		private void Awake()
		{
			useGUILayout = false;
			_particlesSystems = new List<ParticleSystem>();
			var particleSystems = GetComponentsInChildren<ParticleSystem>();
			_particlesSystems.AddRange(particleSystems);
		}

		private void Update()
		{
			var aliveSystems = _particlesSystems.Where(p => p.IsAlive()).Count();
			if (aliveSystems == 0)
			{
				Destroy(gameObject);
			}
		}
	}
}
