/*
 * LoadSceneCommand is a console command. Parse stores one scene name, and Execute maps that name
 * to a fixed mission id and starts it as a scripted mission. A name it does not recognise only
 * logs a warning.
 */
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    public class LoadSceneCommand : ACommand
    {
        /// <summary>
        /// The name is set by Parse. It stays null if Execute runs before a successful Parse.
        /// </summary>
        private string mSceneName;

        public override void Execute(ICommandContext context)
        {
            // This needs the concrete Unity context, not just the interface. Any other context
            // type throws InvalidCastException.
            var clientContext = (UnityClientCommandContext)context;

            // Zero marks "no match". It is left unchanged when no case below matches.
            int missionId = 0;

            // Matching is exact and case-sensitive. "tut1" gives 327889, while "TUT1" or a null
            // name matches no case and leaves the id at 0.
            switch (mSceneName)
            {
                case "clatest": missionId = 1966099; break;
                case "einsteintest": missionId = 1966098; break;
                case "talitest": missionId = 1966097; break;
                case "butchersuper": missionId = 1966096; break;
                case "multitest05": missionId = 1966095; break;
                case "multitest04": missionId = 1966094; break;
                case "multitest03": missionId = 1966093; break;
                case "multitest02": missionId = 1966092; break;
                case "multitest01": missionId = 1966091; break;
                case "rocketessult": missionId = 1966090; break;
                case "brawlerult": missionId = 1966088; break;
                case "taeult": missionId = 1966081; break;
                case "skyult": missionId = 1966082; break;
                case "butchult": missionId = 1966087; break;
                case "hammertime": missionId = 1966085; break;
                case "aurult": missionId = 1966089; break;
                case "hsh": missionId = 1966083; break;
                case "atksh": missionId = 1966084; break;
                case "sprtsh": missionId = 1966086; break;
                case "tut1": missionId = 327889; break;
            }

            if (missionId != 0)
                clientContext.ChallengeController.StartScriptedMission(missionId);
            else
            {
                // An unknown name only produces this warning, and no mission is started.
                Logger.Warning("LoadSceneCommand: didn't recognize '{0}' as scene.", mSceneName);
            }
        }

        public override string GetUsage()
        {
            // This list is separate from the switch in Execute, so adding or renaming a scene
            // means editing both.
            var usageText = @"valid loadscene arguments:
==========================
tut1 ........ New Tutorial Challenge 01
sprtsh ........ Support Shells
atksh ........ Attack Shells
hsh ........ Heal Shells
aurult ........ Aurora
hammertime ........ Hammer
butchult ........ Butcher
skyult ........ Skyblade
taeult ........ Taeyang
brawlerult ........ Brawler
rocketessult ........ Rocketess
multitest01 ........ Spearman(Aurora), Brawler, Bowman(Bloody M)
multitest02 ........ Archer(Bug), Butcher, Combat Medic
multitest03 ........ Soldier(Corporal), Hammer, Assassin(Harlequin)
multitest04 ........ Mortar Dwarf, Shadow(Luna), Japanese Schoolgirl(Skyblade)
multitest05 ........ Korean Male(Taeyang), Telekinetic(Baron Rouge), ...
butchersuper ........ Butcher Super & DMG tile, ...
talitest ........ Tali basic/super/ulti test scene, ...
einsteintest ........ Einstein basic/super/ulti test scene, ...
clatest ........ Scene for testing the new tile effects on the map ...
==========================";

            // The full scene list goes to the log, and only the one-line usage is returned to the
            // caller.
            Logger.Info(usageText);
            return "usage: LoadScene <scene name>";
        }

        public override bool Parse(string[] arguments)
        {
            // Any argument count other than exactly one fails parsing and leaves the previous
            // scene name unchanged.
            if (arguments.Length != 1)
                return false;

            mSceneName = arguments[0];
            return true;
        }
    }
}
