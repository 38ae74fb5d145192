using System;
using System.Collections;
using UnityEngine;

namespace Taldaza.Unity
{
	/// <summary>
	/// Runs coroutines for code that has no behaviour of its own.
	/// </summary>
	public class CoroutineScheduler : SingletonBehaviour<CoroutineScheduler>
	{
	}

	public static class Coroutines
	{
		/// <summary>
		/// Waits the given seconds, then runs the action.
		/// </summary>
		public static IEnumerator WaitThenExecute(float seconds, Action action)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
