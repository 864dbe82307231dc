/*
 * Three gender values; Undefined is zero, the default for an unset field.
 */
namespace GameAnalyticsSDK
{
	public enum GAGender
	{
		Undefined,
		male,
		female
	}
}
