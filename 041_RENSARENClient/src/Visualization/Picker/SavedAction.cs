/*
 * Records which kind of action the player picked: the shared Movement instance with IsMovement
 * true, or a wrapped skill with IsMovement false.
 */
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Visualization.Picker {
    public class SavedAction {
        public bool IsMovement { get; private set; }

        public RuntimeSkillData Skill { get; private set; }

        public static readonly SavedAction Movement = new SavedAction();

        private SavedAction() {
            IsMovement = true;
        }
        
        public SavedAction(RuntimeSkillData skill) {
            IsMovement = false;
            Skill = skill;
        }
    }
}
