/*
 * Contract for a callback run on each step with deltaTime, with a PrMOrder value.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public interface IPreMover
	{
		int PrMOrder { get; set; }

		void PreMove(float deltaTime);
	}
}
