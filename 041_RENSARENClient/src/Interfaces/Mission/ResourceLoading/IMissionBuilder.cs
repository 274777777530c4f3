/*
 * Collects build steps, starts them, and exposes a shared build context.
 */
namespace RENSAREN.Client.Interfaces.Mission.ResourceLoading
{
    public interface IMissionBuilder
    {
        void AddStep(IMissionBuildStep missionBuildStep);
        void Start();
        IMissionBuilderContext Context { get; }
    }
}
