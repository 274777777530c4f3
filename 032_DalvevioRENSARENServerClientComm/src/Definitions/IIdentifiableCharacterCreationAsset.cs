/*
 * Contract for objects exposing a read-only string Id to callers.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Definitions
{
  public interface IIdentifiableCharacterCreationAsset
  {
    string Id { get; }
  }
}
