/*
 * Contract for a callback run on each step with deltaTime, with an order value.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public interface IPostMover
	{
		int PMOrder { get; set; }

		void PostMove(float deltaTime);
	}
}
