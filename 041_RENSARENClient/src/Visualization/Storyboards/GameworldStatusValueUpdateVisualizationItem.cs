/*
 * Applies one status value modification when the queued visualization step runs. It first goes to
 * the environment entity's VisualGameworldStateComponent, if that entity has one, and then to the
 * scene's status value observers, if the scene provides them. The observers get the change keyed
 * by the active entity and the modification's ID.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.UnityCommons.Gameplay;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using JetBrains.Annotations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class GameworldStatusValueUpdateVisualizationItem : AVisualizationItem
    {
        private readonly Entity mActiveEntity;
        private readonly StatusValueModification mModification;
        private readonly Entity mEnvironmentEntity;
        private readonly IScene mScene;

        public GameworldStatusValueUpdateVisualizationItem(IScene scene, [NotNull] Entity activeEntity, [NotNull] StatusValueModification modification, [NotNull] Entity environmentEntity)
        {
            mScene = scene;
            mActiveEntity = activeEntity;
            mModification = modification;
            mEnvironmentEntity = environmentEntity;
        }

        public override void Execute()
        {
            mEnvironmentEntity.GetComponent<VisualGameworldStateComponent>()?.ApplyStatusValueChange(mModification);
            var gameworldStatusValueObserverProvider = mScene.GameworldStatusValueObservers;
            // The cast to int truncates toward zero, so a value of 2.7 reaches the observers as 2
            // and -2.7 as -2.
            gameworldStatusValueObserverProvider?.UpdateStatusValue(mActiveEntity, mModification.ID, (int)mModification.Value);
        }
    }
}
