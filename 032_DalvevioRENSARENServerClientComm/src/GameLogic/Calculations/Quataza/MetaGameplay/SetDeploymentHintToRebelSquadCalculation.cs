/*
 * Writes a deployment hint text and an icon path onto a rebel squad. The calculation produces a
 * result only for entities that carry a WorldMapRebelSquadComponent. When applied, the result
 * copies both strings into that component and overwrites any previous values.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay
{
    using Core.Compatibility.Annotations.ReSharper;
    using RENSAREN.ServerClientCommons.Gameworld.Entities;
    using RENSAREN.ServerClientCommons.Gameworld;
    using RENSAREN.ServerClientCommons.Metagameplay.Components;

    public class SetDeploymentHintToRebelSquadCalculation : ASharedEntityCalculation
    {
        public string DeploymentHint { get; set; } = "";

        public string IconPath { get; set; } = "";

        [UsedImplicitly]
        public SetDeploymentHintToRebelSquadCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // Entities without the squad component get null instead of a result.
            if (!entity.HasComponent<WorldMapRebelSquadComponent>())
            {
                return null;
            }
            return new SetDeploymentHintToRebelSquadCalculationResult(entity, DeploymentHint, IconPath);
        }
    }

    public class SetDeploymentHintToRebelSquadCalculationResult : ACalculationResult
    {
        private readonly string mIconPath;
        /// <summary>
        /// The hint is set once, in the constructor, and only read afterwards.
        /// </summary>
        private string mDeplyomentHint;

        public SetDeploymentHintToRebelSquadCalculationResult(Entity target, string deplyomentHint, string iconPath)
          : base(target)
        {
            mDeplyomentHint = deplyomentHint;
            mIconPath = iconPath;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            WorldMapRebelSquadComponent worldMapRebelSquadComponent;
            // The component is checked again at apply time. If it is gone by then, the result
            // changes nothing.
            if (Target.TryGetComponent(out worldMapRebelSquadComponent))
            {
                worldMapRebelSquadComponent.DeploymentHint = mDeplyomentHint;
                worldMapRebelSquadComponent.IconPath = mIconPath;
            }
            return LogicStateResult.Continue;
        }
    }
}
