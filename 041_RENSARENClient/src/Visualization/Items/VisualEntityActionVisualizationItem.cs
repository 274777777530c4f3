/*
 * Defers an action on a visual entity until the item runs. At execution time the entity's visual
 * counterpart of type T is looked up by id and the action is applied to it, or a warning is logged
 * if none is registered.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
namespace RENSAREN.Client.Visualization.Items
{
    public class VisualEntityActionVisualizationItem<T> : AVisualizationItem where T : class
    {
        readonly Action<T> mAction;
        readonly string mDebugInfo;
        readonly Entity mEntity;
        private readonly IVisualEntityRegistry mRegistry;

        public VisualEntityActionVisualizationItem(IVisualEntityRegistry registry, Entity entity, Action<T> action, string debugInfo = "")
        {
            mRegistry = registry;
            mEntity = entity;
            mAction = action;
            mDebugInfo = debugInfo;
        }

        public override void Execute()
        {
            if (mRegistry.TryGet(mEntity.Id, out T visualEntity))
            {
                mAction(visualEntity);
            }
            else
            {
                // A missing visual entity is only logged; the item neither throws nor retries.
                Logger.Default.Warning($"{nameof(VisualEntityActionVisualizationItem<T>)}.{nameof(Execute)}(): VisualEntity for ID[{mEntity.Id}] not found. Associated Action {this} will not be executed.");
            }
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(mDebugInfo))
            {
                // Without debug info, the description names the action's target type, or the
                // declaring type for a static method, plus the method name, as in Action(Foo.Bar).
                var actionTargetInfo = mAction.Target?.GetType().Name ?? mAction.Method.DeclaringType?.Name;
                return $"{nameof(Action)}({actionTargetInfo}.{mAction.Method.Name})";
            }
            else
            {
                return mDebugInfo;
            }
        }
    }
}
