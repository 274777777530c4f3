/*
 * Holds interaction tiles keyed by relative position, at most one per position when filled through
 * SetTile. WithNeighborHood and WithInteraction add tiles and return the component for chaining.
 * Instantiate clones every tile through the InteractionTile copy constructor, so a copy's tile
 * lists are separate from the original's.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Representation;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class TileInteractionComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        [ProtoMember (1)]
        public List<InteractionTile> Interactions { get; set; }

        [UsedImplicitly]
        public TileInteractionComponent ()
        {
            Interactions = new List<InteractionTile> ();
        }

        private TileInteractionComponent (TileInteractionComponent template)
        {
            Interactions = new List<InteractionTile> (template.Interactions.Count);

            foreach (InteractionTile layer in template.Interactions)
            {
                Interactions.Add (new InteractionTile (layer));
            }
        }

        public object Instantiate ()
        {
            return new TileInteractionComponent (this);
        }

        /// <summary>
        /// Adds one tile per neighbour offset that OmniNeighborhoodMapping produces around (0, 0).
        /// All of them hold the same skillIds list object, and IsValidInteractionTile stays false
        /// because it is not set.
        /// </summary>
        public TileInteractionComponent WithNeighborHood (List<int> skillIds)
        {
            foreach (var relativePosition in OmniNeighborhoodMapping.GenerateNeighbors (new IntVector2D (0, 0)).Keys)
            {
                SetTile (
                    new InteractionTile
                    {
                        RelativePosition = relativePosition,
                        SkillIds = skillIds
                    });
            }

            return this;
        }

        public TileInteractionComponent WithInteraction (InteractionTile tile)
        {
            SetTile (tile);
            return this;
        }

        /// <summary>
        /// Replaces an existing tile at the same position: the first match is removed and the new
        /// tile appended, so a replaced tile moves to the end of the list.
        /// </summary>
        public void SetTile (InteractionTile tile)
        {
            var currentTile = Interactions.Find (p => p.RelativePosition.Equals (tile.RelativePosition));
            if (currentTile != null)
            {
                Interactions.Remove (currentTile);
            }

            Interactions.Add (tile);
        }
    }
}
