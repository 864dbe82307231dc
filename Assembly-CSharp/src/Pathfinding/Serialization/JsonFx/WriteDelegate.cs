/*
 * Generic callback that takes a JsonWriter and a typed value to write.
 */
namespace Pathfinding.Serialization.JsonFx
{
	public delegate void WriteDelegate<T>(JsonWriter writer, T value);
}
