using System;

namespace RENSAREN.Core.Compatibility.Math
{
	/// <summary>
	/// IntVector2D as a class with settable X and Y, for data that a serializer writes member by
	/// member (spawn points, template positions); it converts to and from IntVector2D both ways.
	/// </summary>
	[Serializable]
	public class SerializeableIntVector2D : IEquatable<SerializeableIntVector2D>
	{
		public int X { get; set; }

		public int Y { get; set; }

		/// <summary>
		/// Parameterless constructor for serializers that create the object before setting X and Y.
		/// </summary>
		public SerializeableIntVector2D() { }

		public SerializeableIntVector2D(int x, int y)
		{
			X = x;
			Y = y;
		}

		public static implicit operator IntVector2D(SerializeableIntVector2D serializeable)
		{
			// A null instance converts to InvalidVector rather than throwing.
			if (serializeable == null) return IntVector2D.InvalidVector;

			return new IntVector2D(serializeable.X, serializeable.Y);
		}

		public static implicit operator SerializeableIntVector2D(IntVector2D vector2D)
		{
			return new SerializeableIntVector2D(vector2D.X, vector2D.Y);
		}

		public bool Equals(SerializeableIntVector2D other)
		{
			if (ReferenceEquals(other, null)) return false;

			return X == other.X && Y == other.Y;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SerializeableIntVector2D);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return X * 397 ^ Y;
			}
		}

		public override string ToString()
		{
			return ((IntVector2D)this).ToString();
		}
	}
}
