/*
 * An event channel keyed by T: listeners are kept per key and called in the order they were
 * added when the key is broadcast with the arguments their delegate type takes.
 */
using System;
using System.Collections.Generic;

namespace Taldaza
{
    /// <summary>
    /// Broadcast takes the delegate type from its own type arguments, so listeners added as
    /// Action&lt;int&gt; are reached by Broadcast&lt;int&gt;, not by Broadcast() or
    /// Broadcast&lt;string&gt;.
    /// </summary>
    public class Messenger<T>
    {
        private readonly Dictionary<T, Delegate> _listeners = new Dictionary<T, Delegate>();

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
            // The as cast gives null when the stored delegate is not of this type, so a broadcast
            // with other argument types does nothing instead of throwing.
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
            // Delegate.Combine(null, h) returns h, so a first listener just starts the chain.
            // Adding a listener of another delegate type under the same key throws
            // ArgumentException, and the same handler added twice runs twice.
            _listeners[eventType] = Delegate.Combine(Get(eventType), handler);
        }

        private void Remove(T eventType, Delegate handler)
        {
            // Delegate.Remove drops the last occurrence of the handler; removing one that was
            // never added leaves the chain as it was.
            var rest = Delegate.Remove(Get(eventType), handler);
            // An empty chain removes the key, so Get returns null for it again.
            if (rest == null) _listeners.Remove(eventType); else _listeners[eventType] = rest;
        }

        private Delegate Get(T eventType)
        {
            Delegate handler;
            return _listeners.TryGetValue(eventType, out handler) ? handler : null;
        }
    }
}
