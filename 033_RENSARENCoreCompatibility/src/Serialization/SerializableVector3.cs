/*
 * Protobuf contract for three floats with field numbers 1 to 3. The parameterless constructor lets
 * a serializer create an instance before filling the properties, and ToVector3D builds a Vector3D
 * from them.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using ProtoBuf;

namespace RENSAREN.Core.Compatibility.Serialization
{
	using Math;

	[ProtoContract]
	public class SerializableVector3
	{
		[ProtoMember(1)]
		public float X { get; set; }

		[ProtoMember(2)]
		public float Y { get; set; }

		[ProtoMember(3)]
		public float Z { get; set; }

		public SerializableVector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		[UsedImplicitly]
		public SerializableVector3() { }

		public Vector3D ToVector3D()
		{
			return new Vector3D(X, Y, Z);
		}
	}
}
