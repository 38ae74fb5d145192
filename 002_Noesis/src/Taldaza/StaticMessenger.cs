/*
 * Gives code anywhere one global event channel per key type. Every static method forwards to a
 * single Messenger<T> kept in a static field, so callers subscribe, unsubscribe and broadcast
 * without passing an instance around. Static fields of a generic class exist once per constructed
 * type, so IntMessenger and StaticMessenger<int> reach the same listeners. StringMessenger and
 * StaticMessenger<string> share a separate set. Each operation has overloads for handlers that
 * take zero to three arguments, and every overload only hands its arguments to the shared
 * instance.
 */
using UnityEngine;
using System;

namespace Taldaza
{
    /// <summary>
    /// This class is a static messenger
    /// </summary>
    /// <seealso cref="Messenger"/>
    public class StaticMessenger<T>
    {
        /// <summary>
        /// The actual messanger
        /// </summary>
        private static Messenger<T> _messenger = new Messenger<T>();

        /// <summary>
        /// Adds a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        public static void AddListener(T eventType, Action handler)
        {
            // Removal later takes both the key and the handler delegate, so keep the same
            // eventType and handler to pass to RemoveListener.
            _messenger.AddListener(eventType, handler);
        }

        /// <summary>
        /// Adds a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        /// <typeparam name="U">1st Type parameter.</typeparam>
        public static void AddListener<U>(T eventType, Action<U> handler)
        {
            // U is written out explicitly, so the call goes to the shared messenger's one-argument
            // overload instead of depending on inference.
            _messenger.AddListener<U>(eventType, handler);
        }

        /// <summary>
        /// Adds a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        /// <typeparam name="U">1st Type parameter.</typeparam>
        /// <typeparam name="V">2nd Type parameter.</typeparam>
        public static void AddListener<U, V>(T eventType, Action<U, V> handler)
        {
            // Both type arguments are written out so the two-argument overload of the shared
            // instance is the one called.
            _messenger.AddListener<U, V>(eventType, handler);
        }

        /// <summary>
        /// Adds a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        /// <typeparam name="U">1st Type parameter.</typeparam>
        /// <typeparam name="V">2nd Type parameter.</typeparam>
        /// <typeparam name="W">3rd Type parameter.</typeparam>
        public static void AddListener<U, V, W>(T eventType, Action<U, V, W> handler)
        {
            // Written out like the smaller overloads so the three-argument form of the shared
            // instance is used.
            _messenger.AddListener<U, V, W>(eventType, handler);
        }

        /// <summary>
        /// Removes a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        public static void RemoveListener(T eventType, Action handler)
        {
            // Works on the same static instance that AddListener used, so a handler added through
            // IntMessenger can be removed through StaticMessenger<int>, and the reverse also
            // works.
            _messenger.RemoveListener(eventType, handler);
        }

        /// <summary>
        /// Removes a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        /// <typeparam name="U">1st Type parameter.</typeparam>
        public static void RemoveListener<U>(T eventType, Action<U> handler)
        {
            _messenger.RemoveListener<U>(eventType, handler);
        }

        /// <summary>
        /// Removes a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        /// <typeparam name="U">1st Type parameter.</typeparam>
        /// <typeparam name="V">2nd Type parameter.</typeparam>
        public static void RemoveListener<U, V>(T eventType, Action<U, V> handler)
        {
            _messenger.RemoveListener<U, V>(eventType, handler);
        }

        /// <summary>
        /// Removes a listener.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="handler">Handler.</param>
        /// <typeparam name="U">1st Type parameter.</typeparam>
        /// <typeparam name="V">2nd Type parameter.</typeparam>
        /// <typeparam name="W">3rd Type parameter.</typeparam>
        public static void RemoveListener<U, V, W>(T eventType, Action<U, V, W> handler)
        {
            _messenger.RemoveListener<U, V, W>(eventType, handler);
        }

        /// <summary>
        /// Broadcast the specified event type.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        public static void Broadcast(T eventType)
        {
            // Because the messenger is shared, this reaches listeners registered by any caller
            // that used the same key type T.
            _messenger.Broadcast (eventType);
        }

        /// <summary>
        /// Broadcast the specified event type.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="arg"> argument.</param>
        /// <typeparam name="U">The 1st argument type.</typeparam>
        public static void Broadcast<U>(T eventType, U arg)
        {
            // A caller can name U explicitly to broadcast the value as a base or interface type,
            // instead of the type the compiler would infer from arg.
            _messenger.Broadcast<U>(eventType, arg);
        }

        /// <summary>
        /// Broadcast the specified event type.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="arg1"> argument.</param>
        /// <param name="arg2"> argument.</param>
        /// <typeparam name="U">The 1st argument type.</typeparam>
        /// <typeparam name="V">The 2nd argument type.</typeparam>
        public static void Broadcast<U, V>(T eventType, U arg1, V arg2)
        {
            // The two values are passed on in order, with their declared types U and V.
            _messenger.Broadcast<U, V>(eventType, arg1, arg2);
        }

        /// <summary>
        /// Broadcast the specified event type.
        /// </summary>
        /// <param name="eventType">Event type.</param>
        /// <param name="arg1"> argument.</param>
        /// <param name="arg2"> argument.</param>
        /// <param name="arg3"> argument.</param>
        /// <typeparam name="U">The 1st argument type.</typeparam>
        /// <typeparam name="V">The 2nd argument type.</typeparam>
        /// <typeparam name="W">The 3rd argument type.</typeparam>
        public static void Broadcast<U, V, W>(T eventType, U arg1, V arg2, W arg3)
        {
            // Same forwarding as the smaller overloads, with a third value of type W.
            _messenger.Broadcast<U, V, W>(eventType, arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// This in an static integer messenger
    /// </summary>
    /// <seealso cref="StaticMessenger{T}"/>
    public class IntMessenger : StaticMessenger<int>
    {

    }

    /// <summary>
    /// This in an static string messenger
    /// </summary>
    /// <seealso cref="StaticMessenger{T}"/>
    public class StringMessenger : StaticMessenger<string>
    {

    }
}
