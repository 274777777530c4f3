/*
 * Checks whether the source carries an item whose template reference equals Item, optionally also
 * accepting any member of the source's team. When nothing is found, a translated missing-item
 * reason is added to the context before false is returned.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class SourceHasSpecificItemCondition : ASourceCondition, IBaseCondition
    {
        ///<summary>
        /// The direct reference if of the item to be checked
        /// </summary>
        public int Item { get; set; }

        public bool CheckTeammates { get; set; }

        [UsedImplicitly]
        public SourceHasSpecificItemCondition() : base() {}

        public override bool IsFulfilledBy(ActivityParameters context)
        {
            var fulfilled = HasItem(context.Source);

            // Teammates are only searched if the source itself lacks the item, CheckTeammates is
            // set and the source has a team component.
            if (!fulfilled && CheckTeammates && context.Source.TryGetComponent(out TeamComponent teamComponent))
            {
                fulfilled = teamComponent.Team.Members.Any(HasItem);
            }

            if (!fulfilled)
            {
                string reason = LocalizationManager.Translate("FailedConditions.MissingItem");
                context.AddFailedConditionDetail(reason);
            }

            return fulfilled;
        }

        private bool HasItem(Entity agent)
        {
            // An agent without a slots component never holds the item; otherwise every item in
            // every slot is scanned, and items lacking a template reference are skipped.
            return agent.TryGetComponent<SlotsComponent>(out var component) &&
                   component.Slots.Any(s => s.Value.Items.Where(i => i.HasComponent<TemplateReferenceComponent>())
                       .Any(i => i.GetComponent<TemplateReferenceComponent>().Reference == Item));
        }
    }
}
