/*
 * Abstract Unity base for a cell's visual, and it requires a MeshCollider. The cell component it
 * shows is assigned through Source, and subclasses supply the bounds and UpdateType. SetDirty
 * reports both the component and its GameObject to the callback.
 */
using System;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell
{
    [RequireComponent(typeof (MeshCollider))]
    public abstract class ACellRepresentation : MonoBehaviour, ICellRepresentation
    {
        public IGridCellComponent Source { get; set; }

        public abstract float BoxRadius { get; }

        public abstract Vector3 BoxCenter { get; }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public virtual void SetDirty(Action<UnityEngine.Object> dirtyFct)
        {
            dirtyFct(this);
            dirtyFct(GameObject);
        }

        public abstract void UpdateType();
    }
}
