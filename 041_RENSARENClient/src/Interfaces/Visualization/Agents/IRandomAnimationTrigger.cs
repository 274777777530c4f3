/*
 * Receives elapsed time through Update, from which animations are triggered.
 */
namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    public interface IRandomAnimationTrigger
    {
        void Update(float deltaTime);
    }
}
