/*
 * Answers id lookups over the static game data passed to the constructor. It searches Characters
 * first, then Cores, and for names also Skins, so an id present in more than one collection
 * resolves to the earliest. Each method returns null, or yields nothing, when no searched
 * collection holds the id.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class UniqueItemMetadataExtractor : IUniqueItemMetadataExtractor
    {
        private readonly IStaticGameData mData;

        public UniqueItemMetadataExtractor(IStaticGameData data)
        {
            mData = data;
        }

        public string GetInternalNameFor(ulong id)
        {
            // Each hit scans the collection twice, once for Any and once again for First.
            if (mData.Characters.Any(c => c.Id == id))
                return mData.Characters.First(c => c.Id == id).InternalName;
            if (mData.Cores.Any(c => c.Id == id))
                return mData.Cores.First(c => c.Id == id).InternalName;
            if (mData.Skins.Any(c => c.Id == id))
                return mData.Skins.First(c => c.Id == id).InternalName;
            return null;
        }

        public ulong? FindItemBelongingToSkin(ulong skinId)
        {
            // Returns the id of the character or core whose skin list contains skinId; a character
            // wins over a core.
            if (mData.Characters.Any(c => c.Skins.Any(s => s.Id == skinId)))
                return mData.Characters.First(c => c.Skins.Any(s => s.Id == skinId)).Id;
            if (mData.Cores.Any(c => c.Skins.Any(s => s.Id == skinId)))
                return mData.Cores.First(c => c.Skins.Any(s => s.Id == skinId)).Id;
            return null;
        }

        public string GetInventoryLockTextFor(ulong itemId)
        {
            if (mData.Characters.Any(c => c.Id == itemId))
                return mData.Characters.First(c => c.Id == itemId).SkinLockText;
            if (mData.Cores.Any(c => c.Id == itemId))
                return mData.Cores.First(c => c.Id == itemId).SkinLockText;
            return null;
        }

        /// <summary>
        /// Iterator: mData is read only when the result is enumerated, not when the method is
        /// called. It yields up to two ids, first a character's default skin and then a core's, if
        /// both hold the id.
        /// </summary>
        public IEnumerable<ulong> GetItemsBelongingTo(ulong id)
        {
            if (mData.Characters.Any(c => c.Id == id))
                yield return mData.Characters.First(c => c.Id == id).DefaultSkin.Id;
            if (mData.Cores.Any(c => c.Id == id))
                yield return mData.Cores.First(c => c.Id == id).DefaultSkin.Id;
        }
    }
}
