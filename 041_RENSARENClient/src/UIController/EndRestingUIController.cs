/*
 * Ends a turn by running the configured skill as a gameworld activity for the currently selected
 * entity at its grid position. The run happens inside a VisualizationUnitPublisher scope, and the
 * base controller gets null for its last two arguments.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Visualization;
using RENSAREN.UnityCommons.Input;
using RENSAREN.Client.ViewModels;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;

namespace RENSAREN.Client.UIController
{
    public class EndRestingUIController :EndTurnUIController
    {
        private readonly IGameworldInstance mGameworldInstance;

        public EndRestingUIController(RectTransform parent, ISelection selection, IInputManager inputManager, IUIElementViewModel viewModel, int skillId, ISkillSystem skillSystem, IGameworldInstance gameworldInstance)
            : base(parent, selection, inputManager, viewModel, skillId, skillSystem, null, null)
        {
            mGameworldInstance = gameworldInstance;
        }

        protected override void RunEndTurnActivity()
        {
            // The using block disposes the publisher even if RunActivity throws.
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                var activeGameworldEntity = mSelection.ActiveEntity?.Entity;
                // With no active entity, the activity still runs, with a null entity and
                // IntVector2D.InvalidVector as the position.
                var position = activeGameworldEntity != null ? activeGameworldEntity.GetAgentGridPosition() : RENSAREN.Core.Compatibility.Math.IntVector2D.InvalidVector;
                mGameworldInstance.ActivitySystem.RunActivity(mSkillId, new Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext(), activeGameworldEntity, position, null, null, 0);
            }
        }
    }
}
