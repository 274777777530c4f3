/*
 * Holds the player's entity id as a read-write string.
 */
namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IUserCredentials
    {
        string EntityId { get; set; }
    }
}
