/*
 * A named logger handed out by ILoggerFactory.
 */
namespace Taldaza.Logging
{
	public interface ILogger
	{
	}
}
