/*
 * Picks the aether shells from static metagameplay data whose category passes a category filter
 * and whose achievement requirements have all been claimed, according to the achievement service
 * adapter. It returns the matching IDs as an AetherShellInformationLookup, which also resolves
 * rarities from the same static data. If no shell qualifies, it throws instead of returning an
 * empty lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Extensions;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.AetherShell;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.ServerClientCommons.Metagameplay.AetherShell
{
    public class AetherShellFilter : IAetherShellFilter
    {
        private readonly IStaticMetagameplayData mStaticMetagameplayData;
        private readonly IAchievementServiceAdapter mAchievementServiceAdapter;

        public AetherShellFilter(IStaticMetagameplayData staticMetagameplayData, IAchievementServiceAdapter achievementServiceAdapter)
        {
            mStaticMetagameplayData = staticMetagameplayData;
            mAchievementServiceAdapter = achievementServiceAdapter;
        }

        public IShellInformationLookup FilterShellByCategories(ICollection<ulong> categories)
        {
            // Runs the same predicate as the Where below, so the adapter is queried for the
            // matching shells twice. The exception guarantees callers a non-empty lookup.
            if (!mStaticMetagameplayData.AetherShellInformations.Any(s => CheckForRequirements(categories, s.AchievementRequirements, s.Category)))
            {
                throw new ArgumentException();
            }

            // The lazy Where/Select is enumerated when the lookup constructor calls ToList, so
            // filtering happens here and not later.
            return new AetherShellInformationLookup(
                mStaticMetagameplayData.AetherShellInformations
                    .Where(s => CheckForRequirements(categories, s.AchievementRequirements, s.Category))
                    .Select(s => s.Id), mStaticMetagameplayData);
        }

        private bool CheckForRequirements(ICollection<ulong> filter, IEnumerable<ulong> achievementRequirements, ulong category)
        {
            // All returns true for an empty requirement list, so shells without requirements pass
            // whenever their category passes ContainsOrEmpty. Requirement IDs are cast from ulong
            // to long before the service lookup.
            return filter.ContainsOrEmpty(category)
                   && achievementRequirements.All(r => mAchievementServiceAdapter.HasClaimedAchievementWithServiceId((long)r));
        }
    }
}
