/*
 * Shows an achievement popup for each Show call, and offers Pause and Continue.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IAchievementPopupController
    {
        void Show(IAchievement achievement);
        void Pause();
        void Continue();
    }
}
