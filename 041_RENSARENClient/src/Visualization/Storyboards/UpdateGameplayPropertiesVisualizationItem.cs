/*
 * Pushes an entity's gameplay properties to its visual counterpart. The
 * GameplayPropertiesComponent is read once, when the item is constructed, and handed over when it
 * executes. The update happens only if the scene's visual entity registry has an entry for the
 * entity that implements IVisualGameworldPropertiesUpdater; otherwise Execute does nothing.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Storyboards {
    public class UpdateGameplayPropertiesVisualizationItem : AVisualizationItem {
        private readonly GameplayPropertiesComponent mGameplayProperties;
        private readonly IScene mScene;
        private readonly Entity mTarget;

        public UpdateGameplayPropertiesVisualizationItem(IScene scene, Entity target) {
            mScene = scene;
            mTarget = target;
            // Captured at construction, so Execute passes this component reference rather than
            // looking it up again.
            mGameplayProperties = target.GetComponent<GameplayPropertiesComponent>();
        }

        public override void Execute() {
            IVisualGameworldPropertiesUpdater visualGameworldPropertiesUpdater;
            // Entities whose visual does not implement the updater interface, or that have no
            // visual, are skipped without an error.
            if (mScene.VisualEntityRegistry.TryGet(mTarget.Id, out visualGameworldPropertiesUpdater)) {
                visualGameworldPropertiesUpdater.UpdateGameworldProperties(mGameplayProperties);
            }
        }
    }
}
