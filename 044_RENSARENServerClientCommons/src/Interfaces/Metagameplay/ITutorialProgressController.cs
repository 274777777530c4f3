/*
 * Declares recording the current tutorial save point as a long.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface ITutorialProgressController
    {
        void UpdateCurrentTutorialSavePoint(long savePoint);
    }
}
