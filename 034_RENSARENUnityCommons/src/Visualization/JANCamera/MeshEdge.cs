/*
 * Stores a mesh edge as two vertex indices plus their positions, with equality that ignores vertex
 * order. An edge (2, 5) and an edge (5, 2) count as equal and hash alike, so a hash set or
 * dictionary using MeshEdgeComparer keeps one of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization.JANCamera
{
	[Serializable]
	public struct MeshEdge : IEquatable<MeshEdge>
	{
		public int EdgeVertexIndex0;
		public int EdgeVertexIndex1;

		public Vector3 EdgeVertexPosition0;
		public Vector3 EdgeVertexPosition1;

		public MeshEdge( int index0, int index1, Vector3 vertex0, Vector3 vertex1 )
		{
			EdgeVertexIndex0 = index0;
			EdgeVertexIndex1 = index1;

			EdgeVertexPosition0 = vertex0;
			EdgeVertexPosition1 = vertex1;
		}

		public static bool operator == ( MeshEdge left, MeshEdge right )
		{
			return left.Equals( right );
		}
		
		public static bool operator != ( MeshEdge left, MeshEdge right )
		{
			return !( left == right );
		}

		/// <summary>
		/// Compares indices only; the positions play no part.
		/// </summary>
		public bool Equals( MeshEdge other )
		{
			return
				( EdgeVertexIndex0 == other.EdgeVertexIndex0 || EdgeVertexIndex0 == other.EdgeVertexIndex1 ) &&
				( EdgeVertexIndex1 == other.EdgeVertexIndex0 || EdgeVertexIndex1 == other.EdgeVertexIndex1 );
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			return obj is MeshEdge && Equals((MeshEdge)obj);
		}

		public override int GetHashCode()
		{
			// XOR does not depend on order: 2 ^ 5 = 7 = 5 ^ 2, which matches the order-free
			// equality.
			return EdgeVertexIndex0 ^ EdgeVertexIndex1;
		}
	}

	/// <summary>
	/// Passes both calls to MeshEdge's own Equals and GetHashCode, for use with collections that
	/// take a comparer.
	/// </summary>
	public class MeshEdgeComparer : IEqualityComparer<MeshEdge>
	{
		public bool Equals( MeshEdge x, MeshEdge y )
		{
			return x.Equals( y );
		}

		public int GetHashCode( MeshEdge obj )
		{
			return obj.GetHashCode();
		}
	}
}
