/*
 * Console command that saves the game in one of three modes. Parse turns the arguments into a
 * delegate stored in mSaveMethod. Execute calls that delegate with the context's savegame manager
 * and a SaveGameContext built from the meta systems, mission and multiplayer manager. 'new name'
 * saves under a new name, 'existing index' fetches the save list and overwrites the entry at that
 * index once the list is ready, and 'auto' writes an autosave.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Savegames;
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class SavegameCommand : ACampaignCommand
    {
        /// <summary>
        /// Set only by a successful Parse; Execute calls it without a null check.
        /// </summary>
        private Action<ISavegameManager, SaveGameContext> mSaveMethod;

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            mSaveMethod(unityClientCommandContext.SavegameManager,
                        new SaveGameContext(unityClientCommandContext.MetaSystemsContext,
                                            unityClientCommandContext.Mission,
                                            unityClientCommandContext.MultiplayerManager));
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length < 1 || arguments.Length > 2)
            {
                return false;
            }

            // Mode words are compared exactly, so 'New' or 'AUTO' fall through to return false.
            switch (arguments[0])
            {
                case "existing":
                {
                    if (arguments.Length != 2)
                    {
                        // break leads to the final return false, so 'existing' without an index
                        // fails parsing.
                        break;
                    }

                    if (int.TryParse(arguments[1], out int savegameIndex))
                    {
                        // The index is captured by the closure; the save list is fetched only when
                        // Execute runs, not during parsing.
                        mSaveMethod = (savegameManager, context) =>
                                      {
                                          savegameManager.PrepareSavegameList(SavegameListType.SaveGame).Then(result =>
                                                                                           {
                                                                                               // ElementAt counts from zero, so index 2 picks the
                                                                                               // third save; an index outside the list throws
                                                                                               // inside the promise callback.
                                                                                               var saveGame =
                                                                                                       result.Value
                                                                                                             .ElementAt(
                                                                                                                   savegameIndex);
                                                                                               savegameManager
                                                                                                      .SaveExisting(
                                                                                                            context,
                                                                                                            saveGame);
                                                                                           });
                                      };
                        return true;
                    }

                    return false;
                }
                case "new":
                {
                    if (arguments.Length != 2)
                    {
                        break;
                    }

                    // The closure captures arguments[1], so the name used is the one given to this
                    // Parse call.
                    mSaveMethod = (savegameManager, context) =>
                                  {
                                      savegameManager.SaveNew(context, arguments[1]);
                                  };
                    return true;
                }
                case "auto":
                {
                    // 'auto' ignores a second argument, which still passes the length check above.
                    mSaveMethod = (savegameManager, context) =>
                                  {
                                      savegameManager.SaveAuto(context, false);
                                  };
                    return true;
                }
            }

            return false;
        }

        public override string GetUsage()
        {
            return "Savegame (\"new\" name|\"existing\" index|\"auto\")";
        }
    }
}
