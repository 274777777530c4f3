/*
 * Defines a game activity on top of the framework activity and adds skill data, visualization
 * flags, camera movement and agent action tags, each with a default. Every new instance gets an
 * ApplyCalculationResultEffect as its effect. GetMemberMap lists, by name, the members that
 * serialization reads and writes.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public class Activity : Dalvevio.GameLogic.Framework.Activity<ActivityParameters>
    {
        public VisualGameworld.SkillData SkillData { get; set; } = new VisualGameworld.SkillData();

        /// <summary>
        /// By default the movement range, targets and projectile line are shown and the UI is
        /// marked busy; each activity can replace these flags.
        /// </summary>
        public VisualizationFlags VisualizationFlags { get; set; } = new VisualizationFlags

        {
            ShowMovementRange = MovementRangeFlags.All,
            ShowTargets = true,
            ShowProjectileLine = true,
            SetUiIsBusy = true
        };

        public Dalvevio.RENSAREN.ServerClientCommons.GameLogic.CameraMovement CameraMovement { get; set; } = CameraMovement.Default;


        /// <summary>
        /// Starts as an empty array rather than null, so ContainsAgentActionTag on a new instance
        /// returns false.
        /// </summary>
        public Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.AgentActionTag[] AgentActionTags { get; set; } = new Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence.AgentActionTag[0];

        /// <summary>
        /// The skill id as the gameworld uses it; stored in the framework activity's id.
        /// </summary>
        public new int Id
        {
            // The framework stores the id as a ulong; non-negative int values come back unchanged
            // through these two casts.
            get { return (int)base.Id; }
            set { base.Id = (ulong)value; }
        }

        public Activity()
        {
            // Installs the default effect; an Effect entry read through GetMemberMap's setter can
            // replace it later.
            Effect = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation.ApplyCalculationResultEffect();
        }

        public bool ContainsAgentActionTag(string name)
        {
            // Uses string.Equals on each tag name, so a match must be exact and case-sensitive.
            return System.Linq.Enumerable.Any(AgentActionTags, p => p.Name.Equals(name));
        }

        public override IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Framework members are mapped through explicit getter and setter lambdas, with Id as
            // an int entry; this class's four properties are mapped by name. The key strings are
            // the serialized member names.
            return new MemberMapBuilder<Activity>(this)
                .IntEntry("Id",
                    a => a.Id,
                    (a, v) => a.Id = v)
                .Entry("PreCalculation",
                    a => a.PreCalculation,
                    (a, v) => a.PreCalculation = v)
                .Entry("Calculation",
                    o => o.Calculation,
                    (o, v) => o.Calculation = v)
                .Entry("Cost",
                    o => o.Cost,
                    (o, v) => o.Cost = v)
                .Entry("Condition",
                    o => o.Condition,
                    (o, v) => o.Condition = v)
                .Entry("Effect",
                    o => o.Effect,
                    (o, v) => o.Effect = v)
                .Property(nameof(SkillData))
                .Property(nameof(VisualizationFlags))
                .Property(nameof(AgentActionTags))
                .Property(nameof(CameraMovement))
                .Build();
        }

        public override string ToString()
        {
            // Uses the short name when one exists and otherwise the numeric id, e.g. Activity[42].
            var name = Gameworld.GameLogicIDs.GetShortPropertyName(Id);
            if (string.IsNullOrEmpty(name))
            {
                name = Id.ToString();
            }
            return $"Activity[{name}]";
        }
    }
}
