/*
 * Declares how to look up ILogger instances, either by a string key or by a Type.
 */
namespace Taldaza.Logging
{
	using System;

	public interface ILoggerFactory
	{
		ILogger GetLoggerFor(string keyName);

		ILogger GetLoggerFor(Type type);
	}
}
