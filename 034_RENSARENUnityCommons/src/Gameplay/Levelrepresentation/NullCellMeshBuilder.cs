/*
 * An ICellMeshBuilder whose AddCell, StartBuilding and Dispose all do nothing.
 */
namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
  public class NullCellMeshBuilder : ICellMeshBuilder
  {
    public void AddCell(CellViewModel cell) {}

    public void StartBuilding() {}

    public void Dispose() {}
  }
}
