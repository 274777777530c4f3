/*
 * Helpers for querying calculations and entities. RetrieveFirst searches a calculation tree
 * depth-first for the first node of a given type, and Extract maps that node to a value.
 * GetMercenaryAndGlobalStashInventories gathers the player entity, the source and the source's
 * team members, and returns those that carry a SlotsComponent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    public static class CalculationExtensions
    {
        public static T RetrieveFirst<T>(this ICalculation<ActivityParameters> calculation)
            where T : class, ICalculation<ActivityParameters>
        {
            // A calculation that is already T is returned before any children are examined.
            var cover = calculation as T;

            if (cover != null)
            {
                return cover;
            }

            // Composite calculations are searched child by child in order, recursing into each
            // one. For children [A, [T1], T2], the nested T1 is returned, not T2.
            var calculations = calculation as IEnumerable<ISourceCalculation>;

            if (calculations != null)
            {
                foreach (ISourceCalculation subCalculation in calculations)
                {
                    T isCoveredActivity = RetrieveFirst<T>(subCalculation);

                    if (isCoveredActivity != null)
                    {
                        return isCoveredActivity;
                    }
                }
            }

            return null;
        }

        public static TResult Extract<T, TResult>(
            this ICalculation<ActivityParameters> self,
            Func<T, TResult> converter) where T : class, ICalculation<ActivityParameters>
        {
            T isCoverCalculation = self.RetrieveFirst<T>();

            // Since T is a class, this is a null test. When nothing matches, the converter is
            // never called and, for example, an int TResult comes back as 0.
            if (EqualityComparer<T>.Default.Equals(isCoverCalculation, default(T)))
            {
                return default(TResult);
            }

            return converter(isCoverCalculation);
        }

        private static void AddPotentialItemProvider(
            Entity entity,
            List<KeyValuePair<Entity, SlotsComponent>> candidates)
        {
            SlotsComponent slotsComponent;

            if (entity.TryGetComponent(out slotsComponent))
            {
                candidates.Add(new KeyValuePair<Entity, SlotsComponent>(entity, slotsComponent));
            }
        }

        public static List<KeyValuePair<Entity, SlotsComponent>>
            GetMercenaryAndGlobalStashInventories(
                this Entity source,
                EntitySystem entitySystem)
        {
            List<KeyValuePair<Entity, SlotsComponent>> candidates =
                new List<KeyValuePair<Entity, SlotsComponent>>();

            // With no player entity, the default pair has a null Key and an empty list is
            // returned, even if the source itself has slots.
            var playerEntityTest = entitySystem.GetEntitiesAndComponent<WorldMapAgentComponent>()
                .FirstOrDefault(c => c.Value.IsPlayer);
            var playerEntity = playerEntityTest.Key;

            if (playerEntity == null)
            {
                return candidates;
            }

            // The set keeps each entity once, so a source that is also the player or a team member
            // yields a single entry. HashSet enumeration order is not defined, so callers should
            // not rely on candidate order.
            HashSet<Entity> possibleItemProviders = new HashSet<Entity>();
            possibleItemProviders.Add(playerEntity);
            possibleItemProviders.Add(source);

            TeamComponent teamComponent;
            if (source.TryGetComponent(out teamComponent))
            {
                foreach (var member in teamComponent.Team.Members)
                {
                    possibleItemProviders.Add(member);
                }
            }

            foreach (Entity potentialItemProviders in possibleItemProviders)
            {
                AddPotentialItemProvider(potentialItemProviders, candidates);
            }

            return candidates;
        }

    }
}
