/*
 * Declares the factory that opens new ISession instances for data access.
 */
namespace Taldaza.Data
{
	public interface ISessionManager
	{
		ISession OpenSession();
	}
}
