/*
 * Abstract base whose concrete subclasses the repository collects as selectable end conditions.
 */
namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
    public abstract class AnEditorEndMissionCondition : EditableScriptableObject
    {
    }
}
