/*
 * Converts a placed Unity spawn point into a SpawnPointDefinition at a given grid cell, carrying
 * its serialized agent and team ids and its facing. Export reads the transform when called, so
 * rotation must be final first.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Export
{
    public class ExportableSpawnPoint : MonoBehaviour, IExportableTileWithDataSelection
    {
        #region --- FIELDS ---

        [SerializeField]
        private int mId;

        [SerializeField]
        private int mTeamId;

        #endregion

        #region --- PROPERTIES ---

        /// <summary>
        /// Exported as the definition's AgentId.
        /// </summary>
        public int Id
        {
            get { return mId; }
            set { mId = value; }
        }

        public int TeamId
        {
            get { return mTeamId; }
            set { mTeamId = value; }
        }

        #endregion

        #region --- METHODS ---

        public SpawnPointDefinition Export(IntVector2D gridPosition)
        {
            // Only x and z are used, so any vertical tilt is dropped; scaling by 100 and rounding,
            // forward (0.707, 0, 0.707) becomes (71, 71).
            Vector3 forward = gameObject.transform.forward;

            SpawnPointDefinition spawnPointDefinition = new SpawnPointDefinition()
            {
                GridPosition = gridPosition,
                ViewDirection = new IntVector2D(Mathf.RoundToInt(forward.x * 100), Mathf.RoundToInt(forward.z * 100)),
                AgentId = mId,
                TeamId = mTeamId
            };

            return spawnPointDefinition;
        }

        /// <summary>
        /// Hands this component to the caller's callback, which decides how it gets marked as
        /// changed.
        /// </summary>
        public void SetDirty(Action<UnityEngine.Object> dirtyFct)
        {
            dirtyFct(this);
        }

        #endregion
    }
}
