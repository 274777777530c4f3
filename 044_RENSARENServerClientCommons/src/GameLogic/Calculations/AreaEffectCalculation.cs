/*
 * Resolves an area effect. The gameworld's area-of-effect simulator receives Shape, the context's
 * target position, the source agent's position component, TargetFilter and the source. Its result
 * is added to the workspace as a component.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.AreaOfEffect;
using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AreaEffectCalculation : ACalculation
    {
        #region Properties

        public IAreaShape Shape { get; set; }

        public ITargetFilter TargetFilter { get; set; }

        #endregion

        public AreaEffectCalculation() : base(GameLogicIDs.CombatFormulaIdentifiers.AreaEffect)
        {
            // Starts with the shared accept-all filter, so TargetFilter is non-null unless it is
            // set to null later.
            this.TargetFilter = AllFilter.Instance;
        }

        /// <summary>
        /// Shape and TargetFilter are serialized in addition to the base Id.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                return new Dictionary<string, SerializableMember>
                {    
                    {"Shape", new SerializableMember(this, "Shape")},
                    {"TargetFilter", new SerializableMember(this, "TargetFilter")}
                };
            }
        }

        #region ICalculation implementation

        /// <summary>
        /// Looks up the source's agent by its Id narrowed to int, then returns that agent's
        /// position component.
        /// </summary>
        private static IPositionComponent GetPositionOfSource(IIdentifiable source, IEntitySystem entitySystem)
        {
            var sourceAgent = entitySystem[(int)source.Id];
            return entitySystem.GetComponent<IPositionComponent>(sourceAgent);
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var areaOfEffectSimulator = activityContext.GameworldInstance.AreaOfEffectSimulator;
            // Shape has no default here, unlike TargetFilter, so it comes only from assignment or
            // serialized data.
            var areaOfEffectResult = areaOfEffectSimulator.SimulateAreaOfEffect(Shape, activityContext.TargetPosition, GetPositionOfSource(activityContext.Source, activityContext.GameworldInstance.EntitySystem), TargetFilter, activityContext.Source);
            activityContext.Workspace.AddComponent(areaOfEffectResult);
        }

        #endregion
    }

}
