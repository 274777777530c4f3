/*
 * Holds a link from one cell to a neighbouring grid position, together with its direction, the
 * cell it belongs to, and the resolved target cell and id.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    [Serializable]
    public class NeighbourRelation {
        public CellViewModel Cell;

        public int CellId;
        public DirectionType Direction;
        public CellViewModel FromCell;
        public Vector2 Position;

        public NeighbourRelation( IntVector2D position, DirectionType direction ) {
            Position = new Vector2( position.X, position.Y );
            Direction = direction;
        }
    }
}
