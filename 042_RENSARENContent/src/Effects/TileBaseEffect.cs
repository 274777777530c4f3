using RENSAREN.Content.TechArt;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Base of the effects that work on the tile under the targeted world position: Execute finds
    /// that tile's TileManager and hands it to TileFunction. The effect ends with FinishTile, which
    /// the base TileFunction calls at once; an override that waits for the tile passes FinishTile
    /// on as its callback instead.
    /// </summary>
    public abstract class TileBaseEffect : BaseEffect
    {
        /// <summary>
        /// Passed on to tile transitions, so they also replace a locked tile.
        /// </summary>
        public bool Force;

        protected override void EffectExecute()
        {
            TileManager tileManager = FindTileManager(Environment.TargetWorldPosition.ToVector3());
            if (tileManager == null)
            {
                // Without a tile there is nothing to do; the timeline is not kept waiting.
                Debug.LogError(string.Format("{0}: no tile found at {1}", GetType().Name, Environment.TargetWorldPosition), this);
                FinishTile();
                return;
            }

            TileFunction(tileManager);
        }

        public virtual void TileFunction(TileManager tileManager)
        {
            FinishTile();
        }

        protected void FinishTile()
        {
            Finish();
        }

        /// <summary>
        /// The tile whose position is nearest on the ground plane; the height is left out. Null
        /// when the scene holds no active tile.
        /// </summary>
        private static TileManager FindTileManager(Vector3 worldPosition)
        {
            TileManager nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (TileManager tileManager in FindObjectsOfType<TileManager>())
            {
                Vector3 offset = tileManager.transform.position - worldPosition;
                offset.y = 0f;
                if (offset.sqrMagnitude < nearestDistance)
                {
                    nearestDistance = offset.sqrMagnitude;
                    nearest = tileManager;
                }
            }

            return nearest;
        }
    }
}
