/*
 * Four overloads cover each pairing of GameObject and Component as child or parent, and each one
 * assigns the child's transform parent directly.
 */
using UnityEngine;

namespace Taldaza.Unity
{
	/// <summary>
	/// Puts a GameObject or component under another one.
	/// </summary>
	public static class GameObjectExtensions
	{
		public static void SetParent(this GameObject child, GameObject parent)
		{
			// Setting Transform.parent keeps the child's world position rather than its local one.
			child.transform.parent = parent.transform;
		}

		public static void SetParent(this GameObject child, Component parent)
		{
			child.transform.parent = parent.transform;
		}

		public static void SetParent(this Component child, GameObject parent)
		{
			child.transform.parent = parent.transform;
		}

		public static void SetParent(this Component child, Component parent)
		{
			child.transform.parent = parent.transform;
		}
	}
}
