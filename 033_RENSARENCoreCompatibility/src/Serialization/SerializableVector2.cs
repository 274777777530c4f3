/*
 * Float pair mirroring Vector2D with implicit conversions both ways. It has no protobuf
 * attributes, and converting null to Vector2D throws NullReferenceException.
 */
namespace RENSAREN.Core.Compatibility.Serialization
{
	using Math;

	public class SerializableVector2
	{
		public float X
		{ get;
		  set;
		}

		public float Y
		{ get;
		  set;
		}

        public static implicit operator SerializableVector2(Vector2D vector2D)
        {
            return new SerializableVector2 { X = vector2D.X, Y = vector2D.Y };
        }

        public static implicit operator Vector2D(SerializableVector2 serializable)
        {
            return new Vector2D(serializable.X, serializable.Y);
        }
	}
}
