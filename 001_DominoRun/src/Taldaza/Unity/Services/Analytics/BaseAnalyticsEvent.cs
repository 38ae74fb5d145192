/*
 * Gives analytics events a Name that defaults to the concrete subclass's type name, and subclasses
 * may override it.
 */
namespace Taldaza.Unity.Services.Analytics
{
    public abstract class BaseAnalyticsEvent : IAnalyticsEvent
    {
        #region Constructors

        protected BaseAnalyticsEvent()
        {
        }

        #endregion Constructors

        #region Properties

        public virtual string Name { get { return GetType().Name; } }

        #endregion Properties
    }
}
