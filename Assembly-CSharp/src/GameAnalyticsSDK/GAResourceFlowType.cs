/*
 * Resource flow directions: Undefined at zero, then Source and Sink.
 */
namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType
	{
		Undefined,
		Source,
		Sink
	}
}
