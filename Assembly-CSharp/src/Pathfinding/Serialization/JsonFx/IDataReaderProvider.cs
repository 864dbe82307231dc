using System;

namespace Pathfinding.Serialization.JsonFx
{
	/// <summary>
	/// Defines a contract for types which find or provide suitable DataReaders
	/// for various HTTP Accept and Content-Type header values.
	/// </summary>
	public interface IDataReaderProvider {
		#region Methods

		/// <summary>
		/// Picks a reader from a Content-Type header value.
		/// </summary>
		IDataReader Find(string contentTypeHeader);

		#endregion Methods
	}
}
