/*
 * Holds one lazily created instance of T. T may hide its constructors: the instance is created
 * through a non-public constructor on first access to Instance.
 */
using System;

namespace Taldaza
{
    public class SingletonComponent<T>
    {
        private T _instance;
        private bool _isCreated;

        public T Instance
        {
            get
            {
                if (!_isCreated)
                {
                    _instance = (T)Activator.CreateInstance(typeof(T), true);
                    _isCreated = true;
                }

                return _instance;
            }
        }
    }
}
