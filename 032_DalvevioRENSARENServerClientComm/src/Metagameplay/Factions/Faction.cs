/*
 * Wraps a faction entity as an entity group. The constructor takes the entity's name, its ID from
 * the template reference and its AI-control flag from the control component. Relationships to
 * other factions are read from the entity's relationship component and fall back to Neutral.
 * Membership checks and activatable members are answered from the group's member collection, where
 * a member is activatable if it has movement actions left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions
{
  public class Faction : AEntityGroup
  {
    public Entity Entity { get; }

    public override IEnumerable<int> HumanPlayers
    {
      // An AI-controlled faction reports no human players. Otherwise the control component, if
      // present, supplies the single player ID, which must be 1 or the getter throws. Without a
      // control component the list is empty.
      get
      {
        if (this.IsAIControlled)
        {
          return new List<int>(0);
        }
        var humanPlayers = new List<int>(1);
        if (this.Entity.TryGetComponent(out ControlComponent controlComponent))
        {
          var playerId = controlComponent.PlayerId;
          if (playerId != 1)
          {
            throw new Exception("Faction.HumanPlayers(): Only ID 1 can be human ID!");
          }
          humanPlayers.Add(playerId);
        }
        return humanPlayers;
      }
    }

    [UsedImplicitly]
    public Faction()
    {
    }

    public Faction(Entity factionEntity)
    {
      Entity = factionEntity;
      Name = factionEntity.GetName();
      // A faction without a template reference would have no ID, so construction throws instead of
      // leaving the ID unset. IsAIControlled below is only assigned when a control component
      // exists.
      if (factionEntity.TryGetComponent(out TemplateReferenceComponent templateReferenceComponent))
      {
        ID = templateReferenceComponent.Reference;
      }
      else
      {
        throw new Exception($"{nameof(Faction)}: faction entity {factionEntity} is missing a template reference component");
      }
      if (factionEntity.TryGetComponent(out ControlComponent controlComponent))
      {
        IsAIControlled = controlComponent.IsAIControlled;
      }
    }

    public FactionRelationship GetRelationshipTo(int otherID)
    {
      // An ID of 0 is treated as no faction and yields Neutral, as does a missing relationship
      // component.
      if (otherID != 0 && Entity.TryGetComponent(out FactionRelationshipComponent relationships))
      {
        return relationships.Get(otherID);
      }
      return FactionRelationship.Neutral;
    }

    public FactionRelationship GetRelationshipTo(Faction other)
    {
      if (other != null && Entity.TryGetComponent(out FactionRelationshipComponent relationships))
      {
        return relationships.Get(other.ID);
      }
      return FactionRelationship.Neutral;
    }

    public override String ToString()
    {
      return "Faction [" + this.Name + "]";
    }

    public override IEnumerable<Entity> GetActiviatableMembers()
    {
      return Members.Where(teamMember => teamMember.HasRemainingMovementActions());
    }

    public override bool EntityBelongsToGroup(Entity entity)
    {
      return Members.Contains(entity);
    }
  }
}
