/*
 * Gives a world map node entity a string Id and an integer GroupId, both saved and both copied by
 * Instantiate.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Coverage;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components
{
    [IgnoreForCoverage]
    public class GraphNodeComponent : IInstantiableComponent
    {
        /// <summary>
        /// BreadCrumbComponent.AddBreadCrumb reads this Id from the target entity and stores it as
        /// the crumb's GraphNodeID.
        /// </summary>
        [IncludeInSavegame] public string Id { get; set; }

        [IncludeInSavegame] public int GroupId { get; set; }

        [UsedImplicitly]
        public GraphNodeComponent()
        {
        }

        public object Instantiate()
        {
            return new GraphNodeComponent
            {
                Id = Id,
                GroupId = GroupId,
            };
        }
    }
}
