/*
 * Holds integer resistance values for physical, technical and magical kinds.
 */
namespace RENSAREN.Client.Metagameplay.Utilities
{
    public interface IResolvedResistanceInfo
    {
        int Physical { get; }
        int Technical { get; }
        int Magical { get; }
    }
}
