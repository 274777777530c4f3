namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions.Loot
{
  /// <summary>
  /// A loot table that static data stores under an id, so it can be looked up and resolved by it.
  /// </summary>
  public interface IIdentifiableLootItem<T> : ILootElement<T>
  {
    int Id { get; }
  }
}
