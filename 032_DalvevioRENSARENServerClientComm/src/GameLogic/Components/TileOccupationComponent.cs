/*
 * Holds the tiles an entity occupies, each placed relative to the entity's root. Builder methods
 * append tiles and return the same component so calls can be chained, and WithOutsideNeighborHood
 * adds one linked tile per neighbor of a position. Instantiate gives the copy a new list filled
 * with each tile's own Instantiate result. IsPositionTargetable shifts the relative positions by a
 * world root to test a world position.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {

	[ProtoContract( IgnoreListHandling=true )]
	[fsIgnoreIEnumberable]
	public class TileOccupationComponent : IInstantiableComponent, IEnumerable<OccupationTile> {

		/// <summary>
		/// Written as protobuf field 1 but left out of savegames, so changes to this list at
		/// runtime are not saved through this property.
		/// </summary>
		[ProtoMember( 1 )] [IgnoreInSavegame] public List<OccupationTile> Occupations { get; set; } = new List<OccupationTile>();

		[UsedImplicitly] public TileOccupationComponent() {}

		public IEnumerator<OccupationTile> GetEnumerator() {
			return Occupations.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public object Instantiate() {
			return new TileOccupationComponent {
				Occupations = Occupations.Select( p => (OccupationTile)p.Instantiate() ).ToList()
			};
		}

		public void Add( OccupationTile tile ) {
			Occupations.Add( tile );
		}

		/// <summary>
		/// Adds a root tile with blocks position = true at the relative position 0,0
		/// </summary>
		public TileOccupationComponent WithRootBlocksPosition() {
			Occupations.Add( OccupationTile.RootBlocksPositionTile );
			return this;
		}
		
		/// <summary>
		/// Adds a root tile with blocks position = false at the relative position 0,0
		/// </summary>
		public TileOccupationComponent WithRootDontBlocksPosition() {
			Occupations.Add( OccupationTile.RootDontBlocksPositionTile );
			return this;
		}

		public TileOccupationComponent WithOutsideNeighborHood( IntVector2D position, OccupationLink linkTemplate ) {
			// The keys are neighbor positions, used directly as relative offsets, and the values
			// are the directions mapped to them.
			var neighbors = Gameworld.Representation.OmniNeighborhoodMapping.GenerateNeighbors( position );
			foreach ( var p in neighbors.Keys ) {
				Gameworld.Levelrepresentation.DirectionType dir = neighbors[p].Inverse();

				// Each neighbor tile takes the neighbor key as its position and gets one copy of
				// the link template, with its direction set to the inverse of the mapped
				// direction.
				var tile = OccupationTile.RootDontBlocksPositionTile;
				tile.RelativePosition = p;
				var link = OccupationLink.FromLink( linkTemplate );
				link.Direction = dir;
				tile.Links.Add( link );

				Add( tile );
			}
			return this;
		}

		public bool IsPositionTargetable( IntVector2D positionToCheck, IntVector2D entityRoot ) {
			// Only the first tile at the spot counts. Example: root (5,3) with relative (1,0)
			// matches world (6,3); no match returns false.
			OccupationTile t = Occupations.FirstOrDefault( p => p.RelativePositionInt2D + entityRoot == positionToCheck );
			return t != null && t.Targetable;
		}
	}
}
