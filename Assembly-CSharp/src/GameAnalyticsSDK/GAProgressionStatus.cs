/*
 * Progression states, with Undefined at zero ahead of Start, Complete and Fail.
 */
namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	}
}
