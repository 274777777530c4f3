/*
 * Maps integer distances to falloff factors and reads them for any distance by linear
 * interpolation. The optimal distance and range methods work only from that dictionary. The two
 * subclasses differ only in type, and their Instantiate shares one dictionary instance between
 * source and copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {

	public abstract class ARangeFalloffComponent : IInstantiableComponent {
		[IgnoreInSavegame]
		public Dictionary<int, float> RangeThresholds { get; set; } = new Dictionary<int, float>();
		
		[UsedImplicitly]
		public ARangeFalloffComponent() {}

		public abstract object Instantiate();

		public float GetOptimalWeaponDistance() {
			if ( RangeThresholds.Count > 0 ) {
				// The highest factor wins and ties go to the larger distance: {5:0.8, 10:1.0,
				// 20:1.0} gives 20.
				return RangeThresholds.OrderByDescending( a => a.Value ).ThenByDescending( a => a.Key ).First().Key;
			}
			return 0;
		}

		public float[] GetOptimalWeaponRanges() {
			if ( RangeThresholds.Count > 0 ) {
				var desiredRanges = RangeThresholds
					.Where( a => a.Value >= 1.0f )
					.OrderByDescending( a => a.Value )
					.ThenByDescending( a => a.Key );
				// If no factor reaches 1.0, this First throws InvalidOperationException. The band
				// then widens one step at a time while the interpolated factor stays at least 1.0,
				// down to 0 and up to the largest key.
				int minRange = desiredRanges.First().Key;
				while ( GetRangeFalloff( minRange - 1 ) >= 1.0f && minRange > 0 ) {
					--minRange;
				}

				int maxRange = desiredRanges.Last().Key;
				while ( maxRange < RangeThresholds.Keys.Max() && GetRangeFalloff( maxRange + 1 ) >= 1.0f ) {
					++maxRange;
				}
				return new float[] {minRange, maxRange};
			}
			// With no thresholds, a one-element array holding 0 is returned rather than a pair.
			return new float[1];
		}

		public float GetRangeFalloff( float distance ) {
			if ( RangeThresholds.Count > 0 ) {
				// linearly interpolate
				var keyset = RangeThresholds.Keys;

				// Brackets start at 0 and 100, so keys at or below 0, or at or above 100, only
				// matter on an exact match.
				var minKey = 0;
				var maxKey = 100;

				foreach ( var key in keyset ) {
					if(System.Math.Abs(key - distance) < 0.01) {
						return RangeThresholds[ key ];
					}
					if(key < distance && key > minKey) {
						minKey = key;
					}
					if(key > distance && key < maxKey) {
						maxKey = key;
					}
				}
				
				float minVal;
				if ( RangeThresholds.TryGetValue( minKey, out minVal ) ) {
					float maxVal;
					if ( RangeThresholds.TryGetValue( maxKey, out maxVal ) ) {
						// Example: {10:0.5, 30:1.0} at distance 20 gives slope 0.025 and 0.75; at
						// 40 there is no key 100, so 1.0 is held; at 5 there is no key 0, so 0.
						float slope = ( maxVal - minVal ) / ( maxKey - minKey );
						float diff = ( distance - minKey ) * slope;
						return minVal + diff;
				}
					return minVal;
				}
			}
			return 0;
		}
	}
	
	public class ThrowingRangeFalloffComponent : ARangeFalloffComponent {
		[UsedImplicitly]
		public ThrowingRangeFalloffComponent() : base() {}

		public override object Instantiate() {
			return new ThrowingRangeFalloffComponent { RangeThresholds = RangeThresholds };
		}
	}
	
	public class WeaponRangeFalloffComponent : ARangeFalloffComponent {
		
		[UsedImplicitly]
		public WeaponRangeFalloffComponent() : base() {}

		public override object Instantiate() {
			return new WeaponRangeFalloffComponent { RangeThresholds = RangeThresholds };
		}
	}
}
