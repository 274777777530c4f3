/*
 * Declares filling up the loadout asynchronously, with a bool promise as result.
 */
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface ILoadoutFillupService
    {
        IPromise<bool> FillupLoadout(bool tutorialFinished);
    }
}
