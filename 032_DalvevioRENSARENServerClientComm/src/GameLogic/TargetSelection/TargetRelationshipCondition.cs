using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    /// <summary>
    /// Checks if the target pass a relationship filter
    /// </summary>
    /// <seealso cref="Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection.ATargetRelationshipCondition" />
    public class TargetRelationshipCondition : ATargetRelationshipCondition
    {
        /// <summary>
        /// The expected relationship of source and target
        /// </summary>
        public Relationship Relationship { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetRelationshipCondition"/> class.
        /// </summary>
        [UsedImplicitly]
        public TargetRelationshipCondition()
        {
        }
        
        /// <summary>
        /// With no relationship configured, every target is rejected.
        /// </summary>
        protected override bool VerifyRelationship(Relationship relationship)
        {
            if(Relationship == null)
            {
                return false;
            }
            // Relationships are matched by Id, not by reference.
            return relationship.Id == Relationship.Id;
        }
    }
}
