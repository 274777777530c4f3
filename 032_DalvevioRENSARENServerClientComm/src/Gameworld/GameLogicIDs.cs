/*
 * Defines the game's identifier constants in nested static classes, and on first use of the outer
 * class builds one reverse map from every public int constant to a "NestedClass.Field" name. The
 * static constructor walks the public nested types by reflection and fills the shared dictionary
 * that AllIds, GetPropertyName and GetShortPropertyName read. GetLookup, GetShortNameListFor,
 * GetValueList and GetValueTypes instead reflect over whichever type the caller passes. Most int
 * groups fill their own 0x10000-wide block whose high part equals the group's entry in the private
 * Offsets class, which keeps values from different groups apart in that single map. String groups
 * are left out of it, since only int fields are registered.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    /// <summary>
    /// Reading a nested constant such as Skills.Reload compiles to its literal value and does not
    /// run the static constructor. Only touching a non-const static member of this outer class does
    /// that, for example AllIds or one of the methods.
    /// </summary>
    public static class GameLogicIDs
    {
        /// <summary>
        /// Declared on the outer class rather than in a nested type, so RecursiveInit never
        /// registers it, and GetPropertyName(Undefined) falls through to the "&lt;unkown&gt;"
        /// fallback.
        /// </summary>
        public const int Undefined = 0;

        /// <summary>
        /// Reverse map keyed by the constant's value, e.g. 0x150002 -&gt; "Skills.Reload". It is
        /// filled once by the static constructor and only read afterwards. Because all groups share
        /// it, no two public int constants anywhere in the public nested types may hold the same
        /// value.
        /// </summary>
        private static readonly Dictionary<int, string> sIntToNameLookup;

        /// <summary>
        /// Hands out the shared dictionary itself, typed only as a sequence of pairs. Enumeration
        /// order follows Dictionary's internal layout, which is not guaranteed to match declaration
        /// or numeric order, so callers who need a stable listing must sort the pairs.
        /// </summary>
        public static IEnumerable<KeyValuePair<int, string>> AllIds
        {
            get { return sIntToNameLookup; }
        }

        /// <summary>
        /// Runs once, before the first use of a non-const static member of GameLogicIDs. An
        /// exception here, such as a duplicate id hit in RecursiveInit, is wrapped in a
        /// TypeInitializationException. Every later access to the class then fails the same way, so
        /// one clashing constant disables every name lookup.
        /// </summary>
        static GameLogicIDs()
        {
            // Must come before the scan, because RecursiveInit writes straight into this field.
            // Swapping the two lines would leave the dictionary null when the first Add is called.
            sIntToNameLookup = new Dictionary<int, string>();
            // Starts at the outer type, but RecursiveInit only reads the fields of nested types,
            // so the outer class's own constants are never registered.
            RecursiveInit(typeof(GameLogicIDs));
        }

        /// <summary>
        /// Depth-first walk over type. For each public nested type it registers that type's public
        /// static int fields, then descends into the nested type's own nested types. The recursion
        /// stops at a type with no public nested types, which describes every group declared here.
        /// </summary>
        private static void RecursiveInit(Type type)
        {
            // The parameterless GetNestedTypes returns only public nested types, so the private
            // Offsets class is never scanned. Its small numbers would otherwise clash with
            // Activities: Offsets.AnimationTypeIdentifier is 1, and so is
            // Activities.AwarenessAlarmed.
            foreach (Type nestedType in type.GetNestedTypes())
            {
                // Public | Static matches const fields as well as plain static fields, but not the
                // private OFFSET markers. That exclusion matters: CoverDefinitions.OFFSET and
                // NoCover are both 0x130000, and scanning both would add the same key twice.
                foreach (FieldInfo field in nestedType.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    // Only int-typed fields are registered, so string groups such as
                    // DialogueIdentifiers, SkillTags and NamedAreas add nothing. Dictionary.Add
                    // throws on a repeated key, so a new constant that reuses 0x150002
                    // (Skills.Reload) in any other group would stop the static constructor. The
                    // stored name uses only the declaring type's simple name, giving
                    // "Skills.Reload" rather than a full type path.
                    if (field.FieldType == typeof(int))
                        sIntToNameLookup.Add((int)field.GetValue(null), string.Format("{0}.{1}", nestedType.Name, field.Name));
                }

                // Recurses after nestedType's own fields are registered. A type nested two levels
                // deep would be named by its own simple name only, without the enclosing group's
                // name in front.
                RecursiveInit(nestedType);
            }
        }

        /// <summary>
        /// Returns the "Group.Field" name of a registered value, e.g. GetPropertyName(0x290013)
        /// gives "RestingSkills.Reload". Unregistered values, such as Undefined or any private
        /// offset, give the fixed fallback text instead of throwing.
        /// </summary>
        public static string GetPropertyName(int id)
        {
            string name;
            // TryGetValue keeps a missing key from raising KeyNotFoundException, so callers may
            // pass any int, including values outside every group.
            if (sIntToNameLookup.TryGetValue(id, out name))
                return name;

            // The fallback contains no '.', so GetShortPropertyName hands it back unchanged.
            return "<unkown>";
        }

        /// <summary>
        /// Keeps only the text after the last '.', e.g. 0x150002 -&gt; "Skills.Reload" -&gt;
        /// "Reload". Short names are not unique across groups. RestingSkills.Reload (0x290013) also
        /// yields "Reload", and TargetAreas.Head and SlotIdentifiers.Head both yield "Head". A
        /// short name therefore cannot be mapped back to a single id.
        /// </summary>
        public static string GetShortPropertyName(int id)
        {
            // Goes through the shared map, so unregistered ids get the same fallback here as in
            // GetPropertyName.
            string name = GetPropertyName(id);
            // For the fallback "<unkown>", Split returns a single element and Last returns the
            // whole string again.
            if (!string.IsNullOrEmpty(name))
                return name.Split('.').Last();

            return null;
        }

        /// <summary>
        /// Builds a fresh name-to-value map for one group by reflection, separate from the shared
        /// dictionary. For example, GetLookup(typeof(ThrowStyles)) gives Low -&gt; 0x320001, Medium
        /// -&gt; 0x320002 and High -&gt; 0x320003. Every public static field of the type must hold
        /// an int. A string group such as SkillTags makes the cast throw InvalidCastException.
        /// </summary>
        public static Dictionary<string, int> GetLookup(Type type)
        {
            Dictionary<string, int> lookup = new Dictionary<string, int>();
            // Private fields such as OFFSET are skipped. AfflictionStatusValue, whose only field
            // is private, therefore yields an empty map. The indexer assignment cannot clash,
            // because field names within one type are distinct.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                lookup[field.Name] = (int)field.GetValue(null);

            // Each call returns a new dictionary, so edits by one caller do not reach later calls
            // or the shared map.
            return lookup;
        }

        /// <summary>
        /// Lazily yields the public static field names of type, for int and string groups alike.
        /// Nothing is read until the caller enumerates. GetFields does not promise declaration
        /// order, so callers that need a fixed order must sort.
        /// </summary>
        public static IEnumerable<string> GetShortNameListFor(Type type)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                yield return field.Name;
        }

        /// <summary>
        /// Lazily yields each public static field's value cast to T. The cast is an unboxing or
        /// reference conversion, so T must match the field type exactly.
        /// GetValueList&lt;int&gt;(typeof(Skills)) works, while GetValueList&lt;long&gt; on the
        /// same type, or GetValueList&lt;int&gt; on DialogueIdentifiers, throws
        /// InvalidCastException. The exception appears only when enumeration reaches the first
        /// field.
        /// </summary>
        public static IEnumerable<T> GetValueList<T>(Type type)
        {
            // Values are read at enumeration time. For the non-const public static strings in
            // DialogueIdentifiers, the current value is returned, including any reassignment made
            // since start-up, not necessarily the initializer.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                yield return (T)field.GetValue(null);
        }

        /// <summary>
        /// Lists the distinct types of a group's public static fields, which tells a caller whether
        /// GetLookup or GetValueList&lt;int&gt; can be used. typeof(Skills) gives [int].
        /// typeof(DialogueIdentifiers) gives [string], because its int OFFSET is private.
        /// typeof(AfflictionStatusValue) gives an empty array.
        /// </summary>
        public static Type[] GetValueTypes(Type type)
        {
            // Distinct keeps the first occurrence of each type, in the order GetFields returns the
            // fields.
            return type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(v => v != null)
                .Select(t => t.FieldType)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Dialogue keys stored as string paths; being strings, they never enter the shared int
        /// map. The private OFFSET 0x1E0000 is 30 * 0x10000, matching Offsets.DialogueIdentifier =
        /// 30, but no value in this group is computed from it.
        /// </summary>
        public static class DialogueIdentifiers
        {
            // offset
            private const int OFFSET = 0x1E0000;
            
            /// <summary>
            /// The first two keys name a fixed level folder and carry no "[level]" prefix, unlike
            /// the generic keys that follow.
            /// </summary>
            public const string FindFirstAlcohol = "01-09_SmallMilitaryBase/LookAt/Alcohol";
            public const string FindFirstGoodWeapons = "01-09_SmallMilitaryBase/LookAt/Weapons";
            /// <summary>
            /// Keys that begin with "[level]" contain that bracketed token literally. Nothing in
            /// GameLogicIDs replaces it, so whatever reads these keys gets the token as written.
            /// </summary>
            public const string GenericSelectedByPlayer = "[level]/MercGenerics/Selection/SelectedByPlayer";
            public const string GenericAcceptingOrder = "[level]/MercGenerics/Selection/AcceptingOrder";
            /// <summary>
            /// ShootMiss, ShootHit and ShootHitCritical differ only in their last segment. Renaming
            /// a field leaves its key unchanged, while editing a string changes the key itself.
            /// </summary>
            public const string GenericShootMiss = "[level]/MercGenerics/Attack/ShootMiss";
            public const string GenericShootHit = "[level]/MercGenerics/Attack/ShootHit";
            public const string GenericShootHitCritical = "[level]/MercGenerics/Attack/ShootHitCritical";
            public const string GenericMeleeMiss = "[level]/MercGenerics/Attack/MeleeMiss";
            public const string GenericMeleeHit = "[level]/MercGenerics/Attack/MeleeHit";
            public const string GenericKilledEnemy = "[level]/MercGenerics/Attack/KilledEnemy";
            public const string GenericKilledEnemyBlissed = "[level]/MercGenerics/Attack/KilledEnemyBlissed";
            public const string GenericKilledEnemyStealthy = "[level]/MercGenerics/Attack/KilledEnemyStealthy";
            public const string GenericKilledFinalEnemy = "[level]/MercGenerics/Attack/KilledFinalEnemy";
            /// <summary>
            /// The path segment is GoIntoOverwatch, which is worded differently from the field
            /// name.
            /// </summary>
            public const string GenericGoingIntoOverwatch = "[level]/MercGenerics/Attack/GoIntoOverwatch";
            public const string GenericEnemyInOverwatch = "[level]/MercGenerics/Attack/EnemyInOverwatch";
            public const string GenericLowOnAmmo = "[level]/MercGenerics/Attack/LowOnAmmo";
            public const string GenericOutOfAmmo = "[level]/MercGenerics/Attack/OutOfAmmo";
            public const string GenericWeaponJammed = "[level]/MercGenerics/Attack/WeaponJammed";	
            public const string GenericWeaponUnJammed = "[level]/MercGenerics/Attack/WeaponUnJammed";	
            /// <summary>
            /// Although it is grouped with the merc attack keys and named Generic, this value
            /// points under EnemyGenerics/ReactTo and has no "[level]" prefix.
            /// </summary>
            public const string GenericAttackedWithSpoon = "EnemyGenerics/ReactTo/AttackedWithSpoon";

            public const string GenericBeingHit = "[level]/MercGenerics/BeingAttacked/BeingHit";
            public const string GenericBeingMissed = "[level]/MercGenerics/BeingAttacked/BeingMissed";
            public const string GenericArmorLevelDecreased = "[level]/MercGenerics/BeingAttacked/ArmorLevelDecreased";
            public const string GenericRetaliate = "[level]/MercGenerics/BeingAttacked/Retaliate";
            
            public const string GenericInfected = "[level]/MercGenerics/StatusEffect/Infected";
            public const string GenericInfectedGotWorse = "[level]/MercGenerics/StatusEffect/InfectedGotWorse";
            public const string GenericInfectedStopped = "[level]/MercGenerics/StatusEffect/InfectedStopped";
            public const string GenericBleedingStarted = "[level]/MercGenerics/StatusEffect/BleedingStarted";
            public const string GenericBleedingGotWorse = "[level]/MercGenerics/StatusEffect/BleedingGotWorse";
            public const string GenericBleedingStopped = "[level]/MercGenerics/StatusEffect/BleedingStopped";
            public const string GenericDehydratedStarted = "[level]/MercGenerics/StatusEffect/DehydratedStarted";
            public const string GenericDehydratedGotWorse = "[level]/MercGenerics/StatusEffect/DehydratedGotWorse";
            public const string GenericDehydratedStopped = "[level]/MercGenerics/StatusEffect/DehydratedStopped";
            public const string GenericShrapnelStarted = "[level]/MercGenerics/StatusEffect/ShrapnelStarted";
            public const string GenericShrapnelStopped = "[level]/MercGenerics/StatusEffect/ShrapnelStopped";
            public const string GenericAddictionAlcoholStarted = "[level]/MercGenerics/StatusEffect/AddictionAlcoholStarted";
            public const string GenericAddictionAlcoholStopped = "[level]/MercGenerics/StatusEffect/AddictionAlcoholStopped";
            public const string GenericLimpStarted = "[level]/MercGenerics/StatusEffect/LimpStarted";
            public const string GenericLimpStopped = "[level]/MercGenerics/StatusEffect/LimpStopped";
            public const string GenericDizzyStarted = "[level]/MercGenerics/StatusEffect/DizzyStarted";
            public const string GenericDizzyStopped = "[level]/MercGenerics/StatusEffect/DizzyStopped";
            public const string GenericGetDrunk = "[level]/MercGenerics/StatusEffect/GetDrunk";
            public const string GenericSoberUp = "[level]/MercGenerics/StatusEffect/SoberUp";
            public const string GenericVomitFromAlcohol = "[level]/MercGenerics/StatusEffect/VomitFromAlcohol";
            public const string GenericDrinkAlcoholWhileAlreadyDrunk = "[level]/MercGenerics/StatusEffect/DrinkAlcoholWhileAlreadyDrunk";
            public const string GenericRallied = "[level]/MercGenerics/StatusEffect/Rallied";
            public const string GenericClaustrophobicFreaked = "[level]/MercGenerics/StatusEffect/ClaustrophobicFreaked";
            public const string GenericClaustrophobicCool = "[level]/MercGenerics/StatusEffect/ClaustrophobicCool";

            public const string GenericLowOnHP = "[level]/MercGenerics/Health/LowOnHP";
            public const string GenericEpisode = "[level]/MercGenerics/Health/Episode";
            public const string GenericGainRageLevel = "[level]/MercGenerics/Health/GainRage";
            /// <summary>
            /// The path segments GainRage and LoseRage stand for the fields named ...RageLevel; the
            /// field wording and the path wording differ.
            /// </summary>
            public const string GenericLoseRageLevel = "[level]/MercGenerics/Health/LoseRage";
            /// <summary>
            /// The stored path ends in a segment that is unrelated to the field name. Anything that
            /// matches on the key sees the string value, never the identifier.
            /// </summary>
            public const string GenericFallDamage = "[level]/MercGenerics/Health/IvanKnees";
            public const string GenericStrokeIndication = "[level]/MercGenerics/Health/StrokeIndication";
            public const string GenericStroke = "[level]/MercGenerics/Health/Stroke";

            public const string GenericDetectEnemy = "[level]/MercGenerics/Awareness/DetectEnemy";
            public const string GenericDetectFirstEnemy = "[level]/MercGenerics/Awareness/DetectFirstEnemy";
            /// <summary>
            /// The path segment RavenSeesCivilianKilled is worded differently from the field name.
            /// </summary>
            public const string GenericRavenWitnessCivilianDeath = "[level]/MercGenerics/Awareness/RavenSeesCivilianKilled";	

            public const string GenericDisarm = "[level]/MercGenerics/CombatSkills/Disarm";
            public const string GenericDisarmFailed = "[level]/MercGenerics/CombatSkills/DisarmFailed";	
            public const string GenericFidelOverkillTriggered = "[level]/MercGenerics/CombatSkills/FidelOverkillTriggered";
            public const string GenericThrowedItemOnRoof = "[level]/MercGenerics/CombatSkills/ThrowedItemOnRoof";		
            public const string GenericBackOff = "[level]/MercGenerics/CombatSkills/BackOff";
            public const string GenericWhistle = "[level]/MercGenerics/CombatSkills/Whistle";	
            
            public const string GenericHeroSkillKiShout = "[level]/MercGenerics/HeroSkill/KiShout";
            public const string GenericHeroSkillInsult = "[level]/MercGenerics/HeroSkill/Insult";
            public const string GenericHeroSkillLeadership = "[level]/MercGenerics/HeroSkill/Leadership";
            public const string GenericHeroSkillTaunt = "[level]/MercGenerics/HeroSkill/Taunt";

            /// <summary>
            /// SuppressFinished sits in the HeroSkill folder, like the four keys above it.
            /// </summary>
            public const string GenericHeroSkillSuppressFinished = "[level]/MercGenerics/HeroSkill/SuppressFinished";


            /// <summary>
            /// The GenericSkills* keys live under the CombatSkills folder next to Disarm and
            /// Whistle. The cleaning, crafting and repair keys below use the RestingSkills folder
            /// instead.
            /// </summary>
            public const string GenericSkillsPickLock = "[level]/MercGenerics/CombatSkills/PickLock";
            public const string GenericSkillsLockPicked = "[level]/MercGenerics/CombatSkills/LockPicked";
            public const string GenericSkillsCutFence = "[level]/MercGenerics/CombatSkills/CutFence";
            public const string GenericSkillsPlaceMine = "[level]/MercGenerics/CombatSkills/PlaceMine";
            public const string GenericCleanDirtyBandages = "[level]/MercGenerics/RestingSkills/CleanBandages";
            public const string GenericCraftArmorImprovement = "[level]/MercGenerics/RestingSkills/CraftArmorImprovement";
            public const string GenericCraftSilencer = "[level]/MercGenerics/RestingSkills/CraftSilencer";	
            public const string GenericRepairArmor = "[level]/MercGenerics/RestingSkills/RepairArmor";
            public const string GenericRepairWeapon = "[level]/MercGenerics/RestingSkills/RepairWeapon";
            public const string GenericUseDrQMedkit = "[level]/MercGenerics/RestingSkills/UseDrQMedkit";		
            public const string GenericVickiRepairAllItems = "[level]/MercGenerics/RestingSkills/VickiRepairAllItems";	
            public const string GenericFidelCraftExplosive = "[level]/MercGenerics/RestingSkills/FidelCraftExplosive";
            public const string GenericRestingExplore = "[level]/MercGenerics/RestingSkills/Explore";

            /// <summary>
            /// These two keys use a third folder, SharedSkills, separate from both CombatSkills and
            /// RestingSkills.
            /// </summary>
            public const string GenericUseDirtyBandages = "[level]/MercGenerics/SharedSkills/UseDirtyBandages";
            public const string GenericDrinkDirtyWater = "[level]/MercGenerics/SharedSkills/DrinkDirtyWater";
            
            public const string GenericInventoryCannotEquip = "[level]/MercGenerics/Inventory/CannotEquip";
			public const string GenericInventoryCannotDo = "[level]/MercGenerics/Inventory/CannotDo";


			/// <summary>
			/// World-map keys start at WorldMap/ without the "[level]" prefix. The last segment,
			/// EnemyOnMyNode, is worded differently from the field name.
			/// </summary>
			public const string WorldMapMercsScoutedEnemy = "WorldMap/Events/EnemyOnMyNode";


            /// <summary>
            /// Only two segments: the level token followed directly by LevelStart, with no generics
            /// folder in between.
            /// </summary>
            public const string SceneStart = "[level]/LevelStart";
			
            /// <summary>
            /// Enemy-side keys are stored under EnemyGenerics. For the ...Merc fields just below,
            /// the segments read SpotNewEnemy and RediscoverEnemy, so field wording and path
            /// wording diverge here as well.
            /// </summary>
            public const string CombatNPCSpotEnemy = "[level]/EnemyGenerics/Awareness/SpotEnemy";
			public const string CombatNPCSpotEnemyFar = "[level]/EnemyGenerics/Awareness/SpotEnemyFar";
            public const string CombatNPCSpotNewMerc = "[level]/EnemyGenerics/Awareness/SpotNewEnemy";
            public const string CombatNPCRediscoverMerc = "[level]/EnemyGenerics/Awareness/RediscoverEnemy";
            public const string CombatNPCHeardSomething = "[level]/EnemyGenerics/Awareness/HeardSomething";
            public const string CombatNPCSearchEmptyPoI = "[level]/EnemyGenerics/Awareness/SearchEmptyPoI";
            public const string CombatNPCSearchEmptyLKP = "[level]/EnemyGenerics/Awareness/SearchEmptyLKP";
            public const string CombatNPCCorpseSpotted = "[level]/EnemyGenerics/Awareness/CorpseSpotted";
            public const string CombatNPCWitnessDeath = "[level]/EnemyGenerics/Awareness/WitnessDeath";
			/// <summary>
			/// The value ends in SpotAlarmedCivilian, which bears no relation to the field name's
			/// wording.
			/// </summary>
			public const string CombatNPCWhatsWrongWithYou = "[level]/EnemyGenerics/Awareness/SpotAlarmedCivilian";
            public const string CombatNPCSpotSmoke = "[level]/EnemyGenerics/Awareness/SpotSmoke";
            public const string CombatNPCSpotBlissGas = "[level]/EnemyGenerics/Awareness/SpotBlissGas";
            public const string CombatNPCSpotCutFence = "[level]/EnemyGenerics/Awareness/SpotCutFence";
            public const string CombatNPCSuspectsCutFence = "[level]/EnemyGenerics/Awareness/SuspectsCutFence";
            /// <summary>
            /// Named Generic, but stored under EnemyGenerics/Awareness with the NPC awareness keys.
            /// </summary>
            public const string GenericReactToShout = "[level]/EnemyGenerics/Awareness/ReactToShout";
            
            public const string CombatNPCNoLongerSuspicious = "[level]/EnemyGenerics/StateChange/NoLongerSuspicious";
            public const string CombatNPCNoLongerAlarmed = "[level]/EnemyGenerics/StateChange/NoLongerAlarmed";
            public const string CombatNPCNoLongerPacified = "[level]/EnemyGenerics/StateChange/NoLongerPacified";
            public const string CombatNPCSurrender = "[level]/EnemyGenerics/StateChange/Surrender";
            public const string CombatNPCGoingMelee = "[level]/EnemyGenerics/StateChange/GoingMelee";
            public const string CombatNPCDeathCry = "[level]/EnemyGenerics/StateChange/DeathCry";
            public const string CombatNPCDeathCryMuffled = "[level]/EnemyGenerics/StateChange/DeathCryMuffled";

            public const string CombatNPCRallying = "[level]/EnemyGenerics/Skills/Rallying";
            public const string CombatNPCBeingRallied = "[level]/EnemyGenerics/Skills/BeingRallied";

            public const string CombatNPCCallReinforcements = "[level]/EnemyGenerics/CallingIn/CallReinforcements";
            public const string CombatNPCReinforcementsArrive = "[level]/EnemyGenerics/CallingIn/ReinforcementsArrive";

            /// <summary>
            /// The CallingIn_* keys share the CallingIn folder with the reinforcement keys above.
            /// CallingIn_Snitch ("SnitchReported") and CombatNPCSnitch ("SnitchReports") are two
            /// distinct keys that differ only in one word ending.
            /// </summary>
            public const string CombatNPCCallingIn_Intruder = "[level]/EnemyGenerics/CallingIn/SeenIntruder";
            public const string CombatNPCCallingIn_Corpse = "[level]/EnemyGenerics/CallingIn/SeenCorpse";
            public const string CombatNPCCallingIn_Snitch = "[level]/EnemyGenerics/CallingIn/SnitchReported";
            public const string CombatNPCCallingIn_Damage = "[level]/EnemyGenerics/CallingIn/TakenDamage";
			public const string CombatNPCCallingIn_Shots = "[level]/EnemyGenerics/CallingIn/HeardShots";
            public const string CombatNPCCallingIn_Explosion = "[level]/EnemyGenerics/CallingIn/HeardExplosion";
            public const string CombatNPCCallingIn_Smoke = "[level]/EnemyGenerics/CallingIn/SeenSmoke";
            public const string CombatNPCCallingIn_Bliss = "[level]/EnemyGenerics/CallingIn/SeenBliss";
            public const string CombatNPCSnitch = "[level]/EnemyGenerics/CallingIn/SnitchReports";
            public const string CombatNPCCallingIn_CutFence = "[level]/EnemyGenerics/CallingIn/SeenCutFence";
            public const string CombatNPCReportLocation = "[level]/EnemyGenerics/CallingIn/ReportLocation";
            /// <summary>
            /// Despite the CallingIn_ prefix, this value lives in the ReactTo folder.
            /// </summary>
            public const string CombatNPCCallingIn_CommanderDead = "[level]/EnemyGenerics/ReactTo/CommanderDead";
			
			public const string CombatNPCBeingTaunted = "[level]/EnemyGenerics/ReactTo/Taunt";

			/// <summary>
			/// Civilian keys are stored under EnemyGenerics/Awareness. CivilianSpotsMerc here is a
			/// string key; it is unrelated in type and value to Activities.CivilianSpotsMerc, which
			/// is 44.
			/// </summary>
			public const string CivilianSpotsMerc = "[level]/EnemyGenerics/Awareness/CivilianSpotsMerc";
			public const string CivilianGettingNervous = "[level]/EnemyGenerics/Awareness/CivilianGettingNervous";
			public const string CivilianPanicking = "[level]/EnemyGenerics/Awareness/CivilianPanicking";
			
			/// <summary>
			/// The first six commander keys use "[level]/Commander/...", while the ReactTo*, radio
			/// and phase keys further down use "[level]/EnemyGenerics/Commander/...". The two sets
			/// therefore resolve to different folders.
			/// </summary>
			public const string CombatCommanderAlertMap = "[level]/Commander/AlertMap";
			public const string CombatCommanderCustom = "[level]/Commander/Custom";
			public const string CombatCommanderCheckStatus = "[level]/Commander/CheckStatus";
			public const string CombatCommanderCallForReinforcements = "[level]/Commander/CallForReinforcements";
			public const string CombatCommanderReinforcementsArrived = "[level]/Commander/ReinforcementsArrived";
			public const string CombatCommanderSoreLoser = "[level]/Commander/SoreLoser";
			public const string CombatCommanderReactToNoise = "[level]/EnemyGenerics/Commander/ReactToNoise";
            public const string CombatCommanderReactToSmoke = "[level]/EnemyGenerics/Commander/ReactToSmoke";
            public const string CombatCommanderReactToCutFence = "[level]/EnemyGenerics/Commander/ReactToCutFence";
			public const string CombatCommanderReactToCorpseSpotted = "[level]/EnemyGenerics/Commander/ReactToCorpseSpotted";
			public const string CombatCommanderReactToSnitchedTo = "[level]/EnemyGenerics/Commander/ReactToSnitchedTo";
			public const string CombatCommanderReactToDamageTaken = "[level]/EnemyGenerics/Commander/ReactToDamageTaken";
            public const string CombatCommanderReactToBliss = "[level]/EnemyGenerics/Commander/ReactToBliss";
            public const string CombatCommanderReactToExplosion = "[level]/EnemyGenerics/Commander/ReactToExplosion";
            public const string CombatCommanderReactToEnemySpotted = "[level]/EnemyGenerics/Commander/ReactToEnemySpotted";

            public const string CombatCommanderRadioUsed = "[level]/EnemyGenerics/Commander/RadioUsed";
            /// <summary>
            /// PhaseOne to PhaseThree are three separate string keys; nothing here relates them by
            /// number.
            /// </summary>
            public const string CombatCommanderPhaseOne = "[level]/EnemyGenerics/Commander/PhaseOne";
            public const string CombatCommanderPhaseTwo = "[level]/EnemyGenerics/Commander/PhaseTwo";
            public const string CombatCommanderPhaseThree = "[level]/EnemyGenerics/Commander/PhaseThree";
			
			/// <summary>
			/// The radio tower keys use the Examine and Custom folders rather than MercGenerics or
			/// EnemyGenerics.
			/// </summary>
			public const string RadioTowerExamineRadio = "[level]/Examine/Radio";
			public const string RadioTowerCallingAIM = "[level]/Custom/CallingAIM";
			public const string RadioTowerAfterCallingAIM = "[level]/Custom/AfterCallingAIM";

			/// <summary>
			/// Both LastMerc keys are world-map events. The value segment MercArrived is worded
			/// differently from the field name LastMercArrives.
			/// </summary>
			public const string LastMercArrives = "WorldMap/Events/MercArrived";
			public const string LastMercGreeting = "WorldMap/Events/LastMercGreeting";

			/// <summary>
			/// The rebel call keys sit under WorldMap/RebelCalls. The last one's segment is
			/// SuccessfulIntercept, while its field is spelled ...Sucessful.
			/// </summary>
			public const string RebelCallAlvita = "WorldMap/RebelCalls/CallAlvita";
			public const string RebelCallSupport = "WorldMap/RebelCalls/CallSupport";
			public const string RebelCallIntercept = "WorldMap/RebelCalls/CallIntercept";
			public const string RebelCallInterceptSucessful = "WorldMap/RebelCalls/SuccessfulIntercept";

            /// <summary>
            /// Mission-won keys name a level folder with a numeric prefix, but the prefixes are not
            /// unique. 01-07 appears for both the SmallMilitaryCamp and Reservoir folders, and
            /// 02-02 for both FidelsHideout and Prison. Only the full string identifies a key.
            /// </summary>
            public const string NodeFryingPan_MissionWon = "WorldMap/01-02_FryingPan/MissionWon";
            public const string NodeAidStation_MissionWon = "WorldMap/01-05_AidStation/MissionWon";
            public const string NodeRoadFork_MissionWon = "WorldMap/01-08_RoadFork/MissionWon";
            public const string NodeHomingBeacon_MissionWon = "WorldMap/01-04_HomingBeacon/MissionWon";
            /// <summary>
            /// This folder carries the prefix 02-01 even though the key is listed among the area-1
            /// nodes.
            /// </summary>
            public const string NodeBlissCollection_MissionWon= "WorldMap/02-01_BlissCollection/MissionWon";
            public const string NodeTutorialGuardBase_MissionWon = "WorldMap/01-07_SmallMilitaryCamp/MissionWon";
            public const string NodeBridge_MissionWon = "WorldMap/01-06_TheBridge/MissionWon";


            //Prologue
            public static string CrewCommentsArea1 = "WorldMap/Nodes/Phase1CrewComments";

			/// <summary>
			/// Parallel in name to CampaignStatusValues.WorldMapStory_ConvoyReachedPrison, but one
			/// is a string key and the other an int id. Nothing here links the two.
			/// </summary>
			public const string Worldmap_ConvoyReachedPrison = "WorldMap/Worldmap_ConvoyReachedPrison";
			
			// Area2
			public static string CrewCommentsArea2 = "WorldMap/Nodes/Phase2CrewComments";
			/// <summary>
			/// The FidelHintA key points at EnterArea2 and the FidelHintB key at FidelHint2; the
			/// A/B naming does not appear in the paths.
			/// </summary>
			public const string NodeFidelHintA_NodeEnter = "WorldMap/Nodes/EnterArea2";
			public const string NodeFidelHintB_NodeEnter = "WorldMap/Nodes/FidelHint2";
			public const string NodeFidelsHideout_MissionWon = "WorldMap/02-02_FidelsHideout/MissionWon";
            /// <summary>
            /// Shares the 02-02 folder prefix with NodeFidelsHideout_MissionWon.
            /// </summary>
            public const string NodePrison_MissionWon = "WorldMap/02-02_Prison/MissionWon";
            public const string NodeReservoir_MissionWon = "WorldMap/01-07_Reservoir/MissionWon";
			public const string NodeGuardBase_MissionWon = "WorldMap/02-07_GuardBase/MissionWon";
			public const string NodeRadioTower_MissionWon = "WorldMap/02-03_RadioTower/MissionWon";
			public const string NodeRebelHideout_MissionWon = "WorldMap/02-06_RebelHideout/MissionWon";

			public const string Worldmap_UnlockRadioTower = "WorldMap/Unlocks/UnlockRadioTower";
			public const string Worldmap_FallbackUnlockFidelsHideout = "WorldMap/Unlocks/FallbackUnlockFidelsHideout";
			/// <summary>
			/// A plain public static field rather than a const. It can be reassigned at runtime, it
			/// is not a compile-time constant (so it cannot be used as a switch case label or an
			/// attribute argument), and GetValueList returns its current value. It also lacks the
			/// "[level]" prefix that the other MercGenerics keys carry.
			/// </summary>
			public static string GenericGetOutOfTortureBed = "MercGenerics/Misc/GetUpFromTortureBed";

            /// <summary>
            /// Also a mutable static string rather than a const, with the same limits as
            /// GenericGetOutOfTortureBed.
            /// </summary>
            public static string VillageSOS = "WorldMap/Nodes/VillageSOS";
            
			// Area3
            public const string Worldmap_Area3Enter = "WorldMap/Nodes/EnterArea3";

			/// <summary>
			/// Area2Patrols is declared under the area-3 heading, though its name refers to area 2.
			/// </summary>
			public const string Worldmap_Area2Patrols = "WorldMap/Nodes/Area2Patrols";
			
			public const string Worldmap_UnlockBlissedVillage = "WorldMap/Worldmap_UnlockBlissedVillage";
			/// <summary>
			/// Ends in MissionEnd rather than MissionWon, unlike the other Node*_MissionWon keys.
			/// </summary>
			public const string NodeBlissedVillage_MissionWon="WorldMap/03-04_BlissedVillage/MissionEnd";
			public const string NodeHarbor_MissionWon ="WorldMap/03-02_Harbor/MissionWon";
			public static string HarborUnlocked = "WorldMap/Unlocks/HarborUnlocked";
			/// <summary>
			/// The folder prefix uses an underscore (03_01) where the other keys use a hyphen.
			/// String comparison treats these as different paths.
			/// </summary>
			public const string NodeBlackMercBase_MissionWon = "WorldMap/03_01_BlackMercBase/MissionWon";
			public const string NodeResearchLab_MissionWon = "WorldMap/03-03_ResearchLab/MissionWon";
			public const string WorldMap_Area3BaseUnlocked = "WorldMap/Unlocks/Area3BaseUnlocked";
			/// <summary>
			/// AnotherConvoyLaunched and the three patrol keys below are mutable static strings,
			/// not consts, so their values can change at runtime.
			/// </summary>
			public static string AnotherConvoyLaunched = "WorldMap/Events/ConvoyLaunched";
			
			public static string AllPatrolsDeployed = "WorldMap/Events/AllPatrolsDeployed";
			public static string SomePatrolsDeployed = "WorldMap/Events/SomePatrolsDeployed";
			public static string FirstPatrolDeployed = "WorldMap/Events/FirstPatrolDeployed";

            /// <summary>
            /// The level result keys sit under MercGenerics/Misc without the "[level]" prefix.
            /// </summary>
            public const string GenericLevelWon = "MercGenerics/Misc/LevelWon";
            public const string GenericLevelLost = "MercGenerics/Misc/LevelLost";
        }

        /// <summary>
        /// Declared as a non-static class, so it can be instantiated, but it still counts as a
        /// public nested type and its two ints are registered. The private OFFSET equals NoCover
        /// (0x130000), which works only because the scan skips private fields. 0x130000 is 19 *
        /// 0x10000, matching Offsets.Cover.
        /// </summary>
        public class CoverDefinitions
        {
            // offset
            private const int OFFSET = 0x130000;

            public const int NoCover = 0x130000;
            public const int Cover = 0x130001;
        }

        /// <summary>
        /// Same layout as CoverDefinitions, one block higher: 0x140000 = 20 * 0x10000, with the
        /// first public value equal to the private offset.
        /// </summary>
        public class Concealment
        {
            private const int OFFSET = 0x140000;

            public const int NoConcealment = 0x140000;
            public const int Concealed = 0x140001;
        }

        /// <summary>
        /// Team ids run from 0x250000 to 0x250003. AIM equals the private offset, and 0x25 = 37
        /// matches Offsets.Factions.
        /// </summary>
        public class Factions
        {
            // offset
            private const int OFFSET = 0x250000;

            public const int AIM = 0x250000;
            public const int AntillianSecurityDefenseForce = 0x250001;
            public const int Rebels = 0x250002;
            public const int Other = 0x250003;
        }		
		
		/// <summary>
		/// Objective states count up from the block start: Invisible = 0x310000 (49 * 0x10000),
		/// then Active, AlmostComplete, Complete and Failed at +1 to +4.
		/// </summary>
		public class BattleObjectiveStates
        {
			private const int Offset = 0x310000;
			public const int Invisible = 0x310000;
			public const int Active = 0x310001;
			public const int AlmostComplete = 0x310002;
			public const int Complete = 0x310003;
			public const int Failed = 0x310004;
		}

        /// <summary>
        /// Goals start at +1 above 0x1B0000 (27 * 0x10000) and run without gaps to
        /// BurnRemainingActions at +0x1D (29). The test goals sit apart at +0x33 to +0x37 (51 to
        /// 55).
        /// </summary>
        public static class AIGoals
        {
            private const int Offset = 0x1B0000;

            public const int HealSelf = 0x1B0001;
            public const int ReduceBoredom = 0x1B0002;
            public const int AlertTeamOrAuthority = 0x1B0003;

            public const int EngageEnemyFromCover = 0x1B0004;
            public const int FindEnemy = 0x1B0005;
            public const int IdleRoam = 0x1B0006;
            public const int IdleStationary = 0x1B0007;
            public const int GuardDuty = 0x1B0008;
            /// <summary>
            /// Still a public int, so it is registered and keeps 0x1B0009 occupied. Giving that
            /// value to a constant in any other group would make the static constructor throw.
            /// </summary>
            public const int UNUSED_GAG = 0x1B0009;
            public const int LookoutAtGuardPoint = 0x1B000A;
            public const int Patrol = 0x1B000B;
            public const int SoldierPanic = 0x1B000C;
            public const int CivilianPanic = 0x1B000D;
            public const int MoveToAoI = 0x1B000E;
			public const int EngageEnemyMoving = 0x1B000F;
			public const int DefendArea = 0x1B0010;
			public const int InvestigatePointsOfInterest = 0x1B0011;
			public const int CalmDownFromSuspicious = 0x1B0012;
			public const int CalmDownFromAlarmed = 0x1B0013;
			public const int RecoverFromPacified = 0x1B0014;
			public const int PatrolSuspicious = 0x1B0015;
			public const int FindEnemyAgressively = 0x1B0016;
			public const int CallReinforcements = 0x1B0017;
			public const int LookAtLastSuspiciousPosition = 0x1B0018;
			public const int StopBleedingSelf = 0x1B0019;
			public const int InjectBlissSelf = 0x1B001A;
			public const int ThrowSmokeGrenades = 0x1B001B;
			public const int ForcePatrol = 0x1B001C;
			public const int BurnRemainingActions = 0x1B001D;

            /// <summary>
            /// TestGoal1 to TestGoal5 occupy 0x1B0033 to 0x1B0037. No constant in this group uses
            /// 0x1B001E to 0x1B0032.
            /// </summary>
            public const int TestGoal1 = 0x1B0033;
            public const int TestGoal2 = 0x1B0034;
            public const int TestGoal3 = 0x1B0035;
            public const int TestGoal4 = 0x1B0036;
            public const int TestGoal5 = 0x1B0037;
        }
		
        /// <summary>
        /// Activities use plain decimal numbers with a zero offset (Offsets.Activity = 0) rather
        /// than a shifted block. They form runs: 1 to 75, then 300s, 350s, 400s, 500s and 600s, two
        /// single values at 30105 and 50000, a 90000-based run, and 99960 to 99999. A new activity
        /// has to avoid every value already listed in all of these runs.
        /// </summary>
        public static class Activities
        {
            private const int OFFSET = 0;
                        
            /// <summary>
            /// Awareness activities take 1 to 3, while AwarenessPacified is 23, so the four
            /// awareness ids are not contiguous.
            /// </summary>
            public const int AwarenessAlarmed = 1;
            public const int AwarenessSuspicious = 2;
            public const int AwarenessUnaware = 3;
			
			public const int MakeSprintNoise = 5;
			public const int ReactToLocalNoiseSuspicious = 6;
			public const int ReactToGlobalNoise = 7;
			public const int IncreaseSuspicionLevel = 8;
			
            public const int LootNode = 10;

            public const int WorldMapTick = 11;
			
			public const int DioramaStart = 12;
			public const int DioramaComment = 13;
			
            public const int ChangeAwareness = 14;
			public const int HitBack = 15;
			
			public const int MeleeOverwatch = 16;

            /// <summary>
            /// EndAgentTurnActive and EndAgentTurnPassive are 19 and 20; EndTeamTurn is a separate
            /// id, 38.
            /// </summary>
            public const int EndAgentTurnActive = 19;
            public const int EndAgentTurnPassive = 20;
            
            public const int DespawnSelf = 21;

			public const int PlayerMove = 22;
            public const int AwarenessPacified = 23;
			
			public const int PanicActivity = 24;

            public const int MineExplosion = 25;
            public const int Explosion = 26;
            public const int SetUpTimeBomb = 27;
			
			public const int SetStanceProne = 28;
			public const int SetStanceCombat = 29;
			public const int MercReactToLocalNoise = 30;
			
			public const int EnemySpotted = 31;
			public const int CorpseSpottedAndBecomeSuspicious = 32;
			public const int CorpseSpottedAndBecomeAlarmed = 33;
			public const int MercReactToSpottedEnemy = 34;
            
			public const int PlayerCrawl = 35;
			public const int ReactToSpottedMerc = 36;
			public const int CivilianReactToSpottedMerc = 37;
			public const int EndTeamTurn = 38;
			
			public const int TryAdaptAwareness = 40;
			public const int ReactToLocalNoise = 41;
			public const int ReactToLookAtObject = 42;
			public const int CivilianFreakout = 43;
			public const int CivilianSpotsMerc = 44;
			public const int WitnessDeathAndBecomeAlarmed = 45;
			public const int NPCReactToExplosion = 46;
			public const int JumpDownFromGreatHeight = 47;
			public const int UnequipItem = 48;
			public const int DestroyInventoryItem = 49;
			public const int GetUpFromFallenStance = 50;
			public const int SmokeSpotted = 51;
			public const int BlissGasSpotted = 52;
			public const int LegshotFallDown = 53;
			public const int EnterBlissGas = 54;
			public const int RavenWitnessedCivilianDeath = 55;
			/// <summary>
			/// FarAppearingEnemy jumps to 60. No activity here takes 56 to 59, and RestoreRebel
			/// resumes at 61.
			/// </summary>
			public const int FarAppearingEnemy = 60;

			public const int RestoreRebel = 61;
			public const int GreenSoldierWitnessedDeath = 62;
			public const int EndResting = 63;
			public const int StartResting = 64;
			public const int DisappearingDeathReaction = 65;
			public const int CutFenceSpotted = 66;
			
			public const int EndOverwatch = 67;

			public const int PlayerGotoCombatStance = 68;
			public const int PlayerGotoProneStance = 69;

			public const int RetaliateInitialization = 70;
			
			public const int Stroke = 71;
			
			public const int StartFirstTurn = 72;

			public const int LeaveSideStepping = 73;
			public const int ExitOverwatch = 74;
			public const int ReactToLocalShoutSuspicious = 75;
			
            /// <summary>
            /// Inventory activities start a new decimal run at 300 and continue to 307.
            /// </summary>
            public const int MoveItemFromSlotToSlot = 300;
            public const int TryToMergeStacksOrSwapItems = 301;
            public const int MoveItemFromEntityToEntity = 302;
            public const int SwapItems = 303;
            public const int AddItemToSlot = 304;
            public const int RemoveItem = 305;
            public const int SpawnItemFromInventory = 306;
			public const int SpawnExecutingEntityWorldObject = 307;

            /// <summary>
            /// Mode switches at 350, equip actions at 400, shock toggles at 500 and world-map
            /// movement at 600 each start a fresh round number, leaving the values between runs
            /// unassigned.
            /// </summary>
            public const int ChangeEntityControllComponentPlayerId = 350;
            public const int ReturnToWorldMapId = 351;
            public const int SwitchToRestingId = 352;
            
            public const int EquipPreviousWeapon = 400;
            public const int EquipNextWeapon = 401;
            public const int DeselectCurrentItem = 402;
            public const int SetDecoyItem = 403;
            public const int EquipItemActivity = 404;
            
            public const int SetShockActivities = 500;
            public const int ResetShockActivities = 501;
			
			public const int WorldMapMoveToNode = 600;
			public const int WorldMapFlyToNode = 601;


            /// <summary>
            /// Two stand-alone values outside every run: 30105 and 50000.
            /// </summary>
            public const int MeleeStimulants = 30105;
            public const int Consumable_Stim = 50000;
            
			/// <summary>
			/// Private base for the dev and interaction run; being private, it is not registered
			/// itself. Members are DEV_SKILLS plus a small step, e.g. Dev_Cheat = 90000 + 7 = 90007
			/// and Interaction_TalkTo = 90000 + 20 = 90020. The Interaction_ ids share this base
			/// with the dev ids.
			/// </summary>
			private const int DEV_SKILLS = 90000;
			public const int Dev_FixedDamage = DEV_SKILLS + 2;
			public const int Dev_Cheat = DEV_SKILLS + 7;
			public const int Dev_CheatInstantWin = DEV_SKILLS + 9;
			public const int Dev_CheatInstantLose = DEV_SKILLS + 10;
			
			/// <summary>
			/// The steps are not contiguous (14, 15, 18, 20, 37 and so on), so check every step
			/// already used before adding another member on this base.
			/// </summary>
			public const int Interaction_Extract = DEV_SKILLS + 14;
			public const int Interaction_OrganHarvesting = DEV_SKILLS + 15;
			public const int Interaction_Hacking = DEV_SKILLS + 18;
			public const int Interaction_TalkTo = DEV_SKILLS + 20;
			public const int Interaction_Investigate = DEV_SKILLS + 37;
			public const int Dev_KillEnemiesCheat = DEV_SKILLS + 38;
			public const int Interaction_KillJane = DEV_SKILLS + 39;
			public const int Dev_MaxCrit = DEV_SKILLS + 40;
			public const int Interaction_Challenge_Continue = DEV_SKILLS + 42;
			public const int Interaction_Challenge_GetLoot = DEV_SKILLS + 43;
			public const int Dev_HasteCheat = DEV_SKILLS + 47;
			public const int Dev_GodLikeCheat = DEV_SKILLS + 48;
			public const int Dev_Suicide = DEV_SKILLS + 50;
			public const int Dev_UberShieldCheat = DEV_SKILLS + 51;
			public const int Dev_WorldMapTeleport = DEV_SKILLS + 52;
			public const int Dev_FakeBattle = DEV_SKILLS + 53;
			public const int Dev_RemoveWorldMapAgent = DEV_SKILLS + 54;
			public const int Dev_ToggleStoryBattleState = DEV_SKILLS + 55;
			public const int Dev_SpawnWorldMapEnemy = DEV_SKILLS + 56;
			public const int Dev_LockUnlockNode = DEV_SKILLS + 57;
			public const int Dev_DeployRebel = DEV_SKILLS + 58;
			public const int Dev_PlayOutro = DEV_SKILLS + 59;
			
    
			/// <summary>
			/// The 99960 to 99999 run exceeds 0xFFFF. For example, Wait = 99998 = 0x1869E, which
			/// lies in the block whose high part is 1, the block AnimationTypes uses (0x010001 to
			/// 0x01000E). The 90000 run does the same (90000 = 0x15F90). These values stay distinct
			/// only because AnimationTypes ends far below them.
			/// </summary>
			public const int LoadAreaOfEffect = 99960;
			public const int CloseLootWindow = 99961;
			public const int OpenOptionsMenu = 99962;
			public const int CloseOptionsMenu = 99963;
			public const int ChangePrefab = 99964;
			public const int UpdateSmokedActivity = 99965;
			public const int IncreaseSmokedValueActivity = 99966;
			public const int DecreaseSmokedValueActivity = 99967;
			public const int SetMinimumViability = 99968;
			public const int DeathCry = 99969;
			public const int DestroyTargetEntity = 99970;
			public const int BattleCleanup = 99971;
			public const int SetItemStateActive = 99972;
			public const int DespawnWorldObject = 99973;
			public const int SpawnInventoryItems = 99974;
			public const int ConcealActivity = 99975;
			public const int DestroyEntityAndUpdateDetection = 99976;
			public const int DespawnAndDestroyWorldMapAgent = 99977;
			public const int SpawnWorldMapEntities = 99978;
            public const int TickAreaOfEffectActivity = 99979;
            public const int BurnActivity = 99980;
            public const int SpreadAoE = 99981;
            public const int DestroyEntity = 99982;
            public const int TriggerPanicEpisode = 99983;
            public const int StaminaRegenerationTick = 99984;
            public const int SetConsciousActivity = 99985;
            public const int SetUnconsciousActivity = 99986;
            public const int SetDeathActivities = 99987;
            public const int LooseConsciousness = 99988;
            public const int RegainConsciousness = 99989;
            public const int DeathActivities = 99990;
            public const int TriggerDeathAnimation = 99993;
            public const int DestroyPlaceholder = 99994;
            public const int SpawnPlaceholder = 99995;
            public const int TriggerBlissEpisode = 99996;
            public const int TriggerBerserkEpisode = 99997;
            public const int Wait = 99998;
			/// <summary>
			/// SpawnAgent, at 99999, is the highest value in the group.
			/// </summary>
			public const int SpawnAgent = 99999;
		}
		
		/// <summary>
		/// String tags whose value equals the field name. Being strings, they never enter the int
		/// map.
		/// </summary>
		public static class AgentActionTags
        {
            public const string SkipSelectedItemSkillComponentCheck = "SkipSelectedItemSkillComponentCheck";
        }

        /// <summary>
        /// Status effects sit at 0x020000 (2 * 0x10000), grouped by decimal hundreds above the
        /// offset. Ordinary effects are at +1 to +13, body systems at +100 (0x64), single markers
        /// at +200 (0xC8) and +300 (0x12C), and the dev and cinematic entries at +500 (0x1F4).
        /// </summary>
        public static class StatusEffects
        {
            // offset
            private const int OFFSET = 0x020000;

            public const int Unconscious = 0x020001;
            public const int Sleeping = 0x020002;
            public const int Dizzy = 0x020004;
            public const int Night = 0x020005;
            public const int Rallied = 0x020006;
            public const int Enraged = 0x020007;
			public const int ChiFlow = 0x020008;
			public const int LightSensitive = 0x020009;
			public const int PreferredTarget = 0x02000A;
			public const int Suppressed = 0x02000B;
			public const int AIRallied = 0x02000C;
			public const int Smoked = 0x02000D;

			/// <summary>
			/// ImmuneSystem here (0x020064) and AgentStatusValues.ImmuneSystem (0x070007) are
			/// different ids with the same short name.
			/// </summary>
			public const int ImmuneSystem = 0x020064;
			public const int AddictionSystem = 0x020065;
			public const int HydrationSystem = 0x020066;
			public const int MicroRageManager = 0x020067;
			public const int MetaRageManager = 0x020068;
			public const int HighBloodPressure = 0x020069;

			public const int CivilianNervousZone = 0x0200C8;
			
			public const int UnlockBlissedVillageWorldmapTick = 0x02012C;
			public const int LastMercArrivesWorldmapTick = 0x02012D;


			/// <summary>
			/// The dev entries begin at +500 above the offset.
			/// </summary>
			public const int Dev_HeavyShield = 0x0201F4; // 131572
			public const int Dev_MaxCritStatusEffect = 0x0201F5; // 131573
            public const int Dev_GodLike = 0x0201F6; // 131574
            public const int Dev_UberShield = 0x0201F7; // 131575
            /// <summary>
            /// CinematicEnraged sits among the dev entries at +504 and is a different id from
            /// Enraged (0x020007).
            /// </summary>
            public const int CinematicEnraged = 0x0201F8; // 131576
		}

        /// <summary>
        /// Pings are computed as OFFSET plus an index. The sums are constant expressions, fixed at
        /// compile time, so GetValue returns the same numbers. 0x110000 = 17 * 0x10000, matching
        /// Offsets.TacticalPings.
        /// </summary>
        public static class TacticalPings {
            // offset
            private const int OFFSET = 0x110000;
            /// <summary>
            /// Ping01 equals the private OFFSET. Only the public field is registered, so the equal
            /// values do not clash.
            /// </summary>
            public const int Ping01 = OFFSET + 0;
            public const int Ping02 = OFFSET + 1;
            public const int Ping03 = OFFSET + 2;
            public const int Ping04 = OFFSET + 3;
        }

        /// <summary>
        /// Head, Body and Legs are +1 to +3 above 0x280000 (40 * 0x10000). SlotIdentifiers also has
        /// Head and Body with other values, so those short names coincide.
        /// </summary>
        public static class TargetAreas
        {
            private const int Offset = 0x280000;
            public const int Head = 0x280001;
            public const int Body = 0x280002;
            public const int Legs = 0x280003;
        }
		
        /// <summary>
        /// 0xD0000 is the same number as 0x0D0000, which is 13 * 0x10000 and matches
        /// Offsets.GameplayPropertyIdentifier. The missing leading zero changes only the spelling.
        /// </summary>
        public static class GameplayPropertyIdentifiers
        {
            private const int OFFSET = 0xD0000;
			
            public const int IgnoredInTargetSelection = 0xD0001;
			public const int InteractiveObject = 0xD0002;
			public const int TargetArrow = 0xD0003;
        }
		
        /// <summary>
        /// Animation families run from +1 to +0xE above 0x010000, with nothing at +9. Camera and
        /// Turret also exist in TemplateIdentifiers with different values.
        /// </summary>
        public static class AnimationTypes
        {
            // offset
            private const int OFFSET = 0x010000;

            public const int Pistol = 0x010001;
            public const int Assault = 0x010002;
            public const int Melee = 0x010003;
            public const int Magic = 0x010004;
            public const int Heavy = 0x010005;
            public const int Cyberdeck = 0x010006;
            public const int Chainsaw = 0x010007;
            public const int Shotgun = 0x010008;
            public const int Camera = 0x01000A;
            public const int Turret = 0x01000B;
            public const int Unarmed = 0x01000C;
            public const int Consumable = 0x01000D;
			public const int Relaxed = 0x01000E;
		}

        /// <summary>
        /// Walk equals the block start 0x270000 (39 * 0x10000). States has its own Walk, Run and
        /// Crawl from 0x1600D2 onward, so these short names map to more than one id.
        /// </summary>
        public static class LocomotionTypes
        {
            // offset
            private const int OFFSET = 0x270000;

            public const int Walk = 0x270000;
            public const int Run = 0x270001;
            public const int Crawl = 0x270002;
            public const int ShadowWalk = 0x270003;
            public const int BlissRun = 0x270004;
        }

		/// <summary>
		/// World-map agent templates sit at 0x240000 (36 * 0x10000). The values jump from +0xA to
		/// +0xF and from +0x14 (20) to +0x19 (25), leaving those spans unassigned.
		/// </summary>
		public static class WorldMapTemplateIdentifiers
        {
            private const int OFFSET = 0x240000;
            
            public const int WorldMapAgentPlayer = 0x240001;
            public const int WorldMapAgentTestEnemy = 0x240002;
            public const int WorldMapAgentTestRebel = 0x240003;
            public const int WorldMapHunterEnemy = 0x240004; 
            public const int WorldMapStationaryEnemy = 0x240005; 
            public const int WorldMapSleepingHunterEnemy = 0x240006;
			public const int WorldMapTestConvoyEnemy = 0x240007;
			public const int WorldMapGuardEnemy = 0x240008;
            public const int WorldMapAgentRebelSquad1 = 0x240009;
            public const int WorldMapAgentRebelSquad2 = 0x24000A;

			public const int WorldMapArea2Convoy = 0x24000F;
			public const int WorldMapArea3Convoy1 = 0x240010;
			public const int WorldMapArea3Convoy2 = 0x240011;
			public const int WorldMapLastMerc = 0x240014;

			public const int WorldMapAgentTestOther = 0x240019;
        }
		
		/// <summary>
		/// Agent templates at 0x0B0000 (11 * 0x10000) are grouped by decimal offsets: playable
		/// mercs at +100 (0x64), rebels at +200 (0xC8), story NPCs at +300 (0x12C), cinematic
		/// extras at +351 (0x15F), dev test characters at +401 (0x191), enemies at +450 (0x1C2) and
		/// one level's cast at +1000 (0x3E8).
		/// </summary>
		public static class TemplateIdentifiers
        {
            // offset
            private const int OFFSET = 0x0B0000;

            /// <summary>
            /// Campaign and the two devices at +0x35 and +0x36 share the low span with the dev
            /// template at +1.
            /// </summary>
            public const int DevAgentOrk = 0x0B0001;
            public const int Campaign = 0x0B0002;
			public const int Camera = 0x0B0035;
			public const int Turret = 0x0B0036;

			// NPCs that are special
			public const int AlarmGuy = 0x0B0037;

			// Playable Mercenary
            public const int Shadow = 0x0B0064;
            /// <summary>
            /// Ivan follows Shadow, which opens the playable run at +100 (0x0B0064). Grunty and
            /// Fidel_AI extend the run to 0x0B006B.
            /// </summary>
            public const int Ivan = 0x0B0065;
            public const int Raven = 0x0B0066;
            public const int DrQ = 0x0B0067;
            public const int Fidel = 0x0B0068;
            public const int Vicki = 0x0B0069;
			public const int Grunty = 0x0B006A;
			public const int Fidel_AI = 0x0B006B;

			// Rebels
            public const int Rebel1Male = 0x0B00C8;
            /// <summary>
            /// The rebel templates run without gaps from +200 (0x0B00C8) to 0x0B00CD.
            /// </summary>
            public const int RebelDefault_AI = 0x0B00C9;
            public const int Rebel1Female = 0x0B00CA;
            public const int Rebel2Male = 0x0B00CB;
            public const int Rebel2Female = 0x0B00CC;
            public const int RebelDefault_AI_Female = 0x0B00CD;

            // Story NPCs
            public const int Veronique = 0x0B012C;
            /// <summary>
            /// Story NPCs start at +300 (0x0B012C) and run without gaps to Alvita at 0x0B0137.
            /// </summary>
            public const int AidStationVeronique = 0x0B012D;
            public const int AidStationSchoolmaster = 0x0B012E;
            public const int AidStationDoctor = 0x0B012F;
            public const int BlissCollectionScientist = 0x0B0130;
            public const int BlissCollectionOverseer = 0x0B0131;
            public const int HomingBecci = 0x0B0132;
            public const int TheBridgeCommander = 0x0B0133;
            public const int TheBridgeGrunt01 = 0x0B0134;
			public const int TheBridgeGrunt02 = 0x0B0135;
			public const int RoadForkBoy = 0x0B0136;
			public const int Alvita = 0x0B0137;

            /// <summary>
            /// Declared apart from the area-2 NPCs but numerically between Elliot (0x0B013F) and
            /// Elliot_02 (0x0B0141). A new NPC in this run must skip 0x0B0140.
            /// </summary>
            public const int BlissedVillageNarcissa = 0x0B0140;

            /// <summary>
            /// These two use 0x0B0138 and 0x0B013A; no constant uses 0x0B0139.
            /// </summary>
            public const int FryingPan_GuardLookAt = 0x0B0138;
            public const int HomingBeacon_GuardLookAt = 0x0B013A;

			// Story NPCs area 2
			public const int Poisoner = 0x0B013B;
			/// <summary>
			/// The area-2 NPCs continue the story run from Poisoner (0x0B013B) through
			/// Dungeon_Guard (0x0B014E).
			/// </summary>
			public const int Fidel_Hideout_AI = 0x0B013C;
            public const int RebelHideout_Pedro = 0x0B013D;
            public const int ScienceLab_Scientist = 0x0B013E;
            public const int Elliot = 0x0B013F;
            public const int Elliot_02 = 0x0B0141;

            public const int Dungeon_Scientist = 0x0B0142;
			public const int Dungeon_GreenSoldier = 0x0B0143;
			public const int Dungeon_Elliot = 0x0B0144;
			public const int Dungeon_Supersoldier = 0x0B0145;
			public const int Dungeon_BlackMerc = 0x0B0146;

			public const int Prison_BlackMercCommander = 0x0B0147;
			public const int Prison_Prisoner01 = 0x0B0148;
			public const int Prison_Prisoner02 = 0x0B0149;
            public const int Prison_Prisoner03 = 0x0B014A;
            public const int Prison_PrisonBrother01 = 0x0B014B;
			public const int Prison_PrisonBrother02 = 0x0B014C;
			public const int Prison_Executioner = 0x0B014D;
			
			public const int Dungeon_Guard = 0x0B014E;
			
   
			// Story NPCs area 3

            public const int GamesComCommander = 0x0B015E;

			// Cinematics
            public const int BlissCollectionCinematicGuard = 0x0B015F;
            /// <summary>
            /// The cinematic extras run from 0x0B015F to 0x0B0164, directly after the single area-3
            /// entry at 0x0B015E.
            /// </summary>
            public const int BlissCollectionCinematicRebel1Female = 0x0B0160;
            public const int BlissCollectionCinematicRebel1Male = 0x0B0161;
            public const int BlissCollectionCinematicRebel2Male = 0x0B0162;
            public const int BlissCollectionCinematicRebel2Female = 0x0B0163;
            public const int BlissCollectionCinematicGuardSquadLeader = 0x0B0164;

			// Dev
			public const int DEV_EnemyTest = 0x0B0191;
			/// <summary>
			/// Char0 to Char35 are consecutive from 0x0B0192, one above DEV_EnemyTest, so CharN =
			/// 0x0B0192 + N. For example, Char10 = 0x0B019C and Char35 = 0x0B01B5.
			/// </summary>
			public const int DEV_EnemyTestChar0 = 0x0B0192;
			public const int DEV_EnemyTestChar1 = 0x0B0193;
			public const int DEV_EnemyTestChar2 = 0x0B0194;
			public const int DEV_EnemyTestChar3 = 0x0B0195;
			public const int DEV_EnemyTestChar4 = 0x0B0196;
			public const int DEV_EnemyTestChar5 = 0x0B0197;
			public const int DEV_EnemyTestChar6 = 0x0B0198;
			public const int DEV_EnemyTestChar7 = 0x0B0199;
			public const int DEV_EnemyTestChar8 = 0x0B019A;
			public const int DEV_EnemyTestChar9 = 0x0B019B;
			public const int DEV_EnemyTestChar10 = 0x0B019C;
			public const int DEV_EnemyTestChar11 = 0x0B019D;
			public const int DEV_EnemyTestChar12 = 0x0B019E;
			public const int DEV_EnemyTestChar13 = 0x0B019F;
			public const int DEV_EnemyTestChar14 = 0x0B01A0;
			public const int DEV_EnemyTestChar15 = 0x0B01A1;
			public const int DEV_EnemyTestChar16 = 0x0B01A2;
			public const int DEV_EnemyTestChar17 = 0x0B01A3;
			public const int DEV_EnemyTestChar18 = 0x0B01A4;
			public const int DEV_EnemyTestChar19 = 0x0B01A5;
			public const int DEV_EnemyTestChar20 = 0x0B01A6;
			public const int DEV_EnemyTestChar21 = 0x0B01A7;
			public const int DEV_EnemyTestChar22 = 0x0B01A8;
			public const int DEV_EnemyTestChar23 = 0x0B01A9;
			public const int DEV_EnemyTestChar24 = 0x0B01AA;
			public const int DEV_EnemyTestChar25 = 0x0B01AB;
			public const int DEV_EnemyTestChar26 = 0x0B01AC;
			public const int DEV_EnemyTestChar27 = 0x0B01AD;
			public const int DEV_EnemyTestChar28 = 0x0B01AE;
			public const int DEV_EnemyTestChar29 = 0x0B01AF;
			public const int DEV_EnemyTestChar30 = 0x0B01B0;
			public const int DEV_EnemyTestChar31 = 0x0B01B1;
			public const int DEV_EnemyTestChar32 = 0x0B01B2;
			public const int DEV_EnemyTestChar33 = 0x0B01B3;
			public const int DEV_EnemyTestChar34 = 0x0B01B4;
			public const int DEV_EnemyTestChar35 = 0x0B01B5;
			
            // Enemies
            public const int EnemyGrunt = 0x0B01C2;
			
			/// <summary>
			/// Enemy templates start at +450 (0x0B01C2, EnemyGrunt) and are subgrouped in steps of
			/// ten: green soldiers at 0x0B01CC (+460), guards at 0x0B01D6 (+470) and the next kinds
			/// from 0x0B01E0 (+480).
			/// </summary>
			public const int DefaultEnemyCommander = 0x0B01C3;
			public const int EnemyGrunt2 = 0x0B01C4;
			
			public const int DefaultGreenSoldier = 0x0B01CC;
			public const int CivilianGreenSoldier = 0x0B01CD;
			
			public const int DefaultGuard = 0x0B01D6;
			public const int RangerGuard = 0x0B01D7;
			public const int LeaderGuard = 0x0B01D8;
			public const int CommanderGuard = 0x0B01D9;
			
			public const int DefaultRed = 0x0B01E0;
			
			/// <summary>
			/// Bliss zombies are split: the males are at 0x0B01E1 to 0x0B01E3 and the females at
			/// 0x0B01E7 to 0x0B01E9, with the super soldiers between them. No constant uses
			/// 0x0B01E4.
			/// </summary>
			public const int BlissZombie_Male01 = 0x0B01E1;
			public const int BlissZombie_Male02 = 0x0B01E2;
			public const int BlissZombie_Male03 = 0x0B01E3;
			
			
			public const int SuperSoldier = 0x0B01E5;
			public const int SuperSoldierWithLookAt = 0x0B01E6;
			
			public const int BlissZombie_Female01 = 0x0B01E7;
			public const int BlissZombie_Female02 = 0x0B01E8;
			public const int BlissZombie_Female03 = 0x0B01E9;
			
			/// <summary>
			/// Black mercs are at 0x0B01EA to 0x0B01ED (+490 to +493), civilians start at 0x0B01F5
			/// (+501) and the scientist is at 0x0B01FE (+510).
			/// </summary>
			public const int DefaultBlackMerc = 0x0B01EA;
			public const int RangerBlackMerc = 0x0B01EB;
			public const int LeaderBlackMerc = 0x0B01EC;
			public const int CommanderBlackMerc = 0x0B01ED;
			
			public const int Civilian_01 = 0x0B01F5;
			public const int Civilian_02 = 0x0B01F6;
			public const int Civilian_03 = 0x0B01F7;
			public const int Civilian_04 = 0x0B01F8;
			
			public const int Scientist_01 = 0x0B01FE;
			
			/// <summary>
			/// Alex, Gameworld and Commander sit together at 0x0B025F to 0x0B0261, 607 to 609 above
			/// the offset.
			/// </summary>
			public const int Alex = 0x0B025F;


            public const int Gameworld = 0x0B0260;
            public const int Commander = 0x0B0261;

            // BlissCollection Rebels & Guards 
            public const int BlissCollection_Rebel_01 = 0x0B03E8;
            /// <summary>
            /// This level-specific cast starts at +1000 (0x0B03E8), the highest run in the group.
            /// </summary>
            public const int BlissCollection_Rebel_02 = 0x0B03E9;
            public const int BlissCollection_Rebel_03 = 0x0B03EA;

            public const int BlissCollection_Guard_01 = 0x0B03EB;
            public const int BlissCollection_Guard_Commander_01 = 0x0B03EC;
			
            public const int BlissCollection_Alvita = 0x0B03ED;
		}

        /// <summary>
        /// Difficulty keys start at the block base: Easy = 0x0E0000 (14 * 0x10000), Normal is +1
        /// and Hard is +2.
        /// </summary>
        public static class DifficultySettingsKeys
        {
            private const int OFFSET = 0x0E0000;
            
            public const int Easy = 0x0E0000;
            public const int Normal = 0x0E0001;
            public const int Hard = 0x0E0002;
        }
		
        /// <summary>
        /// Dialogue activities sit at +1 to +4 above 0x050000. GiveItem and SetTeamRelationship
        /// also appear in TriggerActivities as 0x060049 and 0x06012E: same names, separate ids.
        /// </summary>
        public static class DialogueActivities
        {
            // offset
            private const int OFFSET = 0x050000;

            public const int GiveItem = 0x050001;
            public const int SetTeamRelationship = 0x050002;
            public const int Threaten = 0x050003;
            public const int ReportDeed = 0x050004;
        }

        /// <summary>
        /// Trigger activity ids fill the 0x060000 block (6 * 0x10000) in runs: low values up to
        /// +0x99, then +200 (0xC8), +301 (0x12D), +500 (0x1F4), +530 (0x212), +600 (0x258) and +904
        /// (0x388).
        /// </summary>
        public static class TriggerActivities
        {
            // offset
            private const int OFFSET = 0x060000;
			/// <summary>
			/// FirstID is a public int equal to the block start, so it is registered too, and
			/// GetPropertyName(0x060000) returns "TriggerActivities.FirstID". No other trigger
			/// activity takes that value.
			/// </summary>
			public const int FirstID = 0x060000;
			
            public const int RaiseRoundValue = 0x060003;
            public const int StartMapSetCurrentRoundValue = 0x060004;
            public const int Suicide = 0x060008;
			public const int SetIgnoredForTargeting = 0x060009;
            public const int SetNotIgnoredForTargeting = 0x06000A;
            public const int SetInteractiveObjectClickable = 0x06000D;
            public const int SetInteractiveObjectNotClickable = 0x06000E;
            public const int SetObjectTargetArrowOn = 0x060010;
            public const int SetObjectTargetArrowOff = 0x060011;
            public const int SetGameworldStatusValue = 0x06001A;
            public const int ModifyGameworldStatusValue = 0x06001B;
            public const int SourceDamageStatusValue = 0x06001C;
            public const int TickStatusValue = 0x06001D;
            public const int ResumeOperation = 0x06001E;
            public const int SuspendOperation = 0x06001F;
            public const int ApplyStatusEffectToSource = 0x060020;
            public const int SetVictoryForTeam = 0x060021;
            /// <summary>
            /// The UNUSED_ID_* constants are still public ints. They keep 0x060022, 0x060023,
            /// 0x06002E, 0x06003A, 0x06003C and 0x06003F taken in the shared map.
            /// </summary>
            public const int UNUSED_ID_SALD = 0x060022;
            public const int UNUSED_ID_HALD = 0x060023;
			public const int MoveCameraToTriggerId = 0x060024;

			public const int Delay = 0x060026;
			public const int DialogFromTheOff = 0x060027;
			public const int GoalText = 0x060028;
			public const int ToggleIsActivatable = 0x06002A;
			
			public const int TriggerDespawnEntity = 0x06002C;
			public const int DespawnSource = 0x06002D;
			public const int UNUSED_ID_MM = 0x06002E;
			public const int DespawnTargets = 0x06002F;
			
			public const int EnableGameObject = 0x060031;
			public const int DisableGameObject = 0x060032;
			public const int ToggleGameObject = 0x060033;
			
			public const int ExecuteTriggerScriptItem = 0x060034;
			public const int IdentifiableComponentFunctionCall =0x060035;
			public const int IdentifiableComponentBroadcastCall =0x060036;
			
			public const int SwitchTeam = 0x060037;
			
			public const int SetMapObjectiveCompleted = 0x060038;
			public const int AddMercToParty = 0x060039;
			public const int UNUSED_ID_GU = 0x06003A;
			public const int MoveCameraInterruptableToTargetPosition = 0x06003B;
			public const int UNUSED_ID_AOED = 0x06003C;
			
			public const int ToggleTriggerOperation = 0x06003E;
			public const int UNUSED_ID_RSFS = 0x06003F;
			
			public const int SetGameworldStatusValueToRandom = 0x060040;
			public const int SetSourceDetectionRange = 0x060041;
			public const int ModifySourceFullDetectionRange = 0x060042;
			public const int ModifySourcePartialDetectionRange = 0x060043;
			public const int StopMovementActivity = 0x060044;
			public const int SetSourceStatusValue = 0x060045;
			public const int DoAfflictionEscalationChecks = 0x060046;
			public const int Resting = 0x060047;
			
			public const int ExecuteTimeline = 0x060048;
			public const int GiveItem = 0x060049;
			public const int SetCampaignStatusValue = 0x06004A;
			
			public const int SetAnimatorSpecialAnimationId = 0x06004B;
            /// <summary>
            /// The animator setters span 0x06004B to 0x06004F without gaps. The targeted variants
            /// come later, at 0x060053 onward.
            /// </summary>
            public const int SetAnimatorParameterBool = 0x06004C;
            public const int SetAnimatorParameterFloat = 0x06004D;
			public const int SetAnimatorParameterInt = 0x06004E;
			public const int SetAnimatorLayerWeight = 0x06004F;
			public const int ClearInventory = 0x060050;
			public const int ModifySourceStatusValue = 0x060051;
			
			public const int SetExpectedCommandSequence = 0x060052;
			
			public const int SetTargetAnimatorSpecialAnimationId = 0x060053;
			public const int SetTargetAnimatorParameterFloat = 0x060054;
			public const int GiveItemTargeted = 0x060055;
			public const int StopMovementFromContext = 0x060056;
			
			public const int SetTargetAnimatorParameterBool = 0x060057;
			public const int SetTargetAnimatorParameterInt = 0x060058;
			public const int TriggerAnimatorParameter = 0x060059;
			public const int ChangeAwarenessToUnaware = 0x06005A;
			public const int ChangeAwarenessToSuspicious = 0x06005B;
			public const int ChangeAwarenessToAlarmed = 0x06005C;
			public const int ChangeAwarenessToPacified = 0x06005D;
			public const int TriggerTargetAnimatorParameter =  0x06005E;
			
			public const int Cinematic_BodyDropDown =  0x06005F;
			public const int Cinematic_StandUp =  0x060060;
			
			public const int PushCinematicScope =  0x060061;

            /// <summary>
            /// The targeted awareness setters (0x060062 to 0x060065) are separate ids from the
            /// ChangeAwarenessTo* ones (0x06005A to 0x06005D).
            /// </summary>
            public const int AwarenessUnawareTargeted = 0x060062;
			public const int AwarenessSuspicousTargeted = 0x060063;
            public const int AwarenessAlarmedTargeted = 0x060064;
			public const int AwarenessPacifiedTargeted = 0x060065;
			public const int SetAnimatorLayerWeightTargeted = 0x060066;

			public const int DeactivateVisualReactionComponent = 0x060067;
			public const int ReactivateVisualReactionComponent = 0x060068;
			
			public const int AddFieldOfViewComponent = 0x060069;
			public const int RemoveFieldOfViewComponent = 0x06006A;
			
			public const int AddAlwaysVisibleComponent = 0x06006B;
			public const int RemoveAlwaysVisibleComponent = 0x06006C;
			
			public const int DeactivateCanBeDetectedComponent = 0x06006D;
			public const int ReactivateCanBeDetectedComponent = 0x06006E;
			
			public const int AddCameraDoesNotFollowComponent = 0x06006F;
			public const int RemoveCameraDoesNotFollowComponent = 0x060070;
			
			public const int AddCameraDoesNotFollowComponentFromContext = 0x060071;
			public const int RemoveCameraDoesNotFollowComponentFromContext = 0x060072;
			
			public const int GiveLootTargeted = 0x060073;

			public const int DeactivateNoiseReactionComponent = 0x060074;
			public const int ReactivateNoiseReactionComponent = 0x060075;
			public const int DeactivateVisualReactionComponentComponent = 0x060076;
			public const int ReactivateVisualReactionComponentComponent = 0x060077;

			public const int GameOutro = 0x060078;

			public const int GetConcious = 0x060079;
			public const int GetConciousFromContext = 0x06007A;

			public const int DeactivateDetectionComponentComponent = 0x06007B;
			public const int ReactivateDetectionComponentComponent = 0x06007C;

			public const int DeactivatePositionComponent = 0x06007D;
			public const int ReactivatePositionComponentFromContext = 0x06007E;

			public const int AddFieldOfViewComponentFromContext = 0x06007F;
			public const int AddAlwaysVisibleComponentFromContext = 0x060080;

			public const int RespawnEntityFromContext = 0x060081;

			public const int DeactivatePositionComponentFromContext = 0x060082;
			public const int RemoveFieldOfViewComponentFromContext = 0x060083;
			public const int RemoveAlwaysVisibleComponentFromContext = 0x060084;	
			public const int ReactivateVisualReactionComponentFromContext = 0x060085;
			public const int ReactivateNoiseReactionComponentComponentFromContext = 0x060086;

			public const int AttachSpecialBehaviour = 0x060087;
			public const int AttachSpecialBehaviourFromContext = 0x060088;

			public const int FakePickup = 0x060089;
            public const int FakeDrop = 0x06008A;

			public const int DeactivateDeathCryComponent = 0x06008B;
			public const int ReactivateDeathCryComponent = 0x06008C;

			public const int DeactivateDeathCryComponentFromContext = 0x06008D;
			public const int ReactivateDeathCryComponentFromContext = 0x06008E;

			public const int StopTargetMovement = 0x06008F;
			public const int SetTargetAnimatorSpeedToOne = 0x060090;

            public const int FadeToBlackStart = 0x060091;
            public const int FadeToBlackEnd = 0x060092;
            public const int FadeToBlackShort = 0x060093;
            public const int FadeToBlackLong = 0x060094;

			public const int CheckAndExecuteBattleEnd = 0x060095;
			
			public const int UnequipItem = 0x060096;
			public const int UnequipItemFromContext = 0x060097;
			public const int GiveItemAndEquipFromContext = 0x060098;
			
			public const int MoveCameraToTriggerAlwaysId = 0x060099;
			
			/// <summary>
			/// The clothing-state changes sit at +200 (0x0600C8 and 0x0600C9), after a gap
			/// following MoveCameraToTriggerAlwaysId at 0x060099.
			/// </summary>
			public const int ChangeNakedStateToDressed = 0x0600C8;
			public const int ChangeDressedStateToNaked = 0x0600C9;

			/// <summary>
			/// A further run starts at +301 (0x06012D) and continues without gaps through
			/// PopCameraSnapshot at 0x060138.
			/// </summary>
			public const int DevSetEveryoneIgnoredHostileToPlayer = 0x06012D;
			public const int SetTeamRelationship = 0x06012E;
			public const int GiveLoot = 0x06012F;
			
			public const int DecreasePlayerDeathCountDownValue = 0x060130;
			public const int LoadInterruptRestingLevel = 0x060131;
			public const int WorldMapTick = 0x060132;

			public const int MoveCameraToTarget = 0x060133;
			
			public const int AddOrAdjustVisualEntityTag = 0x060134;
			public const int AlwaysMoveCameraToTarget = 0x060135;
			public const int CallInReinforcementsArrival = 0x060136;

            	
			public const int PushCameraSnapshot = 0x060137;
			public const int PopCameraSnapshot = 0x060138;
			
			/// <summary>
			/// +500 (0x1F4) opens the spawning and skill run. EndTurn jumps to 0x060212 (+530), and
			/// the ids after it continue without gaps to 0x060222.
			/// </summary>
			public const int AddStatusEffect = 0x0601F4;
			public const int SpawnIntoTeam = 0x0601F5;
			public const int GiveSkill = 0x0601F6;
			public const int Nothing = 0x0601F7;
			public const int SpawnWorldEntity = 0x0601F8;
            public const int EndTurn = 0x060212;

			public const int StartConversation = 0x060213;
            public const int SendMessageToSourceAiCommander = 0x060214;
            public const int SendMessageToAllAiCommanders = 0x060215;
			public const int StartConversationWithIdentifier = 0x060216;

            public const int GiveControlOverSourceToFirstPlayer = 0x060217;
            public const int SetMissionStatusValue = 0x060218;

            public const int DeactivateHighlight = 0x060219;
            public const int SetDefaultOutline = 0x06021A;

            public const int ChangeBattleObjectiveState = 0x06021B;
            
            public const int ExecuteSkillOnTarget = 0x06021C;
            public const int ExecuteSkillOnTriggerPosition = 0x06021D;

            public const int ModifyStatusValueOn = 0x06021E;
            public const int SetInteractiveObjectState = 0x06021F;
			
			public const int ChangeClaustrophobicState = 0x060220;
			
			public const int ExecuteSkillOnTargetSkipIfDoesntExist = 0x060221;
			public const int ExecuteSkillOnTriggerPositionSkipIfDoesntExist = 0x060222;
			
			
			/// <summary>
			/// The tutorial-related trigger ids start at +600 (0x060258).
			/// </summary>
			public const int TutorialTrigger = 0x060258;
			public const int SetAllowToCrouch = 0x060259;
			public const int SetAllowToCrouchTargeted = 0x06025A;
			public const int SetShowStepSoundVisualization = 0x06025B;

			
			// DEBUG ACTIVITY
            public const int DEBUG_TriggerActivity1 = 0x060388;
			/// <summary>
			/// The debug ids skip 0x060389: DEBUG_TriggerActivity1 is 0x060388 (+904), and
			/// DEBUG_TriggerActivity2 starts at 0x06038A.
			/// </summary>
			public const int DEBUG_TriggerActivity2 = 0x06038A;
			public const int DEBUG_TriggerActivity3 = 0x06038B;
			public const int DEBUG_TriggerActivity4 = 0x06038C;
			public const int DEBUG_TriggerActivity5 = 0x06038D;
			
			
			/// <summary>
			/// LastID = 0x6FFFF, the same number as 0x06FFFF and the last value of this block.
			/// FirstID..LastID therefore spans every trigger id declared here. As a public int,
			/// LastID is registered like FirstID.
			/// </summary>
			public const int LastID = 0x6FFFF;
        }

        /// <summary>
        /// Holds string values only. The int OFFSET (0x1C0000 = 28 * 0x10000) is private, so
        /// GetValueTypes reports just string, and GetLookup or GetValueList&lt;int&gt; on this type
        /// throw InvalidCastException.
        /// </summary>
        public static class ValueStateIdentifiers
        {
            private const int OFFSET = 0x1C0000;

            public const string Short = "Short";
            public const string Medium = "Medium";
            public const string Far = "Far";
        }

        /// <summary>
        /// Reinforcements equals the block start 0x2F0000 (47 * 0x10000).
        /// </summary>
        public static class SpawnManagerTags
        {
            private const int Offset = 0x2F0000;
            public const int Reinforcements = 0x2F0000;
			public const int RestingScene = 0x2F0001;
		}

        /// <summary>
        /// HumanPlayers equals the block start 0x080000 (8 * 0x10000), and the rest count upward.
        /// +0x19 and +0x1A have no constant before PrisonerUnarmedKill at +0x1B.
        /// </summary>
        public static class GameworldStatusValues
        {
            // offset
            private const int OFFSET = 0x080000;

            public const int HumanPlayers = 0x080000;
            public const int AlarmLevel = 0x080001;
            public const int StoryProgress = 0x080002;
            public const int CurrentRound = 0x080003;
			public const int TouretteProgress = 0x080004;
			
			/// <summary>
			/// StatusValue_1 to StatusValue_15 are consecutive: StatusValue_N = 0x080004 + N, so
			/// StatusValue_15 = 0x080013.
			/// </summary>
			public const int StatusValue_1 = 0x080005;
			public const int StatusValue_2 = 0x080006;
			public const int StatusValue_3 = 0x080007;
			public const int StatusValue_4 = 0x080008;
			public const int StatusValue_5 = 0x080009;
			public const int StatusValue_6 = 0x08000A;
			public const int StatusValue_7 = 0x08000B;
			public const int StatusValue_8 = 0x08000C;
			public const int StatusValue_9 = 0x08000D;
			public const int StatusValue_10 = 0x08000E;
			public const int StatusValue_11 = 0x08000F;
			public const int StatusValue_12 = 0x080010;
			public const int StatusValue_13 = 0x080011;
			public const int StatusValue_14 = 0x080012;
			public const int StatusValue_15 = 0x080013;

			public const int LoseCondition = 0x080014;
			public const int PlayerDeathCountDown = 0x080015;
			public const int InfectionCount = 0x080016;
			
			public const int RemainingHostileAgents = 0x080017;
			
			public const int AmbushDifficulty = 0x080018;
			public const int PrisonerUnarmedKill = 0x08001B;
			public const int NoDetectionBarks = 0x08001C;
        }

        /// <summary>
        /// Campaign values start at the block base 0x190000 (25 * 0x10000) with Difficulty. No
        /// constant uses 0x190009.
        /// </summary>
        public static class CampaignStatusValues
        {
            private const int OFFSET = 0x190000;

            public const int Difficulty = 0x190000;
			public const int UnsafeActions = 0x190001;
			public const int UsedActions = 0x190002;
			public const int WorldMapTicks = 0x190003;
			public const int TimeOfDay = 0x190004;
			public const int TimePerWorldmapTick = 0x190005;
			public const int LastSelectedMercenaryId = 0x190006;
			public const int LastMercHasArrived = 0x190007;
			
			public const int DeadCivilians = 0x190008;
			
			public const int WorldMap_LootProgress = 0x19000A;

			public const int WorldMapStory_Area3Reached = 0x19000B;
			public const int WorldMapStory_UFOMapFound = 0x19000C;
			public const int WorldMapStory_ConvoyReachedPrison = 0x19000D;
			public const int WorldMapStory_Area2Reached = 0x19000E;
			public const int WorldMapStory_PrisonReservoirDone = 0x19000F;
			
			public const int ReservoirContaminated = 0x190010;
			public const int HarborSuccess = 0x190011;
			public const int PrisonMostCiviliansDead = 0x190012;

			public const int WorldMapStory_Area3TargetsDown = 0x190013;
			
			/// <summary>
			/// Tutorial flags start at +300 (0x19012C). Each Tutorial_FirstTime* value is 300 above
			/// the low part of the same-named TutorialTriggerActivities entry. For example,
			/// Tutorial_FirstTimeBleeding is 0x19012D (+301) and FirstTimeBleeding is 0x340001
			/// (+1). Nothing here converts between the two.
			/// </summary>
			public const int SkipTutorial = 0x19012C;
			public const int Tutorial_FirstTimeBleeding = 0x19012D;
			public const int Tutorial_FirstNight = 0x19012E;
			public const int Tutorial_FirstTimeWorldMap = 0x19012F;
            public const int Tutorial_FirstTimeInfected = 0x190130;
            public const int Tutorial_FirstTimeDrunk = 0x190131;
            public const int Tutorial_FirstTimeDehydration = 0x190132;
            public const int Tutorial_FirstTimeShrapnel = 0x190133;
            public const int Tutorial_FirstTimeLimp = 0x190134;
            public const int Tutorial_FirstTimeAlcohol = 0x190135;
			public const int Tutorial_FirstTimeClaustrophobia = 0x190136;
			public const int Tutorial_FirstTimeRage = 0x190137;
			public const int Tutorial_FirstTimeHeartAttack = 0x190138;
			public const int Tutorial_FirstTimeBadKnees = 0x190139;
			public const int Tutorial_FirstTimeAwarenessChange = 0x19013A;
			public const int Tutorial_FirstTimeRageLevel2 = 0x19013B;
		}

        /// <summary>
        /// Tutorial panel paths stored as strings, so they never enter the int map.
        /// </summary>
        public static class TutorialIdentifieres
        {
            public const string Tutorial01 = "UI/TutorialPanels/TutorialPanel_01";
            public const string Tutorial02 = "UI/TutorialPanels/TutorialPanel_02";
            public const string Tutorial03 = "UI/TutorialPanels/TutorialPanel_03";
            public const string Tutorial04 = "UI/TutorialPanels/TutorialPanel_04";
            public const string Tutorial05 = "UI/TutorialPanels/TutorialPanel_05";
            public const string Tutorial06 = "UI/TutorialPanels/TutorialPanel_06";
            public const string Tutorial07 = "UI/TutorialPanels/TutorialPanel_07";
            public const string Tutorial08 = "UI/TutorialPanels/TutorialPanel_08";
            /// <summary>
            /// Tutorial14 is declared between 08 and 09. Declaration order here carries no numeric
            /// meaning, and reflection does not guarantee field order anyway.
            /// </summary>
            public const string Tutorial14 = "UI/TutorialPanels/TutorialPanel_14";
            public const string Tutorial09 = "UI/TutorialPanels/TutorialPanel_09";
            public const string Tutorial10 = "UI/TutorialPanels/TutorialPanel_10";
            public const string Tutorial11 = "UI/TutorialPanels/TutorialPanel_11";
			public const string Tutorial12 = "UI/TutorialPanels/TutorialPanel_12";
			public const string Tutorial13 = "UI/TutorialPanels/TutorialPanel_13";
			
			/// <summary>
			/// The named panels share the UI/TutorialPanels folder with the numbered ones. Each
			/// differs only in the suffix after TutorialPanel_.
			/// </summary>
			public const string TutorialInfected = "UI/TutorialPanels/TutorialPanel_Infected";
			public const string TutorialBleeding = "UI/TutorialPanels/TutorialPanel_Bleeding";
			public const string TutorialDrunk = "UI/TutorialPanels/TutorialPanel_Drunk";
			public const string TutorialDehydration = "UI/TutorialPanels/TutorialPanel_Dehydration";
			public const string TutorialShrapnel = "UI/TutorialPanels/TutorialPanel_Shrapnel";
			public const string TutorialLimp = "UI/TutorialPanels/TutorialPanel_Limp";
			public const string TutorialAlcohol = "UI/TutorialPanels/TutorialPanel_Alcohol";
			public const string TutorialNight = "UI/TutorialPanels/TutorialPanel_Night";
			public const string TutorialWorldMap = "UI/TutorialPanels/TutorialPanel_WorldMap";
            public const string TutorialClaustrophobia = "UI/TutorialPanels/TutorialPanel_Claustrophobia";
			public const string TutorialRage = "UI/TutorialPanels/TutorialPanel_Rage";
			public const string TutorialHeartAttack = "UI/TutorialPanels/TutorialPanel_HeartAttack";
			public const string TutorialBadKnees = "UI/TutorialPanels/TutorialPanel_BadKnees";
			public const string TutorialAwareness = "UI/TutorialPanels/TutorialPanel_Awareness";
			public const string TutorialConcealmentCover = "UI/TutorialPanels/TutorialPanel_ConcealmentCover";
			public const string TutorialRemoteLoot = "UI/TutorialPanels/TutorialPanel_RemoteLoot";
			public const string TutorialRageLevel2 = "UI/TutorialPanels/TutorialPanel_RageLevel2";
			public const string TutorialExitZone = "UI/TutorialPanels/TutorialPanel_ExitZone";
		}

        /// <summary>
        /// Noise kinds sit at +1 to +0xC above 0x1A0000 (26 * 0x10000). KickDoor also exists as
        /// InteractiveObjectSkills.KickDoor (0x220006), and Explosion as Activities.Explosion (26):
        /// same short names, different ids.
        /// </summary>
        public static class Noise
        {
            // offset
            private const int Offset = 0x1A0000;

            public const int Gunshot = 0x1A0001;
            public const int Explosion = 0x1A0002;
            public const int Footsteps = 0x1A0003;
            public const int Melee = 0x1A0004;
            public const int Shout = 0x1A0005;
            public const int DistractionObject = 0x1A0006;
            public const int ThrowingObject = 0x1A0007;
            public const int SilencedGunshot = 0x1A0008;
            public const int Interaction = 0x1A0009;
            public const int Deathcry = 0x1A000A;
            public const int KickDoor = 0x1A000B;
            public const int JumpDown = 0x1A000C;
        }

        /// <summary>
        /// Agent and object states sit at 0x160000 (22 * 0x10000), grouped by decimal offsets. Low
        /// values hold the awareness and affliction stages. Then come +105 (0x69) ladders, +150
        /// (0x96), +200 (0xC8) stances, +210 (0xD2) movement, +300 (0x12C) scouting, +500 (0x1F4),
        /// +550 (0x226), +600 (0x258) and +700 (0x2BC).
        /// </summary>
        public static class States
        {
            // offset
            private const int Offset = 0x160000;

            public const int AwarenessUnaware = 0x160001;
            public const int AwarenessSuspicious = 0x160002;
            public const int AwarenessAlarmed = 0x160003;
			/// <summary>
			/// AwarenessPacified is 0x160008, numerically after the bleeding stages, not next to
			/// the three awareness values above it.
			/// </summary>
			public const int AwarenessPacified = 0x160008;
			
			public const int AfflictionInfectionStage1 = 0x160004;
			public const int AfflictionInfectionStage2 = 0x160005;
			public const int AfflictionBleedingStage1 = 0x160006;
			public const int AfflictionBleedingStage2 = 0x160007;
			
			/// <summary>
			/// Dehydration stages 1 and 2 are 0x16000A and 0x16000B, but stage 3 is 0x16001E
			/// further down. Stage ids cannot be derived by adding to stage 1.
			/// </summary>
			public const int AfflictionDehydrationStage1 = 0x16000A;
			public const int AfflictionDehydrationStage2 = 0x16000B;
			public const int AfflictionShrapnelStage1 = 0x16000C;
			
			public const int VisualStateUnaware = 0x16000D;
			public const int VisualStateSuspicious = 0x16000E;
			public const int VisualStateCombat = 0x16000F;
			public const int VisualStatePanic = 0x160010;
			public const int AddictionAlcoholStage1 = 0x160013;
			public const int AddictionAlcoholStage2 = 0x160014;
			public const int AfflictionLimpStage1 = 0x160015;
			public const int AfflictionBurnStage1 = 0x160016;
			public const int AfflictionDrunkStage1 = 0x160017;
			public const int AdrenalineCharge1 = 0x160018;
			public const int AdrenalineCharge2 = 0x160019;
			public const int AdrenalineCharge3 = 0x16001A;
			public const int AdrenalineCharge1Ivan = 0x16001B;
			public const int AdrenalineCharge2Ivan = 0x16001C;
			public const int AdrenalineCharge3Ivan = 0x16001D;
			public const int AfflictionDehydrationStage3 = 0x16001E;
			
			public const int MalfunctionState0 = 0x160023;
			public const int MalfunctionState1 = 0x160024;
			
			public const int Parched = 0x160069;
			
			/// <summary>
			/// The health ladder from Excellent to Dead fills 0x16006A to 0x160071 consecutively.
			/// Conscious through Freaked continue straight on to 0x16007D.
			/// </summary>
			public const int Excellent = 0x16006A;
			public const int Strong = 0x16006B;
			public const int Healthy = 0x16006C;
			public const int Wounded = 0x16006D;
			public const int SeverelyWounded = 0x16006E;
			public const int CriticalWounded = 0x16006F;
			public const int Shock = 0x160070;
			public const int Dead = 0x160071;
			public const int Conscious = 0x160072;
			public const int Unconscious = 0x160073;
			public const int Dehydrated = 0x160074;
			public const int Thirsty = 0x160075;
			public const int Hydrated = 0x160076;
			public const int Refreshed = 0x160077;
			public const int Exhausted = 0x160078;
			public const int KO = 0x160079;
			public const int Cool = 0x16007A;
			public const int Tensed = 0x16007B;
			public const int Stressed = 0x16007C;
			public const int Freaked = 0x16007D;
			
			public const int DurabilityIntact = 0x16007E;
			public const int DurabilityDamaged = 0x16007F;
			public const int DurabilityBroken = 0x160080;
			
			public const int Claustrophobia = 0x160096;
			public const int PanicAttack = 0x160097;
			
			/// <summary>
			/// Stances sit at +200 (0x1600C8 to 0x1600CA) and movement states at +210 (0x1600D2 to
			/// 0x1600D5). Walk, Run and Crawl repeat names from LocomotionTypes with different
			/// values.
			/// </summary>
			public const int StanceCombat = 0x1600C8;
			public const int StanceProne = 0x1600C9;
			public const int StanceFallen = 0x1600CA;
			
			public const int Walk = 0x1600D2;
			public const int Run = 0x1600D3;
			public const int Stopped = 0x1600D4;
			public const int Crawl = 0x1600D5;
			
			public const int ScoutStateScouted = 0x16012C;
			public const int ScoutStateUnknown = 0x16012D;
			public const int ScoutStateKnown = 0x16012E;
			
			public const int ItemInactive = 0x1601F4;
			public const int ItemActive = 0x1601F5;

			public const int AIControlled = 0x160226;
			public const int PCControlled = 0x160227;
			
			/// <summary>
			/// Stroke states 0 to 3 are consecutive from +600: StrokeStateN = 0x160258 + N.
			/// </summary>
			public const int StrokeState0 = 0x160258;
			public const int StrokeState1 = 0x160259;
			public const int StrokeState2 = 0x16025A;
			public const int StrokeState3 = 0x16025B;

			public const int Naked = 0x1602BC;
			public const int Dressed = 0x1602BD;

        }

        /// <summary>
        /// Skills sit at 0x150000 (21 * 0x10000) with private sub-bases inside the block: character
        /// skills from +1, AI skills at +500, dev skills at +1000, cinematic skills at +2000 and
        /// level-design skills at +3000. The sub-base fields are private, so they are not
        /// registered even where they equal the first public value.
        /// </summary>
        public static class Skills
        {
            // offset
            private const int Offset = 0x150000;

            //character
            public const int ShootWeapon = 0x150001;            
            /// <summary>
            /// Same short name as RestingSkills.Reload (0x290013); GetShortPropertyName returns
            /// "Reload" for both.
            /// </summary>
            public const int Reload = 0x150002;
            public const int Grenade = 0x150003;
            public const int StandardMelee = 0x150004;
            public const int KnifeMelee = 0x150005;
            public const int Overwatch = 0x150006;
            public const int OverwatchShoot = 0x150007;
            public const int UseDrugAdrenalineBattle = 0x150008;
            public const int BodyPickUp = 0x150009;
            public const int BodyDropDown = 0x15000A;
            public const int Burst = 0x15000B;
            public const int Trade = 0x15000C;
            /// <summary>
            /// No constant in the character run uses 0x15000D, 0x150019 or 0x15001B.
            /// </summary>
            public const int ShootShotgun = 0x15000E;
            public const int TalkTo = 0x15000F;
            public const int Unjam = 0x150010;
            public const int ScrewdriverMelee = 0x150011;
            public const int GlassShardMelee = 0x150012;
            public const int UseDirtyBandageBattle = 0x150013;
            public const int OverwatchShotgunShoot = 0x150014;
            public const int OverwatchBurstShoot = 0x150015;
            public const int ShotgunBurst = 0x150016;
            public const int Disarm = 0x150017;
            public const int ThrowKnife = 0x150018;
            public const int OverwatchUnarmed = 0x15001A;
            public const int FullAuto = 0x15001C;
            public const int UnequipWeapon = 0x15001D;
            public const int TigerClaw = 0x15001E;
            public const int RagePunch = 0x15001F;
			public const int ShadowThrowKnife = 0x150020;
			public const int DrinkWaterBattle = 0x150021;
			public const int DrinkDirtyWaterBattle = 0x150022;
			public const int UseAntibioticsBattle = 0x150023;
			public const int EnragedTripleMeleeAttack = 0x150024;
			public const int BerserkPunch = 0x150025;
			public const int MeleeSlash = 0x150026;
			
			public const int LaunchUnderbarrelGrenade = 0x150027;
			
			public const int LaunchBlissGrenade = 0x150028;
			public const int ScareOff = 0x150029;
			
			/// <summary>
			/// The healing skills restart at +101 (0x150065), and the throw and utility skills at
			/// +111 (0x15006F) onward. Each of these groups leaves gaps.
			/// </summary>
			public const int UseBandageBattle = 0x150065;
			public const int UseFirstAidKitBattle = 0x150066;			
			
			public const int Whistle = 0x15006F;
			public const int PlaceMine = 0x150071;
			
			public const int ThrowTimeBomb = 0x150073;
			public const int UseAlcoholBattle = 0x150074;
			public const int ThrowSmokeGrenade = 0x150075;
			public const int Molotov = 0x150077;
			public const int ThrowIED = 0x150079;
			public const int ThrowBlissGasGrenade = 0x15007A;
			public const int UseDrugBlissBattle = 0x15007C;
			public const int UnloadAmmoBattle = 0x15007D;
			
			/// <summary>
			/// The rebel skills sit at +201 and +202 (0x1500C9, 0x1500CA).
			/// </summary>
			public const int RebelSkillDeployRebel = 0x1500C9;
			public const int RebelSkillAttackMission = 0x1500CA;
			
			/// <summary>
			/// Item-handling skills start at +250 (0x1500FA); no constant uses 0x1500FC.
			/// </summary>
			public const int DropItem = 0x1500FA;
			public const int ThrowItem = 0x1500FB;
			public const int EquipItemInHand = 0x1500FD;
			public const int SplitItem = 0x1500FE;
			public const int EquipItemInHandFromInventory = 0x1500FF;
			public const int DropItemResting = 0x150100;
			public const int DropStack = 0x150101;
			public const int DropStackResting = 0x150102;
			
			/// <summary>
			/// The hero skills start at +300 (0x15012C), with gaps at 0x15012E to 0x150130,
			/// 0x150132 and 0x150134.
			/// </summary>
			public const int StealthMove = 0x15012C;
			public const int ChiFlow = 0x15012D;
			
			public const int Intimidate = 0x150131;
			public const int TrickShot = 0x150133;
			public const int Leadership = 0x150135;
			public const int PrecisionShot = 0x150136;
			public const int Taunt = 0x150137;
			public const int FirstAid = 0x150138;
			public const int Spurt = 0x150139;
			public const int SuppressionFire = 0x15013A;
			
            //AI
            private const int AI_Offset = 0x1501F4;
            
            /// <summary>
            /// AI_LowerBoredom equals the private AI_Offset, 0x150000 + 500 = 0x1501F4. The run
            /// skips 0x150201 and 0x150202 before AI_CalmDownFromSuspicious.
            /// </summary>
            public const int AI_LowerBoredom = 0x1501F4;
            public const int AI_RelayInformationToTeam = 0x1501F5;
            public const int AI_Movement_Walking = 0x1501F6;
            public const int AI_Movement_Sprint = 0x1501F7;
            public const int AI_LookAt = 0x1501F8;
            public const int AI_Snitch = 0x1501F9;
            public const int AI_ClearPoI = 0x1501FA;
            public const int AI_DespawnSelf = 0x1501FB;
            public const int AI_ClearLKP = 0x1501FC;
            public const int AI_ExecutePatrolPointActivity = 0x1501FD;
            public const int AI_ExecuteGuardPointActivity = 0x1501FE;
            public const int AI_Crawl = 0x1501FF;
            public const int AI_EndTurn = 0x150200;
            public const int AI_CalmDownFromSuspicious = 0x150203;
            public const int AI_CalmDownFromAlarmed = 0x150204;
            public const int AI_RecoverFromPacified = 0x150205;
            public const int AI_RallyAllies = 0x150206;
            public const int AI_CallReinforcements = 0x150207;
			public const int AI_ClearLSP = 0x150208;
			public const int AI_DynamicStance = 0x150209;
			public const int AI_RelayInformationToTeamSilent = 0x15020A;
			
            //Dev skills
            private const int Dev_Offset = 0x1503E8;
            
            /// <summary>
            /// DevKnockOut equals the private Dev_Offset, 0x150000 + 1000 = 0x1503E8. The dev
            /// skills then run without gaps to DevRemoveDizzy at 0x1503FC.
            /// </summary>
            public const int DevKnockOut = 0x1503E8;
            public const int DevTeleport = 0x1503E9;
            public const int DevKill = 0x1503EA;
            public const int DevKnockIn = 0x1503EB;
            public const int DevFreeShot = 0x1503EC;
            public const int DevSpawnHollowIntoTeam = 0x1503ED;
            public const int DevMakeUnaware = 0x1503EE;
            public const int DevMakeSuspicious = 0x1503EF;
            public const int DevMakeAlarmed = 0x1503F0;
            public const int DevMakeProne = 0x1503F1;
            public const int DevGiveAffliction = 0x1503F2;
            public const int DevHeal = 0x1503F3;
            public const int DevMakePacified = 0x1503F4;
            public const int DevIncreaseLootProgress1 = 0x1503F5;
            public const int DevIncreaseLootProgress5 = 0x1503F6;
            public const int DevDecreaseLootProgress1 = 0x1503F7;
            public const int DevDecreaseLootProgress5 = 0x1503F8;
            public const int DevMakeFallen = 0x1503F9;
            public const int DevLos = 0x1503FA;
			public const int DevAddDizzy = 0x1503FB;
			public const int DevRemoveDizzy = 0x1503FC;
			
            //Cinematic Skills
            private const int Cinematic_Offset = 0x1507D0;
			
            /// <summary>
            /// CinematicStartAim equals Cinematic_Offset, 0x150000 + 2000 = 0x1507D0. The cinematic
            /// skills continue without gaps to 0x1507F1.
            /// </summary>
            public const int CinematicStartAim = 0x1507D0;
            public const int CinematicShoot = 0x1507D1;
			public const int CinematicEndAim = 0x1507D2;
			
            public const int CinematicShootNoDamage = 0x1507D3;
            public const int CinematicShootToKill = 0x1507D4;
			
			public const int Cinematic_AI_Sprint = 0x1507D5;
			public const int Cinematic_AI_Walk = 0x1507D6;

			public const int CinematicUnequipWeapon = 0x1507D7;
			public const int CinematicReequipWeapon = 0x1507D8;

			public const int CinematicInspire = 0x1507D9;
			public const int CinematicInspire_NotBlocking = 0x1507DA;

			public const int CinematicUseDrugBlissBattle = 0x1507DB;

			public const int CinematicGetEnraged = 0x1507DC;
			public const int CinematicGetEnraged_NotBlocking = 0x1507DD;

			public const int Cinematic_LookAt = 0x1507DE;
			public const int Cinematic_EndTeamTurn = 0x1507DF;

			public const int Cinematic_OpenDoor = 0x1507E0;
			public const int Cinematic_DropBody = 0x1507E1;

			public const int CinematicSuicide = 0x1507E2;
			
			public const int CinematicChangeAim_Burst = 0x1507E3;
			public const int CinematicSpurt = 0x1507E4;
			
			public const int Cinematic_AI_Sprint_NoFollowCam = 0x1507E5;
			public const int Cinematic_AI_Walk_NoFollowCam = 0x1507E6;

			public const int Cinematic_KneelDownAndDie_Start = 0x1507E7;
			public const int Cinematic_KneelDownAndDie_End = 0x1507E8;

            public const int Cinematic_PutBlissInMouth = 0x1507E9;

            public const int Cinematic_FadeToBlack = 0x1507EA;

            public const int Cinematic_SupersoldierSpawn_Start = 0x1507EB;
            public const int Cinematic_SupersoldierSpawn_End = 0x1507EC;
            public const int Cinematic_FadeToBlackLong = 0x1507ED;

            public const int CinematicElliotBlissed = 0x1507EE;

            public const int Cinematic_ForcedDropBody = 0x1507EF;
			public const int Cinematic_KnockoutWithRifleButt = 0x1507F0;
			
			public const int Cinematic_GetOutOfTortureBed = 0x1507F1;
			
			//Level designed Skills
			private const int LevelDesign_Offset = 0x150BB8;
			
			/// <summary>
			/// The level-design skills start at 0x150000 + 3000 = 0x150BB8, the same value as the
			/// private LevelDesign_Offset.
			/// </summary>
			public const int RecoverFromUnconscious = 0x150BB8;
		}
		
		/// <summary>
		/// Inventory slots sit at 0x230000 (35 * 0x10000). Equipment slots start at +1, with
		/// nothing at 0x230002. The base inventory is at +100 (0x64), weapon attachment slots at
		/// +200 (0xC8), and two more slots at +210 (0xD2).
		/// </summary>
		public static class SlotIdentifiers
		{
			private const int Offset = 0x230000;
			
			public const int Hand = 0x230001;
            public const int Head = 0x230003;
            public const int Body = 0x230004;
            public const int Leg = 0x230005;
            public const int Backpack = 0x230006;
			public const int Unique = 0x230007;
			
			public const int BaseInventory = 0x230064;

			public const int Barrel = 0x2300C8;
			public const int TopRail = 0x2300C9;
			public const int Magazine = 0x2300CA;
			
			public const int Chest = 0x2300D2;
			public const int Adhesive = 0x2300D3;
		}
        
		/// <summary>
		/// Style names stored as strings, each value equal to its field name.
		/// </summary>
		public static class FloatingTextStyles
        {
			public const string Default = "Default";
			
			public const string Damage = "Damage";
			public const string CriticalDamage = "CriticalDamage";
			
			public const string Health = "Health";
        }
		
        /// <summary>
        /// Group ids are written as OFFSET plus a hex index, so Default is 0x100000 + 0 = 0x100000
        /// (16 * 0x10000), equal to the private OFFSET. Only the public field is registered.
        /// </summary>
        public static class NodeGroups
        {
            // offset
            private const int OFFSET = 0x100000;
			
			public const int Default = OFFSET + 0x00;
			public const int AidStationGroup = OFFSET + 0x01;
			public const int RoadForkGroup = OFFSET + 0x02;
			public const int Area1Group = OFFSET + 0x03;
			public const int BridgeGroup = OFFSET + 0x04;
			
			public const int Area2Group = OFFSET + 0x05;
			public const int RadioTowerGroup = OFFSET + 0x06;
			public const int RebelHideoutGroup = OFFSET + 0x07;
			
			public const int Area3Group = OFFSET + 0x08;
			public const int BlissedVillageGroup = OFFSET + 0x09;
			public const int UFOGroup = OFFSET + 0x0A;
			
			public const int FidelHideoutGroup = OFFSET + 0x0B;
			public const int BlissCollectionGroup = OFFSET + 0x0C;
			
			public const int Area3EntranceGroup = OFFSET + 0x0D;
			public const int HarborGroup = OFFSET + 0x0E;
			public const int PalaceGroup = OFFSET + 0x0F;

			/// <summary>
			/// RebelParkingGroup = 0x100000 + 0x15 = 0x100015, 21 above the base. No group uses
			/// indices 0x10 to 0x14.
			/// </summary>
			public const int RebelParkingGroup = OFFSET + 0x15;
		}

			
		
		/// <summary>
		/// DevSkills equals the block start 0x2D0000 (45 * 0x10000); the other groups follow at +1
		/// to +5.
		/// </summary>
		public static class SkillGroups
		{
			private const int Offset = 0x2D0000;
			public const int DevSkills = 0x2D0000;

			public const int WeaponSkillsGroup = 0x2D0001;
			public const int FixWeaponSkillsGroup = 0x2D0002;
			public const int MiscSkillGroup = 0x2D0003;
			public const int HeroSkillGroup = 0x2D0004;
			public const int MetaSkillGroup = 0x2D0005;
		}

        /// <summary>
        /// Tags are strings equal to their names. Several match short names from other groups
        /// (Reload, Melee, ThrowKnife, Whistle, TrickShot, FullAuto), but as strings they are not
        /// in the int map and carry no link to those ids.
        /// </summary>
        public static class SkillTags
        {
            public const string OverridenByCarryBody = "OverridenByCarryBody";

            public const string Melee = "Melee";

            public const string Overwatch = "Overwatch";
            public const string OverwatchSkill = "OverwatchSkill";
            public const string EndTurnSkill = "EndTurnSkill";
            public const string BattleDefaultSkill = "BattleDefaultSkill";
            public const string WorldMapDefaultSkill = "WorldMapDefaultSkill";
            public const string TrickShot = "TrickShot";
            public const string ItemInfo = "ItemInfo";
            public const string Reload = "Reload";
            public const string ThrowKnife = "ThrowKnife";
            public const string Whistle = "Whistle";

            public const string BurstSkill = "BurstSkill";
            public const string FullAuto = "FullAuto";
            public const string KeepSkillSelectedIfAffordable = "KeepSkillSelectedIfAffordable";
            public const string Stance = "Stance";
        }

		/// <summary>
		/// Object kinds are OFFSET plus a hex index on 0x210000 (33 * 0x10000). Cover = +0xA =
		/// 0x21000A, which is distinct from CoverDefinitions.Cover (0x130001).
		/// </summary>
		public static class InteractiveObjects
        {
            private const int OFFSET = 0x210000;

			public const int Door_Destructable = OFFSET + 1;
			public const int DoubleDoor = OFFSET + 2;
			public const int Fence = OFFSET + 3;
			public const int Generator = OFFSET + 4;
			public const int InteractObject = OFFSET + 5;
			public const int BlissSprinkler = OFFSET + 6;
			public const int Door_Indestructable = OFFSET + 7;
			public const int Cover = OFFSET + 0xA;

			/// <summary>
			/// Examine and look-at objects sit at +0x130 (304) and +0x131 (305).
			/// </summary>
			public const int ExamineObject = OFFSET + 0x130;
			public const int LookatObject = OFFSET + 0x131;
			
			/// <summary>
			/// The loot containers are at +0x2C3 (707), +0x2C4 (708), +0x2C7 (711) and +0x2C8
			/// (712); 709 and 710 have no constant.
			/// </summary>
			public const int DefaultLoot_Small = OFFSET + 0x2C3;
			public const int DefaultLoot_Medium = OFFSET + 0x2C4;
			public const int DefaultLoot_Large = OFFSET + 0x2C7;
			public const int GenericMultiLoot = OFFSET + 0x2C8;

			/// <summary>
			/// The lights sit at +1000 (0x3E8) to +1002, and the loudspeaker at +1100 (0x44C).
			/// </summary>
			public const int Lamp = OFFSET + 0x3E8;
            public const int NotInteractableLight = OFFSET + 0x3E9;
            public const int SearchLight = OFFSET + 0x3EA;
			public const int Loudspeaker = OFFSET + 0x44C;
		}

        /// <summary>
        /// Object states sit at +1 to +7 above 0x1F0000 (31 * 0x10000). Active also names
        /// BattleObjectiveStates.Active (0x310001), and Examine also names
        /// InteractiveObjectSkills.Examine (0x220007); the values differ.
        /// </summary>
        public static class InteractiveObjectStates
        {
            private const int Offset = 0x1F0000;
            public const int Open = 0x1F0001;
            public const int Closed = 0x1F0002;
            public const int Destroyed = 0x1F0003;
            public const int Locked = 0x1F0004;
            public const int Examine = 0x1F0005;
			public const int Inactive = 0x1F0006;
			public const int Active = 0x1F0007;
		}

        /// <summary>
        /// Object skills sit at 0x220000 (34 * 0x10000) from +1, with nothing at 0x220002. The
        /// radio and dressing skills jump to +30 (0x1E) and +31, and remote looting to +32 and +33.
        /// </summary>
        public static class InteractiveObjectSkills
        {
            private const int OFFSET = 0x220000;

            public const int OpenDoor = 0x220001;
            public const int Loot = 0x220003;
            public const int PickUp = 0x220004;
            public const int Lockpick = 0x220005;
            public const int KickDoor = 0x220006;
            public const int Examine = 0x220007;
            public const int CrawlLoot = 0x220008;
            public const int DetonateIED = 0x220009;
			public const int CutFence = 0x22000A;
			public const int Interact = 0x22000B;
			public const int PlaceRubberDuck = 0x22000C;
			
			//RemoteBattle
			public const int UseRadio = 0x22001E;
			public const int GetDressed = 0x22001F;
			
			public const int RemoteLoot = 0x220020;
			public const int CrawlRemoteLoot = 0x220021;
		}

        /// <summary>
        /// Item templates sit at 0x0C0000 (12 * 0x10000) in decimal runs. Weapons come in tens from
        /// +0 to +60, throwables at +100, armor at +210, +220 and +230, and backpacks at +240.
        /// Melee weapons are at +300, consumables at +401, ammo at +500, parts at +600, tools at
        /// +701 and +800, attachments at +900, materials at +950 and tutorial items at +2000.
        /// </summary>
        public static class Items
        {
            // offset
            private const int OFFSET = 0x0C0000;

            /// <summary>
            /// The first assault rifle equals the private OFFSET (0x0C0000); only the public field
            /// is registered.
            /// </summary>
            public const int AssaultRifle01_AK74 = 0x0C0000;
            public const int AssaultRifle02_SteyrAUG = 0x0C0001;
            public const int AssaultRifle03_M4 = 0x0C0002;
            public const int AssaultRifle04_VHS2 = 0x0C0003;
            public const int AssaultRifle05_SCAR = 0x0C0004;
            public const int AssaultRifle06_HK417 = 0x0C0005;

            public const int Shotgun01_MP133 = 0x0C000A;
            public const int Shotgun02_SPAS12 = 0x0C000B;
			public const int Shotgun03_SuperShorty = 0x0C000C;
			/// <summary>
			/// Shotgun05 is 0x0C000D and Shotgun04 is 0x0C000E, so the number in a field name does
			/// not track its value.
			/// </summary>
			public const int Shotgun05_Jackhammer = 0x0C000D;
			public const int Shotgun04_Mossberg590 = 0x0C000E;
			
			public const int Pistol01_Beretta92 = 0x0C0014;
			public const int Pistol02_M1911 = 0x0C0015;
			public const int Pistol03_Glock18 = 0x0C0016;
			public const int Pistol04_FiveSeven = 0x0C0017;
			public const int Pistol05_ColtPython = 0x0C0018;
			public const int Pistol06_DesertEagle = 0x0C0019;
			
			public const int SMG01_AKSU = 0x0C001E;
			/// <summary>
			/// Lower-case hex digits give the same value: 0x0C001f equals 0x0C001F, between SMG01
			/// and SMG03.
			/// </summary>
			public const int SMG02_M1A1 = 0x0C001f;
			public const int SMG03_MP5K = 0x0C0020;
			public const int SMG04_TMP = 0x0C0021;
			public const int SMG05_Vector = 0x0C0022;
            public const int SMG06_P90 = 0x0C0023;
			
			public const int SniperRifle01_SKS = 0x0C0028;
			public const int SniperRifle02_SVD = 0x0C0029;
			public const int SniperRifle03_SG550 = 0x0C002A;
			public const int SniperRifle04_M40 = 0x0C002B;
			public const int SniperRifle05_SSG08 = 0x0C002C;
			public const int SniperRifle06_Barrett = 0x0C002D;
			
			public const int LMG01_RPK = 0x0C0032;
			public const int LMG02_Minimi = 0x0C0033;
			public const int LMG03_HK21 = 0x0C0034;
            
            /// <summary>
            /// The special weapons fill +60 (0x3C) to +65.
            /// </summary>
            public const int Crossbow01 = 0x0C003C;
            public const int BlissLauncher= 0x0C003D;
            public const int AlienPistol = 0x0C003E;
            public const int AlienRifle = 0x0C003F;
            public const int PistolTutorial = 0x0C0040;
            public const int PistolOneHanded = 0x0C0041;
			
			/// <summary>
			/// Throwables start at +100 (0x64). No constant uses 0x0C0065, 0x0C0066 or 0x0C0069.
			/// </summary>
			public const int Grenade = 0x0C0064;
			public const int Mine = 0x0C0067;
			public const int TimeBomb = 0x0C0068;
			public const int IED = 0x0C006A;
			public const int SmokeGrenade = 0x0C006B;
			public const int BlissGasGrenade = 0x0C006C;
			public const int ArmedBlissGasGrenade = 0x0C006D;
			
			/// <summary>
			/// Body armor fills +210 (0xD2) to +214. Leg armor (+220), head armor (+230) and the
			/// backpacks (+240) number their tiers the same way, with tier N at base + N - 1.
			/// </summary>
			public const int BodyArmor_1_Flak_Jacket = 0x0C00D2;
			public const int BodyArmor_2_Kevlar_Vest = 0x0C00D3;
            public const int BodyArmor_3_Tactical_Vest = 0x0C00D4;
            public const int BodyArmor_4_Spectra_Vest = 0x0C00D5;
            public const int BodyArmor_5_Guardian_Vest = 0x0C00D6;

            public const int LegArmor_1_Leg_Pouch = 0x0C00DC;
			public const int LegArmor_2_Tactical_Holster = 0x0C00DD;
			public const int LegArmor_3_Kevlar_Leggings = 0x0C00DE;
			public const int LegArmor_4_Utility_Leg_Rig = 0x0C00DF;
			public const int LegArmor_5_Spectra_Leggings = 0x0C00E0;

			public const int HeadArmor_1_Steel_Helmet = 0x0C00E6;
			public const int HeadArmor_2_Shades = 0x0C00E7;
			public const int HeadArmor_3_Kevlar_Helmet = 0x0C00E8;
			public const int HeadArmor_4_Nightvision_Goggles = 0x0C00E9;
			public const int HeadArmor_5_Gasmask = 0x0C00EA;
			public const int HeadArmor_6_Spectra_Helmet = 0x0C00EB;

			public const int Backpack_1_EDC_Pack = 0x0C00F0;
			public const int Backpack_2_Camo_Poncho = 0x0C00F1;
			public const int Backpack_3_Chest_Rig = 0x0C00F2;
			public const int Backpack_4_Coyote_Sling_Pack = 0x0C00F3;
			public const int Backpack_5_ALICE_Pack = 0x0C00F4;
			
			/// <summary>
			/// Sits at 0x0C00F5, directly after the five tiered backpacks, outside their tier
			/// numbering.
			/// </summary>
			public const int BACKPACK_SYPHONE = 0x0C00F5;
			
			public const int Knife = 0x0C012C;
			public const int GlassShard = 0x0C012D;
			public const int Screwdriver = 0x0C012E;
			public const int Machete = 0x0C012F;
			public const int Spoon = 0x0C0130;
			public const int Fork = 0x0C0131;
			public const int RollingPin = 0x0C0132;
			public const int FryingPan = 0x0C0133;
			
			/// <summary>
			/// Consumables start at +401 (0x191), not at +400.
			/// </summary>
			public const int Bandage = 0x0C0191;
			public const int DrugAdrenaline = 0x0C0192;
			public const int Antibiotic = 0x0C0193;
			public const int DirtyBandage = 0x0C0194;
			public const int Waterbottle = 0x0C0195;
			public const int Alcohol = 0x0C0196;
			public const int DirtyWaterbottle = 0x0C0197;
			public const int Stone = 0x0C0198;
			public const int DrugBliss = 0x0C0199;
			public const int Medkit = 0x0C019A;
			public const int FirstAidKit = 0x0C019B;
			
			/// <summary>
			/// Ammo starts at +500 (0x1F4). Each field name starts with an 'a' because a C#
			/// identifier cannot begin with a digit.
			/// </summary>
			public const int a9mm = 0x0C01F4;
			public const int a45ACP = 0x0C01F5;
			public const int a762NATO = 0x0C01F6;
			public const int a545 = 0x0C01F7;
			public const int a556 = 0x0C01F8;
			public const int a357Magnum = 0x0C01F9;
			public const int a762WP = 0x0C01FA;
			public const int a50cal = 0x0C01FB;
			public const int a12g = 0x0C01FC;
            public const int aBolt = 0x0C01FD;
            public const int aAlien = 0x0C01FE;
            public const int a57 = 0x0C01FF;
			public const int a40HE = 0x0C0200;
			public const int aBliss = 0x0C0201;
			
			/// <summary>
			/// Lower-case hex again; 0x0c0258 is +600.
			/// </summary>
			public const int WeaponParts = 0x0c0258;
			public const int Multitool = 0x0c0259;
			public const int ArmorParts = 0x0c025a;
			
			public const int Rubberduck = 0x0c02bd;
			public const int DrQMedkit = 0x0c0320;
			public const int VickiToolkit = 0x0c0321;
			
			/// <summary>
			/// Weapon attachments fill +900 (0x384) to +905.
			/// </summary>
			public const int BigMagazine = 0x0C0384;
			public const int Silencer = 0x0C0385;
			public const int Scope = 0x0C0386;
			public const int QuickChangeMag = 0x0C0387;
			public const int Compensator = 0x0C0388;
			public const int ReflexSight = 0x0C0389;
			
			public const int Compound18 = 0x0C03B6;
			public const int AlienGoo = 0x0C03B7;
			
			public const int ArmorPlates = 0x0C03B8;
			public const int Pouch = 0x0C03B9;

			//No Damage items for the tutorial
			public const int AssaultRifleNoDamage = 0x0C07D0;
			/// <summary>
			/// The tutorial no-damage items run from +2000 (0x0C07D0, AssaultRifleNoDamage) to
			/// 0x0C07D6.
			/// </summary>
			public const int AssaultRifleBlissNoDamage = 0x0C07D1;
			public const int PistolNoDamage = 0x0C07D2;
			public const int PistolNoDamageCrit = 0x0C07D3;
			public const int GrenadeNoDamage = 0x0C07D4;
			public const int GrenadeBlissNoDamage = 0x0C07D5;
			public const int OneDamageMine = 0x0C07D6;
		}

        /// <summary>
        /// Critical-hit kinds sit at 0x200000 (32 * 0x10000): +1 to +3, one entry at +100 (0x64)
        /// and dev entries at +1000 (0x3E8). Shrapnel also names Afflictions.Shrapnel (0x17000A),
        /// with a different value.
        /// </summary>
        public static class CriticalHits
        {
            
            private const int Offset = 0x200000;
            public const int Headshot = 0x200001;
            public const int Shrapnel = 0x200002;
			public const int Legshot = 0x200003;
			public const int Calibre00 = 0x200064;
			public const int DevLegShots = 0x2003E8;
			public const int DevFallDown = 0x2003E9;
        }

        /// <summary>
        /// Afflictions sit at 0x170000 (23 * 0x10000), at +1 to +5 and then +10 (0xA) to +16
        /// (0x10).
        /// </summary>
        public static class Afflictions
        {
            // offset
            private const int OFFSET = 0x170000;

            public const int Infection = 0x170001;
            public const int Bleeding = 0x170002;
            public const int Dehydration = 0x170003;
			public const int Drunk = 0x170004;
			public const int AddictionAlcohol = 0x170005;

			public const int Shrapnel = 0x17000A;
			public const int Limp = 0x17000B;
			public const int Burn = 0x17000C;
			public const int Malfunction = 0x17000D;
			public const int AdrenalineLevels = 0x17000E;
			public const int AdrenalineLevelsIvan = 0x17000F;
			
			public const int Claustrophobia = 0x170010;
			
		}
		
		/// <summary>
		/// Holds only a private offset (0x180000 = 24 * 0x10000) and no public fields. Nothing is
		/// registered, GetLookup returns an empty map and GetShortNameListFor yields nothing.
		/// </summary>
		public static class AfflictionStatusValue
		{
			private const int OFFSET = 0x180000;
		}

        /// <summary>
        /// Agent stat ids sit at 0x070000 (7 * 0x10000), with sub-runs at +40 (0x28), +50 (0x32),
        /// +60 (0x3C), +80 (0x50), +112 (0x70), +120 (0x78) for per-weapon hit chance and +150
        /// (0x96) for per-weapon crit modifiers.
        /// </summary>
        public static class AgentStatusValues
        {
            private const int OFFSET = 0x070000;

            public const int Health = 0x070001;
            public const int StandardActions = 0x070002;
			public const int MovementActions = 0x070003;
            public const int RestingActions = 0x070004;
            
			public const int BaseFirearmChanceToHit = 0x070005;
            public const int Hydration = 0x070006;
            public const int ImmuneSystem = 0x070007;
            
			public const int BaseThrowingChanceToHit = 0x070009;
            public const int FirearmCriticalChanceModifier = 0x07000A;
			public const int HeavyWeaponReliabilityModifier = 0x07000B;
			public const int JumpDamageMin = 0x07000C;
			public const int JumpDamageMax = 0x07000D;
			public const int StrokeDamageMin = 0x07000E;
			public const int StrokeDamageMax = 0x07000F;
			public const int StrokeChance = 0x070010;

			public const int BaseMeleeChanceToHit = 0x070012;
			public const int ThrowingCriticalChanceModifier = 0x070013;
			public const int MeleeCriticalChanceModifier = 0x070014;
			public const int TargetAreaLuck = 0x070015;
			public const int RageTempMinimum = 0x070016;
			/// <summary>
			/// ImmuneSystemNormale is a separate id (0x070017) from ImmuneSystem (0x070007).
			/// </summary>
			public const int ImmuneSystemNormale = 0x070017;
			public const int BloodLossBattle = 0x070018;
			public const int BloodLossWorldmap = 0x070019;
			public const int SuspicionLevel = 0x07001A;
			public const int SevereBloodLossBattle = 0x07001B;
			public const int SevereBloodLossWorldmap = 0x07001C;
			public const int SuspicionCurrentMinimum = 0x07001E;
			public const int FallChance = 0x07001F;
			
			public const int PanicChance = 0x070020;
			
			public const int LightVisibilityIntensity = 0x070028;
			public const int SmokedIntensity = 0x070029;
			
			public const int Stamina = 0x070032;
			public const int VisualNearDetectionRange = 0x070033;
			public const int VisualFarDetectionRange = 0x070034;
			public const int VisualDetectionPassiveAngle = 0x070035;
			public const int EscalationChanceModifier = 0x070036;
			public const int DescalationChanceModifier = 0x070037;
			
			public const int SideStepViewAngle = 0x070038;
			
			/// <summary>
			/// Rage and its sources start at +60; no constant uses 0x070043 or 0x070046.
			/// </summary>
			public const int Rage = 0x07003C;
			public const int RageChangeThroughAlcohol = 0x07003D;
			public const int RageChangeThroughDrugs = 0x07003E;
			public const int RageChangeThroughReceivingDamage = 0x07003F;
			public const int RageChangeThroughWaiting = 0x070040;
			public const int RageChangeThroughChangingAwareness = 0x070041;
			public const int RageChangeThroughReceivingCriticalHit = 0x070042;
			
			public const int RageChangeThroughKilling = 0x070044;
			public const int RageChangeThroughBeingAttacked = 0x070045;
			
			public const int AddictionLevelAlcohol = 0x070047;
			public const int VisualDetectionActiveAngle = 0x070048;

			public const int RebelDeploymentTimeout = 0x070050;
			public const int RebelCooldown = 0x070051;
			
			public const int Boredom = 0x070070;

 			/// <summary>
 			/// The per-weapon hit-chance ids span +120 to +128; no constant uses 0x07007B.
 			/// </summary>
 			public const int BaseSMGChanceToHit = 0x070078;
			public const int BaseAssaultRifleChanceToHit = 0x070079;
			public const int BaseHeavyWeaponChanceToHit = 0x07007A;			
			public const int BasePistolChanceToHit = 0x07007C;
			public const int BaseSniperRifleChanceToHit = 0x07007D;
			public const int BaseShotgunChanceToHit = 0x07007E;
			public const int BaseSpecialWeaponsChanceToHit = 0x07007F;
			public const int BaseSingleShotChanceToHit = 0x070080;

		    /// <summary>
		    /// The crit modifiers run consecutively from +150 to +157.
		    /// </summary>
		    public const int CritModifierSpecialWeapon = 0x070096;
            public const int CritModifierShotgun = 0x070097;
            public const int CritModifierSniper = 0x070098; 
            public const int CritModifierPistol = 0x070099;
            public const int CritModifierSmg = 0x07009A; 
            public const int CritModifierHeavyWeapon = 0x07009B; 
            public const int CritModifierAssault = 0x07009C; 
            public const int CritModifierSingleShotWeapons = 0x07009D;

			/// <summary>
			/// CharacterMaxHealth and GetsNoAfflictions follow directly at 0x07009E and 0x07009F.
			/// </summary>
			public const int CharacterMaxHealth = 0x07009E;

            public const int GetsNoAfflictions = 0x07009F;
        }

        /// <summary>
        /// Agent types are OFFSET plus an index on 0x030000, the block whose Offsets entry is named
        /// MetagameplayEnemyTypes (3).
        /// </summary>
        public static class MetagameplayAgentTypes
        {
            // offset
            private const int OFFSET = 0x030000;

            public const int Default = OFFSET + 0x01;
            public const int Player = OFFSET + 0x02;
            public const int Rebels = OFFSET + 0x03;
            public const int Ambush_01 = OFFSET + 0x04;
            public const int Convoy_01 = OFFSET + 0x05;
			public const int Convoy_02 = OFFSET + 0x06;
            public const int Convoy_03 = OFFSET + 0x07;
            
            /// <summary>
            /// Other = 0x030000 + 0x14 = 0x030014 (index 20); indices 8 to 19 have no constant.
            /// </summary>
            public const int Other = OFFSET + 0x14;
		}

        /// <summary>
        /// Node templates sit at 0x260000 (38 * 0x10000), counting up from +1. After the four
        /// default shapes at +1 to +4, the special nodes restart at +8.
        /// </summary>
        public static class NodeTemplates
        {
            // offset
            private const int OFFSET = 0x260000;

            public const int DefaultNode = 0x260001;
            public const int DefaultNodeJunction = 0x260002;
            public const int DefaultNodeVertical = 0x260003;
			public const int DefaultNodeHorizontal = 0x260004;

            public const int Dungeon = 0x260008;
			public const int IslandInfo = 0x260009;
			public const int RebelParking = 0x26000A;
			public const int BlissCollection = 0x26000B;

			public const int AidStation = 0x26000C;
			public const int HomingBeacon = 0x26000D;
			public const int Bridge = 0x26000E;
			public const int FryingPan = 0x26000F;
            public const int TutorialGuardBase = 0x260010;
			public const int RoadFork = 0x260011;

            public const int Reservoir = 0x260015;
            public const int Prison = 0x260016;
            public const int GuardBase = 0x260017;
			public const int FidelsHideout = 0x260018;
			public const int RebelHideout = 0x260019;


			public const int RadioTower = 0x26001A;

			public const int FidelHintA = 0x26001B;
			public const int FidelHintB = 0x26001C;

            public const int NodeEnterArea3 = 0x26001E;
            public const int BlackMercBase = 0x26001F;
			public const int ResearchLab = 0x260020;
			public const int Harbor = 0x260021;
			public const int BlissedVillage = 0x260022;
			public const int UFO = 0x260023;
			public const int ElliotsPalace = 0x260024;

			/// <summary>
			/// The crew-comment templates come in vertical, horizontal and junction triples, one
			/// triple per area: 0x260025 to 0x260027 and 0x260028 to 0x26002A.
			/// </summary>
			public const int CrewCommentsArea1Vertical = 0x260025;
			public const int CrewCommentsArea1Horizontal = 0x260026;
			public const int CrewCommentsArea1Junction = 0x260027;

			public const int CrewCommentsArea2Vertical = 0x260028;
			public const int CrewCommentsArea2Horizontal = 0x260029;
			public const int CrewCommentsArea2Junction = 0x26002A;

			public const int Area2PatrolStartHorizontal = 0x26002B;
			public const int Area2PatrolStartVertical = 0x26002C;
			public const int NodeLastMercArrives = 0x26002D;
			
			public const int BlissedVillageWarningJunction = 0x26002E;
			
			public const int Area3Convoy1Junction = 0x26002F;
			public const int Area3Convoy2Horizontal = 0x260030;
			
			public const int Area3Convoy1Horizontal = 0x260031;
			
			public const int FidelFallbackNodeHorizontal = 0x260032;
		}

        /// <summary>
        /// A single entry, Boring, at +0x12 (18) above 0x0F0000 (15 * 0x10000).
        /// </summary>
        public static class BackgroundStories
        {
            private const int OFFSET = 0x0F0000;

            public const int Boring = 0x0F0012;
        }

        /// <summary>
        /// Male equals the block start 0x300000 (48 * 0x10000).
        /// </summary>
        public static class BodyTypes
        {
            private const int Offset = 0x300000;

            public const int Male = 0x300000;
            public const int Female = 0x300001;
            public const int MaleHeavy = 0x300002;
        }

        /// <summary>
        /// AnyTargetHit equals the block start 0x2A0000 (42 * 0x10000). The second flag's name
        /// starts in lower case, and GetShortPropertyName returns it as written.
        /// </summary>
        public static class CalculationFlags
        {
            private const int Offset = 0x2A0000;

            public const int AnyTargetHit = 0x2A0000;
            public const int isInteractiveObject = 0x2A0001;
        }

        /// <summary>
        /// The tutorial sequences start at the block base 0x330000 (51 * 0x10000); the fail test
        /// sits at +100 (0x64).
        /// </summary>
        public static class CommandSequences
        {
            private const int OFFSET = 0x330000;

            public const int Tutorial1 = 0x330000;
            public const int Tutorial2 = 0x330001;
            public const int CommandSequenceFailTest_01 = 0x330064;
        }

        /// <summary>
        /// Item stat ids sit at 0x040000 (4 * 0x10000): quantities at +1 and +2, weapon stats from
        /// +100 (0x64), protection from +201 (0xC9), AP costs at +209, +210 and +300 (0x12C)
        /// onward, and one value at +400 (0x190).
        /// </summary>
        public static class ItemStatusValues
        {
            private const int OFFSET = 0x040000;

            public const int Quantity = 0x040001;
            public const int SpawnQuantity = 0x040002;
            public const int Ammo = 0x040064;
            public const int ArmorPiercing = 0x040065;
            public const int Range = 0x040066;
            public const int DamageMinimum = 0x040067;
            public const int DamageMaximum = 0x040068;
            public const int BleedingChance = 0x040069;
            public const int WeaponDistributionAngle = 0x04006A;
            public const int BaseCriticalChance = 0x04006C;
            public const int SilencedNoiseRange = 0x04006D;
            public const int Durability = 0x04006E;
            public const int DurabilityLossPerUse = 0x04006F;
            public const int DurabilityEscalationModPerUse = 0x040070;
            public const int ProneCTHModifier = 0x040071;
            public const int AmmoRemainsStuckInTargetChance = 0x040072;
            public const int BlissEffectChance = 0x040073;
            public const int OverwatchRange = 0x040074;
            public const int OverwatchAngle = 0x040075;
            public const int AimBonusCTHModifier = 0x040076;
            public const int BurstCTHPenaltyFactorPerAdditionalBullet = 0x040077;
            public const int ArmorShredding = 0x040078;
            public const int DurabilityEscalation = 0x040079;
            public const int IgnoreNaturalArmor = 0x04007A;
            /// <summary>
            /// ThrowNoiseRange and ThrowRange are plain decimals, 123 and 124. They lie outside the
            /// 0x040000 block, in the low range Activities uses. Because the shared map is keyed by
            /// value alone, no Activities constant may take 123 or 124.
            /// </summary>
            public const int ThrowNoiseRange = 123;
            public const int ThrowRange = 124;
            public const int ArmorProtection = 0x0400C9;
            public const int PiercingProtection = 0x0400CA;
            public const int StaminaDamage = 0x0400CB;
            public const int AdditionalInventorySpace = 0x0400CC;
            /// <summary>
            /// The AP costs are not ordered by value. ApCostSingle to ApCostReload are 0x04012C to
            /// 0x04012F (+300 to +303), while ApCostGrenade and ApCostOverwatch are 0x0400D1 and
            /// 0x0400D2 (+209 and +210).
            /// </summary>
            public const int ApCostSingle = 0x04012C;
            public const int ApCostBurst = 0x04012D;
            public const int ApCostAuto = 0x04012E;
            public const int ApCostReload = 0x04012F;
            public const int ApCostGrenade = 0x0400D1;
            public const int ApCostOverwatch = 0x0400D2;
            public const int TriggerDetectionRange = 0x040190;
        }

        /// <summary>
        /// Loot tables sit at 0x1D0000 (29 * 0x10000). Enemy and faction tables are in the low
        /// range, test tables start at +101 (0x65), level and category tables at +200 (0xC8), and
        /// dev tables at +1000 (0x3E8).
        /// </summary>
        public static class LootTables
        {
            private const int Offset = 0x1D0000;

            public const int EnemyWeaponLootTable = 0x1D0001;
            public const int EnemyArmorLootTable = 0x1D0002;
            public const int EnemyItemsLootTable = 0x1D0003;
            public const int GreenStandardEquipmentLootTable = 0x1D000A;
            public const int GuardStandardEquipmentLootTable = 0x1D000F;
            public const int GuardSniperEquipmentLootTable = 0x1D0010;
            public const int GuardConsumableLootTable = 0x1D0011;
            public const int GuardLeaderEquipmentLootTable = 0x1D0012;
            public const int BlackMercStandardEquipmentLootTable = 0x1D001E;
            public const int BlackMercSniperEquipmentLootTable = 0x1D001F;
            public const int BlackMercLeaderEquipmentLootTable = 0x1D0020;
            public const int CivilianItemsLootTable = 0x1D0033;
            public const int RandomAmmoLootTable = 0x1D0034;
            public const int TestLootTable01 = 0x1D0065;
            public const int TestLootTable02 = 0x1D0066;
            public const int TestLootTable03 = 0x1D0067;
            public const int TestLootTable04 = 0x1D0068;
            public const int NoDamageWeaponLootTable = 0x1D0069;
            public const int NoDamagePistolLootTable = 0x1D006A;
            public const int NoDamageRifleLootTable = 0x1D006B;
            public const int NoDamageGrenadeLootTable = 0x1D006C;
            public const int Area1GenericCrap = 0x1D00C8;
            public const int Area1GenericGood = 0x1D00C9;
            public const int FryingPan1 = 0x1D00CA;
            public const int FryingPan2 = 0x1D00CB;
            public const int AidStationHouse = 0x1D00CC;
            public const int AidStationMedical = 0x1D00CD;
            public const int HomingBeaconHeli = 0x1D00CE;
            public const int HomingBeaconFarm = 0x1D00CF;
            public const int MilitaryCampShack = 0x1D00D0;
            public const int MilitaryCampBarracks = 0x1D00D1;
            public const int BlissCollectionDrugshack = 0x1D00D2;
            public const int BlissCollectionHouse = 0x1D00D3;
            public const int BridgeBridge = 0x1D00D4;
            public const int BridgeHouse = 0x1D00D5;
            public const int Area1GenericDirtyWater = 0x1D00D6;
            public const int AnyWeaponWithAmmo = 0x1D00D7;
            public const int SmallWeaponWithAmmo = 0x1D00D8;
            public const int LargeWeaponWithAmmo = 0x1D00D9;
            public const int AnyGear = 0x1D00DA;
            public const int HeadGear = 0x1D00DB;
            public const int BodyGear = 0x1D00DC;
            public const int LegGear = 0x1D00DD;
            public const int Fluids = 0x1D00DE;
            public const int Tools = 0x1D00DF;
            public const int Medical = 0x1D00E0;
            public const int AnyRandomItems = 0x1D00E1;
            public const int MedicalRandomItems = 0x1D00E2;
            public const int AnyCraftingPart = 0x1D00E3;
            public const int AnyWeaponAddon = 0x1D00E4;
            public const int TopWeaponAddon = 0x1D00E5;
            public const int MuzzleWeaponAddon = 0x1D00E6;
            public const int MagWeaponAddon = 0x1D00E7;
            public const int AnyAddonPart = 0x1D00E8;
            public const int AnyPistolWithAmmo = 0x1D00E9;
            public const int AnySMGWithAmmo = 0x1D00EA;
            public const int AnyShotgunWithAmmo = 0x1D00EB;
            public const int AnySniperRifleWithAmmo = 0x1D00EC;
            public const int AnyAssaultRifleWithAmmo = 0x1D00ED;
            public const int AnyLMGWithAmmo = 0x1D00EE;
            public const int AnyWeapon = 0x1D00EF;
            public const int SmallWeapon = 0x1D00F0;
            public const int LargeWeapon = 0x1D00F1;
            public const int AnyPistol = 0x1D00F2;
            public const int AnySMG = 0x1D00F3;
            public const int AnyShotgun = 0x1D00F4;
            public const int AnySniperRifle = 0x1D00F5;
            public const int AnyAssaultRifle = 0x1D00F6;
            public const int AnyLMG = 0x1D00F7;
            public const int AnyMeleeWeapon = 0x1D00F8;
            public const int RandomWater = 0x1D00F9;
            public const int LowAnyGear = 0x1D00FA;
            public const int LowFluids = 0x1D00FB;
            public const int LowTools = 0x1D00FC;
            public const int LowMedical = 0x1D00FD;
            public const int LowAnyRandomItems = 0x1D00FE;
            public const int LowMedicalRandomItems = 0x1D00FF;
            public const int LowAnyAddonPart = 0x1D0100;
            public const int LowAnyWeaponWithAmmo = 0x1D0101;
            public const int LowAnyWeapon = 0x1D0102;
            public const int LowAnyMeleeWeapon = 0x1D0103;
            public const int LowRandomWater = 0x1D0104;
            public const int LowSmallWeaponWithAmmo = 0x1D0105;
            public const int LowLargeWeaponWithAmmo = 0x1D0106;
            public const int AnyBackpack = 0x1D0107;
            public const int LowAnyBackpack = 0x1D0108;
            public const int LowAnyCraftingPart = 0x1D0109;
            public const int BaseLoot = 0x1D010A;
            public const int AnyKitchenUtility = 0x1D010B;
            public const int ManyFluids = 0x1D010C;
            public const int FreshFluids = 0x1D010D;
            /// <summary>
            /// The per-merc tables reuse names from TemplateIdentifiers (Shadow, Raven, Ivan, DrQ,
            /// Vicki, Grunty) with different values, so each of these short names maps to two ids.
            /// </summary>
            public const int Shadow = 0x1D010E;
            public const int Raven = 0x1D010F;
            public const int Ivan = 0x1D0110;
            public const int DrQ = 0x1D0111;
            public const int Vicki = 0x1D0112;
            public const int Grunty = 0x1D0113;
            /// <summary>
            /// The dev weapon tables start at +1000, with nothing at 0x1D03EB. The tiered runs
            /// begin at 0x1D03FC, 0x1D0410, 0x1D0424, 0x1D0438, 0x1D044C and 0x1D0460, twenty
            /// apart, each ending in a package table. DevMG_T6_01 breaks its run, sitting at
            /// 0x1D041F instead of 0x1D0415.
            /// </summary>
            public const int DevAllPistols_01 = 0x1D03E8;
            public const int DevAllSMGs_01 = 0x1D03E9;
            public const int DevAllAssaultRifles_01 = 0x1D03EA;
            public const int DevAllShotguns_01 = 0x1D03EC;
            public const int DevAllLMGs_01 = 0x1D03ED;
            public const int DevAllSniperRifles_01 = 0x1D03EE;
            public const int DevDamagedWeapons = 0x1D03EF;
            public const int DevDamagedArmor = 0x1D03F0;
            public const int DevEmptyLootTable = 0x1D03F1;
            public const int DevSniper_T1_01 = 0x1D03FC;
            public const int DevSniper_T2_01 = 0x1D03FD;
            public const int DevSniper_T3_01 = 0x1D03FE;
            public const int DevSniper_T4_01 = 0x1D03FF;
            public const int DevSniper_T5_01 = 0x1D0400;
            public const int DevSniper_T6_01 = 0x1D0401;
            public const int DevSniper_Package_01 = 0x1D0402;
            public const int DevMG_T1_01 = 0x1D0410;
            public const int DevMG_T2_01 = 0x1D0411;
            public const int DevMG_T3_01 = 0x1D0412;
            public const int DevMG_T4_01 = 0x1D0413;
            public const int DevMG_T5_01 = 0x1D0414;
            public const int DevMG_T6_01 = 0x1D041F;
            public const int DevMG_Package_01 = 0x1D0420;
            public const int DevShotgun_T1_01 = 0x1D0424;
            public const int DevShotgun_T2_01 = 0x1D0425;
            public const int DevShotgun_T3_01 = 0x1D0426;
            public const int DevShotgun_T4_01 = 0x1D0427;
            public const int DevShotgun_T5_01 = 0x1D0428;
            public const int DevShotgun_T6_01 = 0x1D0429;
            public const int DevShotgun_Package_01 = 0x1D042A;
            public const int DevAssault_T1_01 = 0x1D0438;
            public const int DevAssault_T2_01 = 0x1D0439;
            public const int DevAssault_T3_01 = 0x1D043A;
            public const int DevAssault_T4_01 = 0x1D043B;
            public const int DevAssault_T5_01 = 0x1D043C;
            public const int DevAssault_T6_01 = 0x1D043D;
            public const int DevAssault_Package_01 = 0x1D043E;
            public const int DevSMG_T1_01 = 0x1D044C;
            public const int DevSMG_T2_01 = 0x1D044D;
            public const int DevSMG_T3_01 = 0x1D044E;
            public const int DevSMG_T4_01 = 0x1D044F;
            public const int DevSMG_T5_01 = 0x1D0450;
            public const int DevSMG_T6_01 = 0x1D0451;
            public const int DevSMG_Package_01 = 0x1D0452;
            public const int DevPistol_T1_01 = 0x1D0460;
            public const int DevPistol_T2_01 = 0x1D0461;
            public const int DevPistol_T3_01 = 0x1D0462;
            public const int DevPistol_T4_01 = 0x1D0463;
            public const int DevPistol_T5_01 = 0x1D0464;
            public const int DevPistol_T6_01 = 0x1D0465;
            public const int DevPistol_Package_01 = 0x1D0466;
        }

        /// <summary>
        /// Area names stored as strings equal to their field names.
        /// </summary>
        public static class NamedAreas
        {
            public const string Barracks = "Barracks";
            public const string Bridge = "Bridge";
            public const string Cornfield = "Cornfield";
            public const string Entrance = "Entrance";
            public const string Gate = "Gate";
            public const string Helicopter = "Helicopter";
            public const string Helipad = "Helipad";
            public const string House = "House";
            public const string Outside = "Outside";
            public const string RadioTower = "RadioTower";
            public const string Ridge = "Ridge";
            public const string Road = "Road";
            public const string Ruins = "Ruins";
            public const string Village = "Village";
            public const string WaterBasin = "WaterBasin";
            public const string Watertower = "Watertower";
            public const string Watchtower = "Watchtower";
            public const string Encampment = "Encampment";
            public const string Fence = "Fence";
            public const string MessHall = "MessHall";
            public const string Plantation = "Plantation";
            public const string Laboratory = "Laboratory";
        }

        /// <summary>
        /// Private, so GetNestedTypes skips it and these numbers never enter the shared map. Each
        /// entry is the high part of a group's block: multiplying by 0x10000 gives that group's
        /// private OFFSET. For example, Skills = 21 = 0x15 gives 0x150000.
        /// </summary>
        private static class Offsets
        {
            public const int Activity = 0;
            public const int AnimationTypeIdentifier = 1;
            public const int StatusEffect = 2;
            public const int MetagameplayEnemyTypes = 3;
            public const int ItemStatusValues = 4;
            public const int DialogueActivity = 5;
            public const int TriggerActivity = 6;
            public const int AgentStatusValuesIdentifiers = 7;
            public const int GameworldStatusValuesIdentifier = 8;
            public const int DialogMessageIdentifier = 9;
            public const int AgentTemplateIdentifier = 11;
            public const int ItemTemplateIdentifier = 12;
            public const int GameplayPropertyIdentifier = 13;
            public const int DifficultySetttingsKeys = 14;
            public const int BackgroundStories = 15;
            public const int NodeGroups = 16;
            public const int TacticalPings = 17;
            public const int Cover = 19;
            public const int Concealment = 20;
            public const int Skills = 21;
            public const int States = 22;
            public const int Afflictions = 23;
            public const int AfflictionStatusValues = 24;
            public const int CampaignStatusValues = 25;
            public const int Noise = 26;
            public const int AIGoals = 27;
            public const int StatusValueStateIdentifier = 28;
            public const int LootTables = 29;
            public const int DialogueIdentifier = 30;
            public const int InteractiveObjectStates = 31;
            public const int CriticalHits = 32;
            public const int InteractiveObjects = 33;
            public const int InteractiveObjectSkills = 34;
            public const int SlotIdentifiers = 35;
            public const int WorldMapTemplateIdentifiers = 36;
            public const int Factions = 37;
            public const int NodeTemplates = 38;
            public const int LocomotionTypes = 39;
            public const int TargetAreas = 40;
            public const int RestingSkills = 41;
            public const int CalculationFlags = 42;
            public const int WeaponTypes = 43;
            public const int SkillGroups = 45;
            public const int Perks = 46;
            public const int SpawnManagerTags = 47;
            public const int BodyTypes = 48;
            public const int BattleObjectiveStates = 49;
            public const int ThrowStyles = 50;
            public const int CommandSequences = 51;
            public const int TutorialTriggerActivities = 52;
        }

        /// <summary>
        /// Perks sit at 0x2E0000 (46 * 0x10000) in runs starting at decimal 1, 11, 21, 31, 41, 51
        /// and 61 above the base. For example, Large = 0x2E000B (+11) and Sharpshooter = 0x2E0015
        /// (+21). The first run has four entries and the rest have three.
        /// </summary>
        public static class Perks
        {
            private const int OFFSET = 0x2E0000;

            public const int KungFu = 0x2E0001;
            public const int TCMSpecialist = 0x2E0002;
            public const int Medic = 0x2E0003;
            public const int WeakShot = 0x2E0004;
            public const int Large = 0x2E000B;
            public const int AutomaticsExpert = 0x2E000C;
            public const int Alcoholic = 0x2E000D;
            public const int Sharpshooter = 0x2E0015;
            public const int PoliceTraining = 0x2E0016;
            public const int Weak = 0x2E0017;
            public const int Commando = 0x2E001F;
            public const int WeakImmuneSystem = 0x2E0020;
            public const int Camo = 0x2E0021;
            public const int Psycho = 0x2E0029;
            public const int ExplosivesExpert = 0x2E002A;
            public const int Fearless = 0x2E002B;
            public const int Dextrous = 0x2E0033;
            public const int Mechanic = 0x2E0034;
            public const int Claustrophobic = 0x2E0035;
            public const int HeavyWeaponsExpert = 0x2E003D;
            public const int Leader = 0x2E003E;
            public const int Clumsy = 0x2E003F;
        }

        /// <summary>
        /// Resting skills sit at 0x290000 (41 * 0x10000), consecutive from +1 to +0x1C (28). Some
        /// short names also appear in Skills, such as Reload, with different values.
        /// </summary>
        public static class RestingSkills
        {
            private const int Offset = 0x290000;

            public const int UseBandage = 0x290001;
            public const int UseDirtyBandage = 0x290002;
            public const int RemoveShrapnel = 0x290003;
            public const int DrinkWater = 0x290004;
            public const int DrinkDirtyWater = 0x290005;
            public const int UseAntibiotic = 0x290006;
            public const int Explore = 0x290007;
            public const int CraftIED = 0x290008;
            public const int RepairArmor = 0x290009;
            public const int RepairWeapon = 0x29000A;
            public const int ApplyItemModification = 0x29000B;
            public const int CleanBandages = 0x29000C;
            public const int DrQMedkitSkill = 0x29000D;
            public const int Meditate = 0x29000E;
            public const int UseMedkit = 0x29000F;
            public const int UseDrugAdrenaline = 0x290010;
            public const int CraftArmorImprovement = 0x290011;
            public const int UnloadAmmo = 0x290012;
            public const int Reload = 0x290013;
            public const int CraftSilencer = 0x290014;
            public const int MaintainWeapons = 0x290015;
            public const int MaintainArmor = 0x290016;
            public const int VickyMaintainAll = 0x290017;
            public const int DrinkAlcohol = 0x290018;
            public const int ScoutSurroundings = 0x290019;
            public const int Recover = 0x29001A;
            public const int UseFirstAidKit = 0x29001B;
            public const int CraftWeaponMod = 0x29001C;
        }

        /// <summary>
        /// Throw arcs sit at +1 to +3 above 0x320000 (50 * 0x10000). Medium also appears as a
        /// string in ValueStateIdentifiers, unrelated to this id.
        /// </summary>
        public static class ThrowStyles
        {
            private const int Offset = 0x320000;

            public const int Low = 0x320001;
            public const int Medium = 0x320002;
            public const int High = 0x320003;
        }

        /// <summary>
        /// The first-time tutorial triggers fill +1 to +0xF above 0x340000 (52 * 0x10000)
        /// consecutively, in the same order as the CampaignStatusValues Tutorial_FirstTime* flags.
        /// </summary>
        public static class TutorialTriggerActivities
        {
            private const int OFFSET = 0x340000;

            public const int FirstTimeBleeding = 0x340001;
            public const int FirstTimeNight = 0x340002;
            public const int FirstTimeWorldMap = 0x340003;
            public const int FirstTimeInfected = 0x340004;
            public const int FirstTimeDrunk = 0x340005;
            public const int FirstTimeDehydration = 0x340006;
            public const int FirstTimeShrapnel = 0x340007;
            public const int FirstTimeLimp = 0x340008;
            public const int FirstTimeAlcohol = 0x340009;
            public const int FirstTimeClaustrophobia = 0x34000A;
            public const int FirstTimeRage = 0x34000B;
            public const int FirstTimeHeartAttack = 0x34000C;
            public const int FirstTimeBadKnees = 0x34000D;
            public const int FirstTimeAwarenessChange = 0x34000E;
            public const int FirstTimeRageLevel2 = 0x34000F;
        }

        /// <summary>
        /// Weapon categories start at the block base 0x2B0000 (43 * 0x10000). Pistol and Shotgun
        /// also name AnimationTypes entries, with other values.
        /// </summary>
        public static class WeaponTypes
        {
            private const int Offset = 0x2B0000;

            public const int AssaultRifle = 0x2B0000;
            public const int HeavyWeapons = 0x2B0001;
            public const int MeleeWeapon = 0x2B0002;
            public const int Pistol = 0x2B0003;
            public const int Rifle = 0x2B0004;
            public const int Shotgun = 0x2B0005;
            public const int SMG = 0x2B0006;
            public const int Special = 0x2B0007;
        }
    }
}
