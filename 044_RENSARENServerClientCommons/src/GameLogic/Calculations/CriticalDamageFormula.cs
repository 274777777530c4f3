/*
 * Rolls against Chance with the gameworld's random source. On success it writes CriticalDamage
 * into the workspace parameters under the critical damage id. On failure the parameters are left
 * unchanged, so any earlier value stays.
 */
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Parameters;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class CriticalDamageFormula : ACalculation
    {
        #region Constructors

        public CriticalDamageFormula() : base(GameLogicIDs.CombatFormulaIdentifiers.CriticalDamageFormula)
        {
        }

        #endregion

        #region Properties

        public float CriticalDamage { get; set; }

        public float Chance { get; set; }

        #endregion

        #region ICalculation implementation

        public override void ApplyTo(ActivityParameters activityContext)
        {
            IRandomity randomity = activityContext.GameworldInstance.Randomity;

            if (randomity.IsSmallerThan(Chance))
                activityContext.Workspace.Parameters().AddOrReplace(GameLogicIDs.Gameplay.ParameterCriticalDamage, CriticalDamage);
        }

        #endregion

        /// <summary>
        /// Chance and CriticalDamage are serialized in addition to the base Id.
        /// </summary>
        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                return new Dictionary<string, SerializableMember>
                {
                    {"Chance", new SerializableMember(this, "Chance") },
                    {"CriticalDamage", new SerializableMember(this, "CriticalDamage")},
                };
            }
        }
    }
}
