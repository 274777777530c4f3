/*
 * Wraps a scene GameObject as a tile: transitions and execution are forwarded by name through
 * Unity's SendMessage to the object's components, and enabling toggles the object's active state.
 */
using RENSAREN.Client.Interfaces.Visualization.Tiles;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Tiles {
    [IgnoreForCoverage]
    public class VisualTile : IVisualTile {
        private readonly GameObject mTile;

        public VisualTile(GameObject tile) {
            mTile = tile;
        }

        public void TransitionTo(string tileType) {
            mTile.SendMessage("TransitionTo", tileType);
        }

        public void Execute() { mTile.SendMessage("Execute"); }

        public void SetEnabled(bool value) {
            mTile.SetActive(value);
        }
    }
}
