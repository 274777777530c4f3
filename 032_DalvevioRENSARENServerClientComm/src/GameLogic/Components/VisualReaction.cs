using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// One reaction of an entity to something it sees: the activity runs when an agent of the
    /// given relationship shows the given occurence and the condition, if any, is fulfilled.
    /// </summary>
    public class VisualReaction
    {
        /// <summary>
        /// RelationshipId value that matches every relationship, also a missing one.
        /// </summary>
        public const int AnyRelationship = -1;

        public string Name { get; set; }

        public VisualOccurence Occurence { get; set; }

        /// <summary>
        /// Id of the Relationship the seen agent must have to the reacting entity.
        /// </summary>
        public int RelationshipId { get; set; } = AnyRelationship;

        public ICondition<ActivityParameters> Condition { get; set; }

        public Activity Activity { get; set; }

        /// <summary>
        /// Instant reactions run at once; the others are queued and run together.
        /// </summary>
        public bool ReactInstant { get; set; }

        /// <summary>
        /// When set, the reaction runs only once for each seen target.
        /// </summary>
        public bool ReactOncePerTarget { get; set; }

        [UsedImplicitly]
        public VisualReaction()
        { }

        public bool Matches(Relationship relationship, VisualOccurence occurence)
        {
            if (Occurence != occurence)
            {
                return false;
            }

            return RelationshipId == AnyRelationship || (relationship != null && relationship.Id == RelationshipId);
        }

        public override string ToString()
        {
            return $"{nameof(VisualReaction)}('{Name}', {Occurence})";
        }
    }
}
