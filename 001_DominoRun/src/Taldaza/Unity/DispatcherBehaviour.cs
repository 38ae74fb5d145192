/*
 * Lets callers queue actions that a coroutine started in Start runs in arrival order, emptying the
 * queue after each wait of about 0.01 seconds; the lock guards each enqueue and dequeue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Taldaza.Unity
{
	public class DispatcherBehaviour<T> : SingletonBehaviour<T>
		where T : SingletonBehaviour<T>
	{
		private Queue<Action> actions = new Queue<Action>();
		private object actionsLock = new object();

		private void Start()
		{
			StartCoroutine(ExecuteQueuedActions());
		}

		public void Call(Action action)
		{
			lock(actionsLock)
			{
				actions.Enqueue(action);
			}
		}

		private IEnumerator ExecuteQueuedActions()
		{
			while(true)
			{
				yield return new WaitForSeconds(0.01f);

				while(actions.Count > 0)
				{
					Action action = null;
					lock(actionsLock)
					{
						action = actions.Dequeue();
					}
					// Null actions can be queued and are skipped here.
					if(action != null)
					{
						action();
					}
				}
			}		
		}
	}
}
