/*
 * Declares a parameterless experience calculation returning an int amount.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IExperienceCalculator
    {
        int CalculateExperience();
    }
}
