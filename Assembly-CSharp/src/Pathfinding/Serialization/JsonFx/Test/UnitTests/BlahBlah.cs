/*
 * Five members valued zero to four, with None as zero.
 */
namespace Pathfinding.Serialization.JsonFx.Test.UnitTests
{
	public enum BlahBlah
	{
		None,
		One,
		Two,
		Three,
		Four,
	}
}
