/*
 * Creates a RuntimeSkillData for an activity id, with the same signature as
 * IRuntimePresentationDataFactory.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface IRuntimeSkillDataFactory {
        RuntimeSkillData CreateRuntimeSkillData(ulong activityId);
    }
}
