/*
 * Declares settable before-and-after values of level, experience and required experience for a
 * level-up, plus total experience and the shell reward's amount, icon and name.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface ILevelUpContext
    {
        int OldExperience { get; set; }

        int OldExperienceRequired { get; set; }

        int OldLevel { get; set; }

        int NewExperience { get; set; }

        int NewExperienceRequired { get; set; }

        int TotalExperience { get; set; }

        int NewLevel { get; set; }

        int AetherShellAmount { get; set; }

        string AetherShellIcon { get; set; }

        string AetherShellName { get; set; }
    }
}
