/*
 * Six severities ordered from Undefined at zero up to Critical at five.
 */
namespace GameAnalyticsSDK
{
	public enum GAErrorSeverity
	{
		Undefined,
		Debug,
		Info,
		Warning,
		Error,
		Critical
	}
}
