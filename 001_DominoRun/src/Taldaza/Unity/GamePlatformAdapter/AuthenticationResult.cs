/*
 * Outcomes of an authentication attempt: success, failure, cancellation or timeout.
 */
namespace Taldaza.Unity.GamePlatformAdapter
{
	public enum AuthenticationResult
	{
		Succeeded,
		Failed,
		Cancelled,
		Timeout
	}
}
