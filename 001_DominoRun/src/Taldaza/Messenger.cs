using System;
using System.Collections.Generic;

namespace Taldaza
{
	/// <summary>
	/// Event channel keyed by event type: handlers of zero to three arguments are added, removed and
	/// called by key.
	/// </summary>
	public class Messenger<T>
	{
		private readonly Dictionary<T, Delegate> _handlers = new Dictionary<T, Delegate>();

		public void AddListener(T eventType, Action handler) { Add(eventType, handler); }
		public void AddListener<U>(T eventType, Action<U> handler) { Add(eventType, handler); }
		public void AddListener<U, V>(T eventType, Action<U, V> handler) { Add(eventType, handler); }
		public void AddListener<U, V, W>(T eventType, Action<U, V, W> handler) { Add(eventType, handler); }

		public void RemoveListener(T eventType, Action handler) { Remove(eventType, handler); }
		public void RemoveListener<U>(T eventType, Action<U> handler) { Remove(eventType, handler); }
		public void RemoveListener<U, V>(T eventType, Action<U, V> handler) { Remove(eventType, handler); }
		public void RemoveListener<U, V, W>(T eventType, Action<U, V, W> handler) { Remove(eventType, handler); }

		public void Broadcast(T eventType)
		{
			var handler = Get(eventType) as Action;
			if (handler != null) handler();
		}

		public void Broadcast<U>(T eventType, U arg)
		{
			var handler = Get(eventType) as Action<U>;
			if (handler != null) handler(arg);
		}

		public void Broadcast<U, V>(T eventType, U arg1, V arg2)
		{
			var handler = Get(eventType) as Action<U, V>;
			if (handler != null) handler(arg1, arg2);
		}

		public void Broadcast<U, V, W>(T eventType, U arg1, V arg2, W arg3)
		{
			var handler = Get(eventType) as Action<U, V, W>;
			if (handler != null) handler(arg1, arg2, arg3);
		}

		private void Add(T eventType, Delegate handler)
		{
			Delegate existing;
			_handlers.TryGetValue(eventType, out existing);
			if (existing != null && existing.GetType() != handler.GetType())
			{
				throw new InvalidOperationException("Listeners of " + eventType + " take " + existing.GetType().Name + ", not " + handler.GetType().Name);
			}
			_handlers[eventType] = Delegate.Combine(existing, handler);
		}

		private void Remove(T eventType, Delegate handler)
		{
			Delegate existing;
			if (_handlers.TryGetValue(eventType, out existing))
			{
				_handlers[eventType] = Delegate.Remove(existing, handler);
			}
		}

		private Delegate Get(T eventType)
		{
			Delegate handler;
			_handlers.TryGetValue(eventType, out handler);
			return handler;
		}
	}
}
