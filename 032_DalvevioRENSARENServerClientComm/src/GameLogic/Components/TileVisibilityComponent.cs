/*
 * Stores heights for tiles around an entity and lets them be changed temporarily and reverted. A
 * VisibilityTile keeps the first height ever assigned as its initial height; later assignments
 * change only the runtime height, which its RestoreHeight resets. TileVisibilityComponent logs
 * changes made through SetTileModifications, and its RestoreHeight resets every tile, removes the
 * tiles those changes added, and clears the log. Only that log is tagged for savegames.
 * GetVisibilityPositions turns the tiles into world positions ordered by distance from a source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {
	[ProtoContract] public class VisibilityTile {
		/// <summary>
		/// Set only by the first Height assignment, while no runtime height exists; later
		/// assignments leave it unchanged.
		/// </summary>
		private float mInitalHeight;
		private float? mRuntimeHeight;
		[ProtoIgnore] IntVector2D mRelativePositionInternal { get; set; }

		[fsProperty][ProtoMember( 1 )] public SerializableIntVector2 RelativePosition { get { return mRelativePositionInternal; } set { mRelativePositionInternal = value; } }

		[fsProperty][ProtoMember( 2 )] public float Height { 
			// Reads 0 while no height has been assigned.
			get { return mRuntimeHeight ?? 0; }
			set { 
				// Example: Height = 2 and then Height = 5 keeps 2 as the initial value, so
				// RestoreHeight sets it back to 2.
				if(mRuntimeHeight == null) {
					mInitalHeight = value;
				}
				mRuntimeHeight = value; 
			}
		}

		[UsedImplicitly]
		public VisibilityTile() {}

		public VisibilityTile( SerializableIntVector2 position, float height ) {
			RelativePosition = position;
			Height = height;
		}

		/// <summary>
		/// The copy's first Height assignment takes the current height, so a tile at 5 with initial
		/// height 2 yields a copy whose initial height is 5.
		/// </summary>
		public VisibilityTile Instantiate() {
			var tile = new VisibilityTile {
				Height = Height,
				mRelativePositionInternal = mRelativePositionInternal
			};

			return tile;
		}

		public void RestoreHeight() {
			Height = mInitalHeight;
		}

		public bool IsRelativePosition( IntVector2D relativePosition ) {
			return mRelativePositionInternal == relativePosition;
		}
	}

	public class TileVisibilityComponent : IInstantiableComponent {
		public class Modification {
			public float Height{ get; }
			public bool DidAddTile { get; }
			public IntVector2D RelativePosition { get; }

			public Modification ( IntVector2D relativePosition, float height, bool didAddTile ) {
				this.RelativePosition = relativePosition;
				this.Height = height;
				this.DidAddTile = didAddTile;
			}
		}

		[IgnoreInSavegame]
		public List<VisibilityTile> Visibilities { get; set; }

		[fsIgnore]
		[IncludeInSavegame]
		public List<Modification> Modifications { get; set; } = new List<Modification>();
		
		[UsedImplicitly]
		public TileVisibilityComponent() {
			Visibilities = new List<VisibilityTile>();
		}

		/// <summary>
		/// Modifications is not copied; the property initializer gives the new component an empty
		/// log.
		/// </summary>
		TileVisibilityComponent( TileVisibilityComponent template ) {
			Visibilities = new List<VisibilityTile>( template.Visibilities.Count );
			foreach ( var v in template.Visibilities ) {
				Visibilities.Add( v.Instantiate() );
			}
		}

		public object Instantiate() {
			return new TileVisibilityComponent( this );
		}
		/// <summary>
		/// Heights are reset first, then tiles that logged modifications added are removed by
		/// position. Tiles added through SetTile directly stay, with their heights reset.
		/// </summary>
		public void RestoreHeight() {
			foreach ( var v in Visibilities ) {
				v.RestoreHeight();
			}
			foreach ( var modification in Modifications.Where( m => m.DidAddTile ) ) {
				Visibilities.RemoveAll( v => v.IsRelativePosition( modification.RelativePosition ) );
			}
			Modifications.Clear();
		}

		public float GetRootHeight() {
			return GetHeight( IntVector2D.Zero );
		}

		/// <summary>
		/// Linear scan that returns the first tile at the position, or null.
		/// </summary>
		public VisibilityTile GetTileForRelativePosition(IntVector2D relativePosition) {
			for ( var i = 0; i < Visibilities.Count; i++ ) {
				VisibilityTile v = Visibilities[i];
				if(v.IsRelativePosition( relativePosition )) {
					return v;
				}
			}
			return null;
		}

		public float GetHeight( IntVector2D relativePosition ) {
			VisibilityTile v = GetTileForRelativePosition( relativePosition );
			if ( v != null ) {
				return v.Height;
			}
			// A missing tile reads as height 0, the same as an unset one.
			return 0;
		}

		/// <summary>
		/// If a root tile already exists, only its height is taken from the new tile, and the new
		/// tile is dropped.
		/// </summary>
		public TileVisibilityComponent WithRootHeight(float height) {
			SetTile( new VisibilityTile { Height = height, RelativePosition = IntVector2D.Zero } );
			return this;
		}

		public void SetTileModifications( VisibilityTile tile ) {
			var addedTile = SetTile( tile );
			// The entry records whether the tile was new, which RestoreHeight uses to decide
			// whether to remove it.
			Modifications.Add( new Modification( tile.RelativePosition, tile.Height, addedTile ) );
		}

		/// <summary>
		/// Adds the tile if no tile exists at its relative position, otherwise copies its height onto the existing tile.
		/// Returns true if the tile was added.
		/// </summary>
		public bool SetTile( VisibilityTile tile ) {
			VisibilityTile existingTile = GetTileForRelativePosition( tile.RelativePosition );
			if(existingTile == null) {
				Visibilities.Add(tile);
				return true;
			} else {
				existingTile.Height = tile.Height;
				return false;
			}
		}

		public List<IntVector2D> GetVisibilityPositions( IntVector2D entityPosition, IntVector2D sourcePosition ) {
			var visibilityPositions = new List<IntVector2D>( Visibilities.Count );

			for ( var i = Visibilities.Count - 1; i >= 0; i-- ) {
				visibilityPositions.Add( (IntVector2D)Visibilities[i].RelativePosition + entityPosition );
			}

			visibilityPositions.Sort( new VisibilityPositionComparer( sourcePosition ) );
			return visibilityPositions;
		}
		
		private class VisibilityPositionComparer : IComparer<IntVector2D> {

			readonly IntVector2D mSourcePosition;

			public VisibilityPositionComparer( IntVector2D sourcePosition ) {
				mSourcePosition = sourcePosition;
			}
			
			int IComparer<IntVector2D>.Compare( IntVector2D x, IntVector2D y ) {
				// Ordering uses the Abs() of each position's offset from the source; equal values
				// compare as equal.
				float distA = ( mSourcePosition - x ).Abs();
				float distB = ( mSourcePosition - y ).Abs();
				return distA.CompareTo( distB );
			}
		}
	}
}
