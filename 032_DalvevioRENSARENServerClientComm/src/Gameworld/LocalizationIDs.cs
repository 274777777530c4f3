/*
 * Holds the program's string ids as constants in a tree of public nested classes, and provides
 * reflection helpers that list them. Apart from two fields in Settings.Languages, each value is
 * the dotted path of class names below LocalizationIDs followed by the field name. Code can
 * therefore name an id through a compile-checked member, while anything keyed by the text sees the
 * plain string. GetLocaIds reads the public static fields on LocalizationIDs itself, then calls
 * GetNestedTypes, which walks every public nested class depth first and collects each non-empty
 * string value. GetValueList and GetValueTypes look at one given type only and never descend. No
 * state is kept between calls; every call reflects over the types again.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Static container whose own members are only the four helpers below; every id lives in a
    /// public nested class, which GetLocaIds reaches through GetNestedTypes. Because the ids are
    /// const, the compiler copies their values into any assembly that reads them. Changing a value
    /// here therefore requires rebuilding those callers. GetLocaIds always reports the values
    /// compiled into this assembly. The values are hand-written literals, so renaming a class or
    /// field leaves its id string unchanged.
    /// </summary>
    public static class LocalizationIDs
    {
        /// <summary>
        /// Returns the values of the public static fields declared directly on type, each cast to
        /// T; nested classes of type are not visited. Select is deferred, so the fields are read
        /// and cast only when the caller enumerates the result. A value that cannot be cast to T
        /// throws InvalidCastException at that point, not at this call. Example:
        /// GetValueList&lt;string&gt;(typeof(LocalizationIDs.AdrenalinState)) yields its four ids,
        /// while typeof(LocalizationIDs.Affliction) yields nothing because Affliction holds only
        /// nested classes.
        /// </summary>
        public static IEnumerable<T> GetValueList<T>(Type type)
        {
            // GetFields needs both Static and Public to match these fields; dropping either flag
            // makes it match nothing. GetValue(null) works because the fields are static, and for
            // a const field it returns the literal boxed as object.
            return type
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Select(v => (T)v.GetValue(null));
        }

        /// <summary>
        /// Reports which field types occur among the public static fields declared directly on
        /// type, listing each type once. It reads field metadata only, never field values, and like
        /// GetValueList it does not look into nested types. For a class here that holds constants,
        /// such as Alerts, the result is a one-element array containing typeof(string). For a class
        /// that holds only nested classes, such as Perks or LocalizationIDs itself, it is an empty
        /// array.
        /// </summary>
        public static Type[] GetValueTypes(Type type)
        {
            return type
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(v => v != null)
                .Select(t => t.FieldType)
                .Distinct()
                .ToArray();
        }
        
        /// <summary>
        /// Collects every non-empty id string reachable from LocalizationIDs. It first takes the
        /// public static fields declared on LocalizationIDs itself, then, through GetNestedTypes,
        /// those of each public nested class at any depth. The array is new on each call and holds
        /// field values, not field names. Settings.Languages therefore contributes the Brazilian
        /// string for its Portuguese field. Reflection does not promise declaration order for
        /// fields or nested types, so callers should treat the result as an unordered set.
        /// </summary>
        public static string[] GetLocaIds()
        {
            // Accumulates the direct ids and the nested results so that one final ToArray produces
            // the returned array.
            var result = new List<string>();
            
            Type type = typeof(LocalizationIDs);

            // LocalizationIDs declares no fields of its own, so with the current declarations this
            // step adds nothing and every id comes from the nested walk. Any public static string
            // field later placed directly on the class would be picked up here.
            result.AddRange(type
                .GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where(v => v != null && !string.IsNullOrEmpty((string)v.GetValue(null)))
                .Select(t => (string)t.GetValue(null))
                .Distinct());

            // Appended after the direct fields, so any ids declared on LocalizationIDs itself come
            // before all nested ids in the result.
            result.AddRange(GetNestedTypes(type));

            return result.ToArray();
        }

        /// <summary>
        /// Walks the nested classes of type depth first. For each public nested class it adds that
        /// class's non-empty string field values, then the result of the same walk over that
        /// class's own nested classes, and returns everything as one flat array. A class with no
        /// nested types returns an empty array, which ends the recursion. Example: for Perks the
        /// loop reaches Alcoholic, adds its Description and Name, then recurses to add the ids of
        /// Alcoholic.Boni and Alcoholic.Mali before moving on to the next perk.
        /// </summary>
        private static string[] GetNestedTypes(Type type)
        {
            // Each level builds its own list and returns a copy as an array, which the caller then
            // appends to its own list.
            var result = new List<string>();

            // Type.GetNestedTypes without arguments returns only public nested types. A nested
            // class made private or internal would drop out of GetLocaIds without any error,
            // together with every class beneath it.
            foreach (var t in type.GetNestedTypes())
            {
                // Applies the same filter as GetLocaIds to class t: a non-string public static
                // field throws, null or empty values are skipped, and duplicates are removed only
                // within t.
                result.AddRange(t
                    .GetFields(BindingFlags.Static | BindingFlags.Public)
                    .Where(v => v != null && !string.IsNullOrEmpty((string)v.GetValue(null)))
                    .Select(v => (string)v.GetValue(null))
                    .Distinct());

                // Recursing after adding t's own fields places each class's ids ahead of its
                // descendants' ids. Nesting reaches three class levels below LocalizationIDs, so
                // the recursion stays shallow.
                result.AddRange(GetNestedTypes(t));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Holds its four ids directly as fields. GetNestedTypes collects them while visiting this
        /// class and finds no further nested types to recurse into. It is also the plainest case
        /// for GetValueList&lt;string&gt;, which returns all four.
        /// </summary>
        public class AdrenalinState
        {
            public const string Cool = @"AdrenalinState.Cool";
            public const string Freaked = @"AdrenalinState.Freaked";
            public const string Stressed = @"AdrenalinState.Stressed";
            public const string Tensed = @"AdrenalinState.Tensed";
        }

        /// <summary>
        /// Contains only nested classes, each grouping the ids for one entry, usually some of
        /// AlertMessage, Description and Name. Because Affliction declares no fields of its own,
        /// GetValueList and GetValueTypes return empty results for it. All of its ids are found by
        /// GetNestedTypes one level further down.
        /// </summary>
        public class Affliction
        {
            public class Addiction
            {
                public const string Description = @"Affliction.Addiction.Description";
                public const string Name = @"Affliction.Addiction.Name";
            }

            public class AdrenalineCharge1
            {
                public const string Description = @"Affliction.AdrenalineCharge1.Description";
                public const string Name = @"Affliction.AdrenalineCharge1.Name";
            }

            public class AdrenalineCharge2
            {
                public const string Description = @"Affliction.AdrenalineCharge2.Description";
                public const string Name = @"Affliction.AdrenalineCharge2.Name";
            }

            public class AdrenalineCharge3
            {
                public const string Description = @"Affliction.AdrenalineCharge3.Description";
                public const string Name = @"Affliction.AdrenalineCharge3.Name";
            }

            /// <summary>
            /// Carries all three usual members, while the following BleedingStopped has only an
            /// AlertMessage. Each is a separate class and each contributes its own strings.
            /// </summary>
            public class Bleeding
            {
                public const string AlertMessage = @"Affliction.Bleeding.AlertMessage";
                public const string Description = @"Affliction.Bleeding.Description";
                public const string Name = @"Affliction.Bleeding.Name";
            }

            /// <summary>
            /// Holds only an AlertMessage id. The same single-member shape recurs in
            /// CravingStopped, DrunkStopped, InfectionStopped, LimpStopped and ShrapnelStopped.
            /// </summary>
            public class BleedingStopped
            {
                public const string AlertMessage = @"Affliction.BleedingStopped.AlertMessage";
            }

            public class Claustrophobia
            {
                public const string AlertMessage = @"Affliction.Claustrophobia.AlertMessage";
                public const string Description = @"Affliction.Claustrophobia.Description";
                public const string Name = @"Affliction.Claustrophobia.Name";
            }

            /// <summary>
            /// Holds just a Name, with neither AlertMessage nor Description. Code that builds a
            /// member name from the common trio must not assume all three exist for every entry.
            /// </summary>
            public class ClaustrophobicCool
            {
                public const string Name = @"Affliction.ClaustrophobicCool.Name";
            }

            public class ClaustrophobicFreaked
            {
                public const string AlertMessage = @"Affliction.ClaustrophobicFreaked.AlertMessage";
                public const string Description = @"Affliction.ClaustrophobicFreaked.Description";
                public const string Name = @"Affliction.ClaustrophobicFreaked.Name";
            }

            public class Craving
            {
                public const string AlertMessage = @"Affliction.Craving.AlertMessage";
                public const string Description = @"Affliction.Craving.Description";
                public const string Name = @"Affliction.Craving.Name";
            }

            public class CravingStopped
            {
                public const string AlertMessage = @"Affliction.CravingStopped.AlertMessage";
            }

            public class Dehydrated
            {
                public const string AlertMessage = @"Affliction.Dehydrated.AlertMessage";
                public const string Description = @"Affliction.Dehydrated.Description";
                public const string Name = @"Affliction.Dehydrated.Name";
            }

            public class Drunk
            {
                public const string AlertMessage = @"Affliction.Drunk.AlertMessage";
                public const string Description = @"Affliction.Drunk.Description";
                public const string Name = @"Affliction.Drunk.Name";
            }

            public class DrunkStopped
            {
                public const string AlertMessage = @"Affliction.DrunkStopped.AlertMessage";
            }

            public class Fever
            {
                public const string AlertMessage = @"Affliction.Fever.AlertMessage";
                public const string Description = @"Affliction.Fever.Description";
                public const string Name = @"Affliction.Fever.Name";
            }

            /// <summary>
            /// Unlike its siblings, holds ten ids named by effect rather than the AlertMessage,
            /// Description and Name trio. Classes named General also appear under Ammo, Item and
            /// Weapon; inside each enclosing class the simple name General binds to that class's
            /// own nested type.
            /// </summary>
            public class General
            {
                public const string AccuracyDebuff = @"Affliction.General.AccuracyDebuff";
                public const string ActionPointBuff = @"Affliction.General.ActionPointBuff";
                public const string ActionPointDebuff = @"Affliction.General.ActionPointDebuff";
                public const string CannotRun = @"Affliction.General.CannotRun";
                public const string DamageOverTime = @"Affliction.General.DamageOverTime";
                public const string ImmuneSystemDebuff = @"Affliction.General.ImmuneSystemDebuff";
                public const string MaxHealthReduction = @"Affliction.General.MaxHealthReduction";
                public const string PainResistance = @"Affliction.General.PainResistance";
                public const string RageIncrease = @"Affliction.General.RageIncrease";
                public const string SevereDamageOverTime = @"Affliction.General.SevereDamageOverTime";
            }

            /// <summary>
            /// Has AlertMessage and Name but no Description, another case where an entry carries
            /// only part of the usual trio.
            /// </summary>
            public class Hydrated
            {
                public const string AlertMessage = @"Affliction.Hydrated.AlertMessage";
                public const string Name = @"Affliction.Hydrated.Name";
            }

            public class Infection
            {
                public const string AlertMessage = @"Affliction.Infection.AlertMessage";
                public const string Description = @"Affliction.Infection.Description";
                public const string Name = @"Affliction.Infection.Name";
            }

            public class InfectionStopped
            {
                public const string AlertMessage = @"Affliction.InfectionStopped.AlertMessage";
            }

            public class Limp
            {
                public const string AlertMessage = @"Affliction.Limp.AlertMessage";
                public const string Description = @"Affliction.Limp.Description";
                public const string Name = @"Affliction.Limp.Name";
            }

            public class LimpStopped
            {
                public const string AlertMessage = @"Affliction.LimpStopped.AlertMessage";
            }

            /// <summary>
            /// Adds a fourth member, CthLoss, next to the usual three; GetNestedTypes collects all
            /// four from this one class.
            /// </summary>
            public class PanicAttack
            {
                public const string AlertMessage = @"Affliction.PanicAttack.AlertMessage";
                public const string CthLoss = @"Affliction.PanicAttack.CthLoss";
                public const string Description = @"Affliction.PanicAttack.Description";
                public const string Name = @"Affliction.PanicAttack.Name";
            }

            public class Parched
            {
                public const string AlertMessage = @"Affliction.Parched.AlertMessage";
                public const string Description = @"Affliction.Parched.Description";
                public const string Name = @"Affliction.Parched.Name";
            }

            public class SevereBleeding
            {
                public const string AlertMessage = @"Affliction.SevereBleeding.AlertMessage";
                public const string Description = @"Affliction.SevereBleeding.Description";
                public const string Name = @"Affliction.SevereBleeding.Name";
            }

            /// <summary>
            /// Shares its simple name with CriticalHit.Shrapnel, but the differing prefix keeps the
            /// two id strings apart, so both are returned by GetLocaIds.
            /// </summary>
            public class Shrapnel
            {
                public const string AlertMessage = @"Affliction.Shrapnel.AlertMessage";
                public const string Description = @"Affliction.Shrapnel.Description";
                public const string Name = @"Affliction.Shrapnel.Name";
            }

            public class ShrapnelStopped
            {
                public const string AlertMessage = @"Affliction.ShrapnelStopped.AlertMessage";
            }

            public class Thirsty
            {
                public const string AlertMessage = @"Affliction.Thirsty.AlertMessage";
                public const string Description = @"Affliction.Thirsty.Description";
                public const string Name = @"Affliction.Thirsty.Name";
            }
        }

        /// <summary>
        /// Flat list of ids held directly as fields. Most follow alphabetical order but
        /// SecretMissionUnlocked comes last; declaration order affects neither the values nor
        /// GetLocaIds, which does not sort.
        /// </summary>
        public class Alerts
        {
            public const string AlcoholConsumed = @"Alerts.AlcoholConsumed";
            public const string AllConditionIncreased = @"Alerts.AllConditionIncreased";
            public const string AntibioticsUsed = @"Alerts.AntibioticsUsed";
            public const string ArmorConditionIncreased = @"Alerts.ArmorConditionIncreased";
            public const string ArmorModCrafted = @"Alerts.ArmorModCrafted";
            public const string BandageApplied = @"Alerts.BandageApplied";
            public const string BandagesCleaned = @"Alerts.BandagesCleaned";
            public const string CannotRemoveBackbag = @"Alerts.CannotRemoveBackbag";
            public const string FirstAidKitConsumed = @"Alerts.FirstAidKitConsumed";
            public const string GameSaved = @"Alerts.GameSaved";
            public const string HeartAttack = @"Alerts.HeartAttack";
            public const string IEDCrafted = @"Alerts.IEDCrafted";
            public const string MedkitConsumed = @"Alerts.MedkitConsumed";
            public const string MercUnconscious = @"Alerts.MercUnconscious";
            public const string NewRebelSkill = @"Alerts.NewRebelSkill";
            public const string NoQuickSaveAvailable = @"Alerts.NoQuickSaveAvailable";
            public const string RagePointGained = @"Alerts.RagePointGained";
            public const string ShrapnelRemoved = @"Alerts.ShrapnelRemoved";
            public const string SilencerCrafted = @"Alerts.SilencerCrafted";
            public const string WaterbottleConsumed = @"Alerts.WaterbottleConsumed";
            public const string WeaponConditionIncreased = @"Alerts.WeaponConditionIncreased";
            public const string WeaponModCrafted = @"Alerts.WeaponModCrafted";
            public const string SecretMissionUnlocked = @"Alerts.SecretMissionUnlocked";
        }

        /// <summary>
        /// Nested classes with a Description and a Name each, plus General with a single
        /// Retrievable id. The id strings repeat the class names exactly, including their leading
        /// A, so a lookup must use that spelling.
        /// </summary>
        public class Ammo
        {
            public class A12G
            {
                public const string Description = @"Ammo.A12G.Description";
                public const string Name = @"Ammo.A12G.Name";
            }

            public class A22mm
            {
                public const string Description = @"Ammo.A22mm.Description";
                public const string Name = @"Ammo.A22mm.Name";
            }

            public class A357M
            {
                public const string Description = @"Ammo.A357M.Description";
                public const string Name = @"Ammo.A357M.Name";
            }

            public class A40HE
            {
                public const string Description = @"Ammo.A40HE.Description";
                public const string Name = @"Ammo.A40HE.Name";
            }

            public class A45mm
            {
                public const string Description = @"Ammo.A45mm.Description";
                public const string Name = @"Ammo.A45mm.Name";
            }

            public class A50
            {
                public const string Description = @"Ammo.A50.Description";
                public const string Name = @"Ammo.A50.Name";
            }

            public class A545
            {
                public const string Description = @"Ammo.A545.Description";
                public const string Name = @"Ammo.A545.Name";
            }

            public class A556
            {
                public const string Description = @"Ammo.A556.Description";
                public const string Name = @"Ammo.A556.Name";
            }

            public class A57
            {
                public const string Description = @"Ammo.A57.Description";
                public const string Name = @"Ammo.A57.Name";
            }

            public class A762
            {
                public const string Description = @"Ammo.A762.Description";
                public const string Name = @"Ammo.A762.Name";
            }

            public class A762NATO
            {
                public const string Description = @"Ammo.A762NATO.Description";
                public const string Name = @"Ammo.A762NATO.Name";
            }

            public class A9mm
            {
                public const string Description = @"Ammo.A9mm.Description";
                public const string Name = @"Ammo.A9mm.Name";
            }

            public class AALIEN
            {
                public const string Description = @"Ammo.AALIEN.Description";
                public const string Name = @"Ammo.AALIEN.Name";
            }

            public class ABLISS
            {
                public const string Description = @"Ammo.ABLISS.Description";
                public const string Name = @"Ammo.ABLISS.Name";
            }

            public class Crossbow
            {
                public const string Description = @"Ammo.Crossbow.Description";
                public const string Name = @"Ammo.Crossbow.Name";
            }

            /// <summary>
            /// Holds one id, the only member here that is not part of a Description and Name pair.
            /// </summary>
            public class General
            {
                public const string Retrievable = @"Ammo.General.Retrievable";
            }
        }

        /// <summary>
        /// Nested classes, most with Description and Name; the underscore and number in names such
        /// as BodyArmor_3 are kept verbatim in the strings. HeadArmor_2_Shades,
        /// HeadArmor_4_Nightvision_Goggles and HeadArmor_5_Gasmask each hold one effect id instead
        /// of the pair. Backpack_2 adds a Camouflage id to its pair.
        /// </summary>
        public class Armor
        {
            public class BackbagBig
            {
                public const string Description = @"Armor.BackbagBig.Description";
                public const string Name = @"Armor.BackbagBig.Name";
            }

            public class BackbagSmall
            {
                public const string Description = @"Armor.BackbagSmall.Description";
                public const string Name = @"Armor.BackbagSmall.Name";
            }

            public class Backpack_1
            {
                public const string Description = @"Armor.Backpack_1.Description";
                public const string Name = @"Armor.Backpack_1.Name";
            }

            public class Backpack_2
            {
                public const string Camouflage = @"Armor.Backpack_2.Camouflage";
                public const string Description = @"Armor.Backpack_2.Description";
                public const string Name = @"Armor.Backpack_2.Name";
            }

            public class Backpack_3
            {
                public const string Description = @"Armor.Backpack_3.Description";
                public const string Name = @"Armor.Backpack_3.Name";
            }

            public class Backpack_4
            {
                public const string Description = @"Armor.Backpack_4.Description";
                public const string Name = @"Armor.Backpack_4.Name";
            }

            public class Backpack_5
            {
                public const string Description = @"Armor.Backpack_5.Description";
                public const string Name = @"Armor.Backpack_5.Name";
            }

            public class BodyArmor_1
            {
                public const string Description = @"Armor.BodyArmor_1.Description";
                public const string Name = @"Armor.BodyArmor_1.Name";
            }

            public class BodyArmor_2
            {
                public const string Description = @"Armor.BodyArmor_2.Description";
                public const string Name = @"Armor.BodyArmor_2.Name";
            }

            public class BodyArmor_3
            {
                public const string Description = @"Armor.BodyArmor_3.Description";
                public const string Name = @"Armor.BodyArmor_3.Name";
            }

            public class BodyArmor_4
            {
                public const string Description = @"Armor.BodyArmor_4.Description";
                public const string Name = @"Armor.BodyArmor_4.Name";
            }

            public class BodyArmor_5
            {
                public const string Description = @"Armor.BodyArmor_5.Description";
                public const string Name = @"Armor.BodyArmor_5.Name";
            }

            public class HeadArmor_1
            {
                public const string Description = @"Armor.HeadArmor_1.Description";
                public const string Name = @"Armor.HeadArmor_1.Name";
            }

            public class HeadArmor_2
            {
                public const string Description = @"Armor.HeadArmor_2.Description";
                public const string Name = @"Armor.HeadArmor_2.Name";
            }

            /// <summary>
            /// A separate class from HeadArmor_2 with its own single id, not a member of
            /// HeadArmor_2; its path, and so its string, is Armor.HeadArmor_2_Shades.AccuracyBonus.
            /// </summary>
            public class HeadArmor_2_Shades
            {
                public const string AccuracyBonus = @"Armor.HeadArmor_2_Shades.AccuracyBonus";
            }

            public class HeadArmor_3
            {
                public const string Description = @"Armor.HeadArmor_3.Description";
                public const string Name = @"Armor.HeadArmor_3.Name";
            }

            public class HeadArmor_4
            {
                public const string Description = @"Armor.HeadArmor_4.Description";
                public const string Name = @"Armor.HeadArmor_4.Name";
            }

            public class HeadArmor_4_Nightvision_Goggles
            {
                public const string Nightvision = @"Armor.HeadArmor_4_Nightvision_Goggles.Nightvision";
            }

            public class HeadArmor_5
            {
                public const string Description = @"Armor.HeadArmor_5.Description";
                public const string Name = @"Armor.HeadArmor_5.Name";
            }

            public class HeadArmor_5_Gasmask
            {
                public const string GasImmunity = @"Armor.HeadArmor_5_Gasmask.GasImmunity";
            }

            public class HeadArmor_6
            {
                public const string Description = @"Armor.HeadArmor_6.Description";
                public const string Name = @"Armor.HeadArmor_6.Name";
            }

            public class LegArmor_1
            {
                public const string Description = @"Armor.LegArmor_1.Description";
                public const string Name = @"Armor.LegArmor_1.Name";
            }

            public class LegArmor_2
            {
                public const string Description = @"Armor.LegArmor_2.Description";
                public const string Name = @"Armor.LegArmor_2.Name";
            }

            public class LegArmor_3
            {
                public const string Description = @"Armor.LegArmor_3.Description";
                public const string Name = @"Armor.LegArmor_3.Name";
            }

            public class LegArmor_4
            {
                public const string Description = @"Armor.LegArmor_4.Description";
                public const string Name = @"Armor.LegArmor_4.Name";
            }

            public class LegArmor_5
            {
                public const string Description = @"Armor.LegArmor_5.Description";
                public const string Name = @"Armor.LegArmor_5.Name";
            }

            public class Syphone
            {
                public const string Description = @"Armor.Syphone.Description";
                public const string Name = @"Armor.Syphone.Name";
            }
        }

        /// <summary>
        /// Three nested classes with one Name id each. WeaponDurability further down has the same
        /// shape under its own prefix, so the two sets never share a string.
        /// </summary>
        public class ArmorDurability
        {
            public class Broken
            {
                public const string Name = @"ArmorDurability.Broken.Name";
            }

            public class Damaged
            {
                public const string Name = @"ArmorDurability.Damaged.Name";
            }

            public class Ok
            {
                public const string Name = @"ArmorDurability.Ok.Name";
            }
        }

        /// <summary>
        /// Six nested classes, each with only a Name id. A single-field class costs GetNestedTypes
        /// one more recursion step but yields the same kind of string a flat field would.
        /// </summary>
        public class Awareness
        {
            public class Alarmed
            {
                public const string Name = @"Awareness.Alarmed.Name";
            }

            public class Calm
            {
                public const string Name = @"Awareness.Calm.Name";
            }

            public class Happy
            {
                public const string Name = @"Awareness.Happy.Name";
            }

            public class Panicked
            {
                public const string Name = @"Awareness.Panicked.Name";
            }

            public class Suspicious
            {
                public const string Name = @"Awareness.Suspicious.Name";
            }

            public class Unaware
            {
                public const string Name = @"Awareness.Unaware.Name";
            }
        }

        /// <summary>
        /// Each nested class pairs Description with Name, and the group itself holds no fields. The
        /// Rage and Hydration ids here are distinct from similarly worded ids in Affliction,
        /// Item.General and Alerts because the prefixes differ.
        /// </summary>
        public class BaseStat
        {
            public class ActionPoints
            {
                public const string Description = @"BaseStat.ActionPoints.Description";
                public const string Name = @"BaseStat.ActionPoints.Name";
            }

            public class Health
            {
                public const string Description = @"BaseStat.Health.Description";
                public const string Name = @"BaseStat.Health.Name";
            }

            public class Hydration
            {
                public const string Description = @"BaseStat.Hydration.Description";
                public const string Name = @"BaseStat.Hydration.Name";
            }

            public class ImmuneSystem
            {
                public const string Description = @"BaseStat.ImmuneSystem.Description";
                public const string Name = @"BaseStat.ImmuneSystem.Name";
            }

            public class NaturalArmor
            {
                public const string Description = @"BaseStat.NaturalArmor.Description";
                public const string Name = @"BaseStat.NaturalArmor.Name";
            }

            public class Rage
            {
                public const string Description = @"BaseStat.Rage.Description";
                public const string Name = @"BaseStat.Rage.Name";
            }
        }

        /// <summary>
        /// Four flat ids, collected by GetNestedTypes when it visits this class.
        /// </summary>
        public class BattleMissionEndMenu
        {
            public const string BackToMainMenu = @"BattleMissionEndMenu.BackToMainMenu";
            public const string Defeat = @"BattleMissionEndMenu.Defeat";
            public const string LoadGame = @"BattleMissionEndMenu.LoadGame";
            public const string Victory = @"BattleMissionEndMenu.Victory";
        }

        /// <summary>
        /// Singular BattleObjective is a different class from BattleObjectives below. Its ids begin
        /// with BattleObjective. and so never overlap that group's strings, and GetLocaIds returns
        /// both sets.
        /// </summary>
        public class BattleObjective
        {
            public const string EscapeUndetected = @"BattleObjective.EscapeUndetected";
            public const string Title = @"BattleObjective.Title";
        }

        /// <summary>
        /// Mixes flat fields with the nested Tutorial class, and GetNestedTypes handles both in one
        /// visit: it adds this class's own ids, then recurses into Tutorial. ExitMap, GrabGear and
        /// KillGuard exist both here and in Tutorial, but their prefixes differ, so they are
        /// different strings.
        /// </summary>
        public class BattleObjectives
        {
            public const string BlackMercsEscaping = @"BattleObjectives.BlackMercsEscaping";
            public const string BoatArriving = @"BattleObjectives.BoatArriving";
            public const string ClearPerimeter = @"BattleObjectives.ClearPerimeter";
            public const string CloseValves = @"BattleObjectives.CloseValves";
            public const string CloseValvesComplete = @"BattleObjectives.CloseValvesComplete";
            public const string ContactAim = @"BattleObjectives.ContactAim";
            public const string ContinueDownstairs = @"BattleObjectives.ContinueDownstairs";
            public const string DestroyGenerator = @"BattleObjectives.DestroyGenerator";
            public const string ExamineHelicopter = @"BattleObjectives.ExamineHelicopter";
            public const string ExitMap = @"BattleObjectives.ExitMap";
            public const string ExitSewer = @"BattleObjectives.ExitSewer";
            public const string FindRadio = @"BattleObjectives.FindRadio";
            public const string FreePrisoners = @"BattleObjectives.FreePrisoners";
            public const string GenericGetInformation = @"BattleObjectives.GenericGetInformation";
            public const string GetElliot = @"BattleObjectives.GetElliot";
            public const string GoDownstairs = @"BattleObjectives.GoDownstairs";
            public const string GrabGear = @"BattleObjectives.GrabGear";
            public const string InspectLab = @"BattleObjectives.InspectLab";
            public const string InvestigateHarbor = @"BattleObjectives.InvestigateHarbor";
            public const string InvestigateLab = @"BattleObjectives.InvestigateLab";
            public const string KillAll = @"BattleObjectives.KillAll";
            public const string KillAllComplete = @"BattleObjectives.KillAllComplete";
            public const string KillBaseCommander = @"BattleObjectives.KillBaseCommander";
            public const string KillGuard = @"BattleObjectives.KillGuard";
            public const string LeaveMap = @"BattleObjectives.LeaveMap";
            public const string LoadingTheBoad = @"BattleObjectives.LoadingTheBoad";
            public const string Prone = @"BattleObjectives.Prone";
            public const string RebelsAlive = @"BattleObjectives.RebelsAlive";
            public const string RescueVillagers = @"BattleObjectives.RescueVillagers";
            public const string RobConvoy = @"BattleObjectives.RobConvoy";
            public const string SabotageMap = @"BattleObjectives.SabotageMap";
            public const string SaveFidel = @"BattleObjectives.SaveFidel";
            public const string SecureWater = @"BattleObjectives.SecureWater";
            public const string SneakBy = @"BattleObjectives.SneakBy";
            public const string StopBlackMercs = @"BattleObjectives.StopBlackMercs";
            public const string StopContamination = @"BattleObjectives.StopContamination";
            public const string StopContaminationComplete = @"BattleObjectives.StopContaminationComplete";
            public const string StopContaminationFailed = @"BattleObjectives.StopContaminationFailed";
            public const string SurvivingGreens = @"BattleObjectives.SurvivingGreens";
            public const string SurvivingPrisoners = @"BattleObjectives.SurvivingPrisoners";
            public const string TakeCastle = @"BattleObjectives.TakeCastle";
            public const string TalkToAlvita = @"BattleObjectives.TalkToAlvita";
            public const string TalkToBoy = @"BattleObjectives.TalkToBoy";
            public const string TalkToFidel = @"BattleObjectives.TalkToFidel";
            public const string TalkToPedro = @"BattleObjectives.TalkToPedro";
            public const string TalkToVeronique = @"BattleObjectives.TalkToVeronique";
            public const string UseRadio = @"BattleObjectives.UseRadio";
            public const string Veronique = @"BattleObjectives.Veronique";

            /// <summary>
            /// Inside BattleObjectives, the simple name Tutorial binds to this nested class rather
            /// than to LocalizationIDs.Tutorial. Code placed in BattleObjectives that needs the
            /// other class must qualify it as LocalizationIDs.Tutorial.
            /// </summary>
            public class Tutorial
            {
                public const string Escape = @"BattleObjectives.Tutorial.Escape";
                public const string EscapeSewer = @"BattleObjectives.Tutorial.EscapeSewer";
                public const string EscapeSilently = @"BattleObjectives.Tutorial.EscapeSilently";
                public const string ExitMap = @"BattleObjectives.Tutorial.ExitMap";
                public const string FollowScientist_01 = @"BattleObjectives.Tutorial.FollowScientist_01";
                public const string FollowScientist_02 = @"BattleObjectives.Tutorial.FollowScientist_02";
                public const string GrabGear = @"BattleObjectives.Tutorial.GrabGear";
                public const string KillGuard = @"BattleObjectives.Tutorial.KillGuard";
                public const string OpenDoor = @"BattleObjectives.Tutorial.OpenDoor";
                public const string ProneBy = @"BattleObjectives.Tutorial.ProneBy";
                public const string ProneDown = @"BattleObjectives.Tutorial.ProneDown";
                public const string SneakUp = @"BattleObjectives.Tutorial.SneakUp";
                public const string StandUpAndShoot = @"BattleObjectives.Tutorial.StandUpAndShoot";
                public const string StealthKill = @"BattleObjectives.Tutorial.StealthKill";
            }
        }

        /// <summary>
        /// Single flat id; the class exists only to give it its prefix.
        /// </summary>
        public class CharacterInventoryUiController
        {
            public const string DropItemDialogMessage = @"CharacterInventoryUiController.DropItemDialogMessage";
        }

        /// <summary>
        /// Two nested classes, each with four ids: Description and Name plus two action ids of
        /// their own.
        /// </summary>
        public class CharacterItem
        {
            public class DrQFirstAid
            {
                public const string Description = @"CharacterItem.DrQFirstAid.Description";
                public const string Heal = @"CharacterItem.DrQFirstAid.Heal";
                public const string HealAllAfflictions = @"CharacterItem.DrQFirstAid.HealAllAfflictions";
                public const string Name = @"CharacterItem.DrQFirstAid.Name";
            }

            public class VickiToolbox
            {
                public const string CraftUpgrade = @"CharacterItem.VickiToolbox.CraftUpgrade";
                public const string Description = @"CharacterItem.VickiToolbox.Description";
                public const string MaintainAll = @"CharacterItem.VickiToolbox.MaintainAll";
                public const string Name = @"CharacterItem.VickiToolbox.Name";
            }
        }

        /// <summary>
        /// Nested classes, most with only a Name; a few also carry Description and LongName. Adding
        /// a class here needs no registration elsewhere, because GetNestedTypes discovers public
        /// nested classes through reflection on every call.
        /// </summary>
        public class Characters
        {
            public class Alvita
            {
                public const string Name = @"Characters.Alvita.Name";
            }

            public class Becci
            {
                public const string Name = @"Characters.Becci.Name";
            }

            public class BlackMerc
            {
                public const string Name = @"Characters.BlackMerc.Name";
            }

            public class BlissWorker
            {
                public const string Name = @"Characters.BlissWorker.Name";
            }

            public class BlissZombie
            {
                public const string Name = @"Characters.BlissZombie.Name";
            }

            public class CivilianFemale
            {
                public const string Name = @"Characters.CivilianFemale.Name";
            }

            public class CivilianMale
            {
                public const string Name = @"Characters.CivilianMale.Name";
            }

            public class Commander
            {
                public const string Name = @"Characters.Commander.Name";
            }

            public class DeadBlissZombie
            {
                public const string Name = @"Characters.DeadBlissZombie.Name";
            }

            public class DeadGirl
            {
                public const string Name = @"Characters.DeadGirl.Name";
            }

            public class DeadMan
            {
                public const string Name = @"Characters.DeadMan.Name";
            }

            public class DeadPeople
            {
                public const string Name = @"Characters.DeadPeople.Name";
            }

            public class DeadWoman
            {
                public const string Name = @"Characters.DeadWoman.Name";
            }

            /// <summary>
            /// One of the entries with three members; LongName is a separate id from Name and is
            /// collected separately.
            /// </summary>
            public class DrQ
            {
                public const string Description = @"Characters.DrQ.Description";
                public const string LongName = @"Characters.DrQ.LongName";
                public const string Name = @"Characters.DrQ.Name";
            }

            public class DungeonMerc
            {
                public const string Name = @"Characters.DungeonMerc.Name";
            }

            public class Elliot
            {
                public const string Name = @"Characters.Elliot.Name";
            }

            public class Fidel
            {
                public const string Description = @"Characters.Fidel.Description";
                public const string LongName = @"Characters.Fidel.LongName";
                public const string Name = @"Characters.Fidel.Name";
            }

            public class GamesComCommander
            {
                public const string Name = @"Characters.GamesComCommander.Name";
            }

            public class GreenSoldier
            {
                public const string Name = @"Characters.GreenSoldier.Name";
            }

            public class Grunty
            {
                public const string Description = @"Characters.Grunty.Description";
                public const string LongName = @"Characters.Grunty.LongName";
                public const string Name = @"Characters.Grunty.Name";
            }

            public class GuardCommander
            {
                public const string Name = @"Characters.GuardCommander.Name";
            }

            public class GuardLeader
            {
                public const string Name = @"Characters.GuardLeader.Name";
            }

            public class GuardSniper
            {
                public const string Name = @"Characters.GuardSniper.Name";
            }

            public class GuardSoldier
            {
                public const string Name = @"Characters.GuardSoldier.Name";
            }

            public class Headmaster
            {
                public const string Name = @"Characters.Headmaster.Name";
            }

            public class Ivan
            {
                public const string Description = @"Characters.Ivan.Description";
                public const string LongName = @"Characters.Ivan.LongName";
                public const string Name = @"Characters.Ivan.Name";
            }

            public class Loudspeaker
            {
                public const string Name = @"Characters.Loudspeaker.Name";
            }

            public class Narcissa
            {
                public const string Name = @"Characters.Narcissa.Name";
            }

            public class Overseer
            {
                public const string Name = @"Characters.Overseer.Name";
            }

            public class Pedro
            {
                public const string Name = @"Characters.Pedro.Name";
            }

            public class Prisoner
            {
                public const string Name = @"Characters.Prisoner.Name";
            }

            public class Raven
            {
                public const string Description = @"Characters.Raven.Description";
                public const string LongName = @"Characters.Raven.LongName";
                public const string Name = @"Characters.Raven.Name";
            }

            public class Rebel
            {
                public const string Name = @"Characters.Rebel.Name";
            }

            public class RoadForkBoy
            {
                public const string Name = @"Characters.RoadForkBoy.Name";
            }

            public class Scientist
            {
                public const string Name = @"Characters.Scientist.Name";
            }

            public class Shadow
            {
                public const string Description = @"Characters.Shadow.Description";
                public const string LongName = @"Characters.Shadow.LongName";
                public const string Name = @"Characters.Shadow.Name";
            }

            public class Soldier
            {
                public const string Name = @"Characters.Soldier.Name";
            }

            public class SuperSoldier
            {
                public const string Name = @"Characters.SuperSoldier.Name";
            }

            public class Veronique
            {
                public const string Name = @"Characters.Veronique.Name";
            }

            public class Vicki
            {
                public const string Description = @"Characters.Vicki.Description";
                public const string LongName = @"Characters.Vicki.LongName";
                public const string Name = @"Characters.Vicki.Name";
            }
        }

        /// <summary>
        /// Here Description is a nested class holding four ids, whereas in most other groups
        /// Description is a string field. NoButton, OkButton and YesButton each hold a single
        /// Caption, so three ids share the field name Caption under different paths.
        /// </summary>
        public class ConfirmOrCancelDialog
        {
            /// <summary>
            /// Inside ConfirmOrCancelDialog the simple name Description refers to this type, so
            /// code written there cannot treat it as a string.
            /// </summary>
            public class Description
            {
                public const string DeleteCorruptedSavegame = @"ConfirmOrCancelDialog.Description.DeleteCorruptedSavegame";
                public const string DeleteSavegame = @"ConfirmOrCancelDialog.Description.DeleteSavegame";
                public const string OverrideSavegame = @"ConfirmOrCancelDialog.Description.OverrideSavegame";
                public const string UseController = @"ConfirmOrCancelDialog.Description.UseController";
            }

            public class NoButton
            {
                public const string Caption = @"ConfirmOrCancelDialog.NoButton.Caption";
            }

            public class OkButton
            {
                public const string Caption = @"ConfirmOrCancelDialog.OkButton.Caption";
            }

            public class YesButton
            {
                public const string Caption = @"ConfirmOrCancelDialog.YesButton.Caption";
            }
        }

        /// <summary>
        /// Two flat ids whose strings repeat the class name exactly as spelled. A lookup by text
        /// must use that spelling, and renaming the class would not change the literals.
        /// </summary>
        public class ConsciuousnessState
        {
            public const string Conscious = @"ConsciuousnessState.Conscious";
            public const string Unconscious = @"ConsciuousnessState.Unconscious";
        }

        /// <summary>
        /// Single flat id, collected when GetNestedTypes visits the class.
        /// </summary>
        public class ContextMenu
        {
            public const string ActionPointSuffix = @"ContextMenu.ActionPointSuffix";
        }

        /// <summary>
        /// Five nested classes with one Name each. The Shrapnel entry here is separate from
        /// Affliction.Shrapnel and has a different string.
        /// </summary>
        public class CriticalHit
        {
            public class Critical
            {
                public const string Name = @"CriticalHit.Critical.Name";
            }

            public class HeadShot
            {
                public const string Name = @"CriticalHit.HeadShot.Name";
            }

            public class LegShot
            {
                public const string Name = @"CriticalHit.LegShot.Name";
            }

            public class LegShotDown
            {
                public const string Name = @"CriticalHit.LegShotDown.Name";
            }

            public class Shrapnel
            {
                public const string Name = @"CriticalHit.Shrapnel.Name";
            }
        }

        /// <summary>
        /// Flat ids, most in bonus and penalty pairs. NightPenalty also appears in PassiveBonus,
        /// but the prefixes keep the two strings apart.
        /// </summary>
        public class CTH
        {
            public const string AfflictionPenalty = @"CTH.AfflictionPenalty";
            public const string AimingBonus = @"CTH.AimingBonus";
            public const string Bullets = @"CTH.Bullets";
            public const string ConcealmentPenalty = @"CTH.ConcealmentPenalty";
            public const string CoverPenalty = @"CTH.CoverPenalty";
            public const string DizzyPenalty = @"CTH.DizzyPenalty";
            public const string EnvironmentBonus = @"CTH.EnvironmentBonus";
            public const string EnvironmentPenalty = @"CTH.EnvironmentPenalty";
            public const string HeightBonus = @"CTH.HeightBonus";
            public const string HeightPenalty = @"CTH.HeightPenalty";
            public const string LightSensitive = @"CTH.LightSensitive";
            public const string NightPenalty = @"CTH.NightPenalty";
            public const string ProneBonus = @"CTH.ProneBonus";
            public const string PronePenalty = @"CTH.PronePenalty";
            public const string RangeBonus = @"CTH.RangeBonus";
            public const string RangePenaltyTooFar = @"CTH.RangePenaltyTooFar";
            public const string RangePenaltyTooNear = @"CTH.RangePenaltyTooNear";
            public const string RecoilPenalty = @"CTH.RecoilPenalty";
        }

        /// <summary>
        /// One nested class holding one Caption id; its string is built from two class levels plus
        /// the field name.
        /// </summary>
        public class DemoMode
        {
            public class StartGamescomButton
            {
                public const string Caption = @"DemoMode.StartGamescomButton.Caption";
            }
        }

        /// <summary>
        /// Flat ids in which Caption sits beside the level names; all four are peers as far as
        /// GetLocaIds is concerned.
        /// </summary>
        public class Difficulty
        {
            public const string Caption = @"Difficulty.Caption";
            public const string Easy = @"Difficulty.Easy";
            public const string Hard = @"Difficulty.Hard";
            public const string Normal = @"Difficulty.Normal";
        }

        /// <summary>
        /// Four flat ids, each just the class name plus the field name.
        /// </summary>
        public class Factions
        {
            public const string AIM = @"Factions.AIM";
            public const string ASDF = @"Factions.ASDF";
            public const string Other = @"Factions.Other";
            public const string Rebels = @"Factions.Rebels";
        }

        /// <summary>
        /// Flat ids named after conditions. The class holds no logic; it only supplies strings.
        /// </summary>
        public class FailedConditions
        {
            public const string ActionCost = @"FailedConditions.ActionCost";
            public const string CraftingReceiptCondition = @"FailedConditions.CraftingReceiptCondition";
            public const string HasMovementPathCondition = @"FailedConditions.HasMovementPathCondition";
            public const string MissingItem = @"FailedConditions.MissingItem";
            public const string MovementDependingCostsPreview = @"FailedConditions.MovementDependingCostsPreview";
            public const string NoLineOfSight = @"FailedConditions.NoLineOfSight";
            public const string SourceWeaponHasAmmoCondition = @"FailedConditions.SourceWeaponHasAmmoCondition";
            public const string TargetExistsCondition = @"FailedConditions.TargetExistsCondition";
            public const string TargetPositionInThrowRangeCondition = @"FailedConditions.TargetPositionInThrowRangeCondition";
            public const string WeaponIsJammedCondition = @"FailedConditions.WeaponIsJammedCondition";
            public const string WrongWeapon = @"FailedConditions.WrongWeapon";
        }

        /// <summary>
        /// Flat ids. Blissed also occurs as Item.General.Blissed, and Overwatch as
        /// Skills.Overwatch, each a distinct string because of its prefix.
        /// </summary>
        public class FloatingText
        {
            public const string Berserk = @"FloatingText.Berserk";
            public const string Blissed = @"FloatingText.Blissed";
            public const string BlockedByArmor = @"FloatingText.BlockedByArmor";
            public const string Miss = @"FloatingText.Miss";
            public const string Overwatch = @"FloatingText.Overwatch";
            public const string Rallying = @"FloatingText.Rallying";
            public const string Reload = @"FloatingText.Reload";
            public const string Suppressed = @"FloatingText.Suppressed";
            public const string SuppressingFire = @"FloatingText.SuppressingFire";
            public const string SurpriseKill = @"FloatingText.SurpriseKill";
            public const string Unjamming = @"FloatingText.Unjamming";
        }

        /// <summary>
        /// Seven flat ids. ObjectState further down repeats Dead, Healthy and Wounded under its own
        /// prefix, giving different strings.
        /// </summary>
        public class HealthState
        {
            public const string CriticallyWounded = @"HealthState.CriticallyWounded";
            public const string Dead = @"HealthState.Dead";
            public const string Excellent = @"HealthState.Excellent";
            public const string Healthy = @"HealthState.Healthy";
            public const string Shock = @"HealthState.Shock";
            public const string Strong = @"HealthState.Strong";
            public const string Wounded = @"HealthState.Wounded";
        }

        /// <summary>
        /// Mixes the flat HoldKey id with nested classes for input contexts. Confirm appears in
        /// several of them as separate strings. Inside InputActions the simple name Inventory binds
        /// to InputActions.Inventory, not to LocalizationIDs.Inventory.
        /// </summary>
        public class InputActions
        {
            public const string HoldKey = @"InputActions.HoldKey";

            public class AimSelection
            {
                public const string ChangeTargetZone = @"InputActions.AimSelection.ChangeTargetZone";
                public const string Confirm = @"InputActions.AimSelection.Confirm";
                public const string CycleSkillConfig = @"InputActions.AimSelection.CycleSkillConfig";
            }

            public class BattleAllSkillModes
            {
                public const string Aim = @"InputActions.BattleAllSkillModes.Aim";
                public const string Confirm = @"InputActions.BattleAllSkillModes.Confirm";
                public const string CycleSkillConfig = @"InputActions.BattleAllSkillModes.CycleSkillConfig";
                public const string ExitSkillMode = @"InputActions.BattleAllSkillModes.ExitSkillMode";
                public const string Fullauto = @"InputActions.BattleAllSkillModes.Fullauto";
            }

            public class BattleDefaultState
            {
                public const string AimSelection = @"InputActions.BattleDefaultState.AimSelection";
                public const string ChangeSkillConfiguration = @"InputActions.BattleDefaultState.ChangeSkillConfiguration";
                public const string ConfirmSkill = @"InputActions.BattleDefaultState.ConfirmSkill";
                public const string DeselectSkill = @"InputActions.BattleDefaultState.DeselectSkill";
                public const string EnterContextMenu = @"InputActions.BattleDefaultState.EnterContextMenu";
                public const string StanceGoProne = @"InputActions.BattleDefaultState.StanceGoProne";
                public const string StanceStandUp = @"InputActions.BattleDefaultState.StanceStandUp";
            }

            public class BattleModeInteraction
            {
                public const string Confirm = @"InputActions.BattleModeInteraction.Confirm";
                public const string CycleMovement = @"InputActions.BattleModeInteraction.CycleMovement";
                public const string EndTurn = @"InputActions.BattleModeInteraction.EndTurn";
                public const string EnterSkillMode = @"InputActions.BattleModeInteraction.EnterSkillMode";
                public const string Interact = @"InputActions.BattleModeInteraction.Interact";
            }

            /// <summary>
            /// Shares its simple name with LocalizationIDs.Inventory but not its ids; these strings
            /// begin with InputActions.Inventory.
            /// </summary>
            public class Inventory
            {
                public const string CloseInventory = @"InputActions.Inventory.CloseInventory";
                public const string EndResting = @"InputActions.Inventory.EndResting";
                public const string Interact = @"InputActions.Inventory.Interact";
                public const string PickItem = @"InputActions.Inventory.PickItem";
                public const string TakeSendItem = @"InputActions.Inventory.TakeSendItem";
            }

            public class Metagameplay
            {
                public const string EndTurn = @"InputActions.Metagameplay.EndTurn";
                public const string EnterRebelMenu = @"InputActions.Metagameplay.EnterRebelMenu";
                public const string EnterRestingSkillSelection = @"InputActions.Metagameplay.EnterRestingSkillSelection";
                public const string LeaveRebelMenu = @"InputActions.Metagameplay.LeaveRebelMenu";
                public const string LeaveRestingSkillSelection = @"InputActions.Metagameplay.LeaveRestingSkillSelection";
                public const string Rest = @"InputActions.Metagameplay.Rest";
                public const string SelectRebelSkill = @"InputActions.Metagameplay.SelectRebelSkill";
            }

            public class SelectedItem
            {
                public const string Cancel = @"InputActions.SelectedItem.Cancel";
                public const string DropItem = @"InputActions.SelectedItem.DropItem";
            }

            public class SkillSelection
            {
                public const string ChangeSkill = @"InputActions.SkillSelection.ChangeSkill";
            }

            public class SplitItem
            {
                public const string Cancel = @"InputActions.SplitItem.Cancel";
                public const string ChangeAmount = @"InputActions.SplitItem.ChangeAmount";
                public const string Confirm = @"InputActions.SplitItem.Confirm";
            }

            public class WorldMap
            {
                public const string GotoLocation = @"InputActions.WorldMap.GotoLocation";
            }
        }

        /// <summary>
        /// One nested class holding one Name id, the smallest nested group under LocalizationIDs.
        /// </summary>
        public class InteractiveLights
        {
            public class Lamp
            {
                public const string Name = @"InteractiveLights.Lamp.Name";
            }
        }

        /// <summary>
        /// Nested classes, several with only a Name. BlissGrenade and SmokeGrenade add NameActive,
        /// a third id beside Description and Name.
        /// </summary>
        public class InteractiveObject
        {
            public class BlissGrenade
            {
                public const string Description = @"InteractiveObject.BlissGrenade.Description";
                public const string Name = @"InteractiveObject.BlissGrenade.Name";
                public const string NameActive = @"InteractiveObject.BlissGrenade.NameActive";
            }

            public class Door
            {
                public const string Name = @"InteractiveObject.Door.Name";
            }

            public class Fence
            {
                public const string Name = @"InteractiveObject.Fence.Name";
            }

            public class Generator
            {
                public const string Name = @"InteractiveObject.Generator.Name";
            }

            public class IED
            {
                public const string Description = @"InteractiveObject.IED.Description";
                public const string Name = @"InteractiveObject.IED.Name";
            }

            public class Interact
            {
                public const string Description = @"InteractiveObject.Interact.Description";
                public const string Name = @"InteractiveObject.Interact.Name";
            }

            public class Mine
            {
                public const string Description = @"InteractiveObject.Mine.Description";
                public const string Name = @"InteractiveObject.Mine.Name";
            }

            public class RadioTerminal
            {
                public const string Name = @"InteractiveObject.RadioTerminal.Name";
            }

            public class RadioTower
            {
                public const string Name = @"InteractiveObject.RadioTower.Name";
            }

            public class SmokeGrenade
            {
                public const string Description = @"InteractiveObject.SmokeGrenade.Description";
                public const string Name = @"InteractiveObject.SmokeGrenade.Name";
                public const string NameActive = @"InteractiveObject.SmokeGrenade.NameActive";
            }

            public class UseRadio
            {
                public const string Name = @"InteractiveObject.UseRadio.Name";
            }
        }

        /// <summary>
        /// Flat ids. Within LocalizationIDs the simple name Inventory refers to this class, except
        /// inside InputActions, which declares its own, and MenuBar, where a field named Inventory
        /// hides it.
        /// </summary>
        public class Inventory
        {
            public const string CharacterInfo = @"Inventory.CharacterInfo";
            public const string DragItem = @"Inventory.DragItem";
            public const string Equipment = @"Inventory.Equipment";
            public const string GenericInventory = @"Inventory.GenericInventory";
            public const string GlobalStash = @"Inventory.GlobalStash";
        }

        /// <summary>
        /// Mixes one flat field, BlissSprinkler, with nested classes. The flat id has no Name or
        /// Description suffix, Grenade carries only a Name, and General collects shared effect ids.
        /// </summary>
        public class Item
        {
            public const string BlissSprinkler = @"Item.BlissSprinkler";

            public class Alcohol
            {
                public const string Description = @"Item.Alcohol.Description";
                public const string Name = @"Item.Alcohol.Name";
            }

            public class Antibiotics
            {
                public const string Description = @"Item.Antibiotics.Description";
                public const string Name = @"Item.Antibiotics.Name";
            }

            public class ArmorParts
            {
                public const string Description = @"Item.ArmorParts.Description";
                public const string Name = @"Item.ArmorParts.Name";
            }

            public class Bandage
            {
                public const string Description = @"Item.Bandage.Description";
                public const string Name = @"Item.Bandage.Name";
            }

            public class CombatKnife
            {
                public const string Description = @"Item.CombatKnife.Description";
                public const string Name = @"Item.CombatKnife.Name";
            }

            public class DirtyBandage
            {
                public const string Description = @"Item.DirtyBandage.Description";
                public const string Name = @"Item.DirtyBandage.Name";
            }

            public class DirtyWaterbottle
            {
                public const string Description = @"Item.DirtyWaterbottle.Description";
                public const string Name = @"Item.DirtyWaterbottle.Name";
            }

            public class DrugAdrenaline
            {
                public const string Description = @"Item.DrugAdrenaline.Description";
                public const string Name = @"Item.DrugAdrenaline.Name";
            }

            public class DrugBliss
            {
                public const string Description = @"Item.DrugBliss.Description";
                public const string Name = @"Item.DrugBliss.Name";
            }

            public class FirstAidKit
            {
                public const string Description = @"Item.FirstAidKit.Description";
                public const string Name = @"Item.FirstAidKit.Name";
            }

            public class Fork
            {
                public const string Description = @"Item.Fork.Description";
                public const string Name = @"Item.Fork.Name";
            }

            public class FryingPan
            {
                public const string Description = @"Item.FryingPan.Description";
                public const string Name = @"Item.FryingPan.Name";
            }

            /// <summary>
            /// Holds effect ids rather than a Description and Name pair. Its FirstAidKit field
            /// hides the sibling class Item.FirstAidKit for code written inside General.
            /// </summary>
            public class General
            {
                public const string Blissed = @"Item.General.Blissed";
                public const string BonusBleeding = @"Item.General.BonusBleeding";
                public const string BoostImmuneSystem = @"Item.General.BoostImmuneSystem";
                public const string CraftingComponent = @"Item.General.CraftingComponent";
                public const string Drunk = @"Item.General.Drunk";
                /// <summary>
                /// Same simple name as Item.FirstAidKit and WorldObject.FirstAidKit, but General is
                /// in its path, so the string differs from both.
                /// </summary>
                public const string FirstAidKit = @"Item.General.FirstAidKit";
                public const string Heal = @"Item.General.Heal";
                public const string Hydration = @"Item.General.Hydration";
                public const string MalusInfection = @"Item.General.MalusInfection";
                public const string RageFreeze = @"Item.General.RageFreeze";
                public const string RagePoint = @"Item.General.RagePoint";
                public const string RepairArmors = @"Item.General.RepairArmors";
                public const string RepairWeapons = @"Item.General.RepairWeapons";
                public const string Revive = @"Item.General.Revive";
            }

            public class GlassShard
            {
                public const string Description = @"Item.GlassShard.Description";
                public const string Name = @"Item.GlassShard.Name";
            }

            public class Grenade
            {
                public const string Name = @"Item.Grenade.Name";
            }

            public class LockPick
            {
                public const string Description = @"Item.LockPick.Description";
                public const string Name = @"Item.LockPick.Name";
            }

            public class Machete
            {
                public const string Description = @"Item.Machete.Description";
                public const string Name = @"Item.Machete.Name";
            }

            public class Medkit
            {
                public const string Description = @"Item.Medkit.Description";
                public const string Name = @"Item.Medkit.Name";
            }

            public class MiniGrenade
            {
                public const string Description = @"Item.MiniGrenade.Description";
                public const string Name = @"Item.MiniGrenade.Name";
            }

            public class RollingPin
            {
                public const string Description = @"Item.RollingPin.Description";
                public const string Name = @"Item.RollingPin.Name";
            }

            public class RubberDuck
            {
                public const string Description = @"Item.RubberDuck.Description";
                public const string Name = @"Item.RubberDuck.Name";
            }

            public class ScrewDriver
            {
                public const string Description = @"Item.ScrewDriver.Description";
                public const string Name = @"Item.ScrewDriver.Name";
            }

            public class Spoon
            {
                public const string Description = @"Item.Spoon.Description";
                public const string Name = @"Item.Spoon.Name";
            }

            public class Stone
            {
                public const string Description = @"Item.Stone.Description";
                public const string Name = @"Item.Stone.Name";
            }

            public class Waterbottle
            {
                public const string Description = @"Item.Waterbottle.Description";
                public const string Name = @"Item.Waterbottle.Name";
            }

            public class WeaponParts
            {
                public const string Description = @"Item.WeaponParts.Description";
                public const string Name = @"Item.WeaponParts.Name";
            }
        }

        /// <summary>
        /// One nested class, Stats; ItemInfo itself contributes no fields.
        /// </summary>
        public class ItemInfo
        {
            public class Stats
            {
                public const string Aim = @"ItemInfo.Stats.Aim";
                public const string AimBonus = @"ItemInfo.Stats.AimBonus";
                public const string Ammo = @"ItemInfo.Stats.Ammo";
                public const string Angle = @"ItemInfo.Stats.Angle";
                public const string Bullets = @"ItemInfo.Stats.Bullets";
                public const string Damage = @"ItemInfo.Stats.Damage";
                public const string ExtensionSlots = @"ItemInfo.Stats.ExtensionSlots";
                public const string Penetration = @"ItemInfo.Stats.Penetration";
                public const string Protection = @"ItemInfo.Stats.Protection";
                public const string Range = @"ItemInfo.Stats.Range";
                public const string Reliability = @"ItemInfo.Stats.Reliability";
                public const string Rounds = @"ItemInfo.Stats.Rounds";
                public const string Stage = @"ItemInfo.Stats.Stage";
                /// <summary>
                /// Inside Stats the simple name Type refers to this string constant and hides
                /// System.Type. Writing System.Type would not help either, because inside
                /// LocalizationIDs the name System binds to the nested System class. Code added
                /// here that needs the reflection type must write global::System.Type.
                /// </summary>
                public const string Type = @"ItemInfo.Stats.Type";
                public const string Upgrades = @"ItemInfo.Stats.Upgrades";
            }
        }

        /// <summary>
        /// Single flat id. SelectCharacters also appears under MainMenu, but that copy is a
        /// distinct string.
        /// </summary>
        public class LastMercScreen
        {
            public const string SelectCharacters = @"LastMercScreen.SelectCharacters";
        }

        /// <summary>
        /// Single flat id; despite the Id suffix in its field name, its value follows the same path
        /// pattern as every other constant.
        /// </summary>
        public class LoadingScreen
        {
            public const string LoadingMessageId = @"LoadingScreen.LoadingMessageId";
        }

        /// <summary>
        /// Mixes flat fields with nested classes. Dungeon, FryingPan and RestingSpot carry only a
        /// Name. Location.FryingPan and Item.FryingPan are separate strings, as are
        /// Location.RadioTower and InteractiveObject.RadioTower.
        /// </summary>
        public class Location
        {
            public const string Ambush = @"Location.Ambush";
            public const string Area1 = @"Location.Area1";
            public const string Area2 = @"Location.Area2";
            public const string Area3 = @"Location.Area3";
            public const string Arrival = @"Location.Arrival";
            public const string Cleared = @"Location.Cleared";
            public const string Sewers = @"Location.Sewers";

            public class AidStation
            {
                public const string Description = @"Location.AidStation.Description";
                public const string Name = @"Location.AidStation.Name";
            }

            public class BlackMercBase
            {
                public const string Description = @"Location.BlackMercBase.Description";
                public const string Name = @"Location.BlackMercBase.Name";
            }

            public class BlissCollection
            {
                public const string Description = @"Location.BlissCollection.Description";
                public const string Name = @"Location.BlissCollection.Name";
            }

            public class BlissedVillage
            {
                public const string Description = @"Location.BlissedVillage.Description";
                public const string Name = @"Location.BlissedVillage.Name";
            }

            public class Castle
            {
                public const string Description = @"Location.Castle.Description";
                public const string Name = @"Location.Castle.Name";
            }

            public class CastleGate
            {
                public const string Description = @"Location.CastleGate.Description";
                public const string Name = @"Location.CastleGate.Name";
            }

            public class Dungeon
            {
                public const string Name = @"Location.Dungeon.Name";
            }

            public class FidelsHideout
            {
                public const string Description = @"Location.FidelsHideout.Description";
                public const string Name = @"Location.FidelsHideout.Name";
            }

            public class FryingPan
            {
                public const string Name = @"Location.FryingPan.Name";
            }

            public class GuardBase
            {
                public const string Description = @"Location.GuardBase.Description";
                public const string Name = @"Location.GuardBase.Name";
            }

            public class Harbor
            {
                public const string Description = @"Location.Harbor.Description";
                public const string Name = @"Location.Harbor.Name";
            }

            public class HiddenTreasure
            {
                public const string Description = @"Location.HiddenTreasure.Description";
                public const string Name = @"Location.HiddenTreasure.Name";
            }

            public class HomingBeacon
            {
                public const string Description = @"Location.HomingBeacon.Description";
                public const string Name = @"Location.HomingBeacon.Name";
            }

            public class NodeEnterArea3
            {
                public const string Description = @"Location.NodeEnterArea3.Description";
                public const string Name = @"Location.NodeEnterArea3.Name";
            }

            public class Prison
            {
                public const string Description = @"Location.Prison.Description";
                public const string Name = @"Location.Prison.Name";
            }

            public class RadioTower
            {
                public const string Description = @"Location.RadioTower.Description";
                public const string Name = @"Location.RadioTower.Name";
            }

            public class RebelHideout
            {
                public const string Description = @"Location.RebelHideout.Description";
                public const string Name = @"Location.RebelHideout.Name";
            }

            public class ResearchLab
            {
                public const string Description = @"Location.ResearchLab.Description";
                public const string Name = @"Location.ResearchLab.Name";
            }

            public class Reservoir
            {
                public const string Description = @"Location.Reservoir.Description";
                public const string Name = @"Location.Reservoir.Name";
            }

            public class RestingSpot
            {
                public const string Name = @"Location.RestingSpot.Name";
            }

            public class RoadFork
            {
                public const string Description = @"Location.RoadFork.Description";
                public const string Name = @"Location.RoadFork.Name";
            }

            public class SmallMilitaryBase
            {
                public const string Description = @"Location.SmallMilitaryBase.Description";
                public const string Name = @"Location.SmallMilitaryBase.Name";
            }

            public class TheBridge
            {
                public const string Description = @"Location.TheBridge.Description";
                public const string Name = @"Location.TheBridge.Name";
            }
        }

        /// <summary>
        /// Four nested classes, each with only a Name id.
        /// </summary>
        public class LookAt
        {
            public class BonePiles
            {
                public const string Name = @"LookAt.BonePiles.Name";
            }

            public class FootTracks
            {
                public const string Name = @"LookAt.FootTracks.Name";
            }

            public class Helicopter
            {
                public const string Name = @"LookAt.Helicopter.Name";
            }

            public class WaterReservoir
            {
                public const string Name = @"LookAt.WaterReservoir.Name";
            }
        }

        /// <summary>
        /// Flat ids plus nested panel classes. PS4, Steam and XboxOne each declare their own
        /// MainMenu.MultiplayerCoopPanel holding only ShowProfile. Inside those platform classes
        /// the simple name MainMenu binds to the platform's class, not to this one.
        /// </summary>
        public class MainMenu
        {
            public const string DeleteSavegame = @"MainMenu.DeleteSavegame";
            public const string Exit = @"MainMenu.Exit";
            public const string LoadCampaign = @"MainMenu.LoadCampaign";
            public const string Multiplayer = @"MainMenu.Multiplayer";
            public const string NewCampaign = @"MainMenu.NewCampaign";
            public const string Options = @"MainMenu.Options";
            public const string SavegameNotLoaded = @"MainMenu.SavegameNotLoaded";
            public const string SelectCharacters = @"MainMenu.SelectCharacters";
            public const string SelectDifficulty = @"MainMenu.SelectDifficulty";
            public const string SelectSaveGame = @"MainMenu.SelectSaveGame";
            public const string SkipTutorial = @"MainMenu.SkipTutorial";

            public class CampaignMenu
            {
                public const string StartCampaign = @"MainMenu.CampaignMenu.StartCampaign";
            }

            public class LoadGamePanel
            {
                public const string Autosave = @"MainMenu.LoadGamePanel.Autosave";
                public const string CampaignLabel = @"MainMenu.LoadGamePanel.CampaignLabel";
                public const string CorruptedData = @"MainMenu.LoadGamePanel.CorruptedData";
                public const string Quicksave = @"MainMenu.LoadGamePanel.Quicksave";
            }

            public class MatchmakingPanel
            {
                public const string Cancel = @"MainMenu.MatchmakingPanel.Cancel";
                public const string Matchmaking = @"MainMenu.MatchmakingPanel.Matchmaking";
            }

            /// <summary>
            /// The largest panel here, all flat fields. Its NewCampaign and Matchmaking repeat
            /// names found elsewhere in MainMenu but produce different strings.
            /// </summary>
            public class MultiplayerCoopPanel
            {
                public const string ChangeSavegame = @"MainMenu.MultiplayerCoopPanel.ChangeSavegame";
                public const string ContinueCampaign = @"MainMenu.MultiplayerCoopPanel.ContinueCampaign";
                public const string InviteAutoPlayer = @"MainMenu.MultiplayerCoopPanel.InviteAutoPlayer";
                public const string InvitePlayer = @"MainMenu.MultiplayerCoopPanel.InvitePlayer";
                public const string JoinNewCampaign = @"MainMenu.MultiplayerCoopPanel.JoinNewCampaign";
                public const string KickPlayer = @"MainMenu.MultiplayerCoopPanel.KickPlayer";
                public const string LeaveGame = @"MainMenu.MultiplayerCoopPanel.LeaveGame";
                public const string Matchmaking = @"MainMenu.MultiplayerCoopPanel.Matchmaking";
                public const string MutePlayer = @"MainMenu.MultiplayerCoopPanel.MutePlayer";
                public const string NewCampaign = @"MainMenu.MultiplayerCoopPanel.NewCampaign";
                public const string NoSessionData = @"MainMenu.MultiplayerCoopPanel.NoSessionData";
                public const string Ready = @"MainMenu.MultiplayerCoopPanel.Ready";
                public const string StartGame = @"MainMenu.MultiplayerCoopPanel.StartGame";
                public const string StopMatchmaking = @"MainMenu.MultiplayerCoopPanel.StopMatchmaking";
                public const string WaitingForSettings = @"MainMenu.MultiplayerCoopPanel.WaitingForSettings";
            }

            public class MultiplayerPanel
            {
                public const string BackButton = @"MainMenu.MultiplayerPanel.BackButton";
                public const string HostGameButton = @"MainMenu.MultiplayerPanel.HostGameButton";
                public const string HostLoadGameButton = @"MainMenu.MultiplayerPanel.HostLoadGameButton";
                public const string HostNewGameButton = @"MainMenu.MultiplayerPanel.HostNewGameButton";
                public const string JoinGameButton = @"MainMenu.MultiplayerPanel.JoinGameButton";
            }
        }

        /// <summary>
        /// Two flat ids. Inside MenuBar the simple name Menu refers to MenuBar's string field, not
        /// to this class.
        /// </summary>
        public class Menu
        {
            public const string Credits = @"Menu.Credits";
            public const string RestartLevel = @"Menu.RestartLevel";
        }

        /// <summary>
        /// Its fields Inventory and Menu share names with top-level classes, so inside MenuBar
        /// those simple names resolve to the strings. Code there must qualify the classes as
        /// LocalizationIDs.Inventory or LocalizationIDs.Menu.
        /// </summary>
        public class MenuBar
        {
            public const string Inventory = @"MenuBar.Inventory";
            public const string Menu = @"MenuBar.Menu";
        }

        /// <summary>
        /// Flat RebelSkills and RestingSkills ids plus nested classes, most with Description and
        /// Name; ContactRebels has only a Name. Meta.Move and Skills.Move are separate strings, as
        /// are Meta.EndResting and Skills.EndResting.
        /// </summary>
        public class Meta
        {
            public const string RebelSkills = @"Meta.RebelSkills";
            public const string RestingSkills = @"Meta.RestingSkills";

            public class ContactRebels
            {
                public const string Name = @"Meta.ContactRebels.Name";
            }

            public class DeployRebel
            {
                public const string Description = @"Meta.DeployRebel.Description";
                public const string Name = @"Meta.DeployRebel.Name";
            }

            public class EndResting
            {
                public const string Description = @"Meta.EndResting.Description";
                public const string Name = @"Meta.EndResting.Name";
            }

            public class FakeBattle
            {
                public const string Description = @"Meta.FakeBattle.Description";
                public const string Name = @"Meta.FakeBattle.Name";
            }

            public class Fly
            {
                public const string Description = @"Meta.Fly.Description";
                public const string Name = @"Meta.Fly.Name";
            }

            public class Move
            {
                public const string Description = @"Meta.Move.Description";
                public const string Name = @"Meta.Move.Name";
            }

            public class RebelAttack
            {
                public const string Description = @"Meta.RebelAttack.Description";
                public const string Name = @"Meta.RebelAttack.Name";
            }

            public class RemoteScout
            {
                public const string Description = @"Meta.RemoteScout.Description";
                public const string Name = @"Meta.RemoteScout.Name";
            }

            public class RemoveAgents
            {
                public const string Description = @"Meta.RemoveAgents.Description";
                public const string Name = @"Meta.RemoveAgents.Name";
            }

            public class Rest
            {
                public const string Description = @"Meta.Rest.Description";
                public const string Name = @"Meta.Rest.Name";
            }

            public class ScoutSurroundings
            {
                public const string Description = @"Meta.ScoutSurroundings.Description";
                public const string Name = @"Meta.ScoutSurroundings.Name";
            }

            public class SpawnEnemy
            {
                public const string Description = @"Meta.SpawnEnemy.Description";
                public const string Name = @"Meta.SpawnEnemy.Name";
            }

            public class SwitchLock
            {
                public const string Description = @"Meta.SwitchLock.Description";
                public const string Name = @"Meta.SwitchLock.Name";
            }

            public class Teleport
            {
                public const string Description = @"Meta.Teleport.Description";
                public const string Name = @"Meta.Teleport.Name";
            }

            public class ToggleMissionState
            {
                public const string Description = @"Meta.ToggleMissionState.Description";
                public const string Name = @"Meta.ToggleMissionState.Name";
            }

            public class Wait
            {
                public const string Description = @"Meta.Wait.Description";
                public const string Name = @"Meta.Wait.Name";
            }
        }

        /// <summary>
        /// The largest flat group, plus the nested LeaveMap class with Alert and Button ids.
        /// Misc.LeaveMap is a class, while BattleObjectives.LeaveMap is a field, and their strings
        /// differ.
        /// </summary>
        public class Misc
        {
            public const string Adrenalin = @"Misc.Adrenalin";
            public const string AP = @"Misc.AP";
            public const string Confirm = @"Misc.Confirm";
            public const string Continue = @"Misc.Continue";
            public const string DMG = @"Misc.DMG";
            public const string EnemyTurn = @"Misc.EnemyTurn";
            public const string GameCouldNotBeLoaded = @"Misc.GameCouldNotBeLoaded";
            public const string HP = @"Misc.HP";
            public const string InventoryIsFull = @"Misc.InventoryIsFull";
            public const string MercIsBlissed = @"Misc.MercIsBlissed";
            public const string MercIsUnconscious = @"Misc.MercIsUnconscious";
            public const string MercNotControlledBYYou = @"Misc.MercNotControlledBYYou";
            public const string None = @"Misc.None";
            public const string NoSkillTargetAvailable = @"Misc.NoSkillTargetAvailable";
            public const string NotApplicable = @"Misc.NotApplicable";
            public const string NotEnoughActionPoints = @"Misc.NotEnoughActionPoints";
            public const string NotEnoughAdrenaline = @"Misc.NotEnoughAdrenaline";
            public const string NoWeaponEquipped = @"Misc.NoWeaponEquipped";
            public const string Okay = @"Misc.Okay";
            public const string OutOfReach = @"Misc.OutOfReach";
            public const string PlayerControlChanged = @"Misc.PlayerControlChanged";
            public const string PressAnyKeyId = @"Misc.PressAnyKeyId";
            public const string RP = @"Misc.RP";
            public const string Select = @"Misc.Select";
            public const string Skills = @"Misc.Skills";
            public const string TheBad = @"Misc.TheBad";
            public const string TheGood = @"Misc.TheGood";
            public const string WaitForOtherPlayer = @"Misc.WaitForOtherPlayer";

            public class LeaveMap
            {
                public const string Alert = @"Misc.LeaveMap.Alert";
                public const string Button = @"Misc.LeaveMap.Button";
            }
        }

        /// <summary>
        /// Run and Sneak each carry ButtonName and Name, two ids per mode.
        /// </summary>
        public class MovementMode
        {
            public class Run
            {
                public const string ButtonName = @"MovementMode.Run.ButtonName";
                public const string Name = @"MovementMode.Run.Name";
            }

            public class Sneak
            {
                public const string ButtonName = @"MovementMode.Sneak.ButtonName";
                public const string Name = @"MovementMode.Sneak.Name";
            }
        }

        /// <summary>
        /// Flat ids. HostDisconnected and NetworkDisconnected recur in the Multiplayer classes of
        /// PS4, Steam and XboxOne. GetLocaIds returns every copy because each has its own prefix.
        /// </summary>
        public class Multiplayer
        {
            public const string ClientDisconnected = @"Multiplayer.ClientDisconnected";
            public const string ConnectionError = @"Multiplayer.ConnectionError";
            public const string HostDisconnected = @"Multiplayer.HostDisconnected";
            public const string HostNetworkDisconnected = @"Multiplayer.HostNetworkDisconnected";
            public const string HostServiceDisconnected = @"Multiplayer.HostServiceDisconnected";
            public const string InvitationText = @"Multiplayer.InvitationText";
            public const string KickedOut = @"Multiplayer.KickedOut";
            public const string NetworkDisconnected = @"Multiplayer.NetworkDisconnected";
            public const string Player1 = @"Multiplayer.Player1";
            public const string Player2 = @"Multiplayer.Player2";
            public const string PlayerUnresponsive = @"Multiplayer.PlayerUnresponsive";
            public const string ServiceDisconnected = @"Multiplayer.ServiceDisconnected";
            public const string UnableToCreateLobby = @"Multiplayer.UnableToCreateLobby";
            public const string UnableToJoinLobby = @"Multiplayer.UnableToJoinLobby";
            public const string UnableToJoinLobbyWithCurrentUser = @"Multiplayer.UnableToJoinLobbyWithCurrentUser";
        }

        /// <summary>
        /// Three flat ids whose names match HealthState members but whose strings differ.
        /// </summary>
        public class ObjectState
        {
            public const string Dead = @"ObjectState.Dead";
            public const string Healthy = @"ObjectState.Healthy";
            public const string Wounded = @"ObjectState.Wounded";
        }

        /// <summary>
        /// Nested classes, most holding a single Caption. SaveGamePanel holds NewSaveGame instead,
        /// so not every class here has a Caption.
        /// </summary>
        public class OptionsOverlayPanel
        {
            public class BackToMainMenuButton
            {
                public const string Caption = @"OptionsOverlayPanel.BackToMainMenuButton.Caption";
            }

            public class CloseButton
            {
                public const string Caption = @"OptionsOverlayPanel.CloseButton.Caption";
            }

            public class LoadButton
            {
                public const string Caption = @"OptionsOverlayPanel.LoadButton.Caption";
            }

            public class MultiplayerButton
            {
                public const string Caption = @"OptionsOverlayPanel.MultiplayerButton.Caption";
            }

            public class SaveButton
            {
                public const string Caption = @"OptionsOverlayPanel.SaveButton.Caption";
            }

            public class SaveGamePanel
            {
                public const string NewSaveGame = @"OptionsOverlayPanel.SaveGamePanel.NewSaveGame";
            }

            public class SettingsButton
            {
                public const string Caption = @"OptionsOverlayPanel.SettingsButton.Caption";
            }
        }

        /// <summary>
        /// Flat ids. MeleeOverwatch, Retaliate and NightPenalty recur in Perks and CTH as different
        /// strings.
        /// </summary>
        public class PassiveBonus
        {
            public const string CritChance = @"PassiveBonus.CritChance";
            public const string DamageBonus = @"PassiveBonus.DamageBonus";
            public const string HitChance = @"PassiveBonus.HitChance";
            public const string MeleeOverwatch = @"PassiveBonus.MeleeOverwatch";
            public const string NightPenalty = @"PassiveBonus.NightPenalty";
            public const string PotentialStealthKill = @"PassiveBonus.PotentialStealthKill";
            public const string Recoil = @"PassiveBonus.Recoil";
            public const string Retaliate = @"PassiveBonus.Retaliate";
        }

        /// <summary>
        /// The deepest group: each perk class holds Description and Name, plus a nested Boni class,
        /// a Mali class or both. GetNestedTypes visits Perks, each perk, then Boni and Mali, so
        /// this group reaches the full recursion depth. Claustrophobic, Clumsy, Weak,
        /// WeakImmuneSystem and WeakShot have only Mali.
        /// </summary>
        public class Perks
        {
            public class Alcoholic
            {
                public const string Description = @"Perks.Alcoholic.Description";
                public const string Name = @"Perks.Alcoholic.Name";

                /// <summary>
                /// A nested class named Boni exists in many perks; each is a distinct type, so
                /// their ids carry the perk name in the path and never collide.
                /// </summary>
                public class Boni
                {
                    public const string PainResistance = @"Perks.Alcoholic.Boni.PainResistance";
                    public const string Taunt = @"Perks.Alcoholic.Boni.Taunt";
                }

                public class Mali
                {
                    public const string Addiction = @"Perks.Alcoholic.Mali.Addiction";
                    public const string FasterRageLoss = @"Perks.Alcoholic.Mali.FasterRageLoss";
                }
            }

            public class AutomaticsExpert
            {
                public const string Description = @"Perks.AutomaticsExpert.Description";
                public const string Name = @"Perks.AutomaticsExpert.Name";

                public class Boni
                {
                    public const string BurstBonus = @"Perks.AutomaticsExpert.Boni.BurstBonus";
                    public const string PreferredWeapons = @"Perks.AutomaticsExpert.Boni.PreferredWeapons";
                }
            }

            public class Camo
            {
                public const string Description = @"Perks.Camo.Description";
                public const string Name = @"Perks.Camo.Name";

                public class Boni
                {
                    public const string Camouflage = @"Perks.Camo.Boni.Camouflage";
                    public const string Shadowwalk = @"Perks.Camo.Boni.Shadowwalk";
                }
            }

            public class Claustrophobic
            {
                public const string Description = @"Perks.Claustrophobic.Description";
                public const string Name = @"Perks.Claustrophobic.Name";

                /// <summary>
                /// Its field Claustrophobic shares the perk's name, so inside Mali the simple name
                /// Claustrophobic refers to this string, not to the enclosing perk class.
                /// </summary>
                public class Mali
                {
                    public const string Claustrophobic = @"Perks.Claustrophobic.Mali.Claustrophobic";
                }
            }

            public class Clumsy
            {
                public const string Description = @"Perks.Clumsy.Description";
                public const string Name = @"Perks.Clumsy.Name";

                public class Mali
                {
                    public const string BadThrower = @"Perks.Clumsy.Mali.BadThrower";
                    public const string HighBloodPressure = @"Perks.Clumsy.Mali.HighBloodPressure";
                    public const string LessHP = @"Perks.Clumsy.Mali.LessHP";
                }
            }

            public class Commando
            {
                public const string Description = @"Perks.Commando.Description";
                public const string Name = @"Perks.Commando.Name";

                public class Boni
                {
                    public const string LethalKnives = @"Perks.Commando.Boni.LethalKnives";
                    public const string MeleeOverwatch = @"Perks.Commando.Boni.MeleeOverwatch";
                    public const string SilentKiller = @"Perks.Commando.Boni.SilentKiller";
                    public const string SMG = @"Perks.Commando.Boni.SMG";
                }
            }

            public class Dextrous
            {
                public const string Description = @"Perks.Dextrous.Description";
                public const string Name = @"Perks.Dextrous.Name";

                public class Boni
                {
                    public const string SingleShotWeapons = @"Perks.Dextrous.Boni.SingleShotWeapons";
                    public const string ThrowingBonus = @"Perks.Dextrous.Boni.ThrowingBonus";
                    public const string TrickShot = @"Perks.Dextrous.Boni.TrickShot";
                }
            }

            public class ExplosivesExpert
            {
                public const string Description = @"Perks.ExplosivesExpert.Description";
                public const string Name = @"Perks.ExplosivesExpert.Name";

                public class Boni
                {
                    public const string CraftIED = @"Perks.ExplosivesExpert.Boni.CraftIED";
                    public const string SMGShotguns = @"Perks.ExplosivesExpert.Boni.SMGShotguns";
                    public const string ThrowingBonus = @"Perks.ExplosivesExpert.Boni.ThrowingBonus";
                }
            }

            public class Fearless
            {
                public const string Description = @"Perks.Fearless.Description";
                public const string Name = @"Perks.Fearless.Name";

                public class Boni
                {
                    public const string Retaliate = @"Perks.Fearless.Boni.Retaliate";
                    public const string Supression = @"Perks.Fearless.Boni.Supression";
                }
            }

            public class HeavyWeaponsExpert
            {
                public const string Description = @"Perks.HeavyWeaponsExpert.Description";
                public const string Name = @"Perks.HeavyWeaponsExpert.Name";

                public class Boni
                {
                    public const string BurstBonus = @"Perks.HeavyWeaponsExpert.Boni.BurstBonus";
                    public const string LMGAssault = @"Perks.HeavyWeaponsExpert.Boni.LMGAssault";
                    public const string ReliabilityBonus = @"Perks.HeavyWeaponsExpert.Boni.ReliabilityBonus";
                    public const string Spurt = @"Perks.HeavyWeaponsExpert.Boni.Spurt";
                }

                public class Mali
                {
                    public const string BadSingleShot = @"Perks.HeavyWeaponsExpert.Mali.BadSingleShot";
                }
            }

            public class KungFu
            {
                public const string Description = @"Perks.KungFu.Description";
                public const string Name = @"Perks.KungFu.Name";

                public class Boni
                {
                    public const string Climb = @"Perks.KungFu.Boni.Climb";
                    public const string NightOps = @"Perks.KungFu.Boni.NightOps";
                    public const string TigerClaw = @"Perks.KungFu.Boni.TigerClaw";
                }

                public class Mali
                {
                    public const string LessBackpack = @"Perks.KungFu.Mali.LessBackpack";
                }
            }

            public class Large
            {
                public const string Description = @"Perks.Large.Description";
                public const string Name = @"Perks.Large.Name";

                public class Boni
                {
                    public const string HumanWall = @"Perks.Large.Boni.HumanWall";
                    public const string MoreBackpack = @"Perks.Large.Boni.MoreBackpack";
                    public const string MoreMeleeDamage = @"Perks.Large.Boni.MoreMeleeDamage";
                }

                public class Mali
                {
                    public const string CannotConceal = @"Perks.Large.Mali.CannotConceal";
                    public const string JumpDamage = @"Perks.Large.Mali.JumpDamage";
                }
            }

            /// <summary>
            /// Perks.Leadership is separate from Skills.Leadership; both are collected, with
            /// different strings.
            /// </summary>
            public class Leadership
            {
                public const string Description = @"Perks.Leadership.Description";
                public const string Name = @"Perks.Leadership.Name";

                public class Boni
                {
                    public const string NoNightPenalty = @"Perks.Leadership.Boni.NoNightPenalty";
                    public const string Rally = @"Perks.Leadership.Boni.Rally";
                }
            }

            public class Mechanic
            {
                public const string Description = @"Perks.Mechanic.Description";
                public const string Name = @"Perks.Mechanic.Name";

                public class Boni
                {
                    public const string ArmorImprovement = @"Perks.Mechanic.Boni.ArmorImprovement";
                    public const string CutFence = @"Perks.Mechanic.Boni.CutFence";
                    public const string LockPick = @"Perks.Mechanic.Boni.LockPick";
                    public const string Repair = @"Perks.Mechanic.Boni.Repair";
                }
            }

            public class PoliceTraining
            {
                public const string Description = @"Perks.PoliceTraining.Description";
                public const string Name = @"Perks.PoliceTraining.Name";

                public class Boni
                {
                    public const string BetterAccuracy = @"Perks.PoliceTraining.Boni.BetterAccuracy";
                    public const string Disarm = @"Perks.PoliceTraining.Boni.Disarm";
                    public const string NightOps = @"Perks.PoliceTraining.Boni.NightOps";
                }

                public class Mali
                {
                    public const string MournCivilians = @"Perks.PoliceTraining.Mali.MournCivilians";
                }
            }

            public class Psycho
            {
                public const string Description = @"Perks.Psycho.Description";
                public const string Name = @"Perks.Psycho.Name";

                public class Boni
                {
                    public const string RageTransfer = @"Perks.Psycho.Boni.RageTransfer";
                }

                public class Mali
                {
                    public const string ExtraBullets = @"Perks.Psycho.Mali.ExtraBullets";
                    public const string LessHP = @"Perks.Psycho.Mali.LessHP";
                }
            }

            public class Sharpshooter
            {
                public const string Description = @"Perks.Sharpshooter.Description";
                public const string Name = @"Perks.Sharpshooter.Name";

                public class Boni
                {
                    public const string PrecisionShot = @"Perks.Sharpshooter.Boni.PrecisionShot";
                    public const string Sniper = @"Perks.Sharpshooter.Boni.Sniper";
                    public const string SquadSight = @"Perks.Sharpshooter.Boni.SquadSight";
                }
            }

            public class TCMSpecialist
            {
                public const string Description = @"Perks.TCMSpecialist.Description";
                public const string Name = @"Perks.TCMSpecialist.Name";

                public class Boni
                {
                    public const string Acupressure = @"Perks.TCMSpecialist.Boni.Acupressure";
                    public const string ChiFlow = @"Perks.TCMSpecialist.Boni.ChiFlow";
                    public const string HealAll = @"Perks.TCMSpecialist.Boni.HealAll";
                    public const string MoreHP = @"Perks.TCMSpecialist.Boni.MoreHP";
                }
            }

            public class Weak
            {
                public const string Description = @"Perks.Weak.Description";
                public const string Name = @"Perks.Weak.Name";

                public class Mali
                {
                    public const string BurstPenalty = @"Perks.Weak.Mali.BurstPenalty";
                    public const string NoHeavyWeapons = @"Perks.Weak.Mali.NoHeavyWeapons";
                }
            }

            public class WeakImmuneSystem
            {
                public const string Description = @"Perks.WeakImmuneSystem.Description";
                public const string Name = @"Perks.WeakImmuneSystem.Name";

                public class Mali
                {
                    public const string Bleeder = @"Perks.WeakImmuneSystem.Mali.Bleeder";
                    public const string LikelyInfection = @"Perks.WeakImmuneSystem.Mali.LikelyInfection";
                }
            }

            public class WeakShot
            {
                public const string Description = @"Perks.WeakShot.Description";
                public const string Name = @"Perks.WeakShot.Name";

                public class Mali
                {
                    public const string AccuracyPenalty = @"Perks.WeakShot.Mali.AccuracyPenalty";
                }
            }
        }

        /// <summary>
        /// Three flat ids.
        /// </summary>
        public class PlatformMessage
        {
            public const string CampaignDataCorrupted = @"PlatformMessage.CampaignDataCorrupted";
            public const string SettingsCorrupted = @"PlatformMessage.SettingsCorrupted";
            public const string UserDataCorrupted = @"PlatformMessage.UserDataCorrupted";
        }

        /// <summary>
        /// One nested BackButton class holding a Caption. In MainMenu.MultiplayerPanel, BackButton
        /// is a field instead, so the two ids differ in shape and string.
        /// </summary>
        public class PlayerManagementPanel
        {
            public class BackButton
            {
                public const string Caption = @"PlayerManagementPanel.BackButton.Caption";
            }
        }

        /// <summary>
        /// Player1 and Player2 also exist in Multiplayer, but those are different strings.
        /// </summary>
        public class PlayerReady
        {
            public const string Player1 = @"PlayerReady.Player1";
            public const string Player2 = @"PlayerReady.Player2";
        }

        /// <summary>
        /// Two flat ids. The platform classes each declare their own Profile, and inside them the
        /// simple name Profile binds to the platform's class.
        /// </summary>
        public class Profile
        {
            public const string GamePadPluggedOut = @"Profile.GamePadPluggedOut";
            public const string NoUser = @"Profile.NoUser";
        }

        /// <summary>
        /// Single flat id.
        /// </summary>
        public class ProfileDisplay
        {
            public const string ChangeProfile = @"ProfileDisplay.ChangeProfile";
        }

        /// <summary>
        /// Groups platform-specific ids under MainMenu, Multiplayer and Profile, a structure
        /// mirrored by Steam and XboxOne. GetLocaIds makes no platform choice and returns all three
        /// sets together.
        /// </summary>
        public class PS4
        {
            public class MainMenu
            {
                public class MultiplayerCoopPanel
                {
                    public const string ShowProfile = @"PS4.MainMenu.MultiplayerCoopPanel.ShowProfile";
                }
            }

            public class Multiplayer
            {
                public const string HostDisconnected = @"PS4.Multiplayer.HostDisconnected";
                public const string NetworkDisconnected = @"PS4.Multiplayer.NetworkDisconnected";
                public const string NoMultiplayerPriviledge = @"PS4.Multiplayer.NoMultiplayerPriviledge";
                public const string NoOnlineUser = @"PS4.Multiplayer.NoOnlineUser";
            }

            public class Profile
            {
                public const string SignOut = @"PS4.Profile.SignOut";
            }
        }

        /// <summary>
        /// Flat ids plus the nested LeaveRebelMenu class with Description and Name.
        /// InputActions.Metagameplay.LeaveRebelMenu is a field, and its string is different.
        /// </summary>
        public class RebelMenu
        {
            public const string IsAvailable = @"RebelMenu.IsAvailable";
            public const string IsDeployed = @"RebelMenu.IsDeployed";
            public const string IsRecovering = @"RebelMenu.IsRecovering";
            public const string SelectLocation = @"RebelMenu.SelectLocation";
            public const string SelectSupportSkill = @"RebelMenu.SelectSupportSkill";

            public class LeaveRebelMenu
            {
                public const string Description = @"RebelMenu.LeaveRebelMenu.Description";
                public const string Name = @"RebelMenu.LeaveRebelMenu.Name";
            }
        }

        /// <summary>
        /// Two nested classes, each with only a Name.
        /// </summary>
        public class Rebels
        {
            public class Group1
            {
                public const string Name = @"Rebels.Group1.Name";
            }

            public class Group2
            {
                public const string Name = @"Rebels.Group2.Name";
            }
        }

        /// <summary>
        /// Single flat id.
        /// </summary>
        public class Savegame
        {
            public const string Levelstart = @"Savegame.Levelstart";
        }

        /// <summary>
        /// Flat Apply, Cancel and RevertToDefault ids, plus nested categories. Most categories hold
        /// a flat SettingsName and one nested class per option with Name and Tooltip. Definitions
        /// and Languages hold flat value ids only.
        /// </summary>
        public class Settings
        {
            public const string Apply = @"Settings.Apply";
            public const string Cancel = @"Settings.Cancel";
            public const string RevertToDefault = @"Settings.RevertToDefault";

            public class Audio
            {
                public const string SettingsName = @"Settings.Audio.SettingsName";

                /// <summary>
                /// Name and Tooltip pair; every option class under Settings follows this two-id
                /// shape.
                /// </summary>
                public class MasterVolume
                {
                    public const string Name = @"Settings.Audio.MasterVolume.Name";
                    public const string Tooltip = @"Settings.Audio.MasterVolume.Tooltip";
                }

                public class MusicVolume
                {
                    public const string Name = @"Settings.Audio.MusicVolume.Name";
                    public const string Tooltip = @"Settings.Audio.MusicVolume.Tooltip";
                }

                public class SoundEffectsVolume
                {
                    public const string Name = @"Settings.Audio.SoundEffectsVolume.Name";
                    public const string Tooltip = @"Settings.Audio.SoundEffectsVolume.Tooltip";
                }

                public class VoiceVolume
                {
                    public const string Name = @"Settings.Audio.VoiceVolume.Name";
                    public const string Tooltip = @"Settings.Audio.VoiceVolume.Tooltip";
                }
            }

            /// <summary>
            /// Flat option-value ids shared across categories. Controller and Mouse follow Windowed
            /// out of alphabetical order, which affects nothing.
            /// </summary>
            public class Definitions
            {
                public const string AntiAliasingFast = @"Settings.Definitions.AntiAliasingFast";
                public const string AntiAliasingOff = @"Settings.Definitions.AntiAliasingOff";
                public const string AntiAliasingTemporal = @"Settings.Definitions.AntiAliasingTemporal";
                public const string BorderlessWindow = @"Settings.Definitions.BorderlessWindow";
                public const string Disabled = @"Settings.Definitions.Disabled";
                public const string Enabled = @"Settings.Definitions.Enabled";
                public const string Fullscreen = @"Settings.Definitions.Fullscreen";
                public const string QualityHigh = @"Settings.Definitions.QualityHigh";
                public const string QualityLow = @"Settings.Definitions.QualityLow";
                public const string QualityMedium = @"Settings.Definitions.QualityMedium";
                public const string Windowed = @"Settings.Definitions.Windowed";
                public const string Controller = @"Settings.Definitions.Controller";
                public const string Mouse = @"Settings.Definitions.Mouse";
            }

            /// <summary>
            /// SettingsName sits as a flat field beside the option classes, so visiting Gameplay
            /// yields it before GetNestedTypes recurses into the options.
            /// </summary>
            public class Gameplay
            {
                public const string SettingsName = @"Settings.Gameplay.SettingsName";

                public class AutoFocusCharacterOnSelect
                {
                    public const string Name = @"Settings.Gameplay.AutoFocusCharacterOnSelect.Name";
                    public const string Tooltip = @"Settings.Gameplay.AutoFocusCharacterOnSelect.Tooltip";
                }

                public class EnableController
                {
                    public const string Name = @"Settings.Gameplay.EnableController.Name";
                    public const string Tooltip = @"Settings.Gameplay.EnableController.Tooltip";
                }

                public class EnableAutosave
                {
                    public const string Name = @"Settings.Gameplay.EnableAutosave.Name";
                    public const string Tooltip = @"Settings.Gameplay.EnableAutosave.Tooltip";
                }

                public class TextLanguage
                {
                    public const string Name = @"Settings.Gameplay.TextLanguage.Name";
                    public const string Tooltip = @"Settings.Gameplay.TextLanguage.Tooltip";
                }

                public class VoiceLanguage
                {
                    public const string Name = @"Settings.Gameplay.VoiceLanguage.Name";
                    public const string Tooltip = @"Settings.Gameplay.VoiceLanguage.Tooltip";
                }
            }

            /// <summary>
            /// Same arrangement as Gameplay: a flat SettingsName, then option classes each holding
            /// Name and Tooltip.
            /// </summary>
            public class Graphics
            {
                public const string SettingsName = @"Settings.Graphics.SettingsName";

                public class AntiAliasing
                {
                    public const string Name = @"Settings.Graphics.AntiAliasing.Name";
                    public const string Tooltip = @"Settings.Graphics.AntiAliasing.Tooltip";
                }

                public class EnableBloom
                {
                    public const string Name = @"Settings.Graphics.EnableBloom.Name";
                    public const string Tooltip = @"Settings.Graphics.EnableBloom.Tooltip";
                }

                public class EnableDepthOfField
                {
                    public const string Name = @"Settings.Graphics.EnableDepthOfField.Name";
                    public const string Tooltip = @"Settings.Graphics.EnableDepthOfField.Tooltip";
                }

                public class FastAntiAliasingQuality
                {
                    public const string Name = @"Settings.Graphics.FastAntiAliasingQuality.Name";
                    public const string Tooltip = @"Settings.Graphics.FastAntiAliasingQuality.Tooltip";
                }

                public class ShaderQuality
                {
                    public const string Name = @"Settings.Graphics.ShaderQuality.Name";
                    public const string Tooltip = @"Settings.Graphics.ShaderQuality.Tooltip";
                }

                public class ShadowQuality
                {
                    public const string Name = @"Settings.Graphics.ShadowQuality.Name";
                    public const string Tooltip = @"Settings.Graphics.ShadowQuality.Tooltip";
                }
            }

            /// <summary>
            /// Flat ids in which two field names differ from the last part of their strings. Code
            /// and GetLocaIds therefore see different words for the same entry; trace these ids by
            /// string, not by field name.
            /// </summary>
            public class Languages
            {
                /// <summary>
                /// Field Portuguese holds the Brazilian string, so a search for the field's name
                /// will not find the id text.
                /// </summary>
                public const string Portuguese = @"Settings.Languages.Brazilian";
                /// <summary>
                /// Field ChineseSimplified holds the Chinese string; the field name carries more
                /// than the value does.
                /// </summary>
                public const string ChineseSimplified = @"Settings.Languages.Chinese";
                public const string English = @"Settings.Languages.English";
                public const string French = @"Settings.Languages.French";
                public const string German = @"Settings.Languages.German";
                public const string Italian = @"Settings.Languages.Italian";
                public const string Japanese = @"Settings.Languages.Japanese";
                public const string Korean = @"Settings.Languages.Korean";
                public const string Polish = @"Settings.Languages.Polish";
                public const string Russian = @"Settings.Languages.Russian";
                public const string Spanish = @"Settings.Languages.Spanish";
            }

            /// <summary>
            /// Flat KeepResolutionChange and SettingsName ids beside option classes with Name and
            /// Tooltip.
            /// </summary>
            public class Video
            {
                public const string KeepResolutionChange = @"Settings.Video.KeepResolutionChange";
                public const string SettingsName = @"Settings.Video.SettingsName";

                public class EnableVsync
                {
                    public const string Name = @"Settings.Video.EnableVsync.Name";
                    public const string Tooltip = @"Settings.Video.EnableVsync.Tooltip";
                }

                public class GammaCorrection
                {
                    public const string Name = @"Settings.Video.GammaCorrection.Name";
                    public const string Tooltip = @"Settings.Video.GammaCorrection.Tooltip";
                }

                public class LockMouseToWindow
                {
                    public const string Name = @"Settings.Video.LockMouseToWindow.Name";
                    public const string Tooltip = @"Settings.Video.LockMouseToWindow.Tooltip";
                }

                public class Resolution
                {
                    public const string Name = @"Settings.Video.Resolution.Name";
                    public const string Tooltip = @"Settings.Video.Resolution.Tooltip";
                }

                public class WindowMode
                {
                    public const string Name = @"Settings.Video.WindowMode.Name";
                    public const string Tooltip = @"Settings.Video.WindowMode.Tooltip";
                }
            }
        }

        /// <summary>
        /// The largest group: nested classes in which base entries usually carry Description and
        /// Name. Variants with a _Run, _Sneak or _Walk suffix carry only a Name. Explore, Meditate,
        /// SendItem, Unarmed and ApplyWeaponModification also hold only a Name.
        /// </summary>
        public class Skills
        {
            public class ApplyWeaponModification
            {
                public const string Name = @"Skills.ApplyWeaponModification.Name";
            }

            public class BodyPickUp_Run
            {
                public const string Name = @"Skills.BodyPickUp_Run.Name";
            }

            public class BodyPickUp_Sneak
            {
                public const string Name = @"Skills.BodyPickUp_Sneak.Name";
            }

            public class Burst
            {
                public const string Description = @"Skills.Burst.Description";
                public const string Name = @"Skills.Burst.Name";
            }

            public class ChiFlow
            {
                public const string Description = @"Skills.ChiFlow.Description";
                public const string Name = @"Skills.ChiFlow.Name";
            }

            public class CleanDirtyBandages
            {
                public const string Description = @"Skills.CleanDirtyBandages.Description";
                public const string Name = @"Skills.CleanDirtyBandages.Name";
            }

            public class CraftArmorImprovement
            {
                public const string Description = @"Skills.CraftArmorImprovement.Description";
                public const string Name = @"Skills.CraftArmorImprovement.Name";
            }

            public class CraftExplosive
            {
                public const string Description = @"Skills.CraftExplosive.Description";
                public const string Name = @"Skills.CraftExplosive.Name";
            }

            public class CraftSilencer
            {
                public const string Description = @"Skills.CraftSilencer.Description";
                public const string Name = @"Skills.CraftSilencer.Name";
            }

            public class CraftWeaponMod
            {
                public const string Description = @"Skills.CraftWeaponMod.Description";
                public const string Name = @"Skills.CraftWeaponMod.Name";
            }

            public class Crawl
            {
                public const string Description = @"Skills.Crawl.Description";
                public const string Name = @"Skills.Crawl.Name";
            }

            public class CutFence
            {
                public const string Description = @"Skills.CutFence.Description";
                public const string Name = @"Skills.CutFence.Name";
            }

            public class CutFence_Run
            {
                public const string Name = @"Skills.CutFence_Run.Name";
            }

            public class CutFence_Sneak
            {
                public const string Name = @"Skills.CutFence_Sneak.Name";
            }

            public class DetonateIED
            {
                public const string Description = @"Skills.DetonateIED.Description";
                public const string Name = @"Skills.DetonateIED.Name";
            }

            public class Disarm
            {
                public const string Description = @"Skills.Disarm.Description";
                public const string Name = @"Skills.Disarm.Name";
            }

            public class Disarm_Run
            {
                public const string Name = @"Skills.Disarm_Run.Name";
            }

            public class Disarm_Sneak
            {
                public const string Name = @"Skills.Disarm_Sneak.Name";
            }

            public class DrinkAlcohol
            {
                public const string Description = @"Skills.DrinkAlcohol.Description";
                public const string Name = @"Skills.DrinkAlcohol.Name";
            }

            public class DrinkDirtyWater
            {
                public const string Description = @"Skills.DrinkDirtyWater.Description";
                public const string Name = @"Skills.DrinkDirtyWater.Name";
            }

            public class DrinkWater
            {
                public const string Description = @"Skills.DrinkWater.Description";
                public const string Name = @"Skills.DrinkWater.Name";
            }

            public class DropDown
            {
                public const string Description = @"Skills.DropDown.Description";
                public const string Name = @"Skills.DropDown.Name";
            }

            public class DropDownBody_Run
            {
                public const string Name = @"Skills.DropDownBody_Run.Name";
            }

            public class DropDownBody_Sneak
            {
                public const string Name = @"Skills.DropDownBody_Sneak.Name";
            }

            public class DropItem
            {
                public const string Description = @"Skills.DropItem.Description";
                public const string Name = @"Skills.DropItem.Name";
            }

            public class DropStack
            {
                public const string Description = @"Skills.DropStack.Description";
                public const string Name = @"Skills.DropStack.Name";
            }

            public class DrQMedkitSkill
            {
                public const string Description = @"Skills.DrQMedkitSkill.Description";
                public const string Name = @"Skills.DrQMedkitSkill.Name";
            }

            public class EndResting
            {
                public const string Description = @"Skills.EndResting.Description";
                public const string Name = @"Skills.EndResting.Name";
            }

            public class EndTurn
            {
                public const string Description = @"Skills.EndTurn.Description";
                public const string Name = @"Skills.EndTurn.Name";
            }

            public class EquipItemInHand
            {
                public const string Description = @"Skills.EquipItemInHand.Description";
                public const string Name = @"Skills.EquipItemInHand.Name";
            }

            public class Examine
            {
                public const string Description = @"Skills.Examine.Description";
                public const string Name = @"Skills.Examine.Name";
            }

            public class Examine_Run
            {
                public const string Name = @"Skills.Examine_Run.Name";
            }

            public class Examine_Sneak
            {
                public const string Name = @"Skills.Examine_Sneak.Name";
            }

            public class Explore
            {
                public const string Name = @"Skills.Explore.Name";
            }

            /// <summary>
            /// The base entry has Description and Name, while FirstAid_Run and FirstAid_Walk below
            /// carry only Name, using _Walk where most pairs use _Sneak.
            /// </summary>
            public class FirstAid
            {
                public const string Description = @"Skills.FirstAid.Description";
                public const string Name = @"Skills.FirstAid.Name";
            }

            public class FirstAid_Run
            {
                public const string Name = @"Skills.FirstAid_Run.Name";
            }

            public class FirstAid_Walk
            {
                public const string Name = @"Skills.FirstAid_Walk.Name";
            }

            public class FullAuto
            {
                public const string Description = @"Skills.FullAuto.Description";
                public const string Name = @"Skills.FullAuto.Name";
            }

            public class GlassShardMelee_Run
            {
                public const string Name = @"Skills.GlassShardMelee_Run.Name";
            }

            public class GlassShardMelee_Sneak
            {
                public const string Name = @"Skills.GlassShardMelee_Sneak.Name";
            }

            public class GoProne
            {
                public const string Description = @"Skills.GoProne.Description";
                public const string Name = @"Skills.GoProne.Name";
            }

            public class Inspire
            {
                public const string Description = @"Skills.Inspire.Description";
                public const string Name = @"Skills.Inspire.Name";
            }

            public class Insult
            {
                public const string Description = @"Skills.Insult.Description";
                public const string Name = @"Skills.Insult.Name";
            }

            public class Intimidate
            {
                public const string Description = @"Skills.Intimidate.Description";
                public const string Name = @"Skills.Intimidate.Name";
            }

            public class KickDoor_Run
            {
                public const string Name = @"Skills.KickDoor_Run.Name";
            }

            public class KickDoor_Sneak
            {
                public const string Name = @"Skills.KickDoor_Sneak.Name";
            }

            public class KiShout
            {
                public const string Description = @"Skills.KiShout.Description";
                public const string Name = @"Skills.KiShout.Name";
            }

            public class KnifeMelee_Run
            {
                public const string Name = @"Skills.KnifeMelee_Run.Name";
            }

            public class KnifeMelee_Sneak
            {
                public const string Name = @"Skills.KnifeMelee_Sneak.Name";
            }

            public class LaunchBlissGrenade
            {
                public const string Description = @"Skills.LaunchBlissGrenade.Description";
                public const string Name = @"Skills.LaunchBlissGrenade.Name";
            }

            public class Leadership
            {
                public const string Description = @"Skills.Leadership.Description";
                public const string Name = @"Skills.Leadership.Name";
            }

            public class Lockpick_Run
            {
                public const string Name = @"Skills.Lockpick_Run.Name";
            }

            public class Lockpick_Sneak
            {
                public const string Name = @"Skills.Lockpick_Sneak.Name";
            }

            public class Loot
            {
                public const string Description = @"Skills.Loot.Description";
                public const string Name = @"Skills.Loot.Name";
            }

            public class Loot_Run
            {
                public const string Name = @"Skills.Loot_Run.Name";
            }

            public class Loot_Sneak
            {
                public const string Name = @"Skills.Loot_Sneak.Name";
            }

            public class MacheteMelee_Run
            {
                public const string Name = @"Skills.MacheteMelee_Run.Name";
            }

            public class MacheteMelee_Sneak
            {
                public const string Name = @"Skills.MacheteMelee_Sneak.Name";
            }

            public class MaintainArmor
            {
                public const string Description = @"Skills.MaintainArmor.Description";
                public const string Name = @"Skills.MaintainArmor.Name";
            }

            public class MaintainWeapons
            {
                public const string Description = @"Skills.MaintainWeapons.Description";
                public const string Name = @"Skills.MaintainWeapons.Name";
            }

            public class Meditate
            {
                public const string Name = @"Skills.Meditate.Name";
            }

            public class Melee
            {
                public const string Description = @"Skills.Melee.Description";
                public const string Name = @"Skills.Melee.Name";
            }

            public class Move
            {
                public const string Description = @"Skills.Move.Description";
                public const string Name = @"Skills.Move.Name";
            }

            public class OpenDoor
            {
                public const string Description = @"Skills.OpenDoor.Description";
                public const string Name = @"Skills.OpenDoor.Name";
            }

            public class OpenDoor_Run
            {
                public const string Name = @"Skills.OpenDoor_Run.Name";
            }

            public class OpenDoor_Sneak
            {
                public const string Name = @"Skills.OpenDoor_Sneak.Name";
            }

            public class Overwatch
            {
                public const string Description = @"Skills.Overwatch.Description";
                public const string Name = @"Skills.Overwatch.Name";
            }

            public class PickLock
            {
                public const string Description = @"Skills.PickLock.Description";
                public const string Name = @"Skills.PickLock.Name";
            }

            public class Pickup
            {
                public const string Description = @"Skills.Pickup.Description";
                public const string Name = @"Skills.Pickup.Name";
            }

            public class PickUpItem
            {
                public const string Description = @"Skills.PickUpItem.Description";
                public const string Name = @"Skills.PickUpItem.Name";
            }

            public class PickUp_Run
            {
                public const string Name = @"Skills.PickUp_Run.Name";
            }

            public class PickUp_Sneak
            {
                public const string Name = @"Skills.PickUp_Sneak.Name";
            }

            public class PlaceMine
            {
                public const string Description = @"Skills.PlaceMine.Description";
                public const string Name = @"Skills.PlaceMine.Name";
            }

            public class PrecisionShot
            {
                public const string Description = @"Skills.PrecisionShot.Description";
                public const string Name = @"Skills.PrecisionShot.Name";
            }

            public class RagePunch
            {
                public const string Description = @"Skills.RagePunch.Description";
                public const string Name = @"Skills.RagePunch.Name";
            }

            public class RagePunch_Run
            {
                public const string Name = @"Skills.RagePunch_Run.Name";
            }

            public class RagePunch_Sneak
            {
                public const string Name = @"Skills.RagePunch_Sneak.Name";
            }

            public class Recover
            {
                public const string Description = @"Skills.Recover.Description";
                public const string Name = @"Skills.Recover.Name";
            }

            public class Reload
            {
                public const string Description = @"Skills.Reload.Description";
                public const string Name = @"Skills.Reload.Name";
            }

            public class RemoteLoot
            {
                public const string Description = @"Skills.RemoteLoot.Description";
                public const string Name = @"Skills.RemoteLoot.Name";
            }

            /// <summary>
            /// Has three members, and Description and Dscription are two separate ids with
            /// different strings; GetLocaIds returns both.
            /// </summary>
            public class RemoveShrapnel
            {
                public const string Description = @"Skills.RemoveShrapnel.Description";
                public const string Dscription = @"Skills.RemoveShrapnel.Dscription";
                public const string Name = @"Skills.RemoveShrapnel.Name";
            }

            public class RepairArmor
            {
                public const string Description = @"Skills.RepairArmor.Description";
                public const string Name = @"Skills.RepairArmor.Name";
            }

            public class RepairWeapon
            {
                public const string Description = @"Skills.RepairWeapon.Description";
                public const string Name = @"Skills.RepairWeapon.Name";
            }

            public class RubberDuck
            {
                public const string Description = @"Skills.RubberDuck.Description";
                public const string Name = @"Skills.RubberDuck.Name";
            }

            public class ScareOff
            {
                public const string Description = @"Skills.ScareOff.Description";
                public const string Name = @"Skills.ScareOff.Name";
            }

            public class ScareOff_Run
            {
                public const string Name = @"Skills.ScareOff_Run.Name";
            }

            public class ScareOff_Sneak
            {
                public const string Name = @"Skills.ScareOff_Sneak.Name";
            }

            public class ScrewdriverMelee_Run
            {
                public const string Name = @"Skills.ScrewdriverMelee_Run.Name";
            }

            public class ScrewdriverMelee_Sneak
            {
                public const string Name = @"Skills.ScrewdriverMelee_Sneak.Name";
            }

            public class SelectCharacter
            {
                public const string Description = @"Skills.SelectCharacter.Description";
                public const string Name = @"Skills.SelectCharacter.Name";
            }

            public class SendItem
            {
                public const string Name = @"Skills.SendItem.Name";
            }

            public class ShadowThrowKnife
            {
                public const string Description = @"Skills.ShadowThrowKnife.Description";
                public const string Name = @"Skills.ShadowThrowKnife.Name";
            }

            public class Shadowwalk
            {
                public const string Description = @"Skills.Shadowwalk.Description";
                public const string Name = @"Skills.Shadowwalk.Name";
            }

            public class Shoot
            {
                public const string Description = @"Skills.Shoot.Description";
                public const string Name = @"Skills.Shoot.Name";
            }

            public class ShootUnderbarrelGrenade
            {
                public const string Description = @"Skills.ShootUnderbarrelGrenade.Description";
                public const string Name = @"Skills.ShootUnderbarrelGrenade.Name";
            }

            public class ShotgunBurst
            {
                public const string Description = @"Skills.ShotgunBurst.Description";
                public const string Name = @"Skills.ShotgunBurst.Name";
            }

            public class ShotgunShoot
            {
                public const string Description = @"Skills.ShotgunShoot.Description";
                public const string Name = @"Skills.ShotgunShoot.Name";
            }

            public class Slash
            {
                public const string Description = @"Skills.Slash.Description";
                public const string Name = @"Skills.Slash.Name";
            }

            public class SmashDoor
            {
                public const string Description = @"Skills.SmashDoor.Description";
                public const string Name = @"Skills.SmashDoor.Name";
            }

            public class SplitItem
            {
                public const string Description = @"Skills.SplitItem.Description";
                public const string Name = @"Skills.SplitItem.Name";
            }

            public class Spurt
            {
                public const string Description = @"Skills.Spurt.Description";
                public const string Name = @"Skills.Spurt.Name";
            }

            public class Stab
            {
                public const string Description = @"Skills.Stab.Description";
                public const string Name = @"Skills.Stab.Name";
            }

            public class StandardMelee_Run
            {
                public const string Name = @"Skills.StandardMelee_Run.Name";
            }

            public class StandardMelee_Sneak
            {
                public const string Name = @"Skills.StandardMelee_Sneak.Name";
            }

            public class StandUp
            {
                public const string Description = @"Skills.StandUp.Description";
                public const string Name = @"Skills.StandUp.Name";
            }

            public class StartResting
            {
                public const string Description = @"Skills.StartResting.Description";
                public const string Name = @"Skills.StartResting.Name";
            }

            public class SuppressionFire
            {
                public const string Description = @"Skills.SuppressionFire.Description";
                public const string Name = @"Skills.SuppressionFire.Name";
            }

            public class TalkTo
            {
                public const string Description = @"Skills.TalkTo.Description";
                public const string Name = @"Skills.TalkTo.Name";
            }

            public class TalkTo_Run
            {
                public const string Name = @"Skills.TalkTo_Run.Name";
            }

            public class TalkTo_Sneak
            {
                public const string Name = @"Skills.TalkTo_Sneak.Name";
            }

            public class Taunt
            {
                public const string Description = @"Skills.Taunt.Description";
                public const string Name = @"Skills.Taunt.Name";
            }

            public class ThrowBlissGrenade
            {
                public const string Description = @"Skills.ThrowBlissGrenade.Description";
                public const string Name = @"Skills.ThrowBlissGrenade.Name";
            }

            public class ThrowFragGrenade
            {
                public const string Description = @"Skills.ThrowFragGrenade.Description";
                public const string Name = @"Skills.ThrowFragGrenade.Name";
            }

            public class ThrowGrenade
            {
                public const string Description = @"Skills.ThrowGrenade.Description";
                public const string Name = @"Skills.ThrowGrenade.Name";
            }

            public class ThrowIED
            {
                public const string Description = @"Skills.ThrowIED.Description";
                public const string Name = @"Skills.ThrowIED.Name";
            }

            public class ThrowItem
            {
                public const string Description = @"Skills.ThrowItem.Description";
                public const string Name = @"Skills.ThrowItem.Name";
            }

            public class ThrowKnife
            {
                public const string Description = @"Skills.ThrowKnife.Description";
                public const string Name = @"Skills.ThrowKnife.Name";
            }

            public class ThrowSmokeGrenade
            {
                public const string Description = @"Skills.ThrowSmokeGrenade.Description";
                public const string Name = @"Skills.ThrowSmokeGrenade.Name";
            }

            public class ThrowStone
            {
                public const string Description = @"Skills.ThrowStone.Description";
                public const string Name = @"Skills.ThrowStone.Name";
            }

            public class TigerClaw
            {
                public const string Description = @"Skills.TigerClaw.Description";
                public const string Name = @"Skills.TigerClaw.Name";
            }

            public class TigerClaw_Run
            {
                public const string Name = @"Skills.TigerClaw_Run.Name";
            }

            public class TigerClaw_Sneak
            {
                public const string Name = @"Skills.TigerClaw_Sneak.Name";
            }

            public class Trade
            {
                public const string Description = @"Skills.Trade.Description";
                public const string Name = @"Skills.Trade.Name";
            }

            public class TrashItem
            {
                public const string Description = @"Skills.TrashItem.Description";
                public const string Name = @"Skills.TrashItem.Name";
            }

            public class TrashStack
            {
                public const string Description = @"Skills.TrashStack.Description";
                public const string Name = @"Skills.TrashStack.Name";
            }

            public class TrickShot
            {
                public const string Description = @"Skills.TrickShot.Description";
                public const string Name = @"Skills.TrickShot.Name";
            }

            public class Unarmed
            {
                public const string Name = @"Skills.Unarmed.Name";
            }

            public class Unjam
            {
                public const string Description = @"Skills.Unjam.Description";
                public const string Name = @"Skills.Unjam.Name";
            }

            public class UnloadAmmo
            {
                public const string Description = @"Skills.UnloadAmmo.Description";
                public const string Name = @"Skills.UnloadAmmo.Name";
            }

            public class UseAntibiotics
            {
                public const string Description = @"Skills.UseAntibiotics.Description";
                public const string Name = @"Skills.UseAntibiotics.Name";
            }

            public class UseBandage
            {
                public const string Description = @"Skills.UseBandage.Description";
                public const string Name = @"Skills.UseBandage.Name";
            }

            public class UseDirtyBandage
            {
                public const string Description = @"Skills.UseDirtyBandage.Description";
                public const string Name = @"Skills.UseDirtyBandage.Name";
            }

            public class UseDrugAdrenaline
            {
                public const string Description = @"Skills.UseDrugAdrenaline.Description";
                public const string Name = @"Skills.UseDrugAdrenaline.Name";
            }

            public class UseDrugAdrenalineBattle_Run
            {
                public const string Name = @"Skills.UseDrugAdrenalineBattle_Run.Name";
            }

            public class UseDrugAdrenalineBattle_Sneak
            {
                public const string Name = @"Skills.UseDrugAdrenalineBattle_Sneak.Name";
            }

            public class UseDrugBliss
            {
                public const string Description = @"Skills.UseDrugBliss.Description";
                public const string Name = @"Skills.UseDrugBliss.Name";
            }

            public class UseDrugBlissBattle_Run
            {
                public const string Name = @"Skills.UseDrugBlissBattle_Run.Name";
            }

            public class UseDrugBlissBattle_Sneak
            {
                public const string Name = @"Skills.UseDrugBlissBattle_Sneak.Name";
            }

            public class UseFirstAidKit
            {
                public const string Description = @"Skills.UseFirstAidKit.Description";
                public const string Name = @"Skills.UseFirstAidKit.Name";
            }

            public class UseMedkit
            {
                public const string Description = @"Skills.UseMedkit.Description";
                public const string Name = @"Skills.UseMedkit.Name";
            }

            public class VickyMaintainAll
            {
                public const string Description = @"Skills.VickyMaintainAll.Description";
                public const string Name = @"Skills.VickyMaintainAll.Name";
            }

            public class Whistle
            {
                public const string Description = @"Skills.Whistle.Description";
                public const string Name = @"Skills.Whistle.Name";
            }
        }

        /// <summary>
        /// Single flat id.
        /// </summary>
        public class SquadEntryUiController
        {
            public const string SendTo = @"SquadEntryUiController.SendTo";
        }

        /// <summary>
        /// Separate from StatusEffects below: its ids start with StatusEffect. and never match that
        /// group's strings. Dizzy has Description and Name; Sleeping and Suppressed carry only a
        /// Name.
        /// </summary>
        public class StatusEffect
        {
            public class Dizzy
            {
                public const string Description = @"StatusEffect.Dizzy.Description";
                public const string Name = @"StatusEffect.Dizzy.Name";
            }

            public class Sleeping
            {
                public const string Name = @"StatusEffect.Sleeping.Name";
            }

            public class Suppressed
            {
                public const string Name = @"StatusEffect.Suppressed.Name";
            }
        }

        /// <summary>
        /// Enraged and Rallied hold Description and Name, while Unconscious carries only a Name.
        /// </summary>
        public class StatusEffects
        {
            public class Enraged
            {
                public const string Description = @"StatusEffects.Enraged.Description";
                public const string Name = @"StatusEffects.Enraged.Name";
            }

            public class Rallied
            {
                public const string Description = @"StatusEffects.Rallied.Description";
                public const string Name = @"StatusEffects.Rallied.Name";
            }

            /// <summary>
            /// Distinct from ConsciuousnessState.Unconscious and Misc.MercIsUnconscious; the three
            /// are separate strings.
            /// </summary>
            public class Unconscious
            {
                public const string Name = @"StatusEffects.Unconscious.Name";
            }
        }

        /// <summary>
        /// Same structure as PS4, with MainMenu, Multiplayer and Profile classes whose ids start
        /// with Steam.
        /// </summary>
        public class Steam
        {
            public class MainMenu
            {
                public class MultiplayerCoopPanel
                {
                    public const string ShowProfile = @"Steam.MainMenu.MultiplayerCoopPanel.ShowProfile";
                }
            }

            public class Multiplayer
            {
                public const string HostDisconnected = @"Steam.Multiplayer.HostDisconnected";
                public const string NetworkDisconnected = @"Steam.Multiplayer.NetworkDisconnected";
                public const string NoMultiplayerPriviledge = @"Steam.Multiplayer.NoMultiplayerPriviledge";
                public const string NoOnlineUser = @"Steam.Multiplayer.NoOnlineUser";
            }

            public class Profile
            {
                public const string SignOut = @"Steam.Profile.SignOut";
            }
        }

        /// <summary>
        /// Two flat ids.
        /// </summary>
        public class Storage
        {
            public const string SavegameError = @"Storage.SavegameError";
            public const string StorageCreationError = @"Storage.StorageCreationError";
        }

        /// <summary>
        /// This nested class is named System, so anywhere inside LocalizationIDs a name starting
        /// with System. resolves to it rather than to the System namespace. New code inside
        /// LocalizationIDs that needs a framework type by full name must write global::System. The
        /// methods above compile because they use Type and the LINQ calls through the using
        /// directives, not System-qualified names.
        /// </summary>
        public class System
        {
            public const string LevelNotFound = @"System.LevelNotFound";
        }

        /// <summary>
        /// Nested panel classes, each holding a Text_01 and a Title id. Numbered panels run from
        /// Panel_01 to Panel_14, followed by panels with descriptive suffixes. Separate from
        /// BattleObjectives.Tutorial, with strings that start with Tutorial.Panel.
        /// </summary>
        public class Tutorial
        {
            /// <summary>
            /// The pattern for every panel: two ids per class, Text_01 and Title, each prefixed by
            /// the panel's class name.
            /// </summary>
            public class Panel_01
            {
                public const string Text_01 = @"Tutorial.Panel_01.Text_01";
                public const string Title = @"Tutorial.Panel_01.Title";
            }

            public class Panel_02
            {
                public const string Text_01 = @"Tutorial.Panel_02.Text_01";
                public const string Title = @"Tutorial.Panel_02.Title";
            }

            public class Panel_03
            {
                public const string Text_01 = @"Tutorial.Panel_03.Text_01";
                public const string Title = @"Tutorial.Panel_03.Title";
            }

            public class Panel_04
            {
                public const string Text_01 = @"Tutorial.Panel_04.Text_01";
                public const string Title = @"Tutorial.Panel_04.Title";
            }

            public class Panel_05
            {
                public const string Text_01 = @"Tutorial.Panel_05.Text_01";
                public const string Title = @"Tutorial.Panel_05.Title";
            }

            public class Panel_06
            {
                public const string Text_01 = @"Tutorial.Panel_06.Text_01";
                public const string Title = @"Tutorial.Panel_06.Title";
            }

            public class Panel_07
            {
                public const string Text_01 = @"Tutorial.Panel_07.Text_01";
                public const string Title = @"Tutorial.Panel_07.Title";
            }

            public class Panel_08
            {
                public const string Text_01 = @"Tutorial.Panel_08.Text_01";
                public const string Title = @"Tutorial.Panel_08.Title";
            }

            public class Panel_09
            {
                public const string Text_01 = @"Tutorial.Panel_09.Text_01";
                public const string Title = @"Tutorial.Panel_09.Title";
            }

            public class Panel_10
            {
                public const string Text_01 = @"Tutorial.Panel_10.Text_01";
                public const string Title = @"Tutorial.Panel_10.Title";
            }

            public class Panel_11
            {
                public const string Text_01 = @"Tutorial.Panel_11.Text_01";
                public const string Title = @"Tutorial.Panel_11.Title";
            }

            public class Panel_12
            {
                public const string Text_01 = @"Tutorial.Panel_12.Text_01";
                public const string Title = @"Tutorial.Panel_12.Title";
            }

            public class Panel_13
            {
                public const string Text_01 = @"Tutorial.Panel_13.Text_01";
                public const string Title = @"Tutorial.Panel_13.Title";
            }

            public class Panel_14
            {
                public const string Text_01 = @"Tutorial.Panel_14.Text_01";
                public const string Title = @"Tutorial.Panel_14.Title";
            }

            public class Panel_Alcohol
            {
                public const string Text_01 = @"Tutorial.Panel_Alcohol.Text_01";
                public const string Title = @"Tutorial.Panel_Alcohol.Title";
            }

            public class Panel_Awareness
            {
                public const string Text_01 = @"Tutorial.Panel_Awareness.Text_01";
                public const string Title = @"Tutorial.Panel_Awareness.Title";
            }

            public class Panel_BadKnees
            {
                public const string Text_01 = @"Tutorial.Panel_BadKnees.Text_01";
                public const string Title = @"Tutorial.Panel_BadKnees.Title";
            }

            public class Panel_Bleeding
            {
                public const string Text_01 = @"Tutorial.Panel_Bleeding.Text_01";
                public const string Title = @"Tutorial.Panel_Bleeding.Title";
            }

            public class Panel_Claustrophobia
            {
                public const string Text_01 = @"Tutorial.Panel_Claustrophobia.Text_01";
                public const string Title = @"Tutorial.Panel_Claustrophobia.Title";
            }

            public class Panel_ConcealmentCover
            {
                public const string Text_01 = @"Tutorial.Panel_ConcealmentCover.Text_01";
                public const string Title = @"Tutorial.Panel_ConcealmentCover.Title";
            }

            public class Panel_Dehydration
            {
                public const string Text_01 = @"Tutorial.Panel_Dehydration.Text_01";
                public const string Title = @"Tutorial.Panel_Dehydration.Title";
            }

            public class Panel_Drunk
            {
                public const string Text_01 = @"Tutorial.Panel_Drunk.Text_01";
                public const string Title = @"Tutorial.Panel_Drunk.Title";
            }

            public class Panel_ExitZone
            {
                public const string Text_01 = @"Tutorial.Panel_ExitZone.Text_01";
                public const string Title = @"Tutorial.Panel_ExitZone.Title";
            }

            public class Panel_HeartAttack
            {
                public const string Text_01 = @"Tutorial.Panel_HeartAttack.Text_01";
                public const string Title = @"Tutorial.Panel_HeartAttack.Title";
            }

            public class Panel_Infected
            {
                public const string Text_01 = @"Tutorial.Panel_Infected.Text_01";
                public const string Title = @"Tutorial.Panel_Infected.Title";
            }

            public class Panel_Limp
            {
                public const string Text_01 = @"Tutorial.Panel_Limp.Text_01";
                public const string Title = @"Tutorial.Panel_Limp.Title";
            }

            public class Panel_Night
            {
                public const string Text_01 = @"Tutorial.Panel_Night.Text_01";
                public const string Title = @"Tutorial.Panel_Night.Title";
            }

            public class Panel_Rage
            {
                public const string Text_01 = @"Tutorial.Panel_Rage.Text_01";
                public const string Title = @"Tutorial.Panel_Rage.Title";
            }

            public class Panel_RageLevel2
            {
                public const string Text_01 = @"Tutorial.Panel_RageLevel2.Text_01";
                public const string Title = @"Tutorial.Panel_RageLevel2.Title";
            }

            public class Panel_RemoteLoot
            {
                public const string Text_01 = @"Tutorial.Panel_RemoteLoot.Text_01";
                public const string Title = @"Tutorial.Panel_RemoteLoot.Title";
            }

            public class Panel_Shrapnel
            {
                public const string Text_01 = @"Tutorial.Panel_Shrapnel.Text_01";
                public const string Title = @"Tutorial.Panel_Shrapnel.Title";
            }

            public class Panel_WorldMap
            {
                public const string Text_01 = @"Tutorial.Panel_WorldMap.Text_01";
                public const string Title = @"Tutorial.Panel_WorldMap.Title";
            }
        }

        /// <summary>
        /// Nested classes, each with Description and Name, plus a General class holding five
        /// weapon-effect ids. Weapon.Crossbow and Ammo.Crossbow are separate strings.
        /// </summary>
        public class Weapon
        {
            public class AK47
            {
                public const string Description = @"Weapon.AK47.Description";
                public const string Name = @"Weapon.AK47.Name";
            }

            public class AK74
            {
                public const string Description = @"Weapon.AK74.Description";
                public const string Name = @"Weapon.AK74.Name";
            }

            public class AKSU
            {
                public const string Description = @"Weapon.AKSU.Description";
                public const string Name = @"Weapon.AKSU.Name";
            }

            public class AlienGun
            {
                public const string Description = @"Weapon.AlienGun.Description";
                public const string Name = @"Weapon.AlienGun.Name";
            }

            public class Barrett
            {
                public const string Description = @"Weapon.Barrett.Description";
                public const string Name = @"Weapon.Barrett.Name";
            }

            public class Beretta92
            {
                public const string Description = @"Weapon.Beretta92.Description";
                public const string Name = @"Weapon.Beretta92.Name";
            }

            public class BlissLauncher
            {
                public const string Description = @"Weapon.BlissLauncher.Description";
                public const string Name = @"Weapon.BlissLauncher.Name";
            }

            public class ColtCommando
            {
                public const string Description = @"Weapon.ColtCommando.Description";
                public const string Name = @"Weapon.ColtCommando.Name";
            }

            public class ColtPython
            {
                public const string Description = @"Weapon.ColtPython.Description";
                public const string Name = @"Weapon.ColtPython.Name";
            }

            public class Crossbow
            {
                public const string Description = @"Weapon.Crossbow.Description";
                public const string Name = @"Weapon.Crossbow.Name";
            }

            public class DesertEagle
            {
                public const string Description = @"Weapon.DesertEagle.Description";
                public const string Name = @"Weapon.DesertEagle.Name";
            }

            public class DesertEagleSilenced
            {
                public const string Description = @"Weapon.DesertEagleSilenced.Description";
                public const string Name = @"Weapon.DesertEagleSilenced.Name";
            }

            public class F2000
            {
                public const string Description = @"Weapon.F2000.Description";
                public const string Name = @"Weapon.F2000.Name";
            }

            public class FiveSeven
            {
                public const string Description = @"Weapon.FiveSeven.Description";
                public const string Name = @"Weapon.FiveSeven.Name";
            }

            public class FNMinimi
            {
                public const string Description = @"Weapon.FNMinimi.Description";
                public const string Name = @"Weapon.FNMinimi.Name";
            }

            /// <summary>
            /// Holds effect ids rather than a Description and Name pair, like the General classes
            /// under Affliction, Ammo and Item.
            /// </summary>
            public class General
            {
                public const string ArmorPiercing = @"Weapon.General.ArmorPiercing";
                public const string GrenadeLauncher = @"Weapon.General.GrenadeLauncher";
                public const string IgnoreNaturalArmor = @"Weapon.General.IgnoreNaturalArmor";
                public const string ShotgunScatter = @"Weapon.General.ShotgunScatter";
                public const string ShredArmor = @"Weapon.General.ShredArmor";
            }

            public class Glock18
            {
                public const string Description = @"Weapon.Glock18.Description";
                public const string Name = @"Weapon.Glock18.Name";
            }

            public class HK21
            {
                public const string Description = @"Weapon.HK21.Description";
                public const string Name = @"Weapon.HK21.Name";
            }

            public class HK417
            {
                public const string Description = @"Weapon.HK417.Description";
                public const string Name = @"Weapon.HK417.Name";
            }

            public class Jackhammer
            {
                public const string Description = @"Weapon.Jackhammer.Description";
                public const string Name = @"Weapon.Jackhammer.Name";
            }

            public class M1911
            {
                public const string Description = @"Weapon.M1911.Description";
                public const string Name = @"Weapon.M1911.Name";
            }

            public class M1A1
            {
                public const string Description = @"Weapon.M1A1.Description";
                public const string Name = @"Weapon.M1A1.Name";
            }

            public class M4
            {
                public const string Description = @"Weapon.M4.Description";
                public const string Name = @"Weapon.M4.Name";
            }

            public class M40
            {
                public const string Description = @"Weapon.M40.Description";
                public const string Name = @"Weapon.M40.Name";
            }

            public class Mossberg590
            {
                public const string Description = @"Weapon.Mossberg590.Description";
                public const string Name = @"Weapon.Mossberg590.Name";
            }

            public class MP133
            {
                public const string Description = @"Weapon.MP133.Description";
                public const string Name = @"Weapon.MP133.Name";
            }

            public class MP5K
            {
                public const string Description = @"Weapon.MP5K.Description";
                public const string Name = @"Weapon.MP5K.Name";
            }

            public class P90
            {
                public const string Description = @"Weapon.P90.Description";
                public const string Name = @"Weapon.P90.Name";
            }

            public class Remington
            {
                public const string Description = @"Weapon.Remington.Description";
                public const string Name = @"Weapon.Remington.Name";
            }

            public class RemingtonM870
            {
                public const string Description = @"Weapon.RemingtonM870.Description";
                public const string Name = @"Weapon.RemingtonM870.Name";
            }

            public class RPK
            {
                public const string Description = @"Weapon.RPK.Description";
                public const string Name = @"Weapon.RPK.Name";
            }

            public class SCAR
            {
                public const string Description = @"Weapon.SCAR.Description";
                public const string Name = @"Weapon.SCAR.Name";
            }

            public class SG550
            {
                public const string Description = @"Weapon.SG550.Description";
                public const string Name = @"Weapon.SG550.Name";
            }

            public class SKS
            {
                public const string Description = @"Weapon.SKS.Description";
                public const string Name = @"Weapon.SKS.Name";
            }

            public class SSG08
            {
                public const string Description = @"Weapon.SSG08.Description";
                public const string Name = @"Weapon.SSG08.Name";
            }

            public class SteyrAUG
            {
                public const string Description = @"Weapon.SteyrAUG.Description";
                public const string Name = @"Weapon.SteyrAUG.Name";
            }

            public class SuperShorty
            {
                public const string Description = @"Weapon.SuperShorty.Description";
                public const string Name = @"Weapon.SuperShorty.Name";
            }

            public class SVD
            {
                public const string Description = @"Weapon.SVD.Description";
                public const string Name = @"Weapon.SVD.Name";
            }

            public class TMP
            {
                public const string Description = @"Weapon.TMP.Description";
                public const string Name = @"Weapon.TMP.Name";
            }

            public class Vector
            {
                public const string Description = @"Weapon.Vector.Description";
                public const string Name = @"Weapon.Vector.Name";
            }

            public class VHS2
            {
                public const string Description = @"Weapon.VHS2.Description";
                public const string Name = @"Weapon.VHS2.Name";
            }
        }

        /// <summary>
        /// Same three-class shape as ArmorDurability, but its strings start with WeaponDurability.
        /// </summary>
        public class WeaponDurability
        {
            public class Broken
            {
                public const string Name = @"WeaponDurability.Broken.Name";
            }

            public class Damaged
            {
                public const string Name = @"WeaponDurability.Damaged.Name";
            }

            public class Ok
            {
                public const string Name = @"WeaponDurability.Ok.Name";
            }
        }

        /// <summary>
        /// Nested classes, each with four ids: Description, ItemText, ModificationText and Name.
        /// Compensator adds ItemText2 as a fifth.
        /// </summary>
        public class WeaponMods
        {
            public class AlienGoo
            {
                public const string Description = @"WeaponMods.AlienGoo.Description";
                public const string ItemText = @"WeaponMods.AlienGoo.ItemText";
                public const string ModificationText = @"WeaponMods.AlienGoo.ModificationText";
                public const string Name = @"WeaponMods.AlienGoo.Name";
            }

            public class ArmorPlates
            {
                public const string Description = @"WeaponMods.ArmorPlates.Description";
                public const string ItemText = @"WeaponMods.ArmorPlates.ItemText";
                public const string ModificationText = @"WeaponMods.ArmorPlates.ModificationText";
                public const string Name = @"WeaponMods.ArmorPlates.Name";
            }

            public class BigMagazine
            {
                public const string Description = @"WeaponMods.BigMagazine.Description";
                public const string ItemText = @"WeaponMods.BigMagazine.ItemText";
                public const string ModificationText = @"WeaponMods.BigMagazine.ModificationText";
                public const string Name = @"WeaponMods.BigMagazine.Name";
            }

            /// <summary>
            /// The one entry with ItemText2; code that builds member names from the common four
            /// must handle this extra id.
            /// </summary>
            public class Compensator
            {
                public const string Description = @"WeaponMods.Compensator.Description";
                public const string ItemText = @"WeaponMods.Compensator.ItemText";
                public const string ItemText2 = @"WeaponMods.Compensator.ItemText2";
                public const string ModificationText = @"WeaponMods.Compensator.ModificationText";
                public const string Name = @"WeaponMods.Compensator.Name";
            }

            public class Compound18
            {
                public const string Description = @"WeaponMods.Compound18.Description";
                public const string ItemText = @"WeaponMods.Compound18.ItemText";
                public const string ModificationText = @"WeaponMods.Compound18.ModificationText";
                public const string Name = @"WeaponMods.Compound18.Name";
            }

            public class Pouch
            {
                public const string Description = @"WeaponMods.Pouch.Description";
                public const string ItemText = @"WeaponMods.Pouch.ItemText";
                public const string ModificationText = @"WeaponMods.Pouch.ModificationText";
                public const string Name = @"WeaponMods.Pouch.Name";
            }

            public class QuickChangeMag
            {
                public const string Description = @"WeaponMods.QuickChangeMag.Description";
                public const string ItemText = @"WeaponMods.QuickChangeMag.ItemText";
                public const string ModificationText = @"WeaponMods.QuickChangeMag.ModificationText";
                public const string Name = @"WeaponMods.QuickChangeMag.Name";
            }

            public class ReflexSight
            {
                public const string Description = @"WeaponMods.ReflexSight.Description";
                public const string ItemText = @"WeaponMods.ReflexSight.ItemText";
                public const string ModificationText = @"WeaponMods.ReflexSight.ModificationText";
                public const string Name = @"WeaponMods.ReflexSight.Name";
            }

            public class Scope
            {
                public const string Description = @"WeaponMods.Scope.Description";
                public const string ItemText = @"WeaponMods.Scope.ItemText";
                public const string ModificationText = @"WeaponMods.Scope.ModificationText";
                public const string Name = @"WeaponMods.Scope.Name";
            }

            public class Silencer
            {
                public const string Description = @"WeaponMods.Silencer.Description";
                public const string ItemText = @"WeaponMods.Silencer.ItemText";
                public const string ModificationText = @"WeaponMods.Silencer.ModificationText";
                public const string Name = @"WeaponMods.Silencer.Name";
            }
        }

        /// <summary>
        /// Eight flat ids. Melee also appears as Skills.Melee, and SMG appears in
        /// Perks.Commando.Boni, each under a different prefix.
        /// </summary>
        public class WeaponType
        {
            public const string AssaultRifle = @"WeaponType.AssaultRifle";
            public const string LMG = @"WeaponType.LMG";
            public const string Melee = @"WeaponType.Melee";
            public const string Pistol = @"WeaponType.Pistol";
            public const string Shotgun = @"WeaponType.Shotgun";
            public const string SMG = @"WeaponType.SMG";
            public const string Sniper = @"WeaponType.Sniper";
            public const string Special = @"WeaponType.Special";
        }

        /// <summary>
        /// Nested classes, each with only a Name id. WorldObject.Loot and Skills.Loot, and
        /// WorldObject.FirstAidKit and Item.FirstAidKit, differ by prefix.
        /// </summary>
        public class WorldObject
        {
            public class BathingTub
            {
                public const string Name = @"WorldObject.BathingTub.Name";
            }

            public class Bookshelf
            {
                public const string Name = @"WorldObject.Bookshelf.Name";
            }

            public class Box
            {
                public const string Name = @"WorldObject.Box.Name";
            }

            public class Crate
            {
                public const string Name = @"WorldObject.Crate.Name";
            }

            public class Drawer
            {
                public const string Name = @"WorldObject.Drawer.Name";
            }

            public class DrugPackages
            {
                public const string Name = @"WorldObject.DrugPackages.Name";
            }

            public class FirstAidKit
            {
                public const string Name = @"WorldObject.FirstAidKit.Name";
            }

            public class Footlocker
            {
                public const string Name = @"WorldObject.Footlocker.Name";
            }

            public class Fridge
            {
                public const string Name = @"WorldObject.Fridge.Name";
            }

            public class Locker
            {
                public const string Name = @"WorldObject.Locker.Name";
            }

            public class Loot
            {
                public const string Name = @"WorldObject.Loot.Name";
            }

            public class Map
            {
                public const string Name = @"WorldObject.Map.Name";
            }

            public class MedicalCabinet
            {
                public const string Name = @"WorldObject.MedicalCabinet.Name";
            }

            public class MetalBarrel
            {
                public const string Name = @"WorldObject.MetalBarrel.Name";
            }

            public class MetalBox
            {
                public const string Name = @"WorldObject.MetalBox.Name";
            }

            public class PlasticContainer
            {
                public const string Name = @"WorldObject.PlasticContainer.Name";
            }

            public class Searchlight
            {
                public const string Name = @"WorldObject.Searchlight.Name";
            }

            public class UFO
            {
                public const string Name = @"WorldObject.UFO.Name";
            }

            public class WeaponCrate
            {
                public const string Name = @"WorldObject.WeaponCrate.Name";
            }

            public class Well
            {
                public const string Name = @"WorldObject.Well.Name";
            }

            public class WindowShutter
            {
                public const string Name = @"WorldObject.WindowShutter.Name";
            }
        }

        /// <summary>
        /// Same MainMenu, Multiplayer and Profile structure as PS4 and Steam, plus a VideoSetting
        /// class that no other platform group has.
        /// </summary>
        public class XboxOne
        {
            public class MainMenu
            {
                public class MultiplayerCoopPanel
                {
                    public const string ShowProfile = @"XboxOne.MainMenu.MultiplayerCoopPanel.ShowProfile";
                }
            }

            public class Multiplayer
            {
                public const string HostDisconnected = @"XboxOne.Multiplayer.HostDisconnected";
                public const string NetworkDisconnected = @"XboxOne.Multiplayer.NetworkDisconnected";
                public const string NoMultiplayerPriviledge = @"XboxOne.Multiplayer.NoMultiplayerPriviledge";
                public const string NoOnlineUser = @"XboxOne.Multiplayer.NoOnlineUser";
            }

            public class Profile
            {
                public const string SignOut = @"XboxOne.Profile.SignOut";
            }

            /// <summary>
            /// Holds three ids; TwoK and FourK follow Name, breaking alphabetical order, which has
            /// no effect on values or collection.
            /// </summary>
            public class VideoSetting
            {
                public const string Name = @"XboxOne.VideoSetting.Name";
                public const string TwoK = @"XboxOne.VideoSetting.TwoK";
                public const string FourK = @"XboxOne.VideoSetting.FourK";
            }
        }
    }
}
