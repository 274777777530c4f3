/*
 * Implements IGameGrid but answers only one query, mapping any world position to cell (0, 0).
 * Enumeration, the indexer, Dimension, key lookup, bounds checks, distances and cell-to-world
 * mapping all throw NotSupportedException.
 */
#region Imports


using UnityEngine;
using Dalvevio.Unity.Timelines;
using Dalvevio.Unity.Timelines.Interfaces;
using System.Collections;
using Dalvevio.Unity.AudioController;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Collections.Generic;

#endregion

namespace RENSAREN.Content.CameraScripts

{
    class FakeGridImplementation : IGameGrid
    {
        public IEnumerator<IGameGridCell> GetEnumerator()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Routes the non-generic enumerator to the generic one, so a foreach through either
        /// interface also throws.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IntVector2D Dimension
        {
            get { throw new System.NotSupportedException(); }
        }

        public IGameGridCell this[IntVector2D position]
        {
            get { throw new System.NotSupportedException(); }
        }

        public IGameGridCell GetCellByKey(int key)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Throws rather than returning false, so even a bounds check made before indexing fails.
        /// </summary>
        public bool IsPositionOnGrid(IntVector2D position)
        {
            throw new System.NotSupportedException();
        }

        public int GetDistance(IntVector2D @from, IntVector2D to)
        {
            throw new System.NotSupportedException();
        }

        public Vector2D MapCellToWorldCoordinates(IntVector2D coordinates)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Ignores its input: both (3.5, -2.0) and (0, 0) yield IntVector2D.Zero, and nothing is
        /// thrown.
        /// </summary>
        public IntVector2D MapToCellCoordinates(Vector2D coordinates)
        {
            return IntVector2D.Zero;
        }
    }
}
