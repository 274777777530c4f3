/*
 * Builds a RuntimeSkillData from an activity id, with the same signature as
 * IRuntimeSkillDataFactory.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface IRuntimePresentationDataFactory {
        RuntimeSkillData CreateRuntimeSkillData(ulong activityId);
    }
}
