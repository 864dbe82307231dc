namespace Pathfinding.Serialization.JsonFx
{
	/// <summary>
	/// Defines a contract for types which find or provide suitable DataWriters
	/// for various HTTP Accept and Content-Type header values.
	/// </summary>
	public interface IDataWriterProvider {
		#region Properties

		/// <summary>
		/// This is the writer available without a lookup.
		/// </summary>
		IDataWriter DefaultDataWriter {
			get;
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Looks up a writer by file extension.
		/// </summary>
		IDataWriter Find(string extension);

		/// <summary>
		/// Looks up a writer by Accept and Content-Type header values.
		/// </summary>
		IDataWriter Find(string acceptHeader, string contentTypeHeader);

		#endregion Methods
	}
}
