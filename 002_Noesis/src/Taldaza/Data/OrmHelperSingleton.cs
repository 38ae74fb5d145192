/*
 * Lazily creates one OrmHelper shared across the process, using a volatile field and
 * double-checked locking so concurrent first reads still produce a single instance.
 */
namespace Taldaza.Data
{
    public class OrmHelperSingleton : OrmHelper, IOrmHelper
    {
        #region Singleton instance

        private static volatile IOrmHelper _instance;

        private static object _lock = new object();

        public static IOrmHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        // Checked again inside the lock because a thread that waited there may
                        // find the instance already created by another thread.
                        if (_instance == null)
                        {
                            // The parameterless constructor leaves Orm null until Initialize is
                            // called on the instance.
                            _instance = new OrmHelper();
                        }
                    }
                }

                return _instance;
            }
        }
        #endregion
    }
}
