/*
 * Carries the names of six shop catalogues as strings: ships, shell packages, the champion shop,
 * master images, skins and shells. It lists each name for serialization in a hand-built
 * dictionary.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ShopInformation : IJsonSerializableObject
    {
        public string ShipCatalogueName { get; set; }
        public string ShellPackageCatalogueName { get; set; }
        public string ChampionShopName { get; set; }
        public string MasterImageCatalogueName { get; set; }
        public string SkinCatalogueName { get; set; }
        public string ShellCatalogueName { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // A new dictionary is built on each call. Each key repeats its property name, and the
            // same text is passed to SerializableMember, so renaming a property means changing
            // both strings. Any name that is never set stays null.
            return new Dictionary<string, SerializableMember>
                   {
                       {"ShipCatalogueName", new SerializableMember(this, "ShipCatalogueName")},
                       {"ShellPackageCatalogueName", new SerializableMember(this, "ShellPackageCatalogueName")},
                       {"ChampionShopName", new SerializableMember(this, "ChampionShopName")},
                       {"MasterImageCatalogueName", new SerializableMember(this, "MasterImageCatalogueName")},
                       {"SkinCatalogueName", new SerializableMember(this, "SkinCatalogueName")},
                       {"ShellCatalogueName", new SerializableMember(this, "ShellCatalogueName")}
                   };
        }
    }
}
