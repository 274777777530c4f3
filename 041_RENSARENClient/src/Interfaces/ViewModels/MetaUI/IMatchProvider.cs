/*
 * Requests a match asynchronously and offers a parameterless Abort.
 */
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IMatchProvider
	{
        IPromise<MatchMakingResult> RequestMatch();

        void Abort();
	}
}
