/*
 * Stores one grid cell's walkable type, cover type and radius as a Unity component that also runs
 * in edit mode, and owns a single child representation object. On enable it adopts the first
 * ACellRepresentation found among its children. Setting a different representation destroys the
 * previous one's GameObject, points the new one's Source back at this component and reparents it
 * under this transform. UpdateCellType and SetDirty forward to that representation, so one must
 * have been set before either is called.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using UnityEngine;
using System;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell
{
    [AddComponentMenu("ShadowrunOnline/GridCell")]
    [ExecuteInEditMode]
    public class GridCellComponent : MonoBehaviour, IGridCellComponent
    {

        public ICellRepresentation Representation { get; private set; }

        [SerializeField]
        private CellWalkableType mWalkableType;

        [SerializeField]
        private CellCoverType mCoverType;

        [SerializeField]
        private float mCellRadius = 0.0f;

        public float CellRadius
        {
            get { return mCellRadius; }
            set { mCellRadius = value; }
        }

        public CellWalkableType WalkableType
        {
            get { return mWalkableType; }
        }

        public CellCoverType CoverType
        {
            get { return mCoverType; }
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public void UpdateCellType(CellWalkableType walkableType, CellCoverType coverType)
        {
            mWalkableType = walkableType;
            mCoverType = coverType;
            // Representation stays null until SetCellRepresentation receives a non-null value, so
            // calling this earlier throws a NullReferenceException.
            Representation.UpdateType();
        }

        public void SetCellRepresentation(ICellRepresentation representation)
        {
            if (representation == null)
            {
                return;
            }

            // Passing the current representation again skips the destroy, so re-enabling the
            // component keeps its own child alive.
            if (Representation != null && representation != Representation)
            {
                DestroyImmediate(Representation.GameObject);
            }

            representation.Source = this;
            representation.GameObject.transform.parent = transform;
            Representation = representation;
        }

        public void SetDirty(Action<UnityEngine.Object> dirtyFct)
        {
            // The callback is applied to the component, then its GameObject, then handed on so the
            // representation can mark its own objects.
            dirtyFct(this);
            dirtyFct(GameObject);
            Representation.SetDirty(dirtyFct);
        }

        private void OnEnable()
        {
            SetCellRepresentation(GetComponentInChildren<ACellRepresentation>());
        }

        private void OnDestroy()
        {
            // Every child is destroyed, including the representation object adopted in OnEnable.
            foreach (Transform child in transform)
            {
                DestroyImmediate(child.gameObject);
            }
        }
    }
}
