/*
 * Rotates a named root object in the scene about the Y axis by a per-player snap angle. The root
 * is looked up once by name at construction and a warning is logged if it is missing;
 * SetSnapDirection then applies the angle configured for the given player index.
 */
namespace RENSAREN.UnityCommons.Visualization.Utilities {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.AoT;

    using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;

    using UnityEngine;

    using Debug = RENSAREN.Core.Compability.Logging.Logger;
    using Object = UnityEngine.Object;

    public class AlignObjectsToPlayersView {
        private const float EPSILON = 0.01f;

        private readonly GameObject mMotherRotator;
        private readonly List<RotateWithPlayerAngle> mSnapAnglesInDegrees;

        public AlignObjectsToPlayersView(string rotateWithPlayerRootObjectName, IEnumerable<RotateWithPlayerAngle> snapAnglesInDegrees) {
            // Copied to a list so the source enumerable is read only once.
            if (snapAnglesInDegrees != null) this.mSnapAnglesInDegrees = snapAnglesInDegrees.ToList();
                
            this.mMotherRotator = GameObject.Find(rotateWithPlayerRootObjectName);
            if (this.mMotherRotator == null) {
                Debug.Warning("AlignObjectsToPlayersView: Scene has no _AlignToPlayerView object. (reference is null)");
            }
        }

        public void SetSnapDirection(int playerIndex) {
            if (this.mMotherRotator == null) {
                Debug.Warning("AlignObjectsToPlayersView: Scene has no _AlignToPlayerView object. (reference is null)");
                return;
            }

            // If several entries share the player index, the first one in the list is used.
            if (this.mSnapAnglesInDegrees.Any(s => s.PreferredPlayerIndex == playerIndex)) {
                var defaultDirection = this.mSnapAnglesInDegrees.FirstOrDefaultAotCompatible(s => s.PreferredPlayerIndex == playerIndex);
                // Angles within 0.01 of zero are skipped; others are added to the current rotation
                // in degrees, so repeated calls accumulate rather than set an absolute heading.
                if (Math.Abs(defaultDirection.Angle - 0f) > AlignObjectsToPlayersView.EPSILON) {
                    this.mMotherRotator.transform.Rotate(0, defaultDirection.Angle, 0);
                }
            } else {
                Debug.Warning("AlignObjectsToPlayersView: No predefined angles for this player found.");
            }
        }
    }
}
