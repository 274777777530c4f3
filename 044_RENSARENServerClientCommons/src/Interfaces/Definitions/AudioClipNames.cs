/*
 * Collects resource paths for sounds, grouped into nested static classes: in-match commentator
 * lines, crowd ambience, tutorial character grunts, effects, UI, music and menu commentary. Most
 * groups are plain string constants. The in-match commentator lines are instead
 * CommentatorPriorityClip objects, which bundle a path with a group priority and a priority.
 * Nothing here loads audio, and the paths carry no file extension.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Definitions
{
    /// <summary>
    /// The outer class and its nested classes are only containers, so members are reached by full
    /// path, such as AudioClipNames.UI.LEVEL_UP.
    /// </summary>
    public static class AudioClipNames
    {
        // All file paths are relative to the Resources folder, thus don't start with a '/'...
        public static class Commentator
        {
            /// <summary>
            /// These three group constants share the value 0. That is the same group priority that
            /// Squash, FriendlyFire, ShipAetherFull, HeroSelection, AllSpawned, Win and Lose are
            /// built with.
            /// </summary>
            public const int Shell_Group_Priority = 0;
            public const int Spawn_Group_Priority = 0;
            public const int Map_Introduction_Group_Priority = 0;

            /// <summary>
            /// Matches the folder prefix written out literally at the start of every path in this
            /// class. The paths do not concatenate it, so a folder move needs each literal edited
            /// as well.
            /// </summary>
            private const string SOUND_PATH_COMMENTATOR = "Sound/Commentator/";
            
            /// <summary>
            /// Arguments are path, group priority, then priority, so here GroupPriority is 1 and
            /// Priority is 0. Each clip is created once during static initialization, and every
            /// caller shares that one instance.
            /// </summary>
            public static readonly CommentatorPriorityClip AlmostOutOfTime = new CommentatorPriorityClip("Sound/Commentator/Commentator_AlmostOutOfTime_0000", 1, 0);
            public static readonly CommentatorPriorityClip Last5Seconds =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_Last5SecondsOfTurn_0000",1,0);
            public static readonly CommentatorPriorityClip Timeout =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_PlayerRanIntoTimeOut_0000",1,0);
            /// <summary>
            /// Numbered variants such as NoUserInput_1 and _2 point at different recordings and
            /// carry identical priorities. Nothing in this class picks between them.
            /// </summary>
            public static readonly CommentatorPriorityClip NoUserInput_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_NoInput_0000",1,0);
            public static readonly CommentatorPriorityClip NoUserInput_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_NoInput_0000_alt01",1,0);
            /// <summary>
            /// DamageTile_1 gets GroupPriority 2 and Priority 80. Heal, hero-aether and ship-aether
            /// tile clips share group 2 but use priority 0.
            /// </summary>
            public static readonly CommentatorPriorityClip DamageTile_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_DamageTileEffect_0000",2,80);
            public static readonly CommentatorPriorityClip DamageTile_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_DamageTileEffect_0000_alt01",2,80);
            public static readonly CommentatorPriorityClip DamageTile_3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_DamageTileEffect_0000_alt02",2,80);
            /// <summary>
            /// KillTile and HeroFall clips share group 4 and priority 90, the same group the hero
            /// death lines use.
            /// </summary>
            public static readonly CommentatorPriorityClip KillTile_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ForcedMoveToShredder_0000",4,90);
            public static readonly CommentatorPriorityClip KillTile_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ForcedMoveToShredder_0000_alt01",4,90);
            public static readonly CommentatorPriorityClip HealTile_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HealTileEffect_0000",2,0);
            /// <summary>
            /// Variant paths are not uniform: some insert a digit before the _0000 suffix, others
            /// append _alt01. Each string has to match its asset name exactly.
            /// </summary>
            public static readonly CommentatorPriorityClip HealTile_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HealTileEffect0_0000",2,0);
            public static readonly CommentatorPriorityClip HealTile_3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HealTileEffect1_0000",2,0);
            public static readonly CommentatorPriorityClip HeroAetherTile_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HeroAetherTileEffect_0000",2,0);
            public static readonly CommentatorPriorityClip HeroAetherTile_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HeroAetherTileEffect0_0000",2,0);
            public static readonly CommentatorPriorityClip HeroAetherTile_3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HeroAetherTileEffect1_0000",2,0);
            public static readonly CommentatorPriorityClip HeroFall_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_KnockbackOffField_0000",4,90);
            public static readonly CommentatorPriorityClip HeroFall_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_Knockback_OffField0_0000",4,90);
            public static readonly CommentatorPriorityClip HeroFall_3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_Knockback_OffField1_0000",4,90);
            public static readonly CommentatorPriorityClip ShipAetherTile_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipAetherTileEffect_0000",2,0);
            public static readonly CommentatorPriorityClip ShipAetherTile_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipAetherTileEffect0_0000",2,0);
            public static readonly CommentatorPriorityClip ShipAetherTile_3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipAetherTileEffect1_0000",2,0);
            public static readonly CommentatorPriorityClip ShipAetherTile_4 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipAetherTileEffect1_0000_alt01",2,0);
            /// <summary>
            /// HeroUlti clips are the only ones in group 3.
            /// </summary>
            public static readonly CommentatorPriorityClip HeroUlti_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HeroUsesUltimate_0000",3,0);
            public static readonly CommentatorPriorityClip HeroUlti_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HeroUsesUltimate_0000_alt01",3,0);
            public static readonly CommentatorPriorityClip HeroUlti_3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_HeroUsesUltimate_0000_alt02",3,0);
            /// <summary>
            /// Squash and FriendlyFire sit in group 0 with priorities 30 and 40.
            /// </summary>
            public static readonly CommentatorPriorityClip Squash =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_Squash_0000",0,30);

            public static readonly CommentatorPriorityClip FriendlyFire_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FriendlyKill_0000",0,40);
            public static readonly CommentatorPriorityClip FriendlyFire_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FriendlyKill_0000_alt01",0,40);

            /// <summary>
            /// The five HeroDeath1 variants all carry priority 20. Each later death raises the
            /// priority by one, from 21 for HeroDeath2 up to 28 for HeroDeath9, all in group 4.
            /// </summary>
            public static readonly CommentatorPriorityClip HeroDeath1_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FirstHeroDies_0000",4,20);
            public static readonly CommentatorPriorityClip HeroDeath1_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FirstHeroDies_0000_alt01",4,20);
            public static readonly CommentatorPriorityClip HeroDeath1_3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FirstHeroDies0_0000",4,20);
            public static readonly CommentatorPriorityClip HeroDeath1_4 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FirstHeroDies1_0000",4,20);
            public static readonly CommentatorPriorityClip HeroDeath1_5 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FirstHeroDies2_0000",4,20);
            public static readonly CommentatorPriorityClip HeroDeath2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_SecondHeroDies_0000",4,21);
            public static readonly CommentatorPriorityClip HeroDeath3 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ThirdHeroDies_0000",4,22);
            public static readonly CommentatorPriorityClip HeroDeath4 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FourthHeroDies_0000",4,23);
            public static readonly CommentatorPriorityClip HeroDeath5 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_FifthHeroDies_0000",4,24);
            public static readonly CommentatorPriorityClip HeroDeath6 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_SixthHeroDies_0000",4,25);
            public static readonly CommentatorPriorityClip HeroDeath7 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_SeventhHeroDies_0000",4,26);
            public static readonly CommentatorPriorityClip HeroDeath8 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_EigthHeroDies_0000",4,27);
            public static readonly CommentatorPriorityClip HeroDeath9 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_NinthHeroDies_0000",4,28);

            /// <summary>
            /// DoubleKill and MultiKill are the only clips in group 10, the largest group value in
            /// this class. Their priorities are 0 and 10.
            /// </summary>
            public static readonly CommentatorPriorityClip DoubleKill =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_DoubleKill_0000",10,0);
            public static readonly CommentatorPriorityClip MultiKill =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_MultiKill_0000",10,10);
            /// <summary>
            /// The three ship health warnings form group 5, with priority rising as the threshold
            /// in the field name falls: 80, 81, 82. The path decides the asset, not the field name,
            /// so ShipLessThan5HP points at the 4HP recording and ShipLessThan8HP at the 6HP one.
            /// </summary>
            public static readonly CommentatorPriorityClip ShipLessThan2HP =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipLessThan2HP_0000",5,82);
            public static readonly CommentatorPriorityClip ShipLessThan5HP =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipLessThan4HP_0000",5,81);
            public static readonly CommentatorPriorityClip ShipLessThan8HP =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipLessThan6HP_0000",5,80);
            /// <summary>
            /// Both storage-full variants use group 0 and priority 0.
            /// </summary>
            public static readonly CommentatorPriorityClip ShipAetherFull_1 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipStorageFull_0000",0,0);
            public static readonly CommentatorPriorityClip ShipAetherFull_2 =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_ShipStorageFull_0000_alt01",0,0);

            public static readonly CommentatorPriorityClip HeroSelection =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_PlayerMustSpawn_0000",0,0);
            /// <summary>
            /// AllSpawned shares group 0 but carries priority 90, well above the other group-0
            /// setup clip HeroSelection.
            /// </summary>
            public static readonly CommentatorPriorityClip AllSpawned =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_PreparationEnds_0000",0,90);

            /// <summary>
            /// Win and Lose carry priority 100, the highest priority value in this class.
            /// </summary>
            public static readonly CommentatorPriorityClip Win =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_Win_0000",0,100);
            public static readonly CommentatorPriorityClip Lose =
                new CommentatorPriorityClip("Sound/Commentator/Commentator_Lose_0000",0,100);
        }

        /// <summary>
        /// Audience entries are C# const strings, so their values are compiled into any assembly
        /// that uses them, and a change needs those assemblies rebuilt.
        /// </summary>
        public static class Audience
        {
            private const string SOUND_PATH_AUDIENCE = "Sound/Crowd/";

            //loop background
            public const string Murmur = "Sound/Crowd/Ambience_Crowd_Base_Low_0002";
            //battle background
            public const string Noisy = "Sound/Crowd/Ambience_Crowd_Base_High_0001";
            
            //one-time sounds
            public const string Cheer_1 = "Sound/Crowd/Ambience_Crowd_Cheer_01_0001";
            /// <summary>
            /// Cheer_2 to Cheer_4 continue the numbered one-time cheers after Cheer_1. The Boo set
            /// below uses the same four-way numbering.
            /// </summary>
            public const string Cheer_2 = "Sound/Crowd/Ambience_Crowd_Cheer_02_0001";
            public const string Cheer_3 = "Sound/Crowd/Ambience_Crowd_Cheer_03_0001";
            public const string Cheer_4 = "Sound/Crowd/Ambience_Crowd_Cheer_04_0001";
            public const string Boo_1 = "Sound/Crowd/Ambience_Crowd_Boo_01_0001";
            public const string Boo_2 = "Sound/Crowd/Ambience_Crowd_Boo_02_0001";
            public const string Boo_3 = "Sound/Crowd/Ambience_Crowd_Boo_03_0001";
            public const string Boo_4 = "Sound/Crowd/Ambience_Crowd_Boo_04_0001";
            
            //slow  loop sounds connected to the tutorial messages
            public const string LoopingBoo = "Sound/Crowd/Ambience_Crowd_Boo_04_Looping_0000";
        }

        public static class Characters
        {
            /// <summary>
            /// Despite its name, this prefix is the Tutorial folder. The identically named constant
            /// in UI does not clash, because each nested class has its own scope.
            /// </summary>
            private const string SOUND_PATH_UI = "Sound/Tutorial/";

            //human grunts played before the battle intro messages
            public const string LilyGrunt = "Sound/Tutorial/FemaleCharacterShown_Lilly_0000";
            public const string MaryGrunt = "Sound/Tutorial/FemaleCharacterShown_Mary_0000";
            public const string CrankGrunt = "Sound/Tutorial/MaleCharacterShown_Crank_0000";
            public const string HendricksGrunt = "Sound/Tutorial/MaleCharacterShown_Hendricks_0000";
            public const string RectorGrunt = "Sound/Tutorial/MaleCharacterShown_Rector_0000";
        }

        public static class Effects
        {
            private const string SOUND_PATH_EFFECTS = "Sound/Effects/";

            /// <summary>
            /// The only effect path defined in this class.
            /// </summary>
            public const string BASIC_AETHER = "Sound/Effects/Basic_Aether_0000";
        }

        public static class UI
        {
            /// <summary>
            /// Same folder prefix that every UI path below repeats in full.
            /// </summary>
            private const string SOUND_PATH_UI = "Sound/UI/";

            //common
            public const string SHOW_DIALOGUE = "Sound/UI/Show_Dialogue_0001";
            public const string HIDE_DIALOGUE = "Sound/UI/Hide_Dialogue_0000";
            public const string HIDE_ITEMS = "Sound/UI/Hide_Items_0000";
            public const string OPEN_GATES = "Sound/UI/Open_Gates_0000";
            public const string CLOSE_GATES = "Sound/UI/Close_Gates_0000";
            public const string MOVE_PLAYER_PANEL = "Sound/UI/Move_Player_Panel_0000";
            
            /// <summary>
            /// The numeric suffix on each name, such as _0001 on LEVEL_UP, is part of the asset
            /// file name and differs between entries.
            /// </summary>
            public const string XP_BAR_FILLING_UP = "Sound/UI/XP_Bar_Filling_Up_0000";
            public const string LEVEL_UP = "Sound/UI/Level_Up_0001";
            public const string SHOW_WINDOW_HEAD = "Sound/UI/Show_Window_Head_0000";
            public const string HIDE_WINDOW_HEAD = "Sound/UI/Hide_Window_Head_0000";
            
            public const string BADGE_GAINED = "Sound/UI/Badge_Gained_0002";
            public const string XP_GAINED = "Sound/UI/XP_Gained_0001";
            public const string SHILLING_GAINED ="Sound/UI/Shilling_Gained_0001";
            public const string LP_GAINED = "Sound/UI/LP_Gained_0002";
            
            public const string SELECT_ITEM = "Sound/UI/Select_Item_0000";
            public const string UI_ACTIVATED = "Sound/UI/UI_Activated_0000";
            
            /// <summary>
            /// The turn-timer ping and end sounds are UI files, separate from the commentator
            /// timeout clips.
            /// </summary>
            public const string UI_TURN_TIMER_ALARM_PING = "Sound/UI/UI_TurnTimerAlarmPing_0000";
            public const string UI_TURN_TIMER_ALARM_END = "Sound/UI/UI_TurnTimerAlarmEnd_0000";

            //lobby
            public const string COLLECT_AETHER_SHELL = "Sound/UI/Collect_Aether_Shell_0001";

            //champions
            public const string ITEM_PURCHASED = "Sound/UI/Item_purchased_0001";
            public const string ITEM_UNLOCKED = "Sound/UI/Item_unlocked_0001";

            //achievements
            public const string ACHIEVEMENT_GAINED = "Sound/UI/Achievement_Gained_0001";
            
            //factionsystem
            public const string SWITCH_INFO_CONTENT_RIGHT = "Sound/UI/Switch_Info_Content_Right_0000";
            public const string DEMOTE_TIER = "Sound/UI/Demote_Tier_0000";
            public const string PROMOTE_TIER = "Sound/UI/Promote_Tier_0000";

            //in game HUD
            //this sound is triggered by interacting with the skill button, not by confirming any use of the item
            public const string SKILL_ACTIVATED = "Sound/UI/Skill_activated_0001";
            
            public const string VALUE_HIGHLIGHTED = "Sound/UI/Value_Highlighted_0002";
            public const string DESELECT_ITEM = "Sound/UI/Deselect_Item_0000";
        }

        public static class Music
        {
            private const string SOUND_PATH_MUSIC = "Sound/Music/";

            public const string MenuMusic = "Sound/Music/Music_Menu_0000";
            public const string Debriefing = "Sound/Music/Music_Debriefing_0000";
            public const string JingleWin = "Sound/Music/Music_Jingle_Win_0001";
            //non surrender loss
            public const string JingleLose = "Sound/Music/Music_Jingle_Lose_0000";
            
            /// <summary>
            /// Kept apart from JingleLose, so surrender and non-surrender losses map to different
            /// files.
            /// </summary>
            public const string JingleSurrender = "Sound/Music/Music_Jingle_Lose_Surrender_0000";
        }

        /// <summary>
        /// Menu and progression commentary stored as plain strings without priorities, although it
        /// shares the Sound/Commentator folder with the prioritized Commentator clips.
        /// </summary>
        public static class MetaCommentator
        {
            private const string SOUND_PATH_COMMENTATOR = "Sound/Commentator/";

            public const string Challenged = "Sound/Commentator/Commentator_Challenged_0000";
            public const string FirstOpenDailyQuest = "Sound/Commentator/Commentator_FirstOpenDailyQuests_0000";
            public const string FirstOpenShellGenerator = "Sound/Commentator/Commentator_FirstOpenShellGenerator_0000";
            public const string FirstOpenFactionTrophies = "Sound/Commentator/Commentator_FirstOpenFactionTrophies_0000";
            /// <summary>
            /// Login_1 to Login_3 point at files numbered 0 to 2, so each field suffix is one
            /// higher than its file digit.
            /// </summary>
            public const string Login_1 = "Sound/Commentator/Commentator_Login0_0000";
            public const string Login_2 = "Sound/Commentator/Commentator_Login1_0000";
            public const string Login_3 = "Sound/Commentator/Commentator_Login2_0000";
            public const string MainQuestCompleted = "Sound/Commentator/Commentator_Mainquestcompleted_0000";
            public const string MatchFound = "Sound/Commentator/Commentator_Matchfound_0000";
            public const string OpenHCShop = "Sound/Commentator/Commentator_OpenHCShop_0000";
            public const string OpenShop_1 = "Sound/Commentator/Commentator_OpenShop_0000";
            public const string OpenShop_2 = "Sound/Commentator/Commentator_OpenShop_0000_alt01";
            
            /// <summary>
            /// Tutorial and its nested SpawnChamps only lengthen the access path, as in
            /// AudioClipNames.MetaCommentator.Tutorial.SpawnChamps.SpawnMartel. Their files still
            /// live in the commentator folder.
            /// </summary>
            public static class Tutorial
            {
                public const string TutorialWelcome = "Sound/Commentator/Commentator_Tutorial_Welcome_0000";
                public const string TutorialFirstMatchWon = "Sound/Commentator/Commentator_Tutorial_FirstMatchWon_0000";
                public const string TutorialSecondMatchWon = "Sound/Commentator/Commentator_Tutorial_SecondMatchWon_0000";
                public const string TutorialMainMenuUnlocked = "Sound/Commentator/Commentator_Tutorial_MainMenuUnlocked_0000";
                public const string TutorialFinalWon = "Sound/Commentator/Commentator_Tutorial_FinalWon_0000";

                public static class SpawnChamps
                {
                    public const string SpawnMartel = "Sound/Commentator/Commentator_Martel_0000";
                    /// <summary>
                    /// The field name and the recording name differ here; the path string is what
                    /// identifies the asset.
                    /// </summary>
                    public const string SpawnLuna = "Sound/Commentator/Commentator_Rocketess_0000";
                    public const string SpawnAurora = "Sound/Commentator/Commentator_Aurora_0000";
                    public const string SpawnButcher = "Sound/Commentator/Commentator_Butcher_0000";
                    public const string SpawnCorporal = "Sound/Commentator/Commentator_Corporal_0000";
                    public const string SpawnHammer = "Sound/Commentator/Commentator_spawn_hammer_0000";
                    /// <summary>
                    /// This path contains a space, which must be kept exactly as written to match
                    /// the asset name.
                    /// </summary>
                    public const string SpawnBaron = "Sound/Commentator/Commentator_Baron Rouge_0000";
                }
            }
        }
    }
    
    /// <summary>
    /// Pairs a commentator clip path with two integer rankings. All three fields are readonly, so a
    /// clip cannot change after construction.
    /// </summary>
    public class CommentatorPriorityClip
    {
        public readonly string ClipPath;
        public readonly int Priority;
        public readonly int GroupPriority;

        /// <summary>
        /// Leaves ClipPath null and both priorities 0, because readonly fields can only be assigned
        /// in a constructor and this one assigns none.
        /// </summary>
        public CommentatorPriorityClip()
        {
        }

        /// <summary>
        /// The parameter order is path, group priority, priority, while the fields declare Priority
        /// first. Swapping the two int arguments still compiles and silently yields a different
        /// clip.
        /// </summary>
        public CommentatorPriorityClip(string clipPath, int groupPriority, int priority)
        {
            ClipPath = clipPath;
            Priority = priority;
            GroupPriority = groupPriority;
        }
    }
}
