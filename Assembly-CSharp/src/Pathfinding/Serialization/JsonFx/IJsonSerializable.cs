namespace Pathfinding.Serialization.JsonFx
{
	/// <summary>
	/// Implemented by types that wish to handle their own serialization
	/// </summary>
	public interface IJsonSerializable {
		#region Methods

		/// <summary>
		/// This should accept what WriteJson produces, so values round-trip.
		/// </summary>
		void ReadJson(JsonReader reader);

		void WriteJson(JsonWriter writer);

		#endregion Methods
	}
}
