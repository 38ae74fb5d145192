/*
 * Contract that replaces a Vector3 position for each step and exposes an order value.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public interface IPositionOverrider
	{
		int POOrder { get; set; }

		Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
	}
}
