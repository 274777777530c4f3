/*
 * Builds faction objects from the entity system and keeps each entity's faction membership in step
 * with spawns and despawns. CreateFactions turns every entity whose template reference is among
 * the faction IDs into a Faction, but it does not store the list. That list must be handed to
 * Initialize before CreateMemberships, spawn events, enumeration or CreateFactionSequence, because
 * all of them read the stored list. Membership links both ways: the member component records its
 * Faction, the Faction adds the entity, and despawning removes the entity from the group again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions
{
  public class FactionSystem : IFactionSystem, IEnumerable<Faction>, IEventListener<EntitySpawnedEvent>, IEventListener<EntityDespawnedEvent>
  {
    /// <summary>
    /// Pairs an entity with its faction member component, fetched once at construction; it is only
    /// built for entities already known to carry that component.
    /// </summary>
    class Member
    {
      public readonly Entity Entity;
      public readonly FactionMemberComponent FactionMemberComponent;

      public Member(Entity entity)
      {
        Entity = entity;
        FactionMemberComponent = entity.GetComponent<FactionMemberComponent>();
      }
    }

    private EntitySystem mEntitySystem;
    private IEnumerable<int> mFactionIds;
    private List<Faction> mFactions;

    public FactionSystem(EntitySystem entitySystem)
    {
      mEntitySystem = entitySystem;
    }

    /// <summary>
    /// Skips members whose Faction was not assigned at membership; an unassigned component gives a
    /// null Faction here.
    /// </summary>
    public void On(EntityDespawnedEvent eventData)
    {
      if (eventData.Entity.TryGetComponent(out FactionMemberComponent component) && component.Faction != null)
      {
        component.Faction.Remove(eventData.Entity);
      }
    }

    public void On(EntitySpawnedEvent eventData)
    {
      if (eventData.Entity.HasComponent<FactionMemberComponent>())
      {
        CreateMembershipFor(new Member(eventData.Entity));
      }
    }

    public void Initialize(List<Faction> factions)
    {
      mFactions = factions;
    }

    public List<Faction> CreateFactions()
    {
      mFactionIds = GameLogicIDs.GetValueList<int>(typeof(GameLogicIDs.Factions));
      var factionEntities = mEntitySystem.Query(p => p.TryGetComponent(out TemplateReferenceComponent component) && mFactionIds.Contains(component.Reference))
        .Select(p => p).ToArray();
      var result = new List<Faction>();
      foreach (var factionEntity in factionEntities)
      {
        result.Add(new Faction(factionEntity));
      }
      return result;
    }

    public void CreateMemberships()
    {
      foreach (var member in mEntitySystem.Query(p => p.HasComponent<FactionMemberComponent>())
          .Select(p => new Member(p))
          .ToArray())
      {
        CreateMembershipFor(member);
      }
    }

    public FactionSequence CreateFactionSequence()
    {
      return new FactionSequence(mFactions);
    }

    public Faction GetFactionOfMember(Entity source)
    {
      if (source.TryGetComponent(out FactionMemberComponent factionMemberComponent))
      {
        return factionMemberComponent.Faction;
      }
      return null;
    }

    /// <summary>
    /// The relationship is read from a's faction only. If a has no faction the result is Neutral,
    /// and if b has no faction the result is also Neutral through the null check in
    /// GetRelationshipTo.
    /// </summary>
    public FactionRelationship GetRelationship(Entity a, Entity b)
    {
      var factionA = GetFactionOfMember(a);
      var factionB = GetFactionOfMember(b);
      if (factionA != null)
      {
        return factionA.GetRelationshipTo(factionB);
      }
      return FactionRelationship.Neutral;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public IEnumerator<Faction> GetEnumerator()
    {
      return mFactions.GetEnumerator();
    }

    private void CreateMembershipFor(Member member)
    {
      // Members whose FactionId matches no faction stay unassigned, leaving their component's
      // Faction null. If several factions share the ID, the first one in the list wins.
      var faction = mFactions.FirstOrDefault(p => p.ID == member.FactionMemberComponent.FactionId);
      if (faction != null)
      {
        member.FactionMemberComponent.Faction = faction;
        faction.Add(member.Entity);
      }
    }
  }
}
