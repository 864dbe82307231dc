using System.IO;
using System.Text;

namespace Pathfinding.Serialization.JsonFx
{
	/// <summary>
	/// Contract for service that can write a command graph to an output stream.
	/// </summary>
	public interface IDataWriter {
		#region Properties

		Encoding ContentEncoding {
			get;
		}

		string ContentType {
			get;
		}

		string FileExtension {
			get;
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Writes data to output as text described by the encoding and content-type properties.
		/// </summary>
		void Serialize(TextWriter output, object data);

		#endregion Methods
	}
}
