namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    /// <summary>
    /// Link from a grid cell to the neighbour in one direction. NotReachable marks a neighbour that
    /// lies next to the cell but cannot be entered from it (a wall between them); it can be changed
    /// after the link is made.
    /// </summary>
    public class CellNeighbor<T>
    {
        public T Cell { get; private set; }

        public DirectionType Direction { get; private set; }

        public bool NotReachable { get; set; }

        public CellNeighbor(T cell, DirectionType direction) : this(cell, direction, false) { }

        public CellNeighbor(T cell, DirectionType direction, bool notReachable)
        {
            Cell = cell;
            Direction = direction;
            NotReachable = notReachable;
        }
    }
}
