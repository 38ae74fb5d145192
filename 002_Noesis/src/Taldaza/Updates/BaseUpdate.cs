namespace Taldaza.Updates
{
    /// <summary>
    /// Base of the updates: Apply prepares the update, then applies it.
    /// </summary>
    public abstract class BaseUpdate : IUpdate
    {
        public abstract VersionInfo Version { get; }

        public void Apply()
        {
            OnPrepare();
            OnApply();
        }

        protected virtual void OnPrepare()
        {
        }

        protected abstract void OnApply();
    }
}
