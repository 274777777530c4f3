/*
 * Collects fixed tuning values and string keys for the AI: distances, ages, ranges, assessment
 * weights, initiative values, squad names, cache tags, goal component tags and an importance
 * ranking of reported hints. Everything is a compile-time constant except ReportedHintImportance,
 * a static dictionary built once when the class is first initialized.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;

namespace Dalvevio.ArtificalIntelligence.QUATAZA {
  public static class AIConstants {
    public static class PatrolRoute {
      public const float MAX_CLEARING_DISTANCE_TO_PATROL_POINT = 1.5f;
      /// <summary>
      /// Derived from the base distance at compile time, 1.5 × 1.5 = 2.25, so the squared value
      /// follows any change to the base.
      /// </summary>
      public const float MAX_CLEARING_DISTANCE_TO_PATROL_POINT_SQUARED = MAX_CLEARING_DISTANCE_TO_PATROL_POINT * MAX_CLEARING_DISTANCE_TO_PATROL_POINT;
    }

    public static class PointOfInterestDistances {
      public const float DEV = 99f;
      /// <summary>
      /// float.MaxValue puts any finite distance inside this range.
      /// </summary>
      public const float MAX_RANGE = float.MaxValue;
    }

    public static class LastKnownPositionAge {
      public const int CURRENT = 0;
      public const int LAST_ROUND = 1;
      public const int RECENT = 2;
      public const int OLD = 20;
      public const int DEPRECATION_AGE = 5;
      /// <summary>
      /// Ages are ordered CURRENT 0 &lt; LAST_ROUND 1 &lt; RECENT 2 &lt; DEPRECATION_AGE 5 &lt; OLD
      /// 20, and ALL at int.MaxValue admits any age in an upper-bound comparison.
      /// </summary>
      public const int ALL = int.MaxValue;
    }


    public static class Utility {
      public const int ENOUGH_AP = 10;
    }

    public static class ActivityAssessmentCacheTags {
      /// <summary>
      /// The string values, not the constant names, form the cache keys, so they must stay
      /// distinct; several differ from their names, such as FURTHESTREACHABLESTEP_CACHETAG holding
      /// FurthestStep.
      /// </summary>
      public const string APTOKEEP_CACHETAG = "ApToKeep";
      public const string ACTIVITYCONTEXT_CACHETAG = "ActivityContext";
      public const string TARGETPOSITIONVALID_CACHETAG = "TargetPositionValid";
      public const string TARGETPOSITIONS_CACHETAG = "TargetPositions";
      public const string TARGETSINGLEPOSITION_CACHETAG = "SingleTargetPosition";
      public const string ACTIVEPATROLPOINT_CACHETAG = "ActivePatrolPoint";
      public const string PATHRESULT_CACHETAG = "PathResult";
      public const string FURTHESTREACHABLESTEP_CACHETAG = "FurthestStep";
      public const string OPTIMALRANGEDDISTANCE_CACHETAG = "OptimalRangedDistance";
      public const string HAZARDIMMUNITY_CACHETAG = "HazardsWithImmunity";
      public const string SMOKECOVEREDCELLS_CACHETAG = "AlreadyCoveredBySmoke";
      public const string THREATENEDDCELLS_CACHETAG = "ThreatenedCells";
    }

    public static class SquadNames {
      /// <summary>
      /// Each value matches its constant name exactly, spelling included, as with Foxtrott and
      /// Juliett, so string comparisons depend on these exact texts.
      /// </summary>
      public const string Default = "Default";
      public const string Alpha = "Alpha";
      public const string Bravo = "Bravo";
      public const string Charlie = "Charlie";
      public const string Delta = "Delta";
      public const string Echo = "Echo";
      public const string Foxtrott = "Foxtrott";
      public const string Golf = "Golf";
      public const string Hotel = "Hotel";
      public const string India = "India";
      public const string Juliett = "Juliett";
      public const string Kilo = "Kilo";
      public const string Lima = "Lima";
      public const string Mike = "Mike";
      public const string November = "November";
      public const string Oscar = "Oscar";
      public const string Papa = "Papa";
      public const string Quebec = "Quebec";
      public const string Romeo = "Romeo";
      public const string Sierra = "Sierra";
      public const string Tango = "Tango";
      public const string Uniform = "Uniform";
      public const string Victor = "Victor";
      public const string Whiskey = "Whiskey";
      public const string Xray = "Xray";
      public const string Yankee = "Yankee";
      public const string Zulu = "Zulu";
      public const string Commander = "Commander";
    }

    public static class Ranges {
      /// <summary>
      /// INFINITE uses int.MaxValue so any integer distance falls within it.
      /// </summary>
      public const int INFINITE = int.MaxValue;
      public const int ADVANCED_MELEE_RANGE = 2;
      public const int LKP_CLEARING_RANGE = 3;
      public const int LKP_CLEAR_DETECTION_RANGE = 3;
      public const int POI_CLEAR_RANGE = 1;
      public const int POI_CLEAR_DETECTION_RANGE = 3;

      /// <summary>
      /// Both smoke throw ranges are 8 and both threat ranges 15, so each throw range is smaller
      /// than the matching threat range.
      /// </summary>
      public const int SMOKE_SCREEN_OFFENSIVE_THROW_RANGE = 8;
      public const int SMOKE_SCREEN_DEFENSIVE_THROW_RANGE = 8;
      public const int SMOKE_SCREEN_OFFENSIVE_THREAT_RANGE = 15;
      public const int SMOKE_SCREEN_DEFENSIVE_THREAT_RANGE = 15;
    }

    /// <summary>
    /// Weights are grouped by activity (move with cover, advance with cover, move to last known
    /// position), then by factor, with one value per agent role; only the move-with-cover
    /// move-and-shoot factor has a MELEE entry.
    /// </summary>
    public static class AssessmentRoleWeights {
      public const float BATTLE_MOVEWITHCOVER_COVER_BASIC = 1.0f;
      public const float BATTLE_MOVEWITHCOVER_COVER_FLANKER = 0.5f;
      public const float BATTLE_ADVANCEWITHCOVER_COVER_BASIC = 1.0f;
      public const float BATTLE_ADVANCEWITHCOVER_COVER_FLANKER = 1.0f;
    
      public const float BATTLE_MOVEWITHCOVER_FLANKING_BASIC = 1.0f;
      /// <summary>
      /// For flanking the flanker weight is double the basic one, 2.0 against 1.0, in both
      /// activities.
      /// </summary>
      public const float BATTLE_MOVEWITHCOVER_FLANKING_FLANKER = 2.0f;
      public const float BATTLE_ADVANCEWITHCOVER_FLANKING_BASIC = 1.0f;
      public const float BATTLE_ADVANCEWITHCOVER_FLANKING_FLANKER = 2.0f;

      /// <summary>
      /// Here the flanker weight, 0.8, is below the basic 1.5, whereas for both cover activities
      /// the flanker distance weight is the larger one.
      /// </summary>
      public const float BATTLE_MOVETOLKP_DISTANCE_ENEMIES_BASIC = 1.5f;
      public const float BATTLE_MOVETOLKP_DISTANCE_ENEMIES_FLANKER = 0.8f;
      public const float BATTLE_MOVEWITHCOVER_DISTANCE_ENEMIES_BASIC = 2.0f;
      public const float BATTLE_MOVEWITHCOVER_DISTANCE_ENEMIES_FLANKER = 3.0f;
      public const float BATTLE_ADVANCEWITHCOVER_DISTANCE_ENEMIES_BASIC = 3.0f;
      public const float BATTLE_ADVANCEWITHCOVER_DISTANCE_ENEMIES_FLANKER = 4.0f;

      public const float BATTLE_MOVEWITHCOVER_PEAK1_BASIC = 1.0f;
      public const float BATTLE_MOVEWITHCOVER_PEAK1_FLANKER = 0.3f;
      public const float BATTLE_ADVANCEWITHCOVER_PEAK1_BASIC = 2.0f;
      public const float BATTLE_ADVANCEWITHCOVER_PEAK1_FLANKER = 4.0f;

      public const float BATTLE_MOVEWITHCOVER_MOVEANDSHOOT_BASIC = 1.0f;
      public const float BATTLE_MOVEWITHCOVER_MOVEANDSHOOT_FLANKER = 0.4f;
      public const float BATTLE_MOVEWITHCOVER_MOVEANDSHOOT_MELEE = 0.5f;
      public const float BATTLE_ADVANCEWITHCOVER_MOVEANDSHOOT_BASIC = 0.5f;
      public const float BATTLE_ADVANCEWITHCOVER_MOVEANDSHOOT_FLANKER = 0.1f;
    }

    public static class AdditionalAssessmentParameters {
      /// <summary>
      /// The move-with-cover pair is 1 and 0.4, the advance-with-cover pair 0.7 and 0.6, so safe
      /// and excess weights lie further apart when moving with cover.
      /// </summary>
      public const float BATTLE_MOVEWITHCOVER_MOVEANDSHOOT_SAFEWEIGHT = 1f;
      public const float BATTLE_MOVEWITHCOVER_MOVEANDSHOOT_EXCESSWEIGHT = 0.4f;
      public const float BATTLE_ADVANCEWITHCOVER_MOVEANDSHOOT_SAFEWEIGHT = 0.7f;
      public const float BATTLE_ADVANCEWITHCOVER_MOVEANDSHOOT_EXCESSWEIGHT = 0.6f;

      /// <summary>
      /// The integer literal 8 is stored as the float 8f.
      /// </summary>
      public const float BATTLE_MOVEWITHCOVER_OPTIMALDISTANCEENEMY_DISTANCE = 8;
      public const float BATTLE_ADVANCEWITHCOVER_OPTIMALDISTANCEENEMY_DISTANCE = 8;
      public const float BATTLE_MOVEWITHCOVER_OPTIMALDISTANCEENEMY_CLOSEWEIGHT = 0.9f;
      public const float BATTLE_ADVANCEWITHCOVER_OPTIMALDISTANCEENEMY_CLOSEWEIGHT = 0.5f;
      public const float BATTLE_MOVEWITHCOVER_OPTIMALDISTANCEENEMY_FARWEIGHT = 1f;
      public const float BATTLE_ADVANCEWITHCOVER_OPTIMALDISTANCEENEMY_FARWEIGHT = 1f;
    }

    public static class Safety {
      /// <summary>
      /// The goal threshold is a float while both safety distances are ints of 8.
      /// </summary>
      public const float SAFETY_GOAL_THRESHOLD = 2.75f;
      public const float SAFETY_COVER_WEIGHT_CIVILIAN = 0.75f;
      public const float SAFETY_DISTANCE_WEIGHT_CIVILIAN = 2f;
      public const int SAFETY_ENEMY_DISTANCE = 8;
      public const int SAFETY_NEUTRAL_DISTANCE = 8;
    }

    public static class CommandTypeToStatusValue {
      /// <summary>
      /// Status values rise in steps of one from DEFAULT -2 through DEFEND -1 and GUARD 0 to ATTACK
      /// +1.
      /// </summary>
      public const float DEFAULT = -2f;
      public const float DEFEND = -1f;
      public const float GUARD = 0f;
      public const float ATTACK = +1f;
    }

    public static class SquadCommandInitiative {
      /// <summary>
      /// Initiative runs ATTACK 50, DEFEND 25, GUARD 10, DEFAULT 1; here DEFEND ranks above GUARD,
      /// the reverse of their order in CommandTypeToStatusValue.
      /// </summary>
      public const int ATTACK = 50;
      public const int DEFEND = 25;
      public const int GUARD = 10;
      public const int DEFAULT = 1;
    }

    public static class AgentInitiativeBonus {
      public const int REPORTING = 150;
      /// <summary>
      /// The only negative bonus; REPORTING at 150 and SQUAD_LEADER at -100 both exceed in size
      /// every value in AgentRoleInitiative, whose largest is 70.
      /// </summary>
      public const int SQUAD_LEADER = -100;
      public const int MAX_LKP_BONUS = 10;
      public const int HAS_POI_TO_INVESTIAGE = 20;
    }

    public static class AgentRoleInitiative {
      public const int COMMANDER = 0;
      public const int BASIC = 10;
      /// <summary>
      /// BASIC and CIVILIAN share the value 10; COMMANDER is lowest at 0 and BLISSZOMBIE highest at
      /// 70.
      /// </summary>
      public const int CIVILIAN = 10;
      public const int FLANKER = 20;
      public const int DEFENDER = 30;
      public const int SNIPER = 40;
      public const int BLISSZOMBIE = 70;
    }

    public static class Allies {
      public const int BUFF_RANGE = 6;
    }

    /// <summary>
    /// Holds eleven hints; BLISS and SMOKE tie at 50, and reading a hint absent from it through the
    /// indexer throws KeyNotFoundException. A repeated key in the initializer would throw when the
    /// class is first initialized.
    /// </summary>
    public static Dictionary<AIAgentRuntimeDataHint, int> ReportedHintImportance = new Dictionary<AIAgentRuntimeDataHint, int>() {
      { AIAgentRuntimeDataHint.ENEMY_SPOTTED, 100},
      { AIAgentRuntimeDataHint.DAMAGE_TAKEN, 90},
      { AIAgentRuntimeDataHint.GLOBAL_NOISE, 85},
      { AIAgentRuntimeDataHint.ADDITIONAL_ENEMY_SPOTTED, 82},
      { AIAgentRuntimeDataHint.CORPSE_SPOTTED, 80},
      { AIAgentRuntimeDataHint.EXPLOSION, 70},
      { AIAgentRuntimeDataHint.SNITCHED_TO, 60},
      { AIAgentRuntimeDataHint.BLISS, 50},
      { AIAgentRuntimeDataHint.SMOKE, 50},
      { AIAgentRuntimeDataHint.CUTFENCE, 30 },
      { AIAgentRuntimeDataHint.LOCAL_NOISE, 20}
    };

    public static class GoalComponentTags {
      /// <summary>
      /// Each tag string equals its constant name, so a tag seen as text maps directly back to its
      /// constant.
      /// </summary>
      public const string DEFAULT_ENEMY = "DEFAULT_ENEMY";
      public const string BLACK_MERC_COMMANDER = "BLACK_MERC_COMMANDER";
      public const string DEFAULT_BLACK_MERC = "DEFAULT_BLACK_MERC";
      public const string DEFAULT_RED = "DEFAULT_RED";
      public const string DEFAULT_BLISSED = "DEFAULT_BLISSED";
      public const string DEFAULT_STORY_NPC = "DEFAULT_STORY_NPC";
      public const string DEFAULT_SNITCH = "DEFAULT_SNITCH";
      public const string DEFAULT_CIVILIAN = "DEFAULT_CIVILIAN";
      public const string DEFAULT_GREEN_SOLDIER = "DEFAULT_GREEN_SOLDIER";
      public const string DEFAULT_GUARD = "DEFAULT_GUARD";
      public const string DEFAULT_SUPER_SOLDIER = "DEFAULT_SUPER_SOLDIER";
      public const string COMMANDER_GUARD = "COMMANDER_GUARD";
      public const string BASE_CIVILIAN = "BASE_CIVILIAN";
      public const string INDIVIDUAL_GRUNT = "INDIVIDUAL_GRUNT";
      public const string POISONER = "POISONER";
      public const string DEFAULT_FIDEL_AI = "DEFAULT_FIDEL_AI";
      public const string IDLE_ONLY = "IDLE_ONLY";
      public const string COMMAND_MOVE_TO_AOI = "COMMAND_MOVE_TO_AOI";
      public const string DEFEND_COMMAND_DEFENSIVE = "DEFEND_COMMAND_DEFENSIVE";
      public const string GUARD_COMMAND_DEFENSIVE = "GUARD_COMMAND_DEFENSIVE";
      public const string ATTACK_COMMAND_OFFENSIVE = "ATTACK_COMMAND_OFFENSIVE";
      public const string ATTACK_COMMAND_ATTACK_WHILE_MOVING = "ATTACK_COMMAND_ATTACK_WHILE_MOVING";
      public const string PACIFIED_GUARD_DUTY = "PACIFIED_GUARD_DUTY";
      public const string THROW_SMOKE = "THROW_SMOKE";
      public const string FORCE_PATROL_GOAL = "FORCE_PATROL_GOAL";
    }
  }
}
