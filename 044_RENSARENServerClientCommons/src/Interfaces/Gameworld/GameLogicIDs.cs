/*
 * Defines the integer IDs that game logic uses for activities, achievements, maps, skins, coupons,
 * tutorial triggers and similar concepts, as const fields in nested classes, plus one method that
 * hands a number to a resolver. Most groups build each value as a private base plus a small local
 * number. Every group base except the Factions one is a whole multiple of 65536 equal to an index
 * in the private Offsets class times 65536, so the values of different groups usually fall in
 * separate bands. The constants hold no state and need no call order, and GetPropertyName is the
 * only code that runs. Because the fields are const, each referencing assembly compiles the
 * numbers in, so a renumbering reaches a caller only when that caller is rebuilt.
 */
using Dalvevio.Core.Compatibility.Diagnostic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Works purely as a namespace-like container reached as GameLogicIDs.Group.Name, so two groups
    /// can reuse a member name with unrelated numbers. Achievements.Level2 is 65536 + 151 = 65687,
    /// while PlayerLevels.Level2 is 786432 + 2 = 786434. Code must therefore always qualify a name
    /// with its group. The compiler does not check values for repeats, so when adding an entry you
    /// have to confirm by hand that its number is not already taken in the same band.
    /// </summary>
    public static class GameLogicIDs
    {
        /// <summary>
        /// Returns whatever StaticIdResolver&lt;int&gt;.ResolveId gives for the number, using a
        /// resolver built over the GameLogicIDs type. No lookup happens here. How unknown numbers,
        /// or numbers with more than one name, are handled is up to that resolver type.
        /// </summary>
        public static string GetPropertyName(int id)
        {
            // A new resolver object is constructed on every call, and the method keeps no field,
            // so repeated calls share nothing through this method. Only the outer type is passed,
            // so whether nested-group constants are reached depends on the resolver alone.
            return new StaticIdResolver<int>(typeof(GameLogicIDs)).ResolveId(id);
        }
        
        /// <summary>
        /// Save-flow markers. Unlike most groups, these are written as plain literals rather than
        /// OFFSET sums, so changing OFFSET would not move them. They relate to it only by
        /// arithmetic. The class is not static, so it can be instantiated, although it declares
        /// nothing but constants.
        /// </summary>
        public class SavePoints
        {
            #region SaveGameFlowIDs

            /// <summary>
            /// 1638400 = 25 × 65536, matching Offsets.TutorialSavePoint = 25. The band it opens
            /// ends just below 1703936, the Scores base.
            /// </summary>
            private const int OFFSET = 1638400;
            /// <summary>
            /// 1639400 is OFFSET + 1000. The next four markers are chained off this literal, so
            /// renumbering it shifts them too: 1639401 up to 1639404. The +4 entry is
            /// BeforeFirstMission, which means numeric order does not follow the mission order in
            /// the names. Code should test for a specific marker and not use &lt; or &gt;.
            /// </summary>
            public const int NewWorldmap_FirstVisitWorldmap = 1639400;
            public const int NewWorldmap_AfterFirstMission = NewWorldmap_FirstVisitWorldmap + 1;
            public const int NewWorldmap_AfterSecondMission = NewWorldmap_FirstVisitWorldmap + 2;
            public const int NewWorldmap_AfterThirdMission = NewWorldmap_FirstVisitWorldmap + 3;
            public const int NewWorldmap_BeforeFirstMission = NewWorldmap_FirstVisitWorldmap + 4;
            /// <summary>
            /// Also a bare literal: OFFSET + 1900, separate from the 1639400 run.
            /// </summary>
            public const int TutorialFinished = 1640300;
            /// <summary>
            /// OFFSET + 9999 = 1648399. This is the highest save marker and still inside the 25 ×
            /// 65536 band, whose last number is 1703935.
            /// </summary>
            public const int NotReachable = 1648399;

            #endregion
        }
        /// <summary>
        /// Score keys for champion statistics, written as literals one to five above OFFSET. The
        /// first four have the same local number as the same-named ScoreDisplays entries
        /// (ChampionKills is +1 in both), so moving between the groups for those four is a shift of
        /// exactly 65536.
        /// </summary>
        public class Scores
        {
            #region Scores

            /// <summary>
            /// 1703936 = 26 × 65536, matching Offsets.Scores.
            /// </summary>
            private const int OFFSET = 1703936;
            public const int ChampionKills = 1703937;
            public const int ChampionWins = 1703938;
            public const int ChampionDamageDealt = 1703939;
            public const int ChampionDamageTaken = 1703940;
            /// <summary>
            /// +5 has no single counterpart in ScoreDisplays, which spreads skill use over eight
            /// per-skill entries at +5 to +12. A caller mapping this score to a display has to
            /// choose among those eight and cannot just add 65536.
            /// </summary>
            public const int ChampionSkillUsed = 1703941;

            #endregion
        }
        /// <summary>
        /// Display keys that parallel Scores, also written as literals. The region label repeats
        /// the one used in Scores, but the numbers come from a separate band.
        /// </summary>
        public class ScoreDisplays
        {
            #region Scores

            /// <summary>
            /// 1769472 = 27 × 65536, matching Offsets.ScoreDisplays. The last entry, 1769484, is
            /// OFFSET + 12.
            /// </summary>
            private const int OFFSET = 1769472;
            public const int ChampionKills = 1769473;
            public const int ChampionWins = 1769474;
            public const int ChampionDamageDealt = 1769475;
            public const int ChampionDamageTaken = 1769476;
            /// <summary>
            /// The per-skill entries from here to +12 each name one champion plus one skill grade
            /// or a champion alone. For example, ChampionSkillUsedButcherUlti = 1769472 + 9 =
            /// 1769481. No formula links a champion to its position.
            /// </summary>
            public const int ChampionSkillUsedSpearmanSuper = 1769477;
            public const int ChampionSkillUsedSpearmanUlti = 1769478;
            public const int ChampionSkillUsedAssassinUlti = 1769479;
            public const int ChampionSkillUsedBrawlerSuper = 1769480;
            public const int ChampionSkillUsedButcherUlti = 1769481;
            public const int ChampionSkillUsedMortarDwarfUlti = 1769482;
            public const int ChampionSkillUsedTelekinetic = 1769483;
            public const int ChampionSkillUsedCombatMedic = 1769484;

            #endregion
        }

        /// <summary>
        /// Achievement IDs, each OFFSET + n, with the highest here being WinAgainstMobyDick at
        /// +9315 = 74851. Local numbers come in blocks: tiered goals up to 189, league and tutorial
        /// goals in the 300s, a 400 run, DLC markers at 500, 100-kill goals from 1000, faction
        /// masters at 1100, a 2000 run, ship goals from 3000, daily slots from 5000, more levels at
        /// 6150, sub-goals from 7004, meta goals at 9000 and purchases from 9200. Gaps between
        /// blocks hold no constant here.
        /// </summary>
        public static class Achievements
        {
            #region Achievements

            /// <summary>
            /// 65536 = 1 × 65536 (Offsets.Achievement). Activities.SkipAction (99999) and
            /// ReplaceAgent (99998) are also in this band, at 34463 and 34462 above the base.
            /// Leaving those two local numbers free in this class keeps the groups from sharing a
            /// value.
            /// </summary>
            private const int OFFSET = 65536;
            public const int PlaceholderAchievement = OFFSET + 1;
            /// <summary>
            /// For N = 1..9, PlayLeagueMatchN is OFFSET + N + 1, so PlayLeagueMatch5 = 65536 + 6 =
            /// 65542. The matching WinLeagueMatchN is OFFSET + N + 10, so WinLeagueMatch5 = 65551.
            /// Tiers 10 to 12 use other offsets further down.
            /// </summary>
            public const int PlayLeagueMatch1 = OFFSET + 2;
            public const int PlayLeagueMatch2 = OFFSET + 3;
            public const int PlayLeagueMatch3 = OFFSET + 4;
            public const int PlayLeagueMatch4 = OFFSET + 5;
            public const int PlayLeagueMatch5 = OFFSET + 6;
            public const int PlayLeagueMatch6 = OFFSET + 7;
            public const int PlayLeagueMatch7 = OFFSET + 8;
            public const int PlayLeagueMatch8 = OFFSET + 9;
            public const int PlayLeagueMatch9 = OFFSET + 10;
            public const int WinLeagueMatch1 = OFFSET + 11;
            public const int WinLeagueMatch2 = OFFSET + 12;
            public const int WinLeagueMatch3 = OFFSET + 13;
            public const int WinLeagueMatch4 = OFFSET + 14;
            public const int WinLeagueMatch5 = OFFSET + 15;
            public const int WinLeagueMatch6 = OFFSET + 16;
            public const int WinLeagueMatch7 = OFFSET + 17;
            public const int WinLeagueMatch8 = OFFSET + 18;
            public const int WinLeagueMatch9 = OFFSET + 19;
            /// <summary>
            /// Six login tiers at +20 to +25, so TotalLoginsN = OFFSET + N + 19. The +26 entry
            /// right after them belongs to a different kind of goal.
            /// </summary>
            public const int TotalLogins1 = OFFSET + 20;
            public const int TotalLogins2 = OFFSET + 21;
            public const int TotalLogins3 = OFFSET + 22;
            public const int TotalLogins4 = OFFSET + 23;
            public const int TotalLogins5 = OFFSET + 24;
            public const int TotalLogins6 = OFFSET + 25;
            public const int InMatchGenerate25Aether = OFFSET + 26;
            public const int WinningStreak1 = OFFSET + 27;
            public const int WinningStreak2 = OFFSET + 28;
            public const int WinningStreak3 = OFFSET + 29;
            public const int InMatchSpent20Aether = OFFSET + 30;
            /// <summary>
            /// Five shell-play families follow as consecutive runs. PlayShell has six tiers at
            /// +31..+36. Damage, Support, AetherManipulation and Trick have five tiers each,
            /// starting at +37, +42, +47 and +52. Tier t of a family starting at s is OFFSET + s +
            /// t − 1, e.g. PlayTrickShell3 = 65536 + 52 + 2 = 65590.
            /// </summary>
            public const int PlayShell1 = OFFSET + 31;
            public const int PlayShell2 = OFFSET + 32;
            public const int PlayShell3 = OFFSET + 33;
            public const int PlayShell4 = OFFSET + 34;
            public const int PlayShell5 = OFFSET + 35;
            public const int PlayShell6 = OFFSET + 36;
            public const int PlayDamageShell1 = OFFSET + 37;
            public const int PlayDamageShell2 = OFFSET + 38;
            public const int PlayDamageShell3 = OFFSET + 39;
            public const int PlayDamageShell4 = OFFSET + 40;
            public const int PlayDamageShell5 = OFFSET + 41;
            public const int PlaySupportShell1 = OFFSET + 42;
            public const int PlaySupportShell2 = OFFSET + 43;
            public const int PlaySupportShell3 = OFFSET + 44;
            public const int PlaySupportShell4 = OFFSET + 45;
            public const int PlaySupportShell5 = OFFSET + 46;
            public const int PlayAetherManipulationShell1 = OFFSET + 47;
            public const int PlayAetherManipulationShell2 = OFFSET + 48;
            public const int PlayAetherManipulationShell3 = OFFSET + 49;
            public const int PlayAetherManipulationShell4 = OFFSET + 50;
            public const int PlayAetherManipulationShell5 = OFFSET + 51;
            public const int PlayTrickShell1 = OFFSET + 52;
            public const int PlayTrickShell2 = OFFSET + 53;
            public const int PlayTrickShell3 = OFFSET + 54;
            public const int PlayTrickShell4 = OFFSET + 55;
            public const int PlayTrickShell5 = OFFSET + 56;
            public const int PlayShellWithCost10 = OFFSET + 57;
            /// <summary>
            /// Five AI-unlock tiers at +58..+62, followed directly by the purchase tiers, so the
            /// run has no spare number between them.
            /// </summary>
            public const int UnlockNextAi1 = OFFSET + 58;
            public const int UnlockNextAi2 = OFFSET + 59;
            public const int UnlockNextAi3 = OFFSET + 60;
            public const int UnlockNextAi4 = OFFSET + 61;
            public const int UnlockNextAi5 = OFFSET + 62;
            /// <summary>
            /// BuyChampion1–3 and BuyShip1–2 are tier counters at +63..+67. They are separate from
            /// the per-champion BuyChampionX and per-ship BuyShipX goals at +9200 and +9300.
            /// </summary>
            public const int BuyChampion1 = OFFSET + 63;
            public const int BuyChampion2 = OFFSET + 64;
            public const int BuyChampion3 = OFFSET + 65;
            public const int BuyShip1 = OFFSET + 66;
            public const int BuyShip2 = OFFSET + 67;
            /// <summary>
            /// Three tiers per faction, in the order Clankers, Ess, Junkies, Cog, Pirates, Inc.
            /// Tier t of the k-th faction (k from 0) is OFFSET + 68 + 3k + t − 1, so
            /// KillFactionCog2 = 65536 + 68 + 9 + 1 = 65614. This order is not the order of the
            /// Factions constants, so an index from one list does not carry over to the other.
            /// </summary>
            public const int KillFactionClankers1 = OFFSET + 68;
            public const int KillFactionClankers2 = OFFSET + 69;
            public const int KillFactionClankers3 = OFFSET + 70;
            public const int KillFactionEss1 = OFFSET + 71;
            public const int KillFactionEss2 = OFFSET + 72;
            public const int KillFactionEss3 = OFFSET + 73;
            public const int KillFactionJunkies1 = OFFSET + 74;
            public const int KillFactionJunkies2 = OFFSET + 75;
            public const int KillFactionJunkies3 = OFFSET + 76;
            public const int KillFactionCog1 = OFFSET + 77;
            public const int KillFactionCog2 = OFFSET + 78;
            public const int KillFactionCog3 = OFFSET + 79;
            public const int KillFactionPirates1 = OFFSET + 80;
            public const int KillFactionPirates2 = OFFSET + 81;
            public const int KillFactionPirates3 = OFFSET + 82;
            public const int KillFactionInc1 = OFFSET + 83;
            public const int KillFactionInc2 = OFFSET + 84;
            public const int KillFactionInc3 = OFFSET + 85;
            /// <summary>
            /// Three kill tiers for each of nine champions, starting at +86. Tier t of the k-th
            /// champion here (k from 0) is OFFSET + 86 + 3k + t − 1, e.g.
            /// KillWithChampionMortarDwarf3 = 86 + 24 + 2 = +112. The 1–3 tiers for Rocketess,
            /// CombatMedic and Hammer sit at +3510 onward, outside this formula.
            /// </summary>
            public const int KillWithChampionAssassin1 = OFFSET + 86;
            public const int KillWithChampionAssassin2 = OFFSET + 87;
            public const int KillWithChampionAssassin3 = OFFSET + 88;
            public const int KillWithChampionBrawler1 = OFFSET + 89;
            public const int KillWithChampionBrawler2 = OFFSET + 90;
            public const int KillWithChampionBrawler3 = OFFSET + 91;
            public const int KillWithChampionSpearman1 = OFFSET + 92;
            public const int KillWithChampionSpearman2 = OFFSET + 93;
            public const int KillWithChampionSpearman3 = OFFSET + 94;
            public const int KillWithChampionBowman1 = OFFSET + 95;
            public const int KillWithChampionBowman2 = OFFSET + 96;
            public const int KillWithChampionBowman3 = OFFSET + 97;
            public const int KillWithChampionArcher1 = OFFSET + 98;
            public const int KillWithChampionArcher2 = OFFSET + 99;
            public const int KillWithChampionArcher3 = OFFSET + 100;
            public const int KillWithChampionButcher1 = OFFSET + 101;
            public const int KillWithChampionButcher2 = OFFSET + 102;
            public const int KillWithChampionButcher3 = OFFSET + 103;
            public const int KillWithChampionTelekinetic1 = OFFSET + 104;
            public const int KillWithChampionTelekinetic2 = OFFSET + 105;
            public const int KillWithChampionTelekinetic3 = OFFSET + 106;
            public const int KillWithChampionSoldier1 = OFFSET + 107;
            public const int KillWithChampionSoldier2 = OFFSET + 108;
            public const int KillWithChampionSoldier3 = OFFSET + 109;
            public const int KillWithChampionMortarDwarf1 = OFFSET + 110;
            public const int KillWithChampionMortarDwarf2 = OFFSET + 111;
            public const int KillWithChampionMortarDwarf3 = OFFSET + 112;
            /// <summary>
            /// One package-purchase goal for all shells, then one for each of the four shell
            /// families, at +113..+117, in the same family order as the PlayXShell runs.
            /// </summary>
            public const int BuyShellPackage1 = OFFSET + 113;
            public const int BuyDamageShellPackage1 = OFFSET + 114;
            public const int BuySupportShellPackage1 = OFFSET + 115;
            public const int BuyAetherManipulationShellPackage1 = OFFSET + 116;
            public const int BuyTrickShellPackage1 = OFFSET + 117;
            /// <summary>
            /// Ship-kill tiers, three per ship, for Skybucket, Packer and Sparrow at +118..+126.
            /// Arc has its tiers far off at +3000..+3002.
            /// </summary>
            public const int KillShipSkybucket1 = OFFSET + 118;
            public const int KillShipSkybucket2 = OFFSET + 119;
            public const int KillShipSkybucket3 = OFFSET + 120;
            public const int KillShipPacker1 = OFFSET + 121;
            public const int KillShipPacker2 = OFFSET + 122;
            public const int KillShipPacker3 = OFFSET + 123;
            public const int KillShipSparrow1 = OFFSET + 124;
            public const int KillShipSparrow2 = OFFSET + 125;
            public const int KillShipSparrow3 = OFFSET + 126;
            /// <summary>
            /// Map-play tiers, three per map, for seven maps from +127 to +147. Two more maps get
            /// their tiers at +310..+315. None of these numbers is derived from a Maps constant.
            /// </summary>
            public const int PlayMapDomeArgus1 = OFFSET + 127;
            public const int PlayMapDomeArgus2 = OFFSET + 128;
            public const int PlayMapDomeArgus3 = OFFSET + 129;
            public const int PlayMapSouthpole1 = OFFSET + 130;
            public const int PlayMapSouthpole2 = OFFSET + 131;
            public const int PlayMapSouthpole3 = OFFSET + 132;
            public const int PlayMapNewDetroit1 = OFFSET + 133;
            public const int PlayMapNewDetroit2 = OFFSET + 134;
            public const int PlayMapNewDetroit3 = OFFSET + 135;
            public const int PlayMapMountWhitney1 = OFFSET + 136;
            public const int PlayMapMountWhitney2 = OFFSET + 137;
            public const int PlayMapMountWhitney3 = OFFSET + 138;
            public const int PlayMapMidships1 = OFFSET + 139;
            public const int PlayMapMidships2 = OFFSET + 140;
            public const int PlayMapMidships3 = OFFSET + 141;
            public const int PlayMapWildfire1 = OFFSET + 142;
            public const int PlayMapWildfire2 = OFFSET + 143;
            public const int PlayMapWildfire3 = OFFSET + 144;
            public const int PlayMapAltarOfFaith1 = OFFSET + 145;
            public const int PlayMapAltarOfFaith2 = OFFSET + 146;
            public const int PlayMapAltarOfFaith3 = OFFSET + 147;
            /// <summary>
            /// Level achievements: LevelN = OFFSET + N + 149 for N = 2..40, so Level2 = 65687 and
            /// Level40 = 65725. Levels 41..90 continue much higher with a different formula. The
            /// run starts at Level2, so a caller converting a level number must handle N below 2
            /// and pick the formula according to whether N ≤ 40. These values have nothing to do
            /// with PlayerLevels.LevelN.
            /// </summary>
            public const int Level2 = OFFSET + 151;
            public const int Level3 = OFFSET + 152;
            public const int Level4 = OFFSET + 153;
            public const int Level5 = OFFSET + 154;
            public const int Level6 = OFFSET + 155;
            public const int Level7 = OFFSET + 156;
            public const int Level8 = OFFSET + 157;
            public const int Level9 = OFFSET + 158;
            public const int Level10 = OFFSET + 159;
            public const int Level11 = OFFSET + 160;
            public const int Level12 = OFFSET + 161;
            public const int Level13 = OFFSET + 162;
            public const int Level14 = OFFSET + 163;
            public const int Level15 = OFFSET + 164;
            public const int Level16 = OFFSET + 165;
            public const int Level17 = OFFSET + 166;
            public const int Level18 = OFFSET + 167;
            public const int Level19 = OFFSET + 168;
            public const int Level20 = OFFSET + 169;
            public const int Level21 = OFFSET + 170;
            public const int Level22 = OFFSET + 171;
            public const int Level23 = OFFSET + 172;
            public const int Level24 = OFFSET + 173;
            public const int Level25 = OFFSET + 174;
            public const int Level26 = OFFSET + 175;
            public const int Level27 = OFFSET + 176;
            public const int Level28 = OFFSET + 177;
            public const int Level29 = OFFSET + 178;
            public const int Level30 = OFFSET + 179;
            public const int Level31 = OFFSET + 180;
            public const int Level32 = OFFSET + 181;
            public const int Level33 = OFFSET + 182;
            public const int Level34 = OFFSET + 183;
            public const int Level35 = OFFSET + 184;
            public const int Level36 = OFFSET + 185;
            public const int Level37 = OFFSET + 186;
            public const int Level38 = OFFSET + 187;
            public const int Level39 = OFFSET + 188;
            public const int Level40 = OFFSET + 189;
            public const int DefeatPlayerGameKitty = OFFSET + 300;
            public const int DefeatPlayerLoquee = OFFSET + 301;
            /// <summary>
            /// Rank milestones at +302..+306 in rising rank order, followed by JoinLeague at +307.
            /// Unlike LeagueTiers, a higher rank here does mean a higher number.
            /// </summary>
            public const int ReachSilver = OFFSET + 302;
            public const int ReachGold = OFFSET + 303;
            public const int ReachPlatinum = OFFSET + 304;
            public const int ReachDiamond = OFFSET + 305;
            public const int ReachAetherMaster = OFFSET + 306;
            public const int JoinLeague = OFFSET + 307;
            /// <summary>
            /// The remaining two maps' three tiers each, at +310..+312 and +313..+315. This
            /// continues the map-play idea but not its numbering, which otherwise ends at +147.
            /// </summary>
            public const int PlayMapDearborneHeights1 = OFFSET + 310;
            public const int PlayMapDearborneHeights2 = OFFSET + 311;
            public const int PlayMapDearborneHeights3 = OFFSET + 312;
            public const int PlayMapGateToLostAngels1 = OFFSET + 313;
            public const int PlayMapGateToLostAngels2 = OFFSET + 314;
            public const int PlayMapGateToLostAngels3 = OFFSET + 315;
            /// <summary>
            /// FinishTutorialN = OFFSET + 319 + N for N = 1..4, so FinishTutorial04 = 65536 + 323 =
            /// 65859.
            /// </summary>
            public const int FinishTutorial01 = OFFSET + 320;
            public const int FinishTutorial02 = OFFSET + 321;
            public const int FinishTutorial03 = OFFSET + 322;
            public const int FinishTutorial04 = OFFSET + 323;
            /// <summary>
            /// Five tiers at +400..+404, a block of its own.
            /// </summary>
            public const int SupportAerena1 = OFFSET + 400;
            public const int SupportAerena2 = OFFSET + 401;
            public const int SupportAerena3 = OFFSET + 402;
            public const int SupportAerena4 = OFFSET + 403;
            public const int SupportAerena5 = OFFSET + 404;
            /// <summary>
            /// Ownership markers for downloadable packages, one per package, consecutive from +500
            /// to +510. Another marker can take +511 as long as nothing else in this class claims
            /// it.
            /// </summary>
            public const int OwnsDlcBaseFounder = OFFSET + 500;
            public const int OwnsDlcDeluxeFounder = OFFSET + 501;
            public const int OwnsDlcPax = OFFSET + 502;
            public const int OwnsDlcStarterPack = OFFSET + 503;
            public const int OwnsDlcFanPack = OFFSET + 504;
            public const int OwnsDlcPilotPack = OFFSET + 505;
            public const int OwnsDlcSupporterPack = OFFSET + 506;
            public const int OwnsDlcBaseFounderGift = OFFSET + 507;
            public const int OwnsDlcThankYouPackage = OFFSET + 508;
            public const int OwnsDlcBombshell = OFFSET + 509;
            public const int OwnsDlcP2PSkinPack = OFFSET + 510;
            /// <summary>
            /// 100-kill goals, one per champion, at +1000..+1011 in alphabetical order of champion
            /// name. BuyChampionX further down uses the same order from +9200. So for each of these
            /// twelve champions BuyChampionX − KillWithChampionX100 = 8200. For Archer that is
            /// 74736 − 66536.
            /// </summary>
            public const int KillWithChampionArcher100 = OFFSET + 1000;
            public const int KillWithChampionAssassin100 = OFFSET + 1001;
            public const int KillWithChampionBowman100 = OFFSET + 1002;
            public const int KillWithChampionBrawler100 = OFFSET + 1003;
            public const int KillWithChampionButcher100 = OFFSET + 1004;
            public const int KillWithChampionCombatMedic100 = OFFSET + 1005;
            public const int KillWithChampionHammer100 = OFFSET + 1006;
            public const int KillWithChampionMortarDwarf100 = OFFSET + 1007;
            public const int KillWithChampionRocketess100 = OFFSET + 1008;
            public const int KillWithChampionSoldier100 = OFFSET + 1009;
            public const int KillWithChampionSpearman100 = OFFSET + 1010;
            public const int KillWithChampionTelekinetic100 = OFFSET + 1011;
            /// <summary>
            /// Six faction-master goals at +1100..+1105, named with abbreviations in the order
            /// shown. Their position gives no link to the Factions constants.
            /// </summary>
            public const int FactionmasterCLA = OFFSET + 1100;
            public const int FactionmasterESS = OFFSET + 1101;
            public const int FactionmasterAJ = OFFSET + 1102;
            public const int FactionmasterAP = OFFSET + 1103;
            public const int FactionmasterCOG = OFFSET + 1104;
            public const int FactionmasterINC = OFFSET + 1105;
            /// <summary>
            /// A small run at +2000..+2004 kept well apart from the tiered goals.
            /// </summary>
            public const int Demo01Achievement = OFFSET + 2000;
            public const int Demo02Achievement = OFFSET + 2001;
            public const int Demo03Achievement = OFFSET + 2002;
            public const int Iamadev = OFFSET + 2003;
            public const int UnlockSkipTutorial = OFFSET + 2004;
            /// <summary>
            /// Arc kill tiers at +3000..+3002. Locals +3003 and +3004 carry no constant here, and a
            /// separate three-tier win run follows at +3005.
            /// </summary>
            public const int KillShipArc1 = OFFSET + 3000;
            public const int KillShipArc2 = OFFSET + 3001;
            public const int KillShipArc3 = OFFSET + 3002;
            public const int WinWithTheWale1 = OFFSET + 3005;
            public const int WinWithTheWale2 = OFFSET + 3006;
            public const int WinWithTheWale3 = OFFSET + 3007;
            /// <summary>
            /// FinishWhaleMission and the two ship purchases at +3008..+3010 sit between the win
            /// tiers for two different ships, so +3005..+3031 is not one homogeneous run.
            /// </summary>
            public const int FinishWhaleMission = OFFSET + 3008;
            public const int BuyWhaleShip = OFFSET + 3009;
            public const int BuyBombshellShip = OFFSET + 3010;
            /// <summary>
            /// Ship win tiers, three consecutive numbers per ship from +3011, in the order
            /// Skybucket, Packer, Arc, Sparrow, Bombshell, Tesla, MAC. Tier t of the k-th ship is
            /// OFFSET + 3011 + 3k + t − 1, so WinWithMAC3 = 3011 + 18 + 2 = +3031.
            /// </summary>
            public const int WinWithSkybucket1 = OFFSET + 3011;
            public const int WinWithSkybucket2 = OFFSET + 3012;
            public const int WinWithSkybucket3 = OFFSET + 3013;
            public const int WinWithPacker1 = OFFSET + 3014;
            public const int WinWithPacker2 = OFFSET + 3015;
            public const int WinWithPacker3 = OFFSET + 3016;
            public const int WinWithArc1 = OFFSET + 3017;
            public const int WinWithArc2 = OFFSET + 3018;
            public const int WinWithArc3 = OFFSET + 3019;
            public const int WinWithSparrow1 = OFFSET + 3020;
            public const int WinWithSparrow2 = OFFSET + 3021;
            public const int WinWithSparrow3 = OFFSET + 3022;
            public const int WinWithBombshell1 = OFFSET + 3023;
            public const int WinWithBombshell2 = OFFSET + 3024;
            public const int WinWithBombshell3 = OFFSET + 3025;
            public const int WinWithTesla1 = OFFSET + 3026;
            public const int WinWithTesla2 = OFFSET + 3027;
            public const int WinWithTesla3 = OFFSET + 3028;
            public const int WinWithMAC1 = OFFSET + 3029;
            public const int WinWithMAC2 = OFFSET + 3030;
            public const int WinWithMAC3 = OFFSET + 3031;
            /// <summary>
            /// Two special markers at +3501 and +3502, outside every tiered run.
            /// </summary>
            public const int EarlyAccess = OFFSET + 3501;
            public const int Unreachable = OFFSET + 3502;
            /// <summary>
            /// Kill tiers 1–3 for three more champions. Rocketess is at +3510, CombatMedic at
            /// +3520, and Hammer directly after CombatMedic at +3523, not at the next ten.
            /// </summary>
            public const int KillWithChampionRocketess1 = OFFSET + 3510;
            public const int KillWithChampionRocketess2 = OFFSET + 3511;
            public const int KillWithChampionRocketess3 = OFFSET + 3512;
            public const int KillWithChampionCombatMedic1 = OFFSET + 3520;
            public const int KillWithChampionCombatMedic2 = OFFSET + 3521;
            public const int KillWithChampionCombatMedic3 = OFFSET + 3522;
            public const int KillWithChampionHammer1 = OFFSET + 3523;
            public const int KillWithChampionHammer2 = OFFSET + 3524;
            public const int KillWithChampionHammer3 = OFFSET + 3525;
            /// <summary>
            /// League tiers 10–12 continue the 1–9 runs under new formulas: PlayLeagueMatchN =
            /// OFFSET + N + 3520 and WinLeagueMatchN = OFFSET + N + 3530. For example,
            /// WinLeagueMatch12 = 65536 + 3542 = 69078.
            /// </summary>
            public const int PlayLeagueMatch10 = OFFSET + 3530;
            public const int PlayLeagueMatch11 = OFFSET + 3531;
            public const int PlayLeagueMatch12 = OFFSET + 3532;
            public const int WinLeagueMatch10 = OFFSET + 3540;
            public const int WinLeagueMatch11 = OFFSET + 3541;
            public const int WinLeagueMatch12 = OFFSET + 3542;
            /// <summary>
            /// Kill tiers 1–3 for two more champions at +3550 and +3555. Their 100-kill goals are
            /// at +9314 and +9313, not in the 1000 block.
            /// </summary>
            public const int KillWithJapeneseSchoolgirl1 = OFFSET + 3550;
            public const int KillWithJapeneseSchoolgirl2 = OFFSET + 3551;
            public const int KillWithJapeneseSchoolgirl3 = OFFSET + 3552;
            public const int KillWithKoreanMale1 = OFFSET + 3555;
            public const int KillWithKoreanMale2 = OFFSET + 3556;
            public const int KillWithKoreanMale3 = OFFSET + 3557;
            /// <summary>
            /// Daily-quest entries in three slots: slot 1 at +5000..+5011, slot 2 at +5200..+5211,
            /// slot 3 at +5400..+5413. With these numbers the slot is (local − 5000) / 200 + 1
            /// using integer division; for DailySlot2DealDamage that is 203 / 200 + 1 = 2. The same
            /// task has a different index in each slot: PlayGames is +5000 in slot 1 but +5204 in
            /// slot 2.
            /// </summary>
            public const int DailySlot1PlayGames = OFFSET + 5000;
            public const int DailySlot1WinGames = OFFSET + 5001;
            public const int DailySlot1KillChampions = OFFSET + 5002;
            public const int DailySlot1PlayShells = OFFSET + 5003;
            public const int DailySlot1SpawnChampions = OFFSET + 5004;
            public const int DailySlot1DealDamage = OFFSET + 5005;
            public const int DailySlot1PlayCheapShells = OFFSET + 5006;
            public const int DailySlot1WinAiMatch = OFFSET + 5007;
            public const int DailySlot1PlayAMatchHardcoded = OFFSET + 5008;
            public const int DailySlot1KillChampionsHardcoded = OFFSET + 5009;
            public const int DailySlot1PlayShellsHardcoded = OFFSET + 5010;
            public const int DailySlot1AquireLevelUpHardcored = OFFSET + 5011;
            public const int DailySlot2SpawnChampions = OFFSET + 5200;
            public const int DailySlot2PlayShells = OFFSET + 5201;
            public const int DailySlot2KillChampions = OFFSET + 5202;
            public const int DailySlot2DealDamage = OFFSET + 5203;
            public const int DailySlot2PlayGames = OFFSET + 5204;
            public const int DailySlot2GatherShipAether = OFFSET + 5205;
            public const int DailySlot2SpentAether = OFFSET + 5206;
            public const int DailySlot2WinGames = OFFSET + 5207;
            public const int DailySlot2PlayExpensiveShells = OFFSET + 5208;
            public const int DailySlot2Play3MatchesHardcoded = OFFSET + 5209;
            public const int DailySlot2PlayRankedGamesHardcoded = OFFSET + 5210;
            public const int DailySlot2DealDamageHardcoded = OFFSET + 5211;
            /// <summary>
            /// The first six slot-3 entries pair up abbreviations in a cycle. Each one's second
            /// abbreviation is the next one's first, and the last returns to the first.
            /// </summary>
            public const int DailySlot3KillWithCLAorCOG = OFFSET + 5400;
            public const int DailySlot3KillWithCOGorINC = OFFSET + 5401;
            public const int DailySlot3KillWithINCorESS = OFFSET + 5402;
            public const int DailySlot3KillWithESSorAJ = OFFSET + 5403;
            public const int DailySlot3KillWithAJorAP = OFFSET + 5404;
            public const int DailySlot3KillWithAPorCLA = OFFSET + 5405;
            public const int DailySlot3PlayAttackShells = OFFSET + 5406;
            public const int DailySlot3PlaySupportShells = OFFSET + 5407;
            public const int DailySlot3PlayTrickShells = OFFSET + 5408;
            public const int DailySlot3PlayAetherShells = OFFSET + 5409;
            public const int DailySlot3PlayRankedMatchHardcoded = OFFSET + 5410;
            public const int DailySlot3WinMatchHardcoded = OFFSET + 5411;
            public const int DailySlot3WinMatchesHardcoded = OFFSET + 5412;
            public const int DailySlot3PlayShellsHardcoded = OFFSET + 5413;
            /// <summary>
            /// Second run of level achievements: LevelN = OFFSET + N + 6109, from Level41 = 71686
            /// to Level90 = 71735. It does not continue numerically from Level40 = 65725, so a
            /// range check over all level achievements has to include both runs.
            /// </summary>
            public const int Level41 = OFFSET + 6150;
            public const int Level42 = OFFSET + 6151;
            public const int Level43 = OFFSET + 6152;
            public const int Level44 = OFFSET + 6153;
            public const int Level45 = OFFSET + 6154;
            public const int Level46 = OFFSET + 6155;
            public const int Level47 = OFFSET + 6156;
            public const int Level48 = OFFSET + 6157;
            public const int Level49 = OFFSET + 6158;
            public const int Level50 = OFFSET + 6159;
            public const int Level51 = OFFSET + 6160;
            public const int Level52 = OFFSET + 6161;
            public const int Level53 = OFFSET + 6162;
            public const int Level54 = OFFSET + 6163;
            public const int Level55 = OFFSET + 6164;
            public const int Level56 = OFFSET + 6165;
            public const int Level57 = OFFSET + 6166;
            public const int Level58 = OFFSET + 6167;
            public const int Level59 = OFFSET + 6168;
            public const int Level60 = OFFSET + 6169;
            public const int Level61 = OFFSET + 6170;
            public const int Level62 = OFFSET + 6171;
            public const int Level63 = OFFSET + 6172;
            public const int Level64 = OFFSET + 6173;
            public const int Level65 = OFFSET + 6174;
            public const int Level66 = OFFSET + 6175;
            public const int Level67 = OFFSET + 6176;
            public const int Level68 = OFFSET + 6177;
            public const int Level69 = OFFSET + 6178;
            public const int Level70 = OFFSET + 6179;
            public const int Level71 = OFFSET + 6180;
            public const int Level72 = OFFSET + 6181;
            public const int Level73 = OFFSET + 6182;
            public const int Level74 = OFFSET + 6183;
            public const int Level75 = OFFSET + 6184;
            public const int Level76 = OFFSET + 6185;
            public const int Level77 = OFFSET + 6186;
            public const int Level78 = OFFSET + 6187;
            public const int Level79 = OFFSET + 6188;
            public const int Level80 = OFFSET + 6189;
            public const int Level81 = OFFSET + 6190;
            public const int Level82 = OFFSET + 6191;
            public const int Level83 = OFFSET + 6192;
            public const int Level84 = OFFSET + 6193;
            public const int Level85 = OFFSET + 6194;
            public const int Level86 = OFFSET + 6195;
            public const int Level87 = OFFSET + 6196;
            public const int Level88 = OFFSET + 6197;
            public const int Level89 = OFFSET + 6198;
            public const int Level90 = OFFSET + 6199;
            /// <summary>
            /// Sub-goals between +7004 and +7315. The two-digit number in a name does not give its
            /// local number, and the entries are not sorted by it. Sub09PlayShells is at +7064
            /// among the 27–28 entries, and Sub02 entries appear at +7004 and +7200. No single
            /// formula computes a Sub goal from its name.
            /// </summary>
            public const int Sub02PlayMatches = OFFSET + 7004;
            public const int Sub06KillChampions = OFFSET + 7010;
            public const int Sub08PlayMatches = OFFSET + 7012;
            public const int Sub10PlayAttackShells = OFFSET + 7015;
            public const int Sub10PlaySupportShells = OFFSET + 7016;
            public const int Sub10PlayTrickShells = OFFSET + 7017;
            public const int Sub12KillChampions = OFFSET + 7023;
            public const int Sub12WinBelowXTurns = OFFSET + 7024;
            public const int Sub13UseAetherDischarge = OFFSET + 7025;
            public const int Sub13UseLightEmUp = OFFSET + 7026;
            public const int Sub13UseScorching = OFFSET + 7027;
            public const int Sub15KillAssassin = OFFSET + 7029;
            public const int Sub15KillArcher = OFFSET + 7030;
            public const int Sub15PlayShells = OFFSET + 7031;
            public const int Sub16PlayMapGateToLostAngels = OFFSET + 7032;
            public const int Sub16PlayMapDearbornHeights = OFFSET + 7033;
            public const int Sub17UseBaitAndSwitch = OFFSET + 7034;
            public const int Sub17UseShockwave = OFFSET + 7035;
            public const int Sub17UseTeleport = OFFSET + 7036;
            public const int Sub18KillTelekinetc = OFFSET + 7038;
            public const int Sub19PlayLeagueMatch = OFFSET + 7039;
            public const int Sub19WinLeagueMatch = OFFSET + 7040;
            public const int Sub19WinBelowXTurns = OFFSET + 7041;
            public const int Sub20UseChaos = OFFSET + 7042;
            public const int Sub20UseSupportShells = OFFSET + 7043;
            public const int Sub21KillJunkies = OFFSET + 7044;
            public const int Sub21KillEss = OFFSET + 7045;
            public const int Sub23WinBelowXTurns = OFFSET + 7050;
            public const int Sub24UseReadyToBlow = OFFSET + 7051;
            public const int Sub24UseEarthing = OFFSET + 7052;
            public const int Sub25DestroySparrow = OFFSET + 7053;
            public const int Sub25DestroyArc = OFFSET + 7054;
            public const int Sub26WinMatchNewDetroit = OFFSET + 7056;
            public const int Sub26WinMatchSouthpole = OFFSET + 7057;
            public const int Sub26WinMatchDomeArgus = OFFSET + 7058;
            public const int Sub26WinMatchMountWhitney = OFFSET + 7059;
            public const int Sub26WinMatchGateToLostAngels = OFFSET + 7060;
            public const int Sub26WinMatchDearbornHeights = OFFSET + 7061;
            public const int Sub27KillWithMortarDwarf = OFFSET + 7062;
            public const int Sub27WinWithSparrow = OFFSET + 7063;
            public const int Sub09PlayShells = OFFSET + 7064;
            public const int Sub28DestroySparrow = OFFSET + 7065;
            public const int Sub28DestroyArc = OFFSET + 7066;
            public const int Sub28DestroyPacker = OFFSET + 7067;
            public const int Sub29UseChargingZone = OFFSET + 7068;
            public const int Sub29UseHealingZone = OFFSET + 7069;
            public const int Sub29UseScorchingZone = OFFSET + 7070;
            public const int Sub30KillInc = OFFSET + 7071;
            public const int Sub30KillCog = OFFSET + 7072;
            public const int Sub31WinWithPacker = OFFSET + 7073;
            public const int Sub31PlayTrickShell = OFFSET + 7074;
            public const int Sub31PlaySupportShell = OFFSET + 7075;
            public const int Sub31PlayAttackShell = OFFSET + 7076;
            public const int Sub31PlayAetherControlShell = OFFSET + 7077;
            public const int Sub32WinwithArc = OFFSET + 7078;
            public const int Sub32KillChampions = OFFSET + 7079;
            /// <summary>
            /// Two entries at +7100 and +7101 reuse the 24 and 25 name prefixes, apart from the
            /// other Sub24/Sub25 entries at +7051..+7054.
            /// </summary>
            public const int Sub24UseEarthingZone = OFFSET + 7100;
            public const int Sub25PlayLeague = OFFSET + 7101;
            /// <summary>
            /// A second Sub block from +7200 to +7213, again with prefixes out of order (Sub03
            /// entries at +7201 and +7211).
            /// </summary>
            public const int Sub02Play2Matches = OFFSET + 7200;
            public const int Sub03PlayScorching = OFFSET + 7201;
            public const int Sub05KillWithAuora = OFFSET + 7202;
            public const int Sub06PlaySpecShellHealComplete = OFFSET + 7203;
            public const int Sub08PlayLeagueMatch = OFFSET + 7204;
            public const int Sub10PlaySpecShellEarthing = OFFSET + 7205;
            public const int Sub10PlaySpecShellCompleteInfusion = OFFSET + 7206;
            public const int Sub10PlaySpecShellShockwave = OFFSET + 7207;
            public const int Sub10PlaySpecShellBaitAndSwitch = OFFSET + 7208;
            public const int Sub18WinWhileSpendingAether = OFFSET + 7209;
            public const int Sub19PlaySpecShellEscalation = OFFSET + 7210;
            public const int Sub03PlayShells = OFFSET + 7211;
            public const int Sub04WinMatches = OFFSET + 7212;
            public const int Sub05KillChampions = OFFSET + 7213;
            /// <summary>
            /// Two more short runs, +7300..+7303 and +7310..+7315. Sub03, Sub11 and others appear
            /// here again with new numbers, so the same prefix can span three blocks.
            /// </summary>
            public const int Sub03WinMultiplayerMatch = OFFSET + 7300;
            public const int Sub07WinLeagueMatches = OFFSET + 7301;
            public const int Sub11PlayLeagueMatch = OFFSET + 7302;
            public const int Sub13KillChampions = OFFSET + 7303;
            public const int Sub03PlayCasualMatch = OFFSET + 7310;
            public const int Sub04KillChampions = OFFSET + 7311;
            public const int Sub11PlayLeagueMatches = OFFSET + 7312;
            public const int Sub05DealDamage = OFFSET + 7313;
            public const int Sub06PlayLeagueMatches = OFFSET + 7314;
            public const int Sub12DealDamage = OFFSET + 7315;
            /// <summary>
            /// MetaNN = OFFSET + 9000 + NN − 1, from Meta01 = 74536 to Meta33 = 74568. Here, unlike
            /// the Sub goals, the number in the name does give the value.
            /// </summary>
            public const int Meta01LeagueJoin = OFFSET + 9000;
            public const int Meta02MoneyMaker = OFFSET + 9001;
            public const int Meta03Hiring = OFFSET + 9002;
            public const int Meta04FirstVictory = OFFSET + 9003;
            public const int Meta05RankingUp = OFFSET + 9004;
            public const int Meta06Rampage = OFFSET + 9005;
            public const int Meta07Trickster = OFFSET + 9006;
            public const int Meta08BeatingClankers = OFFSET + 9007;
            public const int Meta09StraightToTheTop = OFFSET + 9008;
            public const int Meta10ShellMaster = OFFSET + 9009;
            public const int Meta11VisitingTheWorld = OFFSET + 9010;
            public const int Meta12EliminatingOpposition = OFFSET + 9011;
            public const int Meta13FiringItUp = OFFSET + 9012;
            public const int Meta14RiseOfTheAetherJunkies = OFFSET + 9013;
            public const int Meta15FallofTheAetherJunkies = OFFSET + 9014;
            public const int Meta16TwoSidesOfTheCoin = OFFSET + 9015;
            public const int Meta17Tactitian = OFFSET + 9016;
            public const int Meta18AppliedScience = OFFSET + 9017;
            public const int Meta19MakingAName = OFFSET + 9018;
            public const int Meta20Chaos = OFFSET + 9019;
            public const int Meta21SwayingToAndFro = OFFSET + 9020;
            public const int Meta22StrongWomen = OFFSET + 9021;
            public const int Meta23Womanizer = OFFSET + 9022;
            public const int Meta24AetherControl = OFFSET + 9023;
            public const int Meta25ShipHunter = OFFSET + 9024;
            public const int Meta26Domination = OFFSET + 9025;
            public const int Meta27Pirating = OFFSET + 9026;
            public const int Meta28Skyclearer = OFFSET + 9027;
            public const int Meta29Zoning = OFFSET + 9028;
            public const int Meta30FactionWar = OFFSET + 9029;
            public const int Meta31Goldenshell = OFFSET + 9030;
            public const int Meta32HoleInTheMiddle = OFFSET + 9031;
            public const int Meta33GoneHunting = OFFSET + 9032;
            /// <summary>
            /// Per-champion purchase goals at +9200..+9211, in alphabetical order, keeping the
            /// fixed 8200 distance to the 100-kill goals. They are separate from the BuyChampion1–3
            /// tiers at +63..+65.
            /// </summary>
            public const int BuyChampionArcher = OFFSET + 9200;
            public const int BuyChampionAssassin = OFFSET + 9201;
            public const int BuyChampionBowman = OFFSET + 9202;
            public const int BuyChampionBrawler = OFFSET + 9203;
            public const int BuyChampionButcher = OFFSET + 9204;
            public const int BuyChampionCombatMedic = OFFSET + 9205;
            public const int BuyChampionHammer = OFFSET + 9206;
            public const int BuyChampionMortarDwarf = OFFSET + 9207;
            public const int BuyChampionRocketess = OFFSET + 9208;
            public const int BuyChampionSoldier = OFFSET + 9209;
            public const int BuyChampionSpearman = OFFSET + 9210;
            public const int BuyChampionTelekinetic = OFFSET + 9211;
            /// <summary>
            /// Per-ship purchase goals at +9300..+9304, in an order of their own. BuyWhaleShip and
            /// BuyBombshellShip at +3009/+3010 are separate constants with different numbers.
            /// </summary>
            public const int BuyShipArc = OFFSET + 9300;
            public const int BuyShipPacker = OFFSET + 9301;
            public const int BuyShipSparrow = OFFSET + 9302;
            public const int BuyShipBombshell = OFFSET + 9303;
            public const int BuyShipWhale = OFFSET + 9304;
            /// <summary>
            /// Two further champions get four consecutive goals each, tiers 1–3 then the 100 goal,
            /// from +9305. The two 100 goals after them belong to champions whose 1–3 tiers are at
            /// +3550 and +3555.
            /// </summary>
            public const int KillWithEinstein1 = OFFSET + 9305;
            public const int KillWithEinstein2 = OFFSET + 9306;
            public const int KillWithEinstein3 = OFFSET + 9307;
            public const int KillWithEinstein100 = OFFSET + 9308;
            public const int KillWithTali1 = OFFSET + 9309;
            public const int KillWithTali2 = OFFSET + 9310;
            public const int KillWithTali3 = OFFSET + 9311;
            public const int KillWithTali100 = OFFSET + 9312;
            public const int KillWithKoreanMale100 = OFFSET + 9313;
            public const int KillWithJapaneseSchoolgirl100 = OFFSET + 9314;
            /// <summary>
            /// +9315 = 74851, the highest achievement number, far below the next band at 131072.
            /// </summary>
            public const int WinAgainstMobyDick = OFFSET + 9315;

            #endregion
        }
        /// <summary>
        /// Activity IDs with a base of 0, so each value equals its local number (Offsets.Activity
        /// is 0). Most values are below 65536, but the six-digit shell follow-ups, the two 9999xx
        /// special entries and the tutorial shells near 999997 lie in bands that other groups start
        /// from.
        /// </summary>
        public static class Activities
        {
            #region Activitiy IDs

            /// <summary>
            /// Zero base, so the OFFSET + n sums below give the same numbers as bare literals.
            /// </summary>
            private const int OFFSET = 0;

            /// <summary>
            /// 0 is also the default of any int field or array element, so an activity ID that was
            /// never assigned compares equal to Invalid. Groups whose Undefined is OFFSET + 0 with
            /// a nonzero base do not have this property.
            /// </summary>
            public const int Invalid = OFFSET + 0;

            /// <summary>
            /// Story and generic skill activities at 1000..1026. The swap entry with the 2 suffix
            /// takes the lower number.
            /// </summary>
            public const int Story36SwapPositions2 = OFFSET + 1000;
            public const int Story36SwapPositions = OFFSET + 1001;
            public const int Story21Char2Push = OFFSET + 1002;
            public const int Story21Char3Pull = OFFSET + 1003;
            public const int Story21Char4Push = OFFSET + 1004;
            public const int Story21Char5Pull = OFFSET + 1005;
            public const int Story21Char6Errorhandling = OFFSET + 1006;
            /// <summary>
            /// Heal, LifeLeech and KillSac each appear in a 1 variant at 1007..1009 and a 2 variant
            /// at 1016..1018, nine apart. The melee and ranged 2 variants fill 1010..1015 between
            /// them.
            /// </summary>
            public const int Heal1 = OFFSET + 1007;
            public const int LifeLeech1 = OFFSET + 1008;
            public const int KillSac1 = OFFSET + 1009;
            public const int MeleeAttack2 = OFFSET + 1010;
            public const int SuperMeleeAttack2 = OFFSET + 1011;
            public const int UltraMeleeAttack2 = OFFSET + 1012;
            public const int RangedAttack2 = OFFSET + 1013;
            public const int SuperRangedAttack2 = OFFSET + 1014;
            public const int UltraRangedAttack2 = OFFSET + 1015;
            public const int Heal2 = OFFSET + 1016;
            public const int LifeLeech2 = OFFSET + 1017;
            public const int KillSac2 = OFFSET + 1018;
            /// <summary>
            /// Area entries at 1019..1023, then three MasterSkillTest entries at 1024..1026, ending
            /// the 10xx run.
            /// </summary>
            public const int AoEDamage = OFFSET + 1019;
            public const int AoEDamageLine = OFFSET + 1020;
            public const int AoERageGain1 = OFFSET + 1021;
            public const int AoERageGain2 = OFFSET + 1022;
            public const int AoERageGain3 = OFFSET + 1023;
            public const int MasterSkillTest1 = OFFSET + 1024;
            public const int MasterSkillTest2 = OFFSET + 1025;
            public const int MasterSkillTest3 = OFFSET + 1026;

            /// <summary>
            /// Activities 2000 to 2009. The tile names match TileEffectIdentifiers, but neither the
            /// numbers nor the order do. TileKill is 2005 here but Kill is 131072 + 3 there.
            /// TileShockwave is 2008 here against 131072 + 11. So no fixed difference converts one
            /// into the other.
            /// </summary>
            public const int StartTurnRageGain = OFFSET + 2000;

            public const int TileDamage = OFFSET + 2001;

            public const int TileHeal = OFFSET + 2002;

            public const int TileCoreAetherGain = OFFSET + 2003;

            public const int TileAetherGain = OFFSET + 2004;

            public const int TileKill = OFFSET + 2005;

            public const int TileRemove = OFFSET + 2006;
            /// <summary>
            /// Placed among the tile entries at 2007, so the 2001..2009 run is not made only of
            /// Tile names.
            /// </summary>
            public const int AgentDiedDistributeRewards = OFFSET + 2007;

            public const int TileShockwave = OFFSET + 2008;

            public const int TileDamageOnCore = OFFSET + 2009;

            #endregion

            #region AetherShells

            /// <summary>
            /// Shell activities use IDs of the form 30hxx. The hundreds digit h follows the region:
            /// 1 aether, 2 attack, 3 support, 4 trick. That digit is not the Categories local
            /// number, which puts Attack at 1 and Aether at 4, so a shell's family cannot become a
            /// Categories ID by reusing the digit.
            /// </summary>
            public const int ShellAetherDefuseComplete = OFFSET + 30101;
            public const int ShellAetherInfuse = OFFSET + 30102;
            public const int ShellAetherInfuseAoE = OFFSET + 30103;
            public const int ShellAetherInfuseComplete = OFFSET + 30104;
            public const int ShellAetherInfuseTeam = OFFSET + 30105;
            public const int ShellAetherInfuseCompleteTeam = OFFSET + 30106;
            public const int ShellAetherDefuseCompleteTeam = OFFSET + 30107;
            public const int ShellAetherDefuseCompleteAoE = OFFSET + 30108;
            public const int ShellAetherInfuseTotal = OFFSET + 30109;
            public const int ShellAetherSacrificeInfuseTeamComplete = OFFSET + 30110;
            /// <summary>
            /// Most follow-ups are their shell's ID times ten plus one: 30110 × 10 + 1 = 301101.
            /// That gives a six-digit number inside the band that starts at the LeagueTiers base
            /// 262144, so a range check on 30100..30499 will not include it.
            /// </summary>
            public const int ShellAetherSacrificeInfuseTeamCompleteFollowup = OFFSET + 301101;

            #endregion // AetherShells

            #region AttackShells

            /// <summary>
            /// Attack shells run from 30201 to 30212, with one follow-up in the ×10+1 form after
            /// 30204.
            /// </summary>
            public const int ShellAttackLane = OFFSET + 30201;
            public const int ShellAttackAetherBolt = OFFSET + 30202;
            public const int ShellAttackAetherCannonMajor = OFFSET + 30203;
            public const int ShellAttackSpontaneousCombustion = OFFSET + 30204;
            public const int ShellAttackSpontaneousCombustionFollowup = OFFSET + 302041;
            public const int ShellAttackAetherBomb = OFFSET + 30205;
            public const int ShellAttackAetherStorm = OFFSET + 30206;
            public const int ShellAttackOrbitalStrike = OFFSET + 30207;
            public const int ShellAttackBaselineStrike = OFFSET + 30208;
            public const int ShellAttackAetherBoltMajor = OFFSET + 30209;
            public const int ShellAttackChaos = OFFSET + 30210;
            public const int ShellAttackTeleportExplosive = OFFSET + 30211;
            /// <summary>
            /// This follow-up is the next number after its shell, 30211, rather than the ×10+1 form
            /// 302111. It is the one shell follow-up that stays inside its 302xx run.
            /// </summary>
            public const int ShellAttackTeleportExplosiveFollowup = OFFSET + 30212;

            #endregion // AttackShells

            #region SupportShells

            /// <summary>
            /// Support shells run from 30301 to 30310, with the ×10+1 follow-up 303051 belonging to
            /// 30305.
            /// </summary>
            public const int ShellSupportHealMinor = OFFSET + 30301;
            public const int ShellSupportHealComplete = OFFSET + 30302;
            public const int ShellSupportSacrifice = OFFSET + 30303;
            public const int ShellSupportHeadsUp = OFFSET + 30304;
            public const int ShellSupportHealAura = OFFSET + 30305;
            public const int ShellSupportHealAuraFollowup = OFFSET + 303051;
            public const int ShellSupportHealAoE = OFFSET + 30306;
            public const int ShellSupportHealTeam = OFFSET + 30307;
            public const int ShellSupportHeadsUpTeam = OFFSET + 30308;
            public const int ShellSupportOneForAnother = OFFSET + 30309;
            public const int ShellSupportHealCompleteTeam = OFFSET + 30310;

            #endregion // SupportShells

            #region TrickShells

            /// <summary>
            /// Trick shells run from 30401 to 30410. Three of them have ×10+1 follow-ups (304031,
            /// 304061, 304091), and 30407 sits in the run between them.
            /// </summary>
            public const int ShellTrickBaitAndSwitch = OFFSET + 30401;
            public const int ShellTrickHardPunch = OFFSET + 30402;
            public const int ShellTrickShockwave = OFFSET + 30403;
            public const int ShellTrickShockwaveFollowup = OFFSET + 304031;
            public const int ShellTrickPull = OFFSET + 30404;
            public const int ShellTrickTeleportFree = OFFSET + 30405;
            public const int ShellTrickSwapExplosive = OFFSET + 30406;
            public const int ShellTrickSwapExplosiveFollowup = OFFSET + 304061;
            public const int Placeholder_TrickTeleportExplosive = OFFSET + 30407;
            public const int ShellTrickBackdoor = OFFSET + 30408;
            public const int ShellTrickShockwaveMajor = OFFSET + 30409;
            public const int ShellTrickShockwaveMajorFollowup = OFFSET + 304091;
            public const int ShellTrickTeleportShortrange = OFFSET + 30410;

            #endregion // TrickShells

            #region Agent Activities

            /// <summary>
            /// Per-champion skill activities. The first six champions each use a 100-wide block
            /// from 101xx to 106xx, with Base, Super and Ulti at 01, 02 and 03 where nothing is
            /// interleaved. Later champions share the 107xx and 108xx runs.
            /// </summary>
            public const int CBTCharacterArcherBase = OFFSET + 10101;
            public const int CBTCharacterArcherSuper = OFFSET + 10102;
            public const int CBTCharacterArcherUlti = OFFSET + 10103;

            public const int CBTCharacterAssassinBase = OFFSET + 10201;
            public const int CBTCharacterAssassinSuper = OFFSET + 10202;
            public const int CBTCharacterAssassinUlti = OFFSET + 10203;

            public const int CBTCharacterBowmanBase = OFFSET + 10301;
            public const int CBTCharacterBowmanSuper = OFFSET + 10302;
            public const int CBTCharacterBowmanUlti = OFFSET + 10303;

            public const int CBTCharacterBrawlerBase = OFFSET + 10401;
            public const int CBTCharacterBrawlerSuper = OFFSET + 10402;
            public const int CBTCharacterBrawlerUlti = OFFSET + 10403;
            public const int CBTCharacterBrawlerUltiFollowup = OFFSET + 10404;

            /// <summary>
            /// Despite the Butcher name, this number is in the 104xx run next to the Brawler
            /// entries, while the other Butcher activities use 10501..10505. Grouping by ID / 100
            /// would put it with Brawler (10405 / 100 = 104).
            /// </summary>
            public const int CBTCharacterButcherUltiFinish = OFFSET + 10405;
            public const int CBTCharacterButcherBase = OFFSET + 10501;
            public const int CBTCharacterButcherSuper = OFFSET + 10502;
            /// <summary>
            /// The Super follow-up takes 10503, between Super 10502 and Ulti 10504, so Butcher's
            /// Ulti is at 04 and not at the 03 position other early champions use.
            /// </summary>
            public const int CBTCharacterButcherSuperFollowup = OFFSET + 10503;
            public const int CBTCharacterButcherUlti = OFFSET + 10504;
            public const int CBTCharacterButcherUltiFollowup = OFFSET + 10505;

            public const int CBTCharacterSpearmanBase = OFFSET + 10601;
            public const int CBTCharacterSpearmanSuper = OFFSET + 10602;
            public const int CBTCharacterSpearmanUlti = OFFSET + 10603;

            /// <summary>
            /// Champions without the CBT prefix begin here at 10701. From 10801 the blocks are ten
            /// apart.
            /// </summary>
            public const int CharacterMortarDwarfBase = OFFSET + 10701;
            public const int CharacterMortarDwarfSuper = OFFSET + 10702;
            public const int CharacterMortarDwarfUlti = OFFSET + 10703;

            public const int CharacterTelekineticBase = OFFSET + 10801;
            public const int CharacterTelekineticSuper = OFFSET + 10802;
            public const int CharacterTelekineticUlti = OFFSET + 10803;

            /// <summary>
            /// For the eight blocks from 10801 to 10871, the block of the k-th champion counted
            /// from 10801 is 10801 + 10k, so this one is 10801 + 10 = 10811. Base, Super and Ulti
            /// are at +0, +1 and +2 of that block.
            /// </summary>
            public const int CharacterCombatMedicBase = OFFSET + 10811;
            public const int CharacterCombatMedicSuper = OFFSET + 10812;
            public const int CharacterCombatMedicUlti = OFFSET + 10813;

            public const int CharacterSoldierBase = OFFSET + 10821;
            public const int CharacterSoldierSuper = OFFSET + 10822;
            public const int CharacterSoldierUlti = OFFSET + 10823;
            /// <summary>
            /// This Super follow-up is numbered after Ulti (10824), not next to Super.
            /// </summary>
            public const int CharacterSoldierSuperFollowUp = OFFSET + 10824;

            public const int CharacterRocketessBase = OFFSET + 10831;
            public const int CharacterRocketessSuper = OFFSET + 10832;
            public const int CharacterRocketessUlti = OFFSET + 10833;
            public const int CharacterRocketessUltiFollowUp = OFFSET + 10834;

            public const int CharacterJumperBase = OFFSET + 10841;
            public const int CharacterJumperSuper = OFFSET + 10842;
            public const int CharacterJumperUlti = OFFSET + 10843;
            public const int CharacterJumperUltiFollowUp = OFFSET + 10844;

            public const int CharacterGrenadierBase = OFFSET + 10851;
            public const int CharacterGrenadierSuper = OFFSET + 10852;
            public const int CharacterGrenadierUlti = OFFSET + 10853;

            public const int CharacterDefuserBase = OFFSET + 10861;
            public const int CharacterDefuserSuper = OFFSET + 10862;
            public const int CharacterDefuserUlti = OFFSET + 10863;

            public const int CharacterHammerBase = OFFSET + 10871;
            public const int CharacterHammerSuper = OFFSET + 10872;
            public const int CharacterHammerUlti = OFFSET + 10873;

            /// <summary>
            /// The ten-step pattern does not continue here: this block starts at 10880 rather than
            /// 10881, uses Ultimate instead of Ulti in its names, and the next block begins five
            /// numbers later at 10885.
            /// </summary>
            public const int CharacterJapanesSchoolgirlBase = OFFSET + 10880;
            public const int CharacterJapanesSchoolgirlSuper = OFFSET + 10881;
            public const int CharacterJapanesSchoolgirlUltimate = OFFSET + 10882;
            public const int CharacterJapanesSchoolgirlUltimateFollowUp = OFFSET + 10883;

            /// <summary>
            /// Six numbers from 10885 to 10890. Base has its own follow-up at 10886, and
            /// UltiFollowUp2 (10888) is numbered before Ulti (10889) and UltiFollowUp (10890), so
            /// numeric order within this block is not skill order.
            /// </summary>
            public const int CharacterKoreanMaleBase = OFFSET + 10885;
            public const int CharacterKoreanMaleBaseFollowUp = OFFSET + 10886;
            public const int CharacterKoreanMaleSuper = OFFSET + 10887;
            public const int CharacterKoreanMaleUltiFollowUp2 = OFFSET + 10888;
            public const int CharacterKoreanMaleUlti = OFFSET + 10889;
            public const int CharacterKoreanMaleUltiFollowUp = OFFSET + 10890;

            /// <summary>
            /// AI champion activities: Brawler uses 109xx, Bowman 110xx and Spearman 111xx. Each
            /// has six difficulty triples in the order Easy, Medium, Hard, EasyMedium, MediumHard,
            /// Tutorial. With d the difficulty index from 0 and s = 1 (Base), 2 (Super) or 3
            /// (Ulti), the value is block + 3d + s. For example, AIBowmanHardSuper = 11000 + 6 + 2
            /// = 11008.
            /// </summary>
            public const int AIBrawlerEasyBase = OFFSET + 10901;
            public const int AIBrawlerEasySuper = OFFSET + 10902;
            public const int AIBrawlerEasyUlti = OFFSET + 10903;

            public const int AIBrawlerMediumBase = OFFSET + 10904;
            public const int AIBrawlerMediumSuper = OFFSET + 10905;
            public const int AIBrawlerMediumUlti = OFFSET + 10906;

            public const int AIBrawlerHardBase = OFFSET + 10907;
            public const int AIBrawlerHardSuper = OFFSET + 10908;
            public const int AIBrawlerHardUlti = OFFSET + 10909;

            public const int AIBrawlerEasyMediumBase = OFFSET + 10910;
            public const int AIBrawlerEasyMediumSuper = OFFSET + 10911;
            public const int AIBrawlerEasyMediumUlti = OFFSET + 10912;
            public const int AIBrawlerMediumHardBase = OFFSET + 10913;
            public const int AIBrawlerMediumHardSuper = OFFSET + 10914;
            public const int AIBrawlerMediumHardUlti = OFFSET + 10915;
            public const int AIBrawlerTutorialBase = OFFSET + 10916;
            public const int AIBrawlerTutorialSuper = OFFSET + 10917;
            public const int AIBrawlerTutorialUlti = OFFSET + 10918;

            public const int AIBowmanEasyBase = OFFSET + 11001;
            public const int AIBowmanEasySuper = OFFSET + 11002;
            public const int AIBowmanEasyUlti = OFFSET + 11003;

            public const int AIBowmanMediumBase = OFFSET + 11004;
            public const int AIBowmanMediumSuper = OFFSET + 11005;
            public const int AIBowmanMediumUlti = OFFSET + 11006;

            public const int AIBowmanHardBase = OFFSET + 11007;
            public const int AIBowmanHardSuper = OFFSET + 11008;
            public const int AIBowmanHardUlti = OFFSET + 11009;

            public const int AIBowmanEasyMediumBase = OFFSET + 11010;
            public const int AIBowmanEasyMediumSuper = OFFSET + 11011;
            public const int AIBowmanEasyMediumUlti = OFFSET + 11012;
            public const int AIBowmanMediumHardBase = OFFSET + 11013;
            public const int AIBowmanMediumHardSuper = OFFSET + 11014;
            public const int AIBowmanMediumHardUlti = OFFSET + 11015;
            public const int AIBowmanTutorialBase = OFFSET + 11016;
            public const int AIBowmanTutorialSuper = OFFSET + 11017;
            public const int AIBowmanTutorialUlti = OFFSET + 11018;

            public const int AISpearmanEasyBase = OFFSET + 11101;
            public const int AISpearmanEasySuper = OFFSET + 11102;
            public const int AISpearmanEasyUlti = OFFSET + 11103;

            public const int AISpearmanMediumBase = OFFSET + 11104;
            public const int AISpearmanMediumSuper = OFFSET + 11105;
            public const int AISpearmanMediumUlti = OFFSET + 11106;

            public const int AISpearmanHardBase = OFFSET + 11107;
            public const int AISpearmanHardSuper = OFFSET + 11108;
            public const int AISpearmanHardUlti = OFFSET + 11109;

            public const int AISpearmanEasyMediumBase = OFFSET + 11110;
            public const int AISpearmanEasyMediumSuper = OFFSET + 11111;
            public const int AISpearmanEasyMediumUlti = OFFSET + 11112;
            public const int AISpearmanMediumHardBase = OFFSET + 11113;
            public const int AISpearmanMediumHardSuper = OFFSET + 11114;
            public const int AISpearmanMediumHardUlti = OFFSET + 11115;
            public const int AISpearmanTutorialBase = OFFSET + 11116;
            public const int AISpearmanTutorialSuper = OFFSET + 11117;
            public const int AISpearmanTutorialUlti = OFFSET + 11118;

            /// <summary>
            /// This Base/Super/Ulti triple continues straight after AISpearmanTutorialUlti (11118)
            /// inside the 111xx run. An ID / 100 of 111 therefore does not alone mean an AI
            /// spearman activity.
            /// </summary>
            public const int CharacterEinsteinBase = OFFSET + 11119;
            public const int CharacterEinsteinSuper = OFFSET + 11120;
            public const int CharacterEinsteinUlti = OFFSET + 11121;

            /// <summary>
            /// Four numbers from 11130 to 11133 with Ultimate spelled out. The follow-up attaches
            /// to Super and is numbered last.
            /// </summary>
            public const int CharacterTaliBase = OFFSET + 11130;
            public const int CharacterTaliSuper = OFFSET + 11131;
            public const int CharacterTaliUltimate = OFFSET + 11132;
            public const int CharacterTaliSuperHatredFollowUp = OFFSET + 11133;

            #endregion

            #region Special
            /// <summary>
            /// These three are bare literals, not OFFSET sums. With OFFSET at 0 the numbers are the
            /// same, but they would not shift if OFFSET changed. 99999 and 99998 exceed 65535 and
            /// sit in the band that starts at the Achievements base, and no Achievements constant
            /// has those values.
            /// </summary>
            public const int SkipAction = 99999;

            public const int ReplaceAgent = 99998;
            
            /// <summary>
            /// Stays inside 0..65535, between the agent activities (highest 11133) and the shell
            /// runs (from 30101).
            /// </summary>
            public const int SilverBullet = 12345;

            #endregion


            //Tutorial
            public const int ShellTutorialAetherCannonMajor = OFFSET + 999997;
            /// <summary>
            /// The two tutorial shells count down from 999997. Both fall in the band that begins at
            /// the CameraEffectIdentifiers base 983040, at 16957 and 16956 above it, far from
            /// RotatingActionCam = 983042.
            /// </summary>
            public const int ShellTutorialAetherBolt = OFFSET + 999996;


        }

        /// <summary>
        /// Ship-side activities with 2031616 = 31 × 65536 (Offsets.ShipActivities), the highest
        /// base declared here. NullActivity is the base itself and not 0, so unlike
        /// Activities.Invalid it is not equal to a default int.
        /// </summary>
        public static class ShipActivities
        {
            private const int OFFSET = 2031616;

            public const int NullActivity = OFFSET + 0;
            public const int MobyDickStartTurnHeal = OFFSET + 1;
        }

        /// <summary>
        /// 983040 = 15 × 65536 (Offsets.CameraEffectIdentifier). The single entry is 983042.
        /// </summary>
        public static class CameraEffectIdentifiers
        {
            private const int OFFSET = 983040;
            public const int RotatingActionCam = OFFSET + 2;
        }

        /// <summary>
        /// 524288 = 8 × 65536 (Offsets.CategoryIdentifierSpace). Undefined is the base, 524288, so
        /// a zero int does not equal it. The four shell kinds follow in the order Attack, Support,
        /// Trick, Aether.
        /// </summary>
        public static class Categories
        {
            private const int OFFSET = 524288;
            public const int Undefined = OFFSET + 0;
            public const int AetherShellAttack = OFFSET + 1;
            public const int AetherShellSupport = OFFSET + 2;
            public const int AetherShellTrick = OFFSET + 3;
            public const int AetherShellAether = OFFSET + 4;
        }

        /// <summary>
        /// 917504 = 14 × 65536 (Offsets.CombatFormualIdentifier). Kinds are grouped by tens of the
        /// local number, but only through comments, and the grouping is not exact. The effect run
        /// reaches 31, into the 30s, and the entries from 70 to 79 span three comment groups. So
        /// local / 10 does not identify a kind there.
        /// </summary>
        public static class CombatFormulaIdentifiers
        {
            private const int OFFSET = 917504;

            public const int Undefined = OFFSET + 0;
            public const int ConstantDamageFormula = OFFSET + 1;
            public const int ConstantHealingFormula = OFFSET + 2;
            public const int CriticalDamageFormula = OFFSET + 3;
            public const int LeechShipAetherFormula = OFFSET + 4;

            /// <summary>
            /// BackupFormula at +5 closes the formula run. Target patterns begin at +10.
            /// </summary>
            public const int BackupFormula = OFFSET + 5;
            
            //TargetPatterns
            public const int OrthogonalAttackPattern = OFFSET + 10;
            public const int DiamondAttackPattern = OFFSET + 11;
            public const int MeleeAttackPattern = OFFSET + 12;
            public const int LaneAttackPattern = OFFSET + 13;
            /// <summary>
            /// LineOfSight is numbered inside the pattern run (+14) even though its name lacks the
            /// Pattern suffix.
            /// </summary>
            public const int LineOfSight = OFFSET + 14;
            public const int AgentAttackPattern = OFFSET + 15;
            public const int WholeMapAttackPattern = OFFSET + 16;
            public const int WholeArenaAttackPattern = OFFSET + 17;
            public const int ShipTileAttackPattern = OFFSET + 18;
            public const int BaselineAttackPattern = OFFSET + 19;


            //EffectType
            public const int KillEffect = OFFSET + 20;
            public const int DamageEffect = OFFSET + 21;
            public const int HealEffect = OFFSET + 22;
            public const int ReceiveRageEffect = OFFSET + 23;

            /// <summary>
            /// These cost entries (+24, +26, +27) are numbered inside the effect run, not in the
            /// 70s next to SourceAetherShellCost.
            /// </summary>
            public const int AetherCost = OFFSET + 24;
            public const int CriticalDamageEffect = OFFSET + 25;
            public const int ConsumeAllActionsCost = OFFSET + 26;
            public const int ActionCost = OFFSET + 27;
            public const int MovementActionEffect = OFFSET + 28;
            public const int RefillActionEffect = OFFSET + 29;
            /// <summary>
            /// StandardActionEffect (+30) and AreaEffect (+31) continue the effect run past +29, so
            /// numbers 30–39 are not exclusively effect types.
            /// </summary>
            public const int StandardActionEffect = OFFSET + 30;
            public const int AreaEffect = OFFSET + 31;

            //ForcedActionTypes
            public const int Push = OFFSET + 40;
            /// <summary>
            /// Forced-action types at +40..+43. ExplosivePush sits between Push and Pull, so pushes
            /// are not a contiguous pair of opposites with pulls.
            /// </summary>
            public const int ExplosivePush = OFFSET + 41;
            public const int Pull = OFFSET + 42;
            public const int SelfPull = OFFSET + 43;

            //MovementEffectType
            public const int SwapPositionEffect = OFFSET + 50;
            public const int TeleportToTileEffect = OFFSET + 51;

            public const int Multitarget = OFFSET + 60;

            //Costs
            public const int SourceAetherShellCost = OFFSET + 70;
            /// <summary>
            /// From +71 to +79 the numbers run without gaps through entries listed under three
            /// different comments, so a range such as 70..74 does not single out one comment group.
            /// </summary>
            public const int GainCoreAetherEffect = OFFSET + 71;
            public const int DespawnEffect = OFFSET + 72;
            public const int ForcedMovementEffect = OFFSET + 73;
            public const int SpawnEffect = OFFSET + 74;
            
            //Target Value Changes
            public const int TargetStatusValueModifyEffect = OFFSET + 75;
            public const int SourceStatusValueModifyEffect = OFFSET + 76;
            public const int TargetStatusValueDamageEffect = OFFSET + 77;
            
            //Leech effects
            public const int LeechFromTargetEffect = OFFSET + 78;
            public const int LeechToSourceEffect = OFFSET + 79;
        }

        /// <summary>
        /// Coupon IDs with 1900544 = 29 × 65536 (Offsets.Coupons), consecutive from +1 to +96, so
        /// the next free local number is 97. Many coupons share a name stem with entries in
        /// Activities, TemplateIdentifiers or Skins, but none is computed from them, so coupons
        /// cannot be paired with those entries by arithmetic.
        /// </summary>
        public static class Coupons
        {
            private const int OFFSET = 1900544;
            public const int TestCoupon = OFFSET + 1;
            public const int KoreanTStore = OFFSET + 2;
            public const int KoreanGooglePlay = OFFSET + 3;
            /// <summary>
            /// The amounts in these names do not follow the IDs. SCReward500 is +10, after
            /// SCReward3000 at +9, so sorting by ID does not sort by amount. HcReward300 sits apart
            /// at +73.
            /// </summary>
            public const int HCReward30 = OFFSET + 4;
            public const int HCReward45 = OFFSET + 5;
            public const int HCReward60 = OFFSET + 6;
            public const int SCReward1000 = OFFSET + 7;
            public const int SCReward2000 = OFFSET + 8;
            public const int SCReward3000 = OFFSET + 9;
            public const int SCReward500 = OFFSET + 10;
            /// <summary>
            /// Two sets of five coupons in the same name order: the 1 set at +11..+15 and the 3 set
            /// at +16..+20. Each 3 coupon is its 1 coupon plus 5, e.g. TeamBoost3 = +19 =
            /// TeamBoost1 + 5.
            /// </summary>
            public const int Backdoor1 = OFFSET + 11;
            public const int TeamUpper1 = OFFSET + 12;
            public const int Exitus1 = OFFSET + 13;
            public const int TeamBoost1 = OFFSET + 14;
            public const int BaitandSwitch1 = OFFSET + 15;
            public const int Backdoor3 = OFFSET + 16;
            public const int TeamUpper3 = OFFSET + 17;
            public const int Exitus3 = OFFSET + 18;
            public const int TeamBoost3 = OFFSET + 19;
            public const int BaitandSwitch3 = OFFSET + 20;
            public const int CouponAetherDefuseComplete = OFFSET + 21;
            public const int CouponAetherDefuseCompleteAOE = OFFSET + 22;
            public const int CouponAetherDefuseCompleteTeam = OFFSET + 23;
            public const int CouponAetherInfuse = OFFSET + 24;
            public const int CouponAetherInfuseAoE = OFFSET + 25;
            public const int CouponAetherInfuseComplete = OFFSET + 26;
            public const int CouponAetherInfuseCompleteTeam = OFFSET + 27;
            public const int CouponAetherInfuseTeam = OFFSET + 28;
            public const int CouponAetherInfuseTotal = OFFSET + 29;
            public const int CouponAttackAetherBolt = OFFSET + 30;
            public const int CouponAttackAetherBoltMajor = OFFSET + 31;
            public const int CouponAttackAetherBomb = OFFSET + 32;
            public const int CouponAttackAetherCannonmajor = OFFSET + 33;
            public const int CouponAttackAetherStorm = OFFSET + 34;
            public const int CouponAttackBaseLineStrike = OFFSET + 35;
            public const int CouponAttackChaos = OFFSET + 36;
            public const int CouponAttackOrbitalStrike = OFFSET + 37;
            public const int CouponSupportHeadsUp = OFFSET + 38;
            public const int CouponSupportHeadsUpTeam = OFFSET + 39;
            public const int CouponSupportHealAoE = OFFSET + 40;
            public const int CouponSupportHealAura = OFFSET + 41;
            public const int CouponSupportHealComplete = OFFSET + 42;
            public const int CouponSupportHealCompleteTeam = OFFSET + 43;
            public const int CouponSupportHealMinor = OFFSET + 44;
            public const int CouponSupportHealTeam = OFFSET + 45;
            public const int CouponTrickBackdoor = OFFSET + 46;
            public const int CouponTrickBaitAndSwitch = OFFSET + 47;
            public const int CouponTrickShockwave = OFFSET + 48;
            public const int CouponTrickShockwaveMajor = OFFSET + 49;
            public const int CouponTrickTeleportFree = OFFSET + 50;
            public const int CouponTrickTeleportShortrange = OFFSET + 51;
            /// <summary>
            /// Agent and ship coupons share one run from +52 to +72, with ship entries interleaved
            /// (one at +58, more at +64..+68). Whether a coupon is for an agent or a ship cannot be
            /// told from its range.
            /// </summary>
            public const int CouponAgentArcher = OFFSET + 52;
            public const int CouponAgentBrawler = OFFSET + 53;
            public const int CouponAgentButcher = OFFSET + 54;
            public const int CouponAgentBowman = OFFSET + 55;
            public const int CouponAgentAssassin = OFFSET + 56;
            public const int CouponAgentSpearman = OFFSET + 57;
            public const int CouponShipSkybucket = OFFSET + 58;
            public const int CouponAgentMortarDwarf = OFFSET + 59;
            public const int CouponAgentTelekinetic = OFFSET + 60;
            public const int CouponAgentCombatMedic = OFFSET + 61;
            public const int CouponAgentSoldier = OFFSET + 62;
            public const int CouponAgentShadow = OFFSET + 63;
            public const int CouponShipPacker = OFFSET + 64;
            public const int CouponShipSparrow = OFFSET + 65;
            public const int CouponShipArc = OFFSET + 66;
            public const int CouponShipWhale = OFFSET + 67;
            public const int CouponShipBombshell = OFFSET + 68;
            public const int CouponAgentHammer = OFFSET + 69;
            public const int CouponAgentJapaneseSchoolgirl = OFFSET + 70;
            public const int CouponAgentKoreanMale = OFFSET + 71;
            public const int CouponAgentTali = OFFSET + 72;
            public const int HcReward300 = OFFSET + 73;
            public const int CouponSkybucketSkin = OFFSET + 74;
            public const int CouponMiKoreanIos = OFFSET + 75;
            public const int CouponMiKorean4 = OFFSET + 76;
            /// <summary>
            /// Skin coupons from +77 to +96 follow the Skins names, but in a different order from
            /// the Skins IDs. For example, this coupon's skin is Skins +1148, while the next
            /// coupon's is +1144.
            /// </summary>
            public const int CouponArcher_Skin_Bumble_Bee = OFFSET + 77;
            public const int CouponBrawler_Skin_Beach_Crank = OFFSET + 78;
            public const int CouponButcher_Skin_Chemical_Accident = OFFSET + 79;
            public const int CouponBowman_Skin_Goth = OFFSET + 80;
            public const int CouponAssassin_Skin_Joker = OFFSET + 81;
            public const int CouponSpearman_Skin_Samurai = OFFSET + 82;
            public const int CouponSkybucket_Skin_Heavy_Metal = OFFSET + 83;
            public const int CouponMortarDwarf_Skin_Santa = OFFSET + 84;
            public const int CouponTelekinetic_Skin_Kiss_The_Cook = OFFSET + 85;
            public const int CouponCombatMedic_Skin_Candy = OFFSET + 86;
            public const int CouponSoldier_Skin_White_Ninja = OFFSET + 87;
            public const int CouponRocketess_Skin_Hippie = OFFSET + 88;
            public const int CouponPacker_Skin_Love_Train = OFFSET + 89;
            public const int CouponSparrow_Skin_Tiger = OFFSET + 90;
            public const int CouponArc_Skin_Racing = OFFSET + 91;
            public const int CouponBombshell_Valiant_Skin = OFFSET + 92;
            public const int CouponHammer_Skin_Police = OFFSET + 93;
            public const int CouponSparrow_Lilly_Skin = OFFSET + 94;
            public const int CouponMAC_Hendricks_Skin = OFFSET + 95;
            public const int CouponTesla_Valerian_Skin = OFFSET + 96;
        }

        /// <summary>
        /// Data records for dynamic windows, with 1310720 = 20 × 65536 (Offsets.DynamicWindowData).
        /// Tutorial entries are written as n + OFFSET + block, with one block per sequence (6000,
        /// 6300, 6600, 6800) and sub-runs in the 50s, 100s or 200s of each block. For example,
        /// NewTutorial01_Dialogue_AttackShip = 4 + 1310720 + 6000 = 1316724.
        /// </summary>
        public static class DynamicWindowDataIds
        {
            private const int OFFSET = 1310720;

            /// <summary>
            /// Starts at OFFSET + 1, not the base, so the bare base 1310720 has no name in this
            /// group.
            /// </summary>
            public const int EmptyData = OFFSET+1;

            // Dynamic Window Data
            public const int TestComic01Data = OFFSET + 2;

            public const int NewWorldmap_Trophy = OFFSET + 3;

            //multiplayer tutorial
            public const int NewTutorial01_Conversation_StartMatchInsults = 0 + OFFSET + 6000;
            /// <summary>
            /// The 6000 block runs 0..8, then skips 9–11 and continues at 12. Those three numbers
            /// are taken by other names in the matching TutorialTriggerIds block.
            /// </summary>
            public const int NewTutorial01_Dialogue_ThatsEnemyShip = 1 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_ThatsChampions = 2 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_MoveMaryToShip = 3 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_AttackShip = 4 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_ActionsUsed = 5 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_GoingForCrank = 6 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_AttackMartelForAether = 7 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_UseUltimate = 8 + OFFSET + 6000;
            /// <summary>
            /// Same-named entries here and in TutorialTriggerIds are not always the same distance
            /// from their bases. This one is +6012 in both. GainAetherThroughTile is +6015 here but
            /// +6024 there. Adding 1441792 − 1310720 = 131072 therefore finds the matching trigger
            /// only for some names.
            /// </summary>
            public const int NewTutorial01_Dialogue_SelectUltimateSkill = 12 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_UseUltimateSkill = 13 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_GoodJob = 14 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_GainAetherThroughTile = 15 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_GainAetherThroughBasicAttack = 16 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_GainAetherThroughStartOfTurn = 17 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_OnYourOwn = 18 + OFFSET + 6000;


            //multiplayer tutorial
            public const int NewTutorial01_ChampionName_ShowTrophy = 100 + OFFSET + 6000;
            public const int NewTutorial01_ChampionName_ShowMartel = 102 + OFFSET + 6000;
            public const int NewTutorial01_ChampionName_ShowLuna = 103 + OFFSET + 6000;
            public const int NewTutorial01_ChampionName_ShowBaron = 104 + OFFSET + 6000;


            // Arrows ( + 200+n dialogue /Arrow)
            public const int NewTutorial01_Arrow_ThatsEnemyShip = 200 + OFFSET + 6000;
            /// <summary>
            /// The arrow sub-run covers +6200..+6212. ThatsChampions3 is at the end (+6212), not
            /// beside ThatsChampions1 and 2 at +6201/+6202.
            /// </summary>
            public const int NewTutorial01_Arrow_ThatsChampions1 = 201 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_ThatsChampions2 = 202 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_MoveMaryToShip = 203 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_AttackShip = 204 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_AttackMartelForAether = 205 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_UseUltimate = 206 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_SpawnHarlequin = 207 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_AttackMartelAgain = 208 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_SelectUltimateSkill = 209 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_UseUltimateSkill = 210 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_AetherTile = 211 + OFFSET + 6000;
            public const int NewTutorial01_Arrow_ThatsChampions3 = 212 + OFFSET + 6000;

            /// <summary>
            /// The second block starts at +6300 and skips local 1. Its sub-runs restart at 50 and
            /// 100 inside the block. As long as a block's local numbers stay below 300 it cannot
            /// reach the next block's +6600 start.
            /// </summary>
            public const int NewTutorial02_Conversation_StartMatchInsults = 0 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_LetsStartFight = 2 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_AttackAurora = 3 + OFFSET + 6300;
            public const int NewTutorial02_Conversation_OpponentStarts = 4 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ClickBlaze = 5 + OFFSET + 6300;
            /// <summary>
            /// At local 6 this group and TutorialTriggerIds name different targets, so a shared
            /// local number does not guarantee a shared name either.
            /// </summary>
            public const int NewTutorial02_Dialogue_ExecuteOnAurora = 6 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_FinishHim = 7 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ForAttackingEnemyShip = 8 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ForMovingOnTiles = 9 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ForShipDamage = 10 + OFFSET + 6300;

            /// <summary>
            /// Intro/Outro pairs use consecutive numbers here, Intro first, from 11/12 up to 19/20.
            /// </summary>
            public const int NewTutorial02_Intro_ShowTrophy = 11 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowTrophy = 12 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowCaptain = 13 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowCaptain = 14 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowSharina = 15 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowSharina = 16 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowAurora = 17 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowAurora = 18 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowMartel = 19 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowMartel = 20 + OFFSET + 6300;
            public const int NewTutorial02_Conversation_FreePlay = 21 + OFFSET + 6300;
            public const int NewTutorial02_Conversation_ThisIsHowYouGetAether = 22 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_TrickALittle = 23 + OFFSET + 6300;

            public const int NewTutorial02_ChampionName_ShowTrophy = 50 + OFFSET + 6300;
            public const int NewTutorial02_ChampionName_ShowSharina = 51 + OFFSET + 6300;
            public const int NewTutorial02_ChampionName_ShowAurora = 52 + OFFSET + 6300;
            public const int NewTutorial02_ChampionName_ShowMartel = 53 + OFFSET + 6300;

            //arrows
            public const int NewTutorial02_Arrow_Firepower = 100 + OFFSET + 6300;
            public const int NewTutorial02_Arrow_SelectScorchingShell = 101 + OFFSET + 6300;
            public const int NewTutorial02_Arrow_ExecuteOnAurora = 102 + OFFSET + 6300;
            public const int NewTutorial02_Arrow_ForDamagingShip = 103 + OFFSET + 6300;
            public const int NewTutorial02_Arrow_ForMovingOnTiles = 104 + OFFSET + 6300;
            public const int NewTutorial02_Arrow_ForEveryPointOfDamage = 105 + OFFSET + 6300;
            public const int NewTutorial02_Arrow_LetsStartFight = 106 + OFFSET + 6300;
            public const int NewTutorial02_Arrow_AttackAurora = 107 + OFFSET + 6300;





            /// <summary>
            /// Third block at +6600. The ChampionName entries take 7–10 right after the dialogue
            /// numbers, but in TutorialTriggerIds local 7 of this block is
            /// NewTutorial03_Intro_ShowTrophy. The arrow sub-run starts at 100 again.
            /// </summary>
            public const int NewTutorial03_Conversation_StartMatchInsults = 0 + OFFSET + 6600;

            public const int NewTutorial03_Conversation_UseTiles = 1 + OFFSET + 6600;
            public const int NewTutorial03_Dialogue_MoveThere = 2 + OFFSET + 6600;
            public const int NewTutorial03_Dialogue_SelectSuperSkill = 3 + OFFSET + 6600;
            public const int NewTutorial03_Dialogue_ShoveIntoDeath = 4 + OFFSET + 6600;
            public const int NewTutorial03_Conversation_HendrickReacts = 5 + OFFSET + 6600;
            public const int NewTutorial03_Conversation_DoubtOfCranks = 6 + OFFSET + 6600;

            public const int NewTutorial03_ChampionName_ShowTrophy = 7 + OFFSET + 6600;
            public const int NewTutorial03_ChampionName_ShowButcher = 8 + OFFSET + 6600;
            public const int NewTutorial03_ChampionName_ShowCorporal = 9 + OFFSET + 6600;
            public const int NewTutorial03_ChampionName_ShowHammer = 10 + OFFSET + 6600;
            public const int NewTutorial03_Conversation_Burn = 11 + OFFSET + 6600;

            public const int NewTutorial03_Arrow_MoveThere = 100 + OFFSET + 6600;
            public const int NewTutorial03_Arrow_SelectSuperSkill = 101 + OFFSET + 6600;
            public const int NewTutorial03_Arrow_ShoveIntoDeath = 102 + OFFSET + 6600;


            /// <summary>
            /// Fourth block at +6800 for the world-map sequence. The next line carries a
            /// NewTutorial01 prefix but sits in this block at +6801, not in the 6000 block.
            /// ShowScreen_TournamentScreen is +6800 both here and in TutorialTriggerIds.
            /// </summary>
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreen = 0 + OFFSET + 6800;
            public const int NewTutorial01_Conversation_NamesCrank = 1 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreenSecondTime = 2 + OFFSET + 6800;
            public const int NewTutorial02_Conversation_NextOpponentHector = 3 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreenThridTime = 4 + OFFSET + 6800;
            public const int NewTutorial03_Conversation_NextOpponentHendricks = 5 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreenLastTime = 6 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_OpenNameChangeDialogue = 7 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_CheckoutMissions = 8 + OFFSET + 6800;
            /// <summary>
            /// CheckOutProfile is +6809 here but +6811 in TutorialTriggerIds. TutorialFinished is
            /// +6810 here and +6812 there, so the two groups diverge from local 9 on.
            /// </summary>
            public const int NewWorldMapTutorial_Conversation_CheckOutProfile = 9 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_TutorialFinished = 10 + OFFSET + 6800;
            //arrows

            public const int NewWorldMapTutorial_Arrow_PointToLilly = 100 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Arrow_PointToHector = 101 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Arrow_PointToHendricks = 102 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Arrow_PointToChickenOut = 103 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Arrow_CheckoutMission = 104 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Arrow_CheckoutProfile = 105 + OFFSET + 6800;

            /// <summary>
            /// Unlock entries at +10000..+10002 (1320720..1320722), well past the +6800 block and
            /// below the DynamicWindowIds base.
            /// </summary>
            public const int Unlock_ShellGenerator = OFFSET + 10000;
            public const int Unlock_Shop = OFFSET + 10001;
            public const int Unlock_AiMatches = OFFSET + 10002;
        }

        /// <summary>
        /// Window kinds with 1376256 = 21 × 65536 (Offsets.DynamicWindow). Because the base is
        /// exactly 65536 above the data base, and the data IDs top out at 1320722, no window ID
        /// equals a window-data ID.
        /// </summary>
        public static class DynamicWindowIds
        {
            private const int OFFSET = 1376256;

            // Windows
            public const int TestComic01 = OFFSET + 1;
            /// <summary>
            /// The window entries are +1 and then +10..+20, so locals 2–9 have no constant here.
            /// </summary>
            public const int Dialogue = OFFSET + 10;
            public const int Conversation = OFFSET + 11;
            public const int Comic01 = OFFSET + 12;
            public const int ChangeNameDialogue = OFFSET + 13;
            public const int ShellGeneratorScreen = OFFSET + 14;
            public const int Comic02 = OFFSET + 15;
            public const int UnlockWindow = OFFSET + 16;
            public const int DialogueRight = OFFSET + 17;
            public const int ChampionName = OFFSET + 18;
            public const int Trophy = OFFSET + 19;
            public const int EulaWindow = OFFSET + 20;

            // Arrows
            public const int Arrow3DPointsDown = OFFSET + 100;
            public const int ArrowSuperSkill = OFFSET + 101;
            public const int ArrowBottomRightchampionAether = OFFSET + 102;
            public const int ArrowTurnSequence1 = OFFSET + 103;
            public const int Arrow3DShell01 = OFFSET + 104;
            public const int Arrow3DEnemyShip = OFFSET + 105;
            public const int Arrow3DYourShip = OFFSET + 106;
            public const int ArrowMoveCamera = OFFSET + 107;
            public const int ArrowShipAether = OFFSET + 108;
            public const int ArrowUltiSkill = OFFSET + 109;
            public const int ArrowPlayerProfile = OFFSET + 110;
            /// <summary>
            /// The last three arrow entries jump to +5000..+5002, away from the +100..+110 arrow
            /// run.
            /// </summary>
            public const int ArrowSelectShellCategory = OFFSET + 5000;
            public const int ArrowBuyWithHc = OFFSET + 5001;
            public const int ArrowMainGoal = OFFSET + 5002;
        }

        /// <summary>
        /// FACTIONOFFSET is 721896 = 720896 + 1000, which is 1000 above the TemplateIdentifiers
        /// base and not a multiple of 65536 like the other bases. The resulting values
        /// 721897..721904 share the 65536 band of the template IDs (720903..720959) without
        /// equalling any of them. Template locals 1001 to 1008 would equal these.
        /// </summary>
        public static class Factions
        {
            private const int FACTIONOFFSET = 721896;
            public const int FactionInquisition    = FACTIONOFFSET + 1;
            public const int FactionAirPirates     = FACTIONOFFSET + 2;
            public const int FactionAetherJunkies  = FACTIONOFFSET + 3;
            public const int FactionCOG            = FACTIONOFFSET + 4;
            public const int FactionClankers       = FACTIONOFFSET + 5;
            public const int FactionESS            = FACTIONOFFSET + 6;
            /// <summary>
            /// The last two factions at +7 and +8 complete a consecutive 1..8 run. A value between
            /// 721897 and 721904 therefore always names a faction here.
            /// </summary>
            public const int FactionAI             = FACTIONOFFSET + 7;
            public const int FactionAErena         = FACTIONOFFSET + 8;
        }

        /// <summary>
        /// 1572864 = 24 × 65536, the index Offsets calls WorldMapButtons. Entries run without gaps
        /// from +1 to +26.
        /// </summary>
        public static class FeatureUnlockRequirements
        {
            private const int OFFSET = 1572864;
            public const int OpenShopButton = OFFSET + 1;
            public const int PlayAgainstAIButton = OFFSET + 2;
            public const int ShellGeneratorButton = OFFSET + 3;
            public const int OpenLeagueButton = OFFSET + 4;
            public const int DummyMission = OFFSET + 5;


            /// <summary>
            /// TutorialN = OFFSET + N + 5 for N = 1..5, so Tutorial5 = 1572864 + 10 = 1572874.
            /// TutorialShop and TutorialTraining follow at +11 and +12.
            /// </summary>
            public const int Tutorial1 = OFFSET + 6;
            public const int Tutorial2 = OFFSET + 7;
            public const int Tutorial3 = OFFSET + 8;
            public const int Tutorial4 = OFFSET + 9;
            public const int Tutorial5 = OFFSET + 10;
            public const int TutorialShop = OFFSET + 11;
            public const int TutorialTraining = OFFSET + 12;

            /// <summary>
            /// The Fake button entries at +13..+17 have numbers distinct from the real buttons at
            /// +1..+4, so a check against OpenShopButton does not also match OpenFakeShopButton.
            /// </summary>
            public const int OpenFakeShopButton = OFFSET + 13;
            public const int OpenFakeTrainingButton = OFFSET + 14;
            public const int OpenFakeShellGeneratorButton = OFFSET + 15;
            public const int OpenFakeLeagueButton = OFFSET + 16;
            public const int OpenFakeLeagueButton2 = OFFSET + 17;
            public const int OpenWhaleMission = OFFSET + 18;
            public const int MainQuestDisplayButton = OFFSET + 19;
            public const int CampaignButton = OFFSET + 20;
            public const int EndTutorialAndStartRotation = OFFSET + 21;
            public const int OpenLoadoutButton = OFFSET + 22;
            public const int OpenCasualButton = OFFSET + 23;
            public const int OpenBadgeViewButton = OFFSET + 24;
            public const int OpenDailyQuestsButton = OFFSET + 25;
            public const int OpenCouponSceneButton = OFFSET + 26;
        }

        /// <summary>
        /// 458752 = 7 × 65536 (Offsets.ActivityParameter). The hundreds of the local number
        /// separate three kinds: parameters 1–4, attributes 100–101 and status values 200–204, with
        /// the ship entries continuing the status run. Health appears twice, as AttributeHealth
        /// 458852 and StatusValueHealth 458952, and the two are different IDs.
        /// </summary>
        public static class Gameplay
        {
            #region Ingame
            private const int OFFSET = 458752;
            //ActivityParameters
            public const int ParameterCriticalDamage = OFFSET + 1;
            public const int ParameterTimeIndex = OFFSET + 2;
            public const int ParameterLeechedShipAether = OFFSET + 3;
            public const int ParameterBackup = OFFSET + 4;

            //Attribute
            public const int AttributeHealth = OFFSET + 100;
            public const int AttributeMovementRange = OFFSET + 101;

            //StatusValueId
            public const int StatusValueHealth = OFFSET + 200;
            public const int StatusValueStandardActions = OFFSET + 201;
            public const int StatusValueMovementActions = OFFSET + 202;

            //Ship
            public const int StatusValueAether = OFFSET + 203;
            public const int StatusValueDamageGain = OFFSET + 204;

            #endregion
        }

        /// <summary>
        /// 1179648 = 18 × 65536. JustAPackage takes +1, so PackageN = OFFSET + N + 1. Package1 =
        /// 1179650 and Package6 = 1179655.
        /// </summary>
        public static class HardCurrencyPackages
        {
            private const int OFFSET = 1179648;
            public const int Undefined = OFFSET + 0;

            public const int JustAPackage = OFFSET + 1;
            public const int Package1 = OFFSET + 2;
            public const int Package2 = OFFSET + 3;
            public const int Package3 = OFFSET + 4;
            public const int Package4 = OFFSET + 5;
            public const int Package5 = OFFSET + 6;
            public const int Package6 = OFFSET + 7;
        }

        /// <summary>
        /// 262144 = 4 × 65536 (Offsets.Tier). Each metal's 5 tier is a small number (1..5, with
        /// AetherMasters 6), while its 4..1 tiers are metal × 100 + 0..3. So Gold5 = 262147 but
        /// Gold4 = 262444 and Gold1 = 262447. Numeric order does not follow rank: Silver5 (262146)
        /// is below Bronze4 (262244), so ranks cannot be ordered by comparing IDs.
        /// </summary>
        public static class LeagueTiers
        {
            private const int OFFSET = 262144;

            public const int Undefined = OFFSET + 0;
            public const int Bronze5 = OFFSET + 1;
            public const int Bronze4 = OFFSET + 100;
            public const int Bronze3 = OFFSET + 101;
            public const int Bronze2 = OFFSET + 102;
            public const int Bronze1 = OFFSET + 103;
            public const int Silver5 = OFFSET + 2;
            public const int Silver4 = OFFSET + 200;
            public const int Silver3 = OFFSET + 201;
            public const int Silver2 = OFFSET + 202;
            public const int Silver1 = OFFSET + 203;
            public const int Gold5 = OFFSET + 3;
            public const int Gold4 = OFFSET + 300;
            public const int Gold3 = OFFSET + 301;
            public const int Gold2 = OFFSET + 302;
            public const int Gold1 = OFFSET + 303;
            public const int Platinum5 = OFFSET + 4;
            public const int Platinum4 = OFFSET + 400;
            public const int Platinum3 = OFFSET + 401;
            public const int Platinum2 = OFFSET + 402;
            public const int Platinum1 = OFFSET + 403;
            public const int Diamond5 = OFFSET + 5;
            public const int Diamond4 = OFFSET + 500;
            public const int Diamond3 = OFFSET + 501;
            public const int Diamond2 = OFFSET + 502;
            public const int Diamond1 = OFFSET + 503;
            public const int AetherMasters = OFFSET + 6;
        }

        /// <summary>
        /// 327680 = 5 × 65536. Arena maps take 1–10 and mission maps start at 200. These map
        /// numbers differ from ScriptedMissions: the first tutorial map is local 200 here, while
        /// ScriptedMissions.Tutorial01 is local 2 in its own group.
        /// </summary>
        public static class Maps
        {
            private const int OFFSET = 327680;
            public const int Undefined = OFFSET + 0;
            public const int demo_a04 = OFFSET + 1;
            public const int demp_a05 = OFFSET + 2;
            public const int Arena_Inc_01 = OFFSET + 3;
            public const int Arena_God_01 = OFFSET + 4;
            public const int Arena_Inc_02 = OFFSET + 5;
            public const int Arena_God_02 = OFFSET + 6;
            public const int arena_ap_01 = OFFSET + 7;
            public const int arena_ap_02_wildfire = OFFSET + 8;
            public const int arena_cla_01 = OFFSET + 9;
            public const int Arena_God_03 = OFFSET + 10;

            /// <summary>
            /// Mission maps from local 200. The three challenge maps are at 209..211, so locals
            /// 205–208 carry no constant.
            /// </summary>
            public const int Tutorial_ScriptedMission_01 = OFFSET + 200;
            public const int Tutorial_ScriptedMission_02 = OFFSET + 201;
            public const int Tutorial_ScriptedMission_03 = OFFSET + 202;
            public const int Tutorial_ScriptedMission_04 = OFFSET + 203;
            public const int WhaleMission = OFFSET + 204;
            public const int New_Tutorial_Challenge_01 = OFFSET + 209;
            public const int New_Tutorial_Challenge_02 = OFFSET + 210;
            public const int New_Tutorial_Challenge_03 = OFFSET + 211;


            /// <summary>
            /// A nested type may read the enclosing type's private members, so OFFSET here is Maps'
            /// 327680 and the one entry is 327910. This is a different type from
            /// GameLogicIDs.TestScenes, whose base is 1966080, so which TestScenes is named decides
            /// the number.
            /// </summary>
            public static class TestScenes
            {

                public const int TaeyangUltiTest = OFFSET + 230;
            }

        }

        /// <summary>
        /// 1114112 = 17 × 65536. MiNNNN is not simply OFFSET + NNNN: up to Mi0023 it is OFFSET +
        /// NNNN + 2, local 26 is skipped so Mi0024..Mi0031 are OFFSET + NNNN + 3, and from Mi0033
        /// on it is OFFSET + NNNN + 9. Always use the constant, not the number in the name.
        /// </summary>
        public static class MasterImageIds
        {
            private const int OFFSET = 1114112;
            
            /// <summary>
            /// First is +1, just below Mi0000 at +2. The image named Default is at +40, in the
            /// middle of the run, not at the base.
            /// </summary>
            public const int First = OFFSET + 1;

            public const int Mi0000 = OFFSET + 2;
            public const int Mi0001 = OFFSET + 3;
            public const int Mi0002 = OFFSET + 4;
            public const int Mi0003 = OFFSET + 5;
            public const int Mi0004 = OFFSET + 6;
            public const int Mi0005 = OFFSET + 7;
            public const int Mi0006 = OFFSET + 8;
            public const int Mi0007 = OFFSET + 9;
            public const int Mi0008 = OFFSET + 10;
            public const int Mi0009 = OFFSET + 11;
            public const int Mi0010 = OFFSET + 12;
            public const int Mi0011 = OFFSET + 13;
            public const int Mi0012 = OFFSET + 14;
            public const int Mi0013 = OFFSET + 15;
            public const int Mi0014 = OFFSET + 16;
            public const int Mi0015 = OFFSET + 17;
            public const int Mi0016 = OFFSET + 18;
            public const int Mi0017 = OFFSET + 19;
            public const int Mi0018 = OFFSET + 20;
            public const int Mi0019 = OFFSET + 21;
            public const int Mi0020 = OFFSET + 22;
            public const int Mi0021 = OFFSET + 23;
            public const int Mi0022 = OFFSET + 24;
            public const int Mi0023 = OFFSET + 25;
            public const int Mi0024 = OFFSET + 27;
            public const int Mi0025 = OFFSET + 28;
            public const int Mi0026 = OFFSET + 29;
            public const int Mi0027 = OFFSET + 30;
            public const int Mi0028 = OFFSET + 31;
            public const int Mi0029 = OFFSET + 32;
            public const int Mi0030 = OFFSET + 33;
            public const int Mi0031 = OFFSET + 34;

            public const int MiSupporter1 = OFFSET + 35;
            public const int MiSupporter2 = OFFSET + 36;
            public const int MiSupporter3 = OFFSET + 37;
            public const int PaxAvatar = OFFSET + 38;
            public const int WhaleAvatar = OFFSET + 39;

            public const int Default = OFFSET + 40;
            public const int SupporterPack = OFFSET + 41;
            public const int Mi0033 = OFFSET + 42;
            public const int Mi0034 = OFFSET + 43;

            public const int Mi0035 = OFFSET + 44;
            public const int Mi0036 = OFFSET + 45;
            public const int Mi_Hammer = OFFSET + 46;
            public const int Mi_Sharina = OFFSET + 47;


            /// <summary>
            /// Six faction images at +48..+53 in the order AJ, AP, CLA, INC, ESS, COG, which
            /// matches neither the Factions order nor the Factionmaster achievements.
            /// </summary>
            public const int MiFactionAJ = OFFSET + 48;
            public const int MiFactionAP = OFFSET + 49;
            public const int MiFactionCLA = OFFSET + 50;
            public const int MiFactionINC = OFFSET + 51;
            public const int MiFactionESS = OFFSET + 52;
            public const int MiFactionCOG = OFFSET + 53;

            public const int Mi_korean_2 = OFFSET + 54;
            public const int Mi_korean_3 = OFFSET + 55;
            public const int Mi_korean_4 = OFFSET + 56;
            public const int Mi_korean_5 = OFFSET + 57;
            public const int Mi_korean_ios = OFFSET + 58;
            public const int Mi_Tali = OFFSET + 59;

            public const int Mi_Taeyang = OFFSET + 60;
            public const int Mi_Einstein = OFFSET + 61;
            public const int Mi_Skyblade = OFFSET + 62;
            public const int Mi_DeadMobyDick = OFFSET + 63;
        }

        /// <summary>
        /// A nested type without an access modifier is private, so these indices can be used only
        /// inside GameLogicIDs. For each group that declares a base here, index × 65536 gives it,
        /// e.g. Skins = 28 → 1835008. The Factions base, 721896, is not such a product.
        /// </summary>
        static class Offsets
        {
            public const int Activity = 0;
            public const int Achievement = 1;
            public const int TileEffectIdentifierSpace = 2;
            public const int Package = 3;
            public const int Tier = 4;
            public const int Map = 5;
            public const int Rarity = 6;
            public const int ActivityParameter = 7;
            public const int CategoryIdentifierSpace = 8;
            public const int TutorialIdentifierSpace = 9;
            public const int VisualEffectIdentifier = 10;
            public const int AgentTemplateIdentifier = 11;
            public const int PlayerLevel = 12;
            public const int ProjectileIdentifier = 13;
            public const int CombatFormualIdentifier = 14;
            public const int CameraEffectIdentifier = 15;
            public const int ThankYouIdentifier = 16;
            public const int MasterImageIdentifier = 17;
            public const int HardCurrencyPackages = 18;
            public const int ScriptedMissions = 19;

            /// <summary>
            /// Indices 0 to 31 are all assigned, so a new group would take 32. That gives 32 ×
            /// 65536 = 2097152, above the current highest base of 2031616.
            /// </summary>
            public const int DynamicWindowData = 20;
            public const int DynamicWindow = 21;
            public const int TutorialTrigger = 22;
            public const int TutorialAction = 23;
            public const int WorldMapButtons = 24;
            public const int TutorialSavePoint = 25;
            public const int Scores = 26;
            public const int ScoreDisplays = 27;
            public const int Skins = 28;
            public const int Coupons = 29;
            public const int TestScenes = 30;
            public const int ShipActivities = 31;

        }

        /// <summary>
        /// 196608 = 3 × 65536 (Offsets.Package). Each rare package is its normal one plus 4:
        /// AttackRare = +5 = Attack + 4, through TrickRare = +8 = Trick + 4. The two ten-packs
        /// follow at +9 and +10.
        /// </summary>
        public static class Packages
        {
            private const int OFFSET = 196608;
            public const int Undefined = OFFSET + 0;
            public const int Attack = OFFSET + 1;
            public const int Support = OFFSET + 2;
            public const int Aether = OFFSET + 3;
            public const int Trick = OFFSET + 4;
            public const int AttackRare = OFFSET + 5;
            public const int SupportRare = OFFSET + 6;
            public const int AetherRare = OFFSET + 7;
            public const int TrickRare = OFFSET + 8;
            public const int Normal10er = OFFSET + 9;
            public const int Rare10er = OFFSET + 10;
        }

        /// <summary>
        /// 786432 = 12 × 65536. LevelN is exactly OFFSET + N for N = 0..90, so a level converts
        /// both ways by adding or subtracting 786432 (Level37 = 786469). The Achievements LevelN
        /// constants follow two different formulas.
        /// </summary>
        public static class PlayerLevels
        {
            private const int OFFSET = 786432;

            /// <summary>
            /// Level0 is the base itself, so the base is a real level ID here and not an Undefined
            /// marker.
            /// </summary>
            public const int Level0 = OFFSET + 0;
            public const int Level1 = OFFSET + 1;
            public const int Level2 = OFFSET + 2;
            public const int Level3 = OFFSET + 3;
            public const int Level4 = OFFSET + 4;
            public const int Level5 = OFFSET + 5;
            public const int Level6 = OFFSET + 6;
            public const int Level7 = OFFSET + 7;
            public const int Level8 = OFFSET + 8;
            public const int Level9 = OFFSET + 9;
            public const int Level10 = OFFSET + 10;
            public const int Level11 = OFFSET + 11;
            public const int Level12 = OFFSET + 12;
            public const int Level13 = OFFSET + 13;
            public const int Level14 = OFFSET + 14;
            public const int Level15 = OFFSET + 15;
            public const int Level16 = OFFSET + 16;
            public const int Level17 = OFFSET + 17;
            public const int Level18 = OFFSET + 18;
            public const int Level19 = OFFSET + 19;
            public const int Level20 = OFFSET + 20;
            public const int Level21 = OFFSET + 21;
            public const int Level22 = OFFSET + 22;
            public const int Level23 = OFFSET + 23;
            public const int Level24 = OFFSET + 24;
            public const int Level25 = OFFSET + 25;
            public const int Level26 = OFFSET + 26;
            public const int Level27 = OFFSET + 27;
            public const int Level28 = OFFSET + 28;
            public const int Level29 = OFFSET + 29;
            public const int Level30 = OFFSET + 30;
            public const int Level31 = OFFSET + 31;
            public const int Level32 = OFFSET + 32;
            public const int Level33 = OFFSET + 33;
            public const int Level34 = OFFSET + 34;
            public const int Level35 = OFFSET + 35;
            public const int Level36 = OFFSET + 36;
            public const int Level37 = OFFSET + 37;
            public const int Level38 = OFFSET + 38;
            public const int Level39 = OFFSET + 39;
            public const int Level40 = OFFSET + 40;
            public const int Level41 = OFFSET + 41;
            public const int Level42 = OFFSET + 42;
            public const int Level43 = OFFSET + 43;
            public const int Level44 = OFFSET + 44;
            public const int Level45 = OFFSET + 45;
            public const int Level46 = OFFSET + 46;
            public const int Level47 = OFFSET + 47;
            public const int Level48 = OFFSET + 48;
            public const int Level49 = OFFSET + 49;
            public const int Level50 = OFFSET + 50;
            public const int Level51 = OFFSET + 51;
            public const int Level52 = OFFSET + 52;
            public const int Level53 = OFFSET + 53;
            public const int Level54 = OFFSET + 54;
            public const int Level55 = OFFSET + 55;
            public const int Level56 = OFFSET + 56;
            public const int Level57 = OFFSET + 57;
            public const int Level58 = OFFSET + 58;
            public const int Level59 = OFFSET + 59;
            public const int Level60 = OFFSET + 60;
            public const int Level61 = OFFSET + 61;
            public const int Level62 = OFFSET + 62;
            public const int Level63 = OFFSET + 63;
            public const int Level64 = OFFSET + 64;
            public const int Level65 = OFFSET + 65;
            public const int Level66 = OFFSET + 66;
            public const int Level67 = OFFSET + 67;
            public const int Level68 = OFFSET + 68;
            public const int Level69 = OFFSET + 69;
            public const int Level70 = OFFSET + 70;
            public const int Level71 = OFFSET + 71;
            public const int Level72 = OFFSET + 72;
            public const int Level73 = OFFSET + 73;
            public const int Level74 = OFFSET + 74;
            public const int Level75 = OFFSET + 75;
            public const int Level76 = OFFSET + 76;
            public const int Level77 = OFFSET + 77;
            public const int Level78 = OFFSET + 78;
            public const int Level79 = OFFSET + 79;
            public const int Level80 = OFFSET + 80;
            public const int Level81 = OFFSET + 81;
            public const int Level82 = OFFSET + 82;
            public const int Level83 = OFFSET + 83;
            public const int Level84 = OFFSET + 84;
            public const int Level85 = OFFSET + 85;
            public const int Level86 = OFFSET + 86;
            public const int Level87 = OFFSET + 87;
            public const int Level88 = OFFSET + 88;
            public const int Level89 = OFFSET + 89;
            public const int Level90 = OFFSET + 90;

        }

        /// <summary>
        /// 393216 = 6 × 65536. Undefined is the base, followed by two rarities at +1 and +2.
        /// </summary>
        public static class Rarities
        {
            private const int OFFSET = 393216;
            public const int Undefined = OFFSET + 0;
            public const int Common = OFFSET + 1;
            public const int Rare = OFFSET + 2;
        }

        /// <summary>
        /// 1245184 = 19 × 65536. Missions take +1..+7 and then +10..+13, leaving +8 and +9 without
        /// a constant.
        /// </summary>
        public static class ScriptedMissions
        {
            private const int OFFSET = 1245184;
            public const int DummyMission = OFFSET + 1;
            public const int Tutorial01 = OFFSET + 2;
            public const int Tutorial02 = OFFSET + 3;
            public const int Tutorial03 = OFFSET + 4;
            public const int Tutorial04 = OFFSET + 5;
            public const int WhaleMission = OFFSET + 6;
            public const int Arena_Cla_Test = OFFSET + 7;
            public const int NewTutorial01 = OFFSET + 10;
            public const int NewTutorial02 = OFFSET + 11;
            public const int NewTutorial03 = OFFSET + 12;
            public const int SurvivalMission = OFFSET + 13;
        }

        /// <summary>
        /// 1835008 = 28 × 65536. AI ships take 1–9 and AI champions 100–102. Player ship defaults
        /// are spaced ten apart from 500 to 570, champion defaults ten apart from 1000 to 1140, and
        /// further skins are packed one apart from 1141 to 1164.
        /// </summary>
        public static class Skins
        {
            #region All Skin GameLogicIDs
            //Ai Ships
            private const int OFFSET = 1835008;
            public const int AiShipEasy_Default = OFFSET + 1;
            public const int AIShipEasyMedium_Default = OFFSET + 2;
            public const int AIShipHard_Default = OFFSET + 3;
            public const int AIShipMedium_Default = OFFSET + 4;
            public const int AIShipMediumHard_Default = OFFSET + 5;
            public const int AIShipTutorial_Default = OFFSET + 6;

            public const int HendricksShip_Default = OFFSET + 7;
            public const int LillyShip_Default = OFFSET + 8;
            public const int ValerianShip_Default = OFFSET + 9;

            public const int AiBowman_Default = OFFSET + 100;
            public const int AiBrawler_Default = OFFSET + 101;
            public const int AiSpearman_Default = OFFSET + 102;
         
            //Ships
            public const int Arc_Default = OFFSET + 500;
            public const int Bombshell_Default = OFFSET + 510;
            public const int MAC_Default = OFFSET + 520;
            public const int Packer_Default = OFFSET + 530;
            public const int Skybucket_Default = OFFSET + 540;
            public const int Sparrow_Default = OFFSET + 550;
            public const int Tesla_Default = OFFSET + 560;
            public const int Valiant_Default = OFFSET + 570;

            /// <summary>
            /// These two ship defaults are adjacent (+580, +581), which breaks the ten-step spacing
            /// of the other ship defaults.
            /// </summary>
            public const int Whale_Default = OFFSET + 580;
            public const int MobyDick_Default = OFFSET + 581;

            //Champions
            public const int Archer_Default = OFFSET + 1000;
            public const int Assassin_Default = OFFSET + 1010;
            public const int Bowman_Default = OFFSET + 1020;
            public const int Brawler_Default = OFFSET + 1030;
            public const int Butcher_Default = OFFSET + 1040;
            public const int CombatMedic_Default = OFFSET + 1050;
            public const int Jumper_Default = OFFSET + 1060;
            public const int MortarDwarf_Default = OFFSET + 1070;
            
            public const int Defuser_Default = OFFSET + 1080;
            public const int Grenadier_Default = OFFSET + 1090;
            public const int Rocketess_Default = OFFSET + 1100;
            public const int Soldier_Default = OFFSET + 1110;
            public const int Spearman_Default = OFFSET + 1120;
            public const int Telekinetic_Default = OFFSET + 1130;
            public const int Hammer_Default = OFFSET + 1140;
            
            /// <summary>
            /// From here skins are consecutive, starting directly after Hammer_Default (+1140). A
            /// new champion default at the next ten-step, +1150, would equal Rocketess_Skin_Hippie.
            /// The run also mixes in ship skins at +1151..+1154.
            /// </summary>
            public const int Spearman_Skin_Samurai = OFFSET + 1141;
            public const int Butcher_Skin_Chemical_Accident = OFFSET + 1142;
            public const int Soldier_Skin_White_Ninja = OFFSET + 1143;
            public const int Brawler_Skin_Beach_Crank = OFFSET + 1144;
            public const int Bowman_Skin_Goth = OFFSET + 1145;
            public const int Assassin_Skin_Joker = OFFSET + 1146;
            public const int Telekinetic_Skin_Kiss_The_Cook = OFFSET + 1147;
            public const int Archer_Skin_Bumble_Bee = OFFSET + 1148;
            public const int MortarDwarf_Skin_Santa = OFFSET + 1149;
            public const int Rocketess_Skin_Hippie = OFFSET + 1150;
            public const int Packer_Skin_Love_Train = OFFSET + 1151;
            public const int Skybucket_Skin_Heavy_Metal = OFFSET + 1152;
            public const int Arc_Skin_Racing = OFFSET + 1153;
            public const int Sparrow_Skin_Tiger = OFFSET + 1154;

            /// <summary>
            /// These four Default skins sit in the one-apart skin run, not among the ten-step
            /// champion defaults, so a range check on 1000..1140 misses them.
            /// </summary>
            public const int JapaneseSchoolgirl_Skin_Default = OFFSET + 1155;
            public const int Taeyang_Skin_Default = OFFSET + 1156;
            public const int Einstein_Skin_Default = OFFSET + 1157;
            public const int Tali_Skin_Default = OFFSET + 1158;

            public const int Sparrow_Lilly_Skin = OFFSET + 1159;
            public const int MAC_Hendricks_Skin = OFFSET + 1160;
            public const int Bombshell_Valiant_Skin = OFFSET + 1161;
            public const int Tesla_Valerian_Skin = OFFSET + 1162;

            public const int Hammer_Skin_Police = OFFSET + 1163;
            public const int CombatMedic_Skin_Candy = OFFSET + 1164;
            #endregion


        }

        /// <summary>
        /// 720896 = 11 × 65536 (Offsets.AgentTemplateIdentifier). Locals start at 7 and run without
        /// gaps to 63, mixing ships and agents, so the next free local is 64. The Factions values
        /// sit 1000 above this base.
        /// </summary>
        public static class TemplateIdentifiers
        {
            private const int OFFSET = 720896;
            public const int ShipValiant = OFFSET + 7;
            public const int ShipMAC = OFFSET + 8;
            public const int AgentArcher = OFFSET + 9;
            public const int AgentBrawler = OFFSET + 10;
            public const int AgentButcher = OFFSET + 11;
            public const int AgentBowman = OFFSET + 12;
            public const int AgentAssassin = OFFSET + 13;
            public const int AgentSpearman = OFFSET + 14;
            public const int ShipSkybucket = OFFSET + 15;
            public const int ShipTesla = OFFSET + 16;
            public const int AgentMortarDwarf = OFFSET + 17;
            public const int AgentTelekinetic = OFFSET + 18;
            /// <summary>
            /// The AI agent triples take 19–36, Easy, Medium and Hard first, then EasyMedium and
            /// MediumHard at 31–36. The champion order inside the triples also changes (Bowman
            /// first at 31).
            /// </summary>
            public const int AgentAIBrawlerEasy = OFFSET + 19;
            public const int AgentAISpearmanEasy = OFFSET + 20;
            public const int AgentAIBowmanEasy = OFFSET + 21;
            public const int AgentAIBrawlerMedium = OFFSET + 22;
            public const int AgentAISpearmanMedium = OFFSET + 23;
            public const int AgentAIBowmanMedium = OFFSET + 24;
            public const int AgentAIBrawlerHard = OFFSET + 25;
            public const int AgentAISpearmanHard = OFFSET + 26;
            public const int AgentAIBowmanHard = OFFSET + 27;
            public const int AgentCombatMedic = OFFSET + 28;
            public const int AgentSoldier = OFFSET + 29;
            public const int AgentShadow = OFFSET + 30;
            public const int AgentAIBowmanEasyMedium = OFFSET + 31;
            public const int AgentAIBrawlerEasyMedium = OFFSET + 32;
            public const int AgentAISpearmanEasyMedium = OFFSET + 33;
            public const int AgentAIBrawlerMediumHard = OFFSET + 34;
            public const int AgentAISpearmanMediumHard = OFFSET + 35;
            public const int AgentAIBowmanMediumHard = OFFSET + 36;

            /// <summary>
            /// AI ships run in ascending difficulty, Easy, EasyMedium, Medium, MediumHard, Hard,
            /// unlike the AI agents above.
            /// </summary>
            public const int ShipAIEasy = OFFSET + 37;
            public const int ShipAIEasyMedium = OFFSET + 38;
            public const int ShipAIMedium = OFFSET + 39;
            public const int ShipAIMediumHard = OFFSET + 40;
            public const int ShipAIHard = OFFSET + 41;

            public const int AgentJumper = OFFSET + 42;

            public const int AgentAIBrawlerTutorial = OFFSET + 43;
            public const int AgentAISpearmanTutorial = OFFSET + 44;
            public const int AgentAIBowmanTutorial = OFFSET + 45;
            public const int ShipAITutorial = OFFSET + 46;

            public const int ShipPacker = OFFSET + 47;
            public const int AgentGrenadier = OFFSET + 48;
            public const int AgentDefuser = OFFSET + 49;
            public const int ShipSparrow = OFFSET + 50;



            /// <summary>
            /// Four ships at +51..+54 continue the gapless run after the blank lines.
            /// </summary>
            public const int ShipHendricks = OFFSET + 51;
            public const int ShipLilly = OFFSET + 52;
            public const int ShipValerian = OFFSET + 53;
            public const int ShipArc = OFFSET + 54;

            public const int ShipWhale = OFFSET + 55;

            public const int ShipBombshell = OFFSET + 56;
            public const int AgentHammer = OFFSET + 57;

            public const int ShipHector = OFFSET + 58;
            public const int AgentJapaneseSchoolgirl = OFFSET + 59;
            public const int AgentKoreanMale = OFFSET + 60;
            public const int AgentEinstein = OFFSET + 61;
            public const int AgentTali = OFFSET + 62;

            public const int ShipMobyDick = OFFSET + 63;

        }

        /// <summary>
        /// 1966080 = 30 × 65536 (Offsets.TestScenes). Scenes run without gaps from +1 to +20.
        /// </summary>
        public static class TestScenes
        {
            private const int OFFSET = 1966080;
            public const int TaeyangUltTest = OFFSET + 1;
            public const int SkybladeUltTest = OFFSET + 2;
            public const int HealShellTest = OFFSET + 3;
            public const int AttackShellTest = OFFSET + 4;
            public const int HammerUltTest = OFFSET + 5;
            public const int SupportShellTest = OFFSET + 6;
            public const int ButcherUltTest = OFFSET + 7;
            public const int BrawlerUlt = OFFSET + 8;
            public const int AuroraUltTest = OFFSET + 9;
            public const int RocketessUltTest = OFFSET + 10;

            public const int MultiTest01 = OFFSET + 11;
            public const int MultiTest02 = OFFSET + 12;
            public const int MultiTest03 = OFFSET + 13;
            public const int MultiTest04 = OFFSET + 14;
            public const int MultiTest05 = OFFSET + 15;

            public const int ButcherSuper = OFFSET + 16;
            public const int TaliTest = OFFSET + 17;
            public const int EinsteinTest = OFFSET + 18;

            public const int ClaTest = OFFSET + 19;
            public const int Placeholder05 = OFFSET + 20;


        }

        /// <summary>
        /// 1048576 = 16 × 65536 (Offsets.ThankYouIdentifier). Six entries follow at +1..+6.
        /// </summary>
        public static class ThankYouIds
        {
            private const int OFFSET = 1048576;
            public const int Characters = OFFSET + 1;
            public const int Ships = OFFSET + 2;
            public const int ShellPackages = OFFSET + 3;
            public const int MasterImages = OFFSET + 4;
            public const int Skins = OFFSET + 5;
            public const int AetherShell = OFFSET + 6;
        }

        /// <summary>
        /// 131072 = 2 × 65536 (Offsets.TileEffectIdentifierSpace). Entries run from +1 to +12.
        /// Names shared with Activities do not share numbers, as with the tile activities
        /// 2000–2009.
        /// </summary>
        public static class TileEffectIdentifiers
        {
            private const int OFFSET = 131072;
            public const int Damage = OFFSET + 1;
            public const int Heal = OFFSET + 2;
            public const int Kill = OFFSET + 3;
            public const int GainCoreAether = OFFSET + 4;
            public const int GainAether = OFFSET + 5;
            public const int FallFromMap = OFFSET + 6;
            public const int Blocker = OFFSET + 7;
            public const int KillForTimelines = OFFSET + 8;
            public const int GainAetherAndHealth = OFFSET + 9;
            public const int CombatMedicUlti = OFFSET + 10;
            public const int TileShockwave = OFFSET + 11;
            public const int TileDamageOnCore = OFFSET + 12;
        }

        /// <summary>
        /// 589824 = 9 × 65536 (Offsets.TutorialIdentifierSpace). The first entry is the base
        /// itself, and entries run without gaps to +11.
        /// </summary>
        public static class TutorialIdentifiers
        {
            private const int OFFSET = 589824;

            public const int FirstOpenWorldMap = OFFSET + 0;
            public const int DoSquashDamage = OFFSET + 1;
            public const int ShipAetherGain = OFFSET + 2;
            public const int ShipDamaged = OFFSET + 3;
            public const int ChampionDeath = OFFSET + 4;
            public const int TileHeal = OFFSET + 5;
            public const int TileDamage = OFFSET + 6;
            public const int TileShipAether = OFFSET + 7;
            public const int TileChampionAether = OFFSET + 8;
            public const int ChampionAetherGain = OFFSET + 9;
            public const int ChampionAetherGainSkill = OFFSET + 10;
            public const int ChampionAetherGainTurn = OFFSET + 11;
        }

        // Tutorial Trigger
        public static class TutorialTriggerIds
        {
            /// <summary>
            /// 1441792 = 22 × 65536 (Offsets.TutorialTrigger). The tutorial blocks below use the
            /// same 6000/6300/6600/6800 block starts as DynamicWindowDataIds, but local numbers
            /// inside them do not always line up name for name.
            /// </summary>
            private const int OFFSET = 1441792;
            public const int TestTriggerData = OFFSET + 1;

            // Triggers
            public const int Worldmap_Comic_Introduction = OFFSET + 1999;

            /// <summary>
            /// Special triggers at +2000..+2017, directly after the comic trigger at +1999.
            /// Tutorial03 (+2013) is numbered after Tutorial04 (+2012).
            /// </summary>
            public const int SpecialTrigger_StartMission = OFFSET + 2000;
            public const int SpecialTrigger_MoveCamera = OFFSET + 2001;
            public const int SpecialTrigger_EnterWorldMap = OFFSET + 2002;
            public const int SpecialTrigger_SuperSkillSelected = OFFSET + 2003;
            public const int SpecialTrigger_UltiSkillSelected = OFFSET + 2004;
            public const int SpecialTrigger_AetherSkillSelected = OFFSET + 2005;
            public const int SpecialTrigger_StartTutorial02 = OFFSET + 2006;
            public const int SpecialTrigger_OpenShop = OFFSET + 2007;
            public const int SpecialTrigger_Shop_OpenShellPackages = OFFSET + 2008;
            public const int SpecialTrigger_Shop_InspectShell = OFFSET + 2009;
            public const int SpecialTrigger_Shop_BoughtShell = OFFSET + 2010;
            public const int SpecialTrigger_StartAiMatch = OFFSET + 2011;
            public const int SpecialTrigger_StartTutorial04 = OFFSET + 2012;
            public const int SpecialTrigger_StartTutorial03 = OFFSET + 2013;
            public const int SpecialTrigger_AfterLevelUp = OFFSET + 2014;
            public const int SpecialTrigger_AfterMission01 = OFFSET + 2015;
            public const int SpecialTrigger_AfterMission02 = OFFSET + 2016;
            public const int SpecialTrigger_AfterMission03 = OFFSET + 2017;

            //multiplayer tutorial
            public const int NewTutorial01_Conversation_StartMatchInsults = 0 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_ThatsEnemyShip = 1 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_ThatsChampions = 2 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_MoveMaryToShip = 3 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_AttackShip = 4 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_ActionsUsed = 5 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_GoingForCrank = 6 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_AttackMartelForAether = 7 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_UseUltimate = 8 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_YouTookBait = 9 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_SpawnHarlequin = 10 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_AttackMartelAgain = 11 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_SelectUltimateSkill = 12 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_UseUltimateSkill = 13 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_GoodJob = 14 + OFFSET + 6000;
            public const int NewTutorial01_SpawnHarlequin = 15 + OFFSET + 6000;

            /// <summary>
            /// Intro/Outro pairs always take consecutive numbers with Outro = Intro + 1, in every
            /// block of this class. Which parity is Intro changes from block to block: 16/17 here,
            /// 11/12 in the 6300 block, 7/8 in 6600 and 9/10 in 6800.
            /// </summary>
            public const int NewTutorial01_Intro_ShowTrophy = 16 + OFFSET + 6000;
            public const int NewTutorial01_Outro_ShowTrophy = 17 + OFFSET + 6000;
            public const int NewTutorial01_Intro_ShowCaptain = 18 + OFFSET + 6000;
            public const int NewTutorial01_Outro_ShowCaptain = 19 + OFFSET + 6000;
            public const int NewTutorial01_Intro_ShowMartel = 20 + OFFSET + 6000;
            public const int NewTutorial01_Outro_ShowMartel = 21 + OFFSET + 6000;
            public const int NewTutorial01_Intro_ShowLuna = 22 + OFFSET + 6000;
            public const int NewTutorial01_Outro_ShowLuna = 23 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_GainAetherThroughTile = 24 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_GainAetherThroughBasicAttack = 25 + OFFSET + 6000;
            public const int NewTutorial01_Dialogue_GainAetherThroughStartOfTurn = 26 + OFFSET + 6000;
            public const int NewTutorial01_Conversation_OnYourOwn = 27 + OFFSET + 6000;
            public const int NewTutorial01_Intro_ShowBaron = 28 + OFFSET + 6000;
            public const int NewTutorial01_Outro_ShowBaron = 29 + OFFSET + 6000;

            //New Tutorial02
            public const int NewTutorial02_Conversation_StartMatchInsults = 0 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_LetsStartFight = 2 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_AttackAurora = 3 + OFFSET + 6300;
            public const int NewTutorial02_Conversation_HeHealedAurora = 4 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ClickBlaze = 5 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ExecuteOnMartel = 6 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_FinishHim = 7 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ForAttackingEnemyShip = 8 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ForMovingOnTiles = 9 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_ForShipDamage = 10 + OFFSET + 6300;


            public const int NewTutorial02_Intro_ShowTrophy = 11 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowTrophy = 12 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowCaptain = 13 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowCaptain = 14 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowSharina = 15 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowSharina = 16 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowAurora = 17 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowAurora = 18 + OFFSET + 6300;
            public const int NewTutorial02_Intro_ShowMartel = 19 + OFFSET + 6300;
            public const int NewTutorial02_Outro_ShowMartel = 20 + OFFSET + 6300;
            public const int NewTutorial02_Conversation_FreePlay = 21 + OFFSET + 6300;
            public const int NewTutorial02_Conversation_ThisIsHowYouGetAether = 22 + OFFSET + 6300;
            public const int NewTutorial02_Dialogue_TrickALittle = 23 + OFFSET + 6300;

            /// <summary>
            /// The third block's local numbers match DynamicWindowDataIds for the dialogue entries
            /// 0–6. From 7 on, the two groups assign different names.
            /// </summary>
            public const int NewTutorial03_Conversation_StartMatchInsults = 0 + OFFSET + 6600;
            public const int NewTutorial03_Conversation_UseTiles = 1 + OFFSET + 6600;
            public const int NewTutorial03_Dialogue_MoveThere = 2 + OFFSET + 6600;
            public const int NewTutorial03_Dialogue_SelectSuperSkill = 3 + OFFSET + 6600;
            public const int NewTutorial03_Dialogue_ShoveIntoDeath = 4 + OFFSET + 6600;
            public const int NewTutorial03_Conversation_HendrickReacts = 5 + OFFSET + 6600;
            public const int NewTutorial03_Conversation_DoubtOfCranks = 6 + OFFSET + 6600;

            public const int NewTutorial03_Intro_ShowTrophy = 7 + OFFSET + 6600;
            public const int NewTutorial03_Outro_ShowTrophy = 8 + OFFSET + 6600;
            public const int NewTutorial03_Intro_ShowCaptain = 9 + OFFSET + 6600;
            public const int NewTutorial03_Outro_ShowCaptain = 10 + OFFSET + 6600;
            public const int NewTutorial03_Intro_ShowButcher = 11 + OFFSET + 6600;
            public const int NewTutorial03_Outro_ShowButcher = 12 + OFFSET + 6600;
            public const int NewTutorial03_Intro_ShowCorporal = 13 + OFFSET + 6600;
            public const int NewTutorial03_Outro_ShowCorporal = 14 + OFFSET + 6600;
            public const int NewTutorial03_Intro_ShowHammer = 15 + OFFSET + 6600;
            public const int NewTutorial03_Outro_Showhammer = 16 + OFFSET + 6600;

            /// <summary>
            /// World-map triggers 0–13, then 100–103. The same local numbers 100–105 in the
            /// DynamicWindowDataIds 6800 block name arrow entries, another case where equal local
            /// numbers do not pair up names.
            /// </summary>
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreen = 0 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_NamesCrank = 1 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreenSecondTime = 2 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_NextOpponentHector = 3 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreenThridTime = 4 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_NextOpponentHendricks = 5 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_TournamentScreenLastTime = 6 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowScreen_OpenNameChangeDialogue = 7 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_CheckoutMissions = 8 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Intro_ShowTrophy = 9 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Outro_ShowTrophy = 10 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_CheckOutProfile = 11 + OFFSET + 6800;
            public const int NewWorldMapTutorial_Conversation_TutorialFinished = 12 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowCouponWindow = 13 + OFFSET + 6800;
            public const int NewWorldMapTutorial_StartNewTutorial01 = 100 + OFFSET + 6800;
            public const int NewWorldMapTutorial_StartNewTutorial02 = 101 + OFFSET + 6800;
            public const int NewWorldMapTutorial_StartNewTutorial03 = 102 + OFFSET + 6800;
            public const int NewWorldMapTutorial_ShowEula = 103 + OFFSET + 6800;

            /// <summary>
            /// +9000 = 1450792, the highest trigger here, far below the next band, which starts at
            /// 23 × 65536 = 1507328.
            /// </summary>
            public const int EmptyTrigger = OFFSET + 9000;
        }

    }
}
