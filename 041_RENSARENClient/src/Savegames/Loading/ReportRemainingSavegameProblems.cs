/*
 * Runs the callbacks passed to the constructor, in the order given, when this load action is
 * applied. The callbacks themselves decide what to report, and the gameworld argument is not used.
 */
namespace RENSAREN.Client.Savegames.Loading
{
    using System;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;

    public class ReportRemainingSavegameProblems : ILoadGameAction
    {
        private readonly Action[] mChecks;

        public ReportRemainingSavegameProblems(params Action[] checks)
        {
            mChecks = checks;
        }

        public void Apply(IGameworldInstance gameworldInstance)
        {
            foreach (var check in mChecks)
                check();
        }
    }
}
