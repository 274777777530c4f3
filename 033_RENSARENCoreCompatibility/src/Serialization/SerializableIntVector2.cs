/*
 * Mutable protobuf form of IntVector2D with implicit conversions both ways, where null converts to
 * IntVector2D.InvalidVector. Equality against another SerializableIntVector2 or an IntVector2D
 * compares only X and Y.
 */
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Core.Compatibility.Serialization
{
	[ProtoContract]
	[System.Serializable]
	public class SerializableIntVector2 : System.IEquatable<SerializableIntVector2>, System.IEquatable<IntVector2D>
	{
		/// <summary>
		/// Protobuf field numbers 1 and 2 identify X and Y in serialized data, so changing them
		/// breaks reading existing data.
		/// </summary>
		[ProtoMember(1)]
		public int X { get; set; }

		[ProtoMember(2)]
		public int Y { get; set; }

		public bool Equals(IntVector2D other)
		{
			return X == other.X && Y == other.Y;
		}

		public bool Equals(SerializableIntVector2 other)
		{
			if (other == null) return false;

			if (ReferenceEquals(this, other)) return true;

			return X == other.X && Y == other.Y;
		}

		public static implicit operator SerializableIntVector2(IntVector2D vector2D)
		{
			return new SerializableIntVector2 { X = vector2D.X, Y = vector2D.Y };
		}

		public static implicit operator IntVector2D(SerializableIntVector2 serializable)
		{
			// Converting InvalidVector back gives X and Y of int.MinValue, which reads as invalid
			// again.
			if (serializable == null) return IntVector2D.InvalidVector;

			return new IntVector2D(serializable.X, serializable.Y);
		}

		public static bool operator ==(SerializableIntVector2 a, IntVector2D b)
		{
			// A null left side gives false, even against InvalidVector.
			if (ReferenceEquals(a, null))
				return false;

			return a.Equals(b);
		}

		public static bool operator !=(SerializableIntVector2 a, IntVector2D b)
		{
			return !(a == b);
		}

		#region Equality members
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			if (obj is IntVector2D)
				return (IntVector2D)this == (IntVector2D)obj;

			if (obj.GetType() != GetType())
				return false;

			return Equals((SerializableIntVector2)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode;
				// * binds before ^, so (1,2) hashes to 397 ^ 2 = 399.
				hashCode = X * 397 ^ Y;
				return hashCode;
			}
		}

		public static bool operator ==(SerializableIntVector2 left, SerializableIntVector2 right)
		{
			// Static object.Equals: two nulls are equal and one null is not; otherwise the
			// override above decides.
			return Equals(left, right);
		}

		public static bool operator !=(SerializableIntVector2 left, SerializableIntVector2 right)
		{
			return !Equals(left, right);
		}
		#endregion
	}
}
