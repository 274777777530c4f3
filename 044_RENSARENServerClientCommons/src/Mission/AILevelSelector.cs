/*
 * Maps an AI rank to one of an ordered list of difficulty levels, each built from three numbers
 * and a fixed loadout of a core, agents and master skills. GetAILevel walks the list in order and
 * returns the first level whose Matches accepts the rank, so list order decides between levels
 * that would both accept it. A shared Instance holds the six built-in levels from CreateDefault,
 * while the public constructor lets callers supply their own list. The selector keeps no state
 * besides that list and never changes it.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Mission;

namespace RENSAREN.ServerClientCommons.Mission
{
    public class AILevelSelector : IAILevelSelector
    {
        /// <summary>
        /// Builds the six built-in levels in search order. Their first constructor arguments rise
        /// 13, 26, 40, 50, 60, int.MaxValue, their second are 60, 45 and then 30 four times, and
        /// their third count 1 to 6. Each loadout is finished with Build before it is passed to its
        /// level, so no builder outlives its level's construction.
        /// </summary>
        private static IAILevelSelector CreateDefault()
        {
            // Each level carries a core, four agents and three master skill ids; the first level
            // lists ShellAttackAetherCannonMajor twice, and AddMasterSkillId is called once for each
            // listing.
            var levels = new List<AIDifficultyLevel>
                             {
                                 new AIDifficultyLevel(13, 60, 1, new LoadoutBuilder()
                                     .WithCore(GameLogicIDs.TemplateIdentifiers.ShipAITutorial, GameLogicIDs.Skins.AIShipTutorial_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentBrawler, GameLogicIDs.Skins.Brawler_Skin_Beach_Crank)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentBowman, GameLogicIDs.Skins.Bowman_Skin_Goth)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentTelekinetic, GameLogicIDs.Skins.Telekinetic_Skin_Kiss_The_Cook)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentArcher, GameLogicIDs.Skins.Archer_Skin_Bumble_Bee)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherBolt)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherCannonMajor)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherCannonMajor)
                                     .Build()),
                                 new AIDifficultyLevel(26, 45, 2, new LoadoutBuilder()
                                     .WithCore(GameLogicIDs.TemplateIdentifiers.ShipAIEasy, GameLogicIDs.Skins.AiShipEasy_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentBrawler, GameLogicIDs.Skins.Brawler_Skin_Beach_Crank)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentTelekinetic, GameLogicIDs.Skins.Telekinetic_Skin_Kiss_The_Cook)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentBowman, GameLogicIDs.Skins.Bowman_Skin_Goth)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentAssassin, GameLogicIDs.Skins.Assassin_Skin_Joker)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherBolt)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherBoltMajor)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherCannonMajor)
                                     .Build()),
                                 new AIDifficultyLevel(40, 30, 3, new LoadoutBuilder()
                                     .WithCore(GameLogicIDs.TemplateIdentifiers.ShipAIEasyMedium, GameLogicIDs.Skins.AIShipEasyMedium_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentMortarDwarf, GameLogicIDs.Skins.MortarDwarf_Skin_Santa)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentTelekinetic, GameLogicIDs.Skins.Telekinetic_Skin_Kiss_The_Cook)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentBowman, GameLogicIDs.Skins.Bowman_Skin_Goth)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentArcher, GameLogicIDs.Skins.Archer_Skin_Bumble_Bee)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherBolt)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherBoltMajor)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherStorm)
                                     .Build()),
                                 new AIDifficultyLevel(50, 30, 4, new LoadoutBuilder()
                                     .WithCore(GameLogicIDs.TemplateIdentifiers.ShipAIMedium, GameLogicIDs.Skins.AIShipMedium_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentMortarDwarf, GameLogicIDs.Skins.MortarDwarf_Skin_Santa)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentTelekinetic, GameLogicIDs.Skins.Telekinetic_Skin_Kiss_The_Cook)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentCombatMedic, GameLogicIDs.Skins.CombatMedic_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentAssassin, GameLogicIDs.Skins.Assassin_Skin_Joker)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellSupportHealTeam)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherStorm)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackBaselineStrike)
                                     .Build()),
                                 new AIDifficultyLevel(60, 30, 5, new LoadoutBuilder()
                                     .WithCore(GameLogicIDs.TemplateIdentifiers.ShipAIMediumHard, GameLogicIDs.Skins.AIShipMediumHard_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentMortarDwarf, GameLogicIDs.Skins.MortarDwarf_Skin_Santa)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentCombatMedic, GameLogicIDs.Skins.CombatMedic_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentSoldier, GameLogicIDs.Skins.Soldier_Skin_White_Ninja)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentArcher, GameLogicIDs.Skins.Archer_Skin_Bumble_Bee)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAetherInfuseTeam)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherStorm)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackBaselineStrike)
                                     .Build()),
                                 new AIDifficultyLevel(int.MaxValue, 30, 6, new LoadoutBuilder()
                                     .WithCore(GameLogicIDs.TemplateIdentifiers.ShipAIHard, GameLogicIDs.Skins.AIShipHard_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentMortarDwarf, GameLogicIDs.Skins.MortarDwarf_Skin_Santa)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentHammer, GameLogicIDs.Skins.Hammer_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentCombatMedic, GameLogicIDs.Skins.CombatMedic_Default)
                                     .AddAgent(GameLogicIDs.TemplateIdentifiers.AgentAssassin, GameLogicIDs.Skins.Assassin_Skin_Joker)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackOrbitalStrike)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackAetherStorm)
                                     .AddMasterSkillId(GameLogicIDs.Activities.ShellAttackBaselineStrike)
                                     .Build()),
                             };
            // The list is handed over as it is; the selector keeps this reference and searches it
            // in the order written above.
            return new AILevelSelector(levels);
        }

        /// <summary>
        /// Static field initializer: CreateDefault runs once, when the type is first used, and
        /// every caller of Instance shares the resulting selector and its levels.
        /// </summary>
        public static readonly IAILevelSelector Instance = CreateDefault();

        /// <summary>
        /// Starts as an empty list, but the only constructor overwrites it with its levels
        /// argument, so this empty list is never what a selector searches.
        /// </summary>
        private readonly IEnumerable<AIDifficultyLevel> mDifficultyLevels =
            new List<AIDifficultyLevel>();

        /// <summary>
        /// Stores the caller's sequence by reference, without copying. Later changes to a list
        /// passed here show up in GetAILevel, and a lazily evaluated sequence is evaluated again on
        /// each call.
        /// </summary>
        public AILevelSelector(IEnumerable<AIDifficultyLevel> levels)
        {
            mDifficultyLevels = levels;
        }

        /// <summary>
        /// Levels are tested one after another with Matches, stopping at the first that accepts
        /// aiRank. With the default list the search starts at the level built with 13 and ends at
        /// the one built with int.MaxValue. Matches alone decides acceptance; this method adds no
        /// range checks of its own.
        /// </summary>
        public AIDifficultyLevel GetAILevel(int aiRank)
        {
            return mDifficultyLevels.FirstOrDefaultAotCompatible(level => level.Matches(aiRank));
        }
    }
}
