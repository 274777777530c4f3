/*
 * A MonoBehaviour that stores a serialized tile effect id and exports it as a
 * TileEffectDefinition. Export pairs the id with whatever grid position the caller passes, because
 * the component itself stores no position.
 */
using UnityEngine;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Export
{
    public class ExportableTileEffect : MonoBehaviour, IExportableTileWithDataSelection
    {
        [SerializeField]
        private int mTileEffectId;
        public int Id
        {
            get { return mTileEffectId; }
            set { mTileEffectId = value; }
        }

        public void SetDirty(System.Action<Object> dirtyFct)
        {
            // Hands only this component to the callback.
            dirtyFct(this);
        }

        public TileEffectDefinition Export(IntVector2D gridPosition)
        {
            return new TileEffectDefinition()
                       {
                           TileEffectId = Id,
                           GridPosition = gridPosition
                       };
        }
    }
}
