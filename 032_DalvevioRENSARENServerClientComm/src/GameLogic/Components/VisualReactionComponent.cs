using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// The reactions of an entity to what it sees. OneTimeReactionsExecuted remembers for each
    /// once-per-target reaction the targets it already ran for.
    /// </summary>
    public class VisualReactionComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public List<VisualReaction> Reactions { get; set; } = new List<VisualReaction>();

        [fsIgnore]
        [IgnoreInSavegame]
        public Dictionary<VisualReaction, HashSet<Entity>> OneTimeReactionsExecuted { get; } = new Dictionary<VisualReaction, HashSet<Entity>>();

        [UsedImplicitly]
        public VisualReactionComponent()
        { }

        /// <summary>
        /// The reactions for the given relationship and occurence, in the order they are defined.
        /// </summary>
        public List<VisualReaction> GetReactions(Relationship relationship, VisualOccurence occurence)
        {
            return Reactions.Where(r => r != null && r.Matches(relationship, occurence)).ToList();
        }

        /// <summary>
        /// The reactions are shared with the template; the executed one-time reactions start empty.
        /// </summary>
        public object Instantiate()
        {
            return new VisualReactionComponent
            {
                Reactions = Reactions != null ? Reactions.ToList() : new List<VisualReaction>()
            };
        }
    }
}
