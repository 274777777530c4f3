/*
 * Colours outlines on visual entities to show the active entity, the current targets and anything
 * a target carries. Highlight removes every outline it set before and optionally outlines the
 * active entity. It then outlines each target in a team-dependent colour, together with its
 * carried entity if that entity is registered. Every outline handle is stored in mOutlines by
 * entity, which lets Clear remove exactly the outlines added here. A change of active entity
 * clears all outlines and re-outlines only the new active entity.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Visualization.Picker
{
    public class TargetEntityHighlighter : ATargetEntityHighlighter
    {
        /// <summary>
        /// Holds one handle per entity. SetOutline uses this to detect an entity being outlined
        /// twice.
        /// </summary>
        private readonly Dictionary<IVisualEntity, ICharacterOutlineHandle> mOutlines = new Dictionary<IVisualEntity, ICharacterOutlineHandle>();

        public TargetEntityHighlighter(IVisualEntityRegistry visualEntityRegistry, IActiveEntity activeEntity, Color enemyEntityColor, Color activeEntityColor, Color friendEntityColor, Color interactiveObjectColor)
            : base(visualEntityRegistry, activeEntity, enemyEntityColor, activeEntityColor, friendEntityColor, interactiveObjectColor)
        {
        }

        public override void Highlight(params HighlightedEntity[] highlightedEntities)
        {
            Clear();

            var highlightActiveEntity = ShouldActiveEntityBeHighlighed();

            if (highlightActiveEntity)
            {
                SetOutline((IVisualEntity)ActiveEntity.VisualEntity, ActiveEntityColor);
            }

            // Update entities to highlight
            foreach (var highlightedEntity in highlightedEntities)
            {
                // Skipping the active entity keeps it in the active colour and avoids a second
                // SetOutline for it.
                if (highlightActiveEntity && ReferenceEquals(highlightedEntity.Target, ActiveEntity.VisualEntity))
                {
                    continue;
                }

                var color = GetColorForHighlightedEntity(highlightedEntity);
                SetOutline((IVisualEntity)highlightedEntity.Target, color);

                CarriedEntityComponent carriedEntityComponent;
                IVisualEntity carriedEntity;

                // A carried entity gets its carrier's colour, and one missing from the registry
                // stays unoutlined. If it also appears as a target, SetOutline logs an error and
                // the later colour remains.
                if (highlightedEntity.Target.Entity.TryGetComponent(out carriedEntityComponent) && VisualEntityRegistry.TryGet(carriedEntityComponent.Entity.Id, out carriedEntity))
                {
                    SetOutline(carriedEntity, color);
                }
            }
        }

        public override void Clear()
        {
            foreach (KeyValuePair<IVisualEntity, ICharacterOutlineHandle> pair in mOutlines)
            {
                pair.Key.CharacterController.Outline.Remove(pair.Value);
            }

            mOutlines.Clear();
        }

        protected override void OnActiveEntityChanged(object sender, EventArgs e)
        {
            Clear();

            if (ShouldActiveEntityBeHighlighed())
            {
                SetOutline((IVisualEntity)ActiveEntity.VisualEntity, ActiveEntityColor);
            }
        }

        private void SetOutline(IVisualEntity entity, Color color)
        {
            ICharacterOutlineHandle handle;

            // The existing handle is removed first, so the later colour wins and the Add below
            // never meets a duplicate key.
            if (mOutlines.TryGetValue(entity, out handle))
            {
                entity.CharacterController.Outline.Remove(handle);
                mOutlines.Remove(entity);

                Logger.Default.Error($"{nameof(TargetEntityHighlighter)}.{nameof(SetOutline)}(entity: {entity}, color: {color}): Outline is added twice. Please investigate why as this shouldn't happen under normal circumstances!");
            }

            // Entities whose controller has no outline are neither outlined nor recorded, so Clear
            // never touches them.
            if (entity.CharacterController.Outline != null)
            {
                handle = entity.CharacterController.Outline.Set(color);
                mOutlines.Add(entity, handle);
            }
        }

        private Color GetColorForHighlightedEntity(HighlightedEntity highlighted)
        {
            TeamComponent activeEntityTeam;
            TeamComponent targetEntityTeam;

            // The enemy or interactive colour applies only when both entities have a TeamComponent
            // and the team IDs differ. If either lacks one, the target counts as friendly, so an
            // interactive object on the active entity's own team gets the friend colour.
            if (ActiveEntity.Entity.TryGetComponent(out activeEntityTeam) && highlighted.Target.Entity.TryGetComponent(out targetEntityTeam) && activeEntityTeam.Team.ID != targetEntityTeam.Team.ID)
            {
                if (highlighted.Target.Entity.IsInteractiveObject())
                {
                    return InteractiveObjectColor;
                }

                return EnemyEntityColor;
            }

            return FriendEntityColor;
        }
    }
}
