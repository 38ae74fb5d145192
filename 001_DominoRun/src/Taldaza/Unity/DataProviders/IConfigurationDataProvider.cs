/*
 * Storage provider for Configuration entries that adds lookup by name.
 */
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IConfigurationDataProvider : IStorageBaseDataProvider<Configuration>
	{
		Configuration GetByName(string name);
	}
}
