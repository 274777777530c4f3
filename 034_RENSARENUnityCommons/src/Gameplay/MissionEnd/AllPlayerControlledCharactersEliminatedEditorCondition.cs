/*
 * Settingless end condition; a team holding one exports WinsWhenAllPlayerCharactersAreEliminated
 * as true.
 */
namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
    public class AllPlayerControlledCharactersEliminatedEditorCondition : AnEditorEndMissionCondition
    {
        public override bool Editable()
        {
            return false;
        }
    }
}
