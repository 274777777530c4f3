/*
 * Lists match outcomes with explicit values 0 to 3, used to look up match rewards.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public enum MatchOutcomeType
    {
        Win = 0,
        Loss = 1,
        DropoutYou = 2,
        DropoutEnemy = 3
    }
}
