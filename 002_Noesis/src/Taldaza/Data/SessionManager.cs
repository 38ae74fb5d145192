/*
 * Base class for session factories: it keeps the Configuration it is given and leaves OpenSession
 * abstract. Callers reach it through IOrm.SessionManager to get each ISession.
 */
namespace Taldaza.Data
{
	public abstract class SessionManager : ISessionManager
	{
		#region Constructors
		protected SessionManager(Configuration configuration)
		{
			Configuration = configuration;
		}
		#endregion

		#region Protected members
		protected Configuration Configuration { get; set; }
		#endregion

		#region Public abstract method members
		public abstract ISession OpenSession();
		#endregion
	}
}
