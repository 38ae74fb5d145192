/*
 * Declares the ORM's entry point, which exposes its configuration, session manager and schema
 * tool; Configure supplies the configuration.
 */
using Taldaza.Data.Schema;

namespace Taldaza.Data
{
	public interface IOrm
	{
		Configuration Configuration { get; }
		ISessionManager SessionManager { get; }

		ISchemaTool SchemaTool { get; }

		void Configure(Configuration configuration);
	}
}
