/*
 * Fetches display names for one game from the account system, one at a time or in batches, and
 * reports each outcome to the shared promise list cache, keyed by identity hash. Single requests
 * resolve with the name or fail. Batch requests pass the whole server result on.
 */
namespace Dalvevio.AccountSystem.Client.PromiseCaches
{
    using System;
    using Dalvevio.AccountSystem.Interfaces;
    using Dalvevio.AccountSystem.Interfaces.DTOs;
    using Dalvevio.Core.Compatibility.Promises;

    public sealed class DisplayNameFactory : IDisplayNameFactory
    {
        private readonly IAccountSystemWebCommunication mAccountSystemWebCommunication;
        private readonly string mGameName;
        private readonly IPromiseListCache mPromiseListCache;

        public DisplayNameFactory(IAccountSystemWebCommunication accountSystemWebCommunication, string gameName, IPromiseListCache promiseListCache)
        {
            mAccountSystemWebCommunication = accountSystemWebCommunication;
            mGameName = gameName;
            mPromiseListCache = promiseListCache;
        }

        public Promise<string> Create(Guid identityHash)
        {
            var result = new Promise<string>(false);
            // The extractor both converts the response and updates the list cache, so a failed
            // lookup is recorded there before it throws.
            mAccountSystemWebCommunication.GetDisplayName(identityHash, mGameName)
                .ForwardTo(result, r => ExtractDisplayNameFromPromise(identityHash, r));

            return result;
        }

        public Promise<GetMultipleDisplayNamesResult> CreatePromises(Guid[] identityHashes)
        {
            var multipleResult = new Promise<GetMultipleDisplayNamesResult>(false);

            mAccountSystemWebCommunication.GetMultipleDisplayNames(identityHashes, mGameName)
                .ForwardTo(multipleResult, ProcessMultipleDisplayNameResult);

            return multipleResult;
        }

        /// <summary>
        /// Walks the results only to update the list cache. Every entry is stored, a failed one as
        /// its error; the batch promise still resolves, so the cache settles each hash from it.
        /// </summary>
        private GetMultipleDisplayNamesResult ProcessMultipleDisplayNameResult(GetMultipleDisplayNamesResult result)
        {
            foreach (GetDisplayNameResult displayNameResult in result.DisplayNameResults)
            {
                try
                {
                    // Swallowing the exception lets the loop reach every entry.
                    ExtractDisplayNameFromPromise(displayNameResult.IdentityHash, displayNameResult);
                }
                catch (AccountSystemException)
                {
                }
            }
            return result;
        }

        private string ExtractDisplayNameFromPromise(Guid identityHash, GetDisplayNameResult result)
        {
            // A failure is stored in the list cache as an AccountSystemException with the server
            // message and then thrown, so a single request fails while batch processing catches
            // the exception.
            if (!result.WasSuccessful())
            {
                var exception = new AccountSystemException(result.Message);
                mPromiseListCache.SetError(identityHash, exception);
                throw exception;
            }

            // On success the name is published to list-cache waiters and also returned as the
            // promise value.
            mPromiseListCache.SetValue(identityHash, result.CurrentDisplayName);
            return result.CurrentDisplayName;
        }
    }
}
