/*
 * Answers master image requests with a fixed avatar string given at construction, without any
 * remote lookup.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;

namespace RENSAREN.Client.Metagameplay.MasterImage
{
    public class AIMasterImageLookup : IMasterImageLookupFacade
    {
        readonly string mCustomAvatar;

        public AIMasterImageLookup(string customAvatar) {
            mCustomAvatar = customAvatar;
        }

        /// <summary>
        /// The promise is already set when it is returned, and the utility argument does not affect
        /// the value.
        /// </summary>
        public IPromise<string> GetMasterImage(IMasterImageRemoteLookupUtility utility) {
            var result = new Promise<string>();
            result.Set(mCustomAvatar);
            return result;
        }
    }
}
