/*
 * Base for highlighters that color targeted entities. It holds the entity registry, the active
 * entity and four colors, and subscribes to the active entity's change event in the constructor,
 * so each subclass reacts through OnActiveEntityChanged without subscribing itself. Subclasses
 * implement Clear and Highlight, and call ShouldActiveEntityBeHighlighed to decide whether the
 * active entity itself gets a highlight.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public abstract class ATargetEntityHighlighter : ITargetEntityHighlighter
    {
        protected IVisualEntityRegistry VisualEntityRegistry { get; }
        protected IActiveEntity ActiveEntity { get; }

        protected Color ActiveEntityColor { get; }
        protected Color EnemyEntityColor  { get; }
        protected Color FriendEntityColor { get; }
        protected Color InteractiveObjectColor { get; }

        /// <summary>
        /// Starts true, so the active entity may be highlighted until
        /// SetCanHighlightActiveEntity(false) is called.
        /// </summary>
        protected bool CanHighlightActiveEntity { get; set; } = true;

        protected ATargetEntityHighlighter(IVisualEntityRegistry visualEntityRegistry, IActiveEntity activeEntity, Color enemyEntityColor, Color activeEntityColor, Color friendEntityColor, Color interactiveObjectColor)
        {
            VisualEntityRegistry = visualEntityRegistry;
            ActiveEntity = activeEntity;
            EnemyEntityColor = enemyEntityColor;
            ActiveEntityColor = activeEntityColor;
            FriendEntityColor = friendEntityColor;
            InteractiveObjectColor = interactiveObjectColor;
            ActiveEntity.OnActiveEntityChanged += OnActiveEntityChanged;
        }

        public abstract void Clear();
        public abstract void Highlight(params HighlightedEntity[] highlightedEntities);

        public void SetCanHighlightActiveEntity(bool canHighlight)
        {
            CanHighlightActiveEntity = canHighlight;
        }

        protected bool ShouldActiveEntityBeHighlighed()
        {
            // All four conditions must hold: highlighting is allowed, an entity is present, this
            // player controls it, and it is neither dead nor despawned. The null check comes
            // before the dead check, so that call never sees a null entity.
            return CanHighlightActiveEntity && ActiveEntity.Entity != null && ActiveEntity.IsControlledByMyPlayer &&
                   !ActiveEntity.Entity.IsAgentDeadOrDespawned();
        }

        protected abstract void OnActiveEntityChanged(object sender, EventArgs e);
    }
}
