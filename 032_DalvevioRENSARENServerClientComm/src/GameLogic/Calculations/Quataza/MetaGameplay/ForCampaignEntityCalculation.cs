/*
 * Supplies the current gameworld instance's campaign entity as the entity for the inherited
 * per-entity calculation logic, by overriding GetEntity.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using FullSerializer;
    using Core.Compatibility.Annotations.ReSharper;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;

    [fsIgnoreIEnumberable]
    public class ForCampaignEntityCalculation : AForEntityCalculation
    {
        [UsedImplicitly]
        public ForCampaignEntityCalculation()
        {
        }

        protected override Entity GetEntity(ActivityParameters activityParameters)
        {
            // The campaign entity is read from the gameworld each time, so no entity is cached in
            // this calculation.
            return activityParameters.GameworldInstance.CampaignEntity;
        }
    }
}
