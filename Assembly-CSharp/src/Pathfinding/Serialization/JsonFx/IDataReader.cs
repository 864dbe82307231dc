using System;
using System.IO;

namespace Pathfinding.Serialization.JsonFx
{
	/// <summary>
	/// Contract for service that can read a command graph from an input stream.
	/// </summary>
	public interface IDataReader {
		#region Properties

		string ContentType {
			get;
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Reads from input and returns an object built as the given type.
		/// </summary>
		object Deserialize(TextReader input, Type data);

		#endregion Methods
	}
}
