/*
 * Holds the named string and number parameters of a trigger activity, for writing, reading,
 * testing and listing them.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	/// <summary>
	/// protobuf-net uses tags 200 and 400 to record which concrete type was serialized, so changing
	/// either tag breaks data that is already stored.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(200, typeof(SerializableActivityContext))]
	[ProtoInclude(400, typeof(ATriggerActivityContext))]
	public interface ITriggerActivityContext
	{
		string GetString(string identifier);
		void AddString(string identifier, string s);
	
		float GetNumberAsFloat(string identifier);
		void AddNumber(string identifier, float value);
		/// <summary>
		/// Numbers can be added as float or int, but GetAllFloatParameters below is the only way to
		/// list them, and it lists them as floats.
		/// </summary>
		void AddNumber(string identifier, int value);
		int GetNumberAsInt(string identifier);
	
		bool HasString(string identifier);
		bool HasNumber(string identifier);

		/// <summary>
		/// Lets callers read an optional number without calling HasNumber first.
		/// </summary>
		bool TryGetNumberAsFloat(string id, out float value);
		bool TryGetNumberAsInt(string id, out int value);

		IEnumerable<KeyValuePair<string,string>> GetAllStringParameters();
		IEnumerable<KeyValuePair<string, float>> GetAllFloatParameters();
	}
}
