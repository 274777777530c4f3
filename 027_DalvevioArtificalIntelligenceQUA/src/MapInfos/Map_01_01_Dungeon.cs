/*
 * Collects the dungeon map's identifiers as string constants and squad tags, nested in three
 * classes: event, activity, intro and success/failure keys, area names, and squad tags. Most keys
 * carry a prefix ending in a colon ("Event:", "Activity:", "Intro:"), while the success/failure
 * keys and the area names have none. The "___" constants are plain values like the rest; the
 * comment banners and their position only group the source, with no effect at run time. Because
 * they are const, their values are copied into the code that uses them, so changing a value means
 * rebuilding every user.
 */
namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.MapInfos
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;

    public class Map_01_01_Dungeon
    { public class Goalomat
        { 
            /// <summary>
            /// "Event:Victory" and "Event:Defeat" are the same strings as in the other maps'
            /// Goalomat classes, so a comparison against any map's constant gives the same result.
            /// </summary>
            public const string EVENT_VICTORY = "Event:Victory";
            public const string EVENT_DEFEAT = "Event:Defeat";
            public const string EVENT_ALLDRESSED = "Event:AllDressed";

    /// <summary>
    /// The one "Activity:" key declared ahead of the success/failure block, at the level of the
    /// whole map rather than a numbered part.
    /// </summary>
    public const string ACTIVITY_MAINOBJECTIVESCOMPLETE = "Activity:MainObjectivesComplete";

//------------------------------------------------------------------------------------------------
//SuccessFailure
//------------------------------------------------------------------------------------------------
    public const string ___SUCCESSFAILURE = "___SuccessFailure";

    /// <summary>
    /// The success/failure keys have no colon prefix, unlike the Event, Activity and Intro keys.
    /// Most come as P1/P2 pairs with the same suffix, for example "P1_Run_Fail" and "P2_Run_Fail",
    /// so logic for one side usually has a twin for the other.
    /// </summary>
    public const string NEXTMERC2 = "NextMerc2";
    public const string P1_RUN_FAIL = "P1_Run_Fail";
    public const string NEXTMERC1 = "NextMerc1";
    public const string P2_RUN_FAIL = "P2_Run_Fail";
    public const string P1_SNEAK_FAIL = "P1_Sneak_Fail";
    public const string P2_SNEAK_FAIL = "P2_Sneak_Fail";
    public const string P1_STEALTHKILL = "P1_StealthKill";
    public const string P2_STEALTHKILL = "P2_StealthKill";
    public const string P1_STEALTHKILL_FAIL = "P1_StealthKill_Fail";
    public const string P2_STEALTHKILL_FAIL = "P2_StealthKill_Fail";
    public const string P1_PRONEDOWN_FAIL = "P1_ProneDown_Fail";
    public const string P1_CRAWL_FAIL = "P1_Crawl_Fail";
    public const string P2_PRONEDOWN_FAIL = "P2_ProneDown_Fail";
    public const string P2_CRAWL_FAIL = "P2_Crawl_Fail";
    public const string P1_STANDUP_FAIL = "P1_Standup_Fail";
    public const string P1_SHOOTTARGET_FAIL = "P1_ShootTarget_Fail";
    public const string P2_STANDUP_FAIL = "P2_Standup_Fail";
    public const string P2_SHOOTTARGET_FAIL = "P2_ShootTarget_Fail";
    /// <summary>
    /// A separate value from P1_SHOOTTARGET_FAIL: "P1_ShootTarget_Fail2" differs by its trailing
    /// digit, so an equality test against one never matches the other.
    /// </summary>
    public const string P1_SHOOTTARGET_FAIL2 = "P1_ShootTarget_Fail2";
    public const string P1_PRONEDOWN_SUCCESS = "P1_ProneDown_Success";
    public const string P2_PRONEDOWN_SUCCESS = "P2_ProneDown_Success";
    public const string P1_STANDUP_SUCCESS = "P1_Standup_Success";
    public const string P2_STANDUP_SUCCESS = "P2_Standup_Success";
    /// <summary>
    /// A marker value sitting among the keys. P2_SHOOTTARGET_SUCCESS below it is an ordinary
    /// success key, and its place after the marker changes nothing at run time.
    /// </summary>
    public const string ___GOALCHANGES = "___GoalChanges";
    public const string P2_SHOOTTARGET_SUCCESS = "P2_ShootTarget_Success";
    /// <summary>
    /// Keys 01 to 03 spell "GoalChange" and keys 04 to 12 spell "ChangeGoal". A single pattern plus
    /// a number can't build all twelve strings, so use the constants by name.
    /// </summary>
    public const string ACTIVITY_GOALCHANGE_01 = "Activity:GoalChange_01";
    public const string ACTIVITY_GOALCHANGE_02 = "Activity:GoalChange_02";
    public const string ACTIVITY_GOALCHANGE_03 = "Activity:GoalChange_03";
    public const string ACTIVITY_CHANGEGOAL_04 = "Activity:ChangeGoal_04";
    public const string ACTIVITY_CHANGEGOAL_05 = "Activity:ChangeGoal_05";
    public const string ACTIVITY_CHANGEGOAL_06 = "Activity:ChangeGoal_06";
    public const string ACTIVITY_CHANGEGOAL_07 = "Activity:ChangeGoal_07";
    public const string ACTIVITY_CHANGEGOAL_08 = "Activity:ChangeGoal_08";
    public const string ACTIVITY_CHANGEGOAL_09 = "Activity:ChangeGoal_09";
    public const string ACTIVITY_CHANGEGOAL_10 = "Activity:ChangeGoal_10";
    public const string ACTIVITY_CHANGEGOAL_11 = "Activity:ChangeGoal_11";
    public const string ACTIVITY_CHANGEGOAL_12 = "Activity:ChangeGoal_12";
//------------------------------------------------------------------------------------------------
//Intro
//------------------------------------------------------------------------------------------------
    public const string ___INTRO = "___Intro";

    /// <summary>
    /// The intro keys use their own "Intro:" prefix rather than "Activity:" or "Event:".
    /// </summary>
    public const string INTRO_START = "Intro:Start";
    /// <summary>
    /// The group key and the per-character keys below it are all distinct strings. Handling
    /// "Intro:MoveCharactersIn" does not by itself match "Intro:MoveElliotIn" or the others, and
    /// the same holds for the matching "Out" keys.
    /// </summary>
    public const string INTRO_MOVECHARACTERSIN = "Intro:MoveCharactersIn";
    public const string INTRO_MOVEELLIOTIN = "Intro:MoveElliotIn";
    public const string INTRO_MOVEBLACKMERCIN = "Intro:MoveBlackMercIn";
    public const string INTRO_MOVESUPERSOLDIERIN = "Intro:MoveSupersoldierIn";
    public const string INTRO_ELLIOTANNOUNCEMENT = "Intro:ElliotAnnouncement";
    public const string INTRO_TRIGGERSUICIDE = "Intro:TriggerSuicide";
    public const string INTRO_ANNOUNCEMENTFINISHED = "Intro:AnnouncementFinished";
    public const string INTRO_MOVECHARACTERSOUT = "Intro:MoveCharactersOut";
    public const string INTRO_MOVEELLIOTOUT = "Intro:MoveElliotOut";
    public const string INTRO_MOVEBLACKMERCOUT = "Intro:MoveBlackMercOut";
    public const string INTRO_MOVESUPERSOLDIEROUT = "Intro:MoveSupersoldierOut";
    public const string INTRO_MOVESCIENTISTTOSTAIRS = "Intro:MoveScientistToStairs";
    /// <summary>
    /// "Intro:StartFreeMercenaries" is its own value, separate from the two single keys
    /// "Intro:FreeMercOne" and "Intro:FreeMercTwo".
    /// </summary>
    public const string INTRO_STARTFREEMERCENARIES = "Intro:StartFreeMercenaries";
    public const string INTRO_FREEMERCONE = "Intro:FreeMercOne";
    public const string INTRO_FREEMERCTWO = "Intro:FreeMercTwo";

//------------------------------------------------------------------------------------------------
//Part 1
//------------------------------------------------------------------------------------------------
    public const string ___PART_01 = "___Part_01";

    /// <summary>
    /// Part 1 keys. The Tutorial1 command-sequence key has a Tutorial2 counterpart in Part 4 that
    /// differs only by its final digit.
    /// </summary>
    public const string ACTIVITY_SCIENTISTMOVETOPOSITION_01 = "Activity:ScientistMoveToPosition_01";
    public const string ACTIVITY_ACTIVATECOMMANDSEQUENCE_TUTORIAL1 = "Activity:ActivateCommandSequence_Tutorial1";
    public const string ACTIVITY_PART01_FINISHED = "Activity:Part01_Finished";

//------------------------------------------------------------------------------------------------
//Part 2
//------------------------------------------------------------------------------------------------
    public const string ___PART_02 = "___Part_02";

    /// <summary>
    /// "OpenDoor_01" and "OpenDoors_01" differ by a single letter, so mixing them up in code is
    /// easy to miss and gives a key that matches a different entry.
    /// </summary>
    public const string ACTIVITY_OPENDOOR_01 = "Activity:OpenDoor_01";
    public const string ACTIVITY_OPENDOORS_01 = "Activity:OpenDoors_01";
    /// <summary>
    /// "Target1_Stealthkilled" uses a lower-case k, while ACTIVITY_STEALTHKILLED below uses
    /// "StealthKilled". Apart from the "Target1_" part, they differ only in letter case.
    /// </summary>
    public const string ACTIVITY_TARGET1_STEALTHKILLED = "Activity:Target1_Stealthkilled";
    public const string ACTIVITY_STEALTHKILLED = "Activity:StealthKilled";
//------------------------------------------------------------------------------------------------
//Part 3
//------------------------------------------------------------------------------------------------
    public const string ___PART_03 = "___Part_03";

    public const string ACTIVITY_CONTINUE_01 = "Activity:Continue_01";
    /// <summary>
    /// Part 3 keys. "GiveWeapon" and "GiveWeapons" are two values, again one letter apart.
    /// </summary>
    public const string ACTIVITY_TELEPORTPLAYER_01 = "Activity:TeleportPlayer_01";
    public const string ACTIVITY_GIVEWEAPON = "Activity:GiveWeapon";
    public const string ACTIVITY_GIVEWEAPONS = "Activity:GiveWeapons";
//------------------------------------------------------------------------------------------------
//Part 4
//------------------------------------------------------------------------------------------------
    public const string ___PART_04 = "___Part_04";

    /// <summary>
    /// "FollowMe02" has no underscore, while Part 6 uses "FollowMe_03". Write the numbered follow
    /// keys out through the constants rather than a shared pattern.
    /// </summary>
    public const string ACTIVITY_FOLLOWME02 = "Activity:FollowMe02";
    public const string ACTIVITY_ACTIVATECOMMANDSEQUENCE_TUTORIAL2 = "Activity:ActivateCommandSequence_Tutorial2";
    public const string ACTIVITY_OPENDOOR_02 = "Activity:OpenDoor_02";
//------------------------------------------------------------------------------------------------
//Part 5
//------------------------------------------------------------------------------------------------
    public const string ___PART_05 = "___Part_05";
   /// <summary>
   /// The lone Part 5 key. Its odd indentation has no effect.
   /// </summary>
   public const string ACTIVITY_PRONEDOWN = "Activity:ProneDown";
//------------------------------------------------------------------------------------------------
//Part 6
//------------------------------------------------------------------------------------------------
    public const string ___PART_06 = "___Part_06";

    public const string ACTIVITY_FOLLOWME_03 = "Activity:FollowMe_03";
    public const string ACTIVITY_SHOOT_01 = "Activity:Shoot_01";
    public const string ACTIVITY_ALARMRAISED = "Activity:AlarmRaised";
    /// <summary>
    /// Two separate "Event:" keys inside Part 6. "Initially" and "Repeatedly" are the only
    /// difference between them.
    /// </summary>
    public const string EVENT_SHOWAIMTUTORIALINITIALLY = "Event:ShowAimTutorialInitially";
    public const string EVENT_SHOWAIMTUTORIALREPEATEDLY = "Event:ShowAimTutorialRepeatedly";
        } //end of Goalomat

    /// <summary>
    /// Area-of-interest names. They carry an "AoI_" prefix with no colon, unlike the Goalomat keys.
    /// </summary>
    public class AreaOfInterests
    {

public const string AOI_TRAININGGROUND = "AoI_TrainingGround";
public const string AOI_END = "AoI_End";
public const string AOI_START = "AoI_Start";

    }
    
    /// <summary>
    /// Six squad tags, each a static field built from a name and the shared "SquadTags" category.
    /// Each class creates its own instances, separate from the other maps' tags with the same
    /// arguments.
    /// </summary>
    public class SquadIds
        {
      public static Tag Charlie = new Tag("Charlie", "SquadTags");
          public static Tag Bravo = new Tag("Bravo", "SquadTags"); 
      public static Tag Intro = new Tag("Intro", "SquadTags"); 
          public static Tag Default = new Tag("Default", "SquadTags");
          public static Tag Alpha = new Tag("Alpha", "SquadTags");
          public static Tag Zulu = new Tag("Zulu", "SquadTags"); 
        }//end of SquadIds
          
    }//end of class
}//end of namespace
