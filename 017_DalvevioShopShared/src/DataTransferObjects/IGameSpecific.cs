/*
 * Contract for DTOs that record the external identifier of their game.
 */
namespace Dalvevio.Shop.Shared.DataTransferObjects
{
    public interface IGameSpecific
    {
        string ExternalGameIdentifier { get; set; }
    }
}
