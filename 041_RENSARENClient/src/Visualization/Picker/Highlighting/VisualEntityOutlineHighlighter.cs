/*
 * Outlines the hovered visual entity in a color chosen by the base class and marks it hovered in
 * its view model, also outlining any entity it carries. Each Highlight call clears the previous
 * outlines first, so only the latest hovered entity stays outlined. Clearing an entity through the
 * base class also resets its hovered flag through OnClearEntity.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class VisualEntityOutlineHighlighter : AnOutlineHighlighter,IEntityHighlighter
    {
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        /// <summary>
        /// Entity from the latest Highlight call. Input that is not an IVisualEntity leaves it
        /// null, and the call then only clears.
        /// </summary>
        private IVisualEntity mVisualEntity;

        public VisualEntityOutlineHighlighter(IVisualEntityRegistry                       visualEntityRegistry, 
                                              IActiveEntity                               activeEntity,
                                              Dictionary<VisualEntityOutlineCase, Color>  colorTable,
                                              TeamInfoComponent                           teamInfoComponent)
            : base(activeEntity,colorTable,teamInfoComponent) {
            mVisualEntityRegistry = visualEntityRegistry;
        }

        public void Highlight(IGenericVisualEntity             visualEntity,
                              ActivityEvaluationResult         activityEvaluationResult) {
            mVisualEntity = visualEntity as IVisualEntity;
            // Clearing runs before the suppression check, so a suppressed entity still removes the
            // previous outline.
            Clear();

            if (mVisualEntity != null) {
                // Entities with a deactivate-outline component get neither an outline nor the
                // hovered flag.
                if (SurpressHighlighting()) return;

                Color highlightColor = GetColorForHighlightedEntity(mVisualEntity);
                AddOutline(mVisualEntity, highlightColor);
                mVisualEntity.EntityViewModel.SetIsHovered(true);

                CarriedEntityComponent carriedEntityComponent;
                if (mVisualEntity.Entity.TryGetComponent(out carriedEntityComponent)) {

                    IVisualEntity carriedVisualEntity;

                    // The carried entity gets the same color as its carrier but is not marked
                    // hovered.
                    if (mVisualEntityRegistry.TryGet(carriedEntityComponent.Entity.Id, out carriedVisualEntity)) {
                        AddOutline(carriedVisualEntity, highlightColor);
                    }
                }
            }
        }

        public void Initialize(ISelection selection) {
          
        }

        public void Dispose() {
            // Disposal removes any outlines that are still shown.
            Clear();
        }

        protected override void OnClearEntity(IVisualEntity entity) {
            base.OnClearEntity(entity);
            entity.EntityViewModel.SetIsHovered(false);
        }

        private bool SurpressHighlighting() {
            if (mVisualEntity != null && mVisualEntity.Entity.HasComponent<DeactivateOutlineComponent>())
            {
                return true;
            }

            return false;
        }
    }
}
