// Stand-in for the JsonFx serializer's reader and writer classes: the game names them in
// interfaces only and calls none of their members.
namespace Pathfinding.Serialization.JsonFx
{
	public class JsonReader { }
	public class JsonWriter { }
}
