/*
 * Shared outline logic for highlighters that colour hovered entities. Each outlined entity's
 * handle is stored so that Clear can remove every outline it added and give subclasses a
 * per-entity hook before removal. The colour is chosen in tiers. Interactive objects come first.
 * Characters follow, coloured by their relationship to the active entity, or by the default case
 * when dead or in shock. Anything else gets the scheme's default outline colour. A case missing
 * from the supplied table also falls back to that default.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public abstract class AnOutlineHighlighter
    {
        private readonly Color mDefaultColor;
        private readonly IActiveEntity mActiveEntity;
        private readonly Dictionary<VisualEntityOutlineCase, Color> mColorTable;
        private readonly TeamInfoComponent mTeamInfoComponent;

        /// <summary>
        /// Holds at most one handle per entity. This is the only record of which outlines this
        /// instance has to remove.
        /// </summary>
        private readonly Dictionary<IVisualEntity, ICharacterOutlineHandle> mOutlineHandles = 
                new Dictionary<IVisualEntity, ICharacterOutlineHandle>();

        public AnOutlineHighlighter(
            IActiveEntity activeEntity,
            Dictionary<VisualEntityOutlineCase, Color> colorTable,
            TeamInfoComponent teamInfoComponent)
        {
            mActiveEntity = activeEntity;
            mDefaultColor = ColorManager.Get(ColorManager.Scheme.OutlineDefault);
            mColorTable = colorTable;
            mTeamInfoComponent = teamInfoComponent;
        }

        /// <summary>
        /// A second add for the same entity first removes the earlier outline and logs an error,
        /// then sets the new one, so the entity keeps only the latest colour. If the controller has
        /// no outline component, nothing new is set.
        /// </summary>
        protected void AddOutline(IVisualEntity entity, Color color)
        {
            ICharacterOutlineHandle outlineHandle;
            if (mOutlineHandles.TryGetValue(entity, out outlineHandle))
            {
                entity.CharacterController.Outline.Remove(outlineHandle);
                Logger.Default.Error($"{nameof(VisualEntityOutlineHighlighter)}.{nameof(AddOutline)}(entity: {entity.Entity}, color: {color}): " +
                    "Outline is added twice. Please investigate why as this shouldn't happen under normal circumstances!");
            }

            if (entity.CharacterController.Outline != null)
            {
                outlineHandle = entity.CharacterController.Outline.Set(color);
                mOutlineHandles[entity] = outlineHandle;
            }
        }

        /// <summary>
        /// The dead-or-in-shock check runs before the relationship check, so an incapacitated enemy
        /// gets the Default case and not Enemy. Neutral or other relationships also map to Default.
        /// </summary>
        private Color GetCharacterColor(Entity entity)
        {
            if (entity.IsAgentDeadOrInShock())
            {
                return GetColor(VisualEntityOutlineCase.Default);
            }

            var relationshipToPlayer = mTeamInfoComponent.RelationshipTo(mActiveEntity.Entity, entity);

            if (relationshipToPlayer == Relationship.EnemyRelationship)
            {
                return GetColor(VisualEntityOutlineCase.Enemy);
            }
            else if (relationshipToPlayer == Relationship.AllyRelationship)
            {
                return GetColor(VisualEntityOutlineCase.Ally);
            }

            return GetColor(VisualEntityOutlineCase.Default);
        }

        protected Color GetColorForHighlightedEntity(IGenericVisualEntity visualEntity)
        {
            // Interactive status wins over character status. An entity that is a WorldObjectView
            // and also has health and consciousness states gets the InteractiveObjects colour.
            var isTargetableOccupation = visualEntity is WorldObjectView || visualEntity.Entity.IsInteractiveObject();

            var isCharacter = visualEntity.Entity.HasHealthAndConsciousnessStates();

            if (isTargetableOccupation)
            {
                return GetColor(VisualEntityOutlineCase.InteractiveObjects);
            }
            else if (isCharacter)
            {
                return GetCharacterColor(visualEntity.Entity);
            }

            return mDefaultColor;
        }

        /// <summary>
        /// A case missing from the table yields mDefaultColor, the OutlineDefault colour from the
        /// scheme.
        /// </summary>
        protected Color GetColor(VisualEntityOutlineCase outlineCase)
        {
            Color color;

            if (mColorTable.TryGetValue(outlineCase, out color))
            {
                return color;
            }

            return mDefaultColor;
        }

        /// <summary>
        /// OnClearEntity runs before each outline is removed. The dictionary is emptied only after
        /// the loop, because it cannot change while it is being enumerated.
        /// </summary>
        public virtual void Clear()
        {
            foreach (var outlineHandle in mOutlineHandles)
            {
                OnClearEntity(outlineHandle.Key);

                outlineHandle.Key.CharacterController.Outline.Remove(outlineHandle.Value);
            }

            mOutlineHandles.Clear();
        }

        protected virtual void OnClearEntity(IVisualEntity entity)
        {
            //Overide this to add code when the item loses hightlighting
        }
    }
}
