/*
 * Builds player profiles by joining account-system player infos with a local list of master image
 * entries, and sends master image changes to the server. Every lookup goes through
 * TryGetMasterImage, which turns an avatar id into an icon path and falls back to the first list
 * entry when no id matches. Several failure paths give placeholder data with that default icon
 * instead of an error. The batch lookup shares one dictionary among its per-guid callbacks and
 * completes its promise once every guid has an entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Metagameplay.MasterImage;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MasterImages;

namespace RENSAREN.Client.Metagameplay.MasterImage
{
    public class MasterImageRemoteLookupUtility : IMasterImageRemoteLookupUtility
    {
        readonly IAccountSystemCommunication mAccountSystemCommunication;
        /// <summary>
        /// Must hold at least one entry, because the first entry is the default icon and First
        /// throws on an empty sequence. Ids must also be unique, because lookups use
        /// SingleOrDefault, which throws on duplicates.
        /// </summary>
        readonly IEnumerable<MasterImageData> mMasterImageData;
        readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunicationAdapter;

        public MasterImageRemoteLookupUtility(
            IAccountSystemCommunication accountSystemCommunication,
            IEnumerable<MasterImageData> masterImageData,
            IMetaGameplayCommunicationAdapter metaGameplayCommunicationAdapter) {
            mAccountSystemCommunication = accountSystemCommunication;
            mMasterImageData = masterImageData;
            mMetaGameplayCommunicationAdapter = metaGameplayCommunicationAdapter;
        }

        public IPromise<IPlayerData> GetDataFor(Guid guid) {
            var result = new Promise<IPlayerData>();

            var playerInfos = mAccountSystemCommunication
                .GetPlayerInfos(new[] { guid });

            // If the account request fails, its error becomes the error of the returned promise.
            playerInfos
                .Then(data => data.Value[guid].ForwardTo(result, ProcessPlayerData))
                .OnError(p => result.Set(p.Error));
            return result;
        }

        /// <summary>
        /// An unknown avatar id is only logged as a warning, and the player still gets data with
        /// the default icon.
        /// </summary>
        IPlayerData ProcessPlayerData(PlayerInfo info) {
            string masterImage;
            if(!TryGetMasterImage(info.AvatarImage, out masterImage)) {
                Logger.Warning(MasterImageIdNotFoundError(info.AvatarImage).Message);
            }

            return new PlayerData(masterImage, info.DisplayName, info.EloScore);
        }

        public IPromise<string> SetMasterImage(long id) {
            var imagePathPromise = new Promise<string>(false);
            // Unknown ids are refused here, before any server call: with entries 1 and 2, id 7
            // yields a MasterImageException at once.
            if(mMasterImageData.All(i => (long)i.Id != id)) {
                imagePathPromise.Set(MasterImageIdNotFoundError(id));
                return imagePathPromise;
            }
            // The server answers with an id, which SetMasterImagePromiseValue maps back to an icon
            // path.
            IPromise<long> result = mMetaGameplayCommunicationAdapter.UpdateMasterImage(id, mAccountSystemCommunication.SessionHash);
            return ProcessAvatarImage(result);
        }

        IPromise<string> ProcessAvatarImage(IPromise<long> promise) {
            var res = new Promise<string>(false);
            promise.Then(id => SetMasterImagePromiseValue(id.Value, res));
            // A failed update resolves to the default icon path instead of an error, and the error
            // is logged.
            promise.OnError(errorPromise => {
                res.Set(GetDataForServiceError(errorPromise.Error).MasterImage);
            });
            return res;
        }

        IPromise<Dictionary<Guid, IPlayerData>> ProcessPromises(IEnumerable<Guid> guidList, IPromise<Dictionary<Guid, IPromise<PlayerInfo>>> playerInfos) {
            var dictionary = new Dictionary<Guid, IPlayerData>(new AotCompatibleComparer<Guid>());
            var result = new Promise<Dictionary<Guid, IPlayerData>>(false);
            // Counted once so each callback can tell when every guid has an entry; an empty list
            // sets the result at once.
            int idCount = guidList.Count();
            if(idCount == 0) {
                result.Set(dictionary);
            }
            // Each callback adds its guid to the shared dictionary, so a guid listed twice makes
            // Dictionary.Add throw on its second entry.
            foreach(var id in guidList) {
                playerInfos.Value[id].Then(v => ProcessPlayerData(v.Value, id, dictionary, result, idCount))
                    .OnError(v => OnPlayerDataFail(v.Error, id, dictionary, result, idCount));
            }
            return result;
        }

        private void OnPlayerDataFail(Exception error, Guid id, Dictionary<Guid, IPlayerData> dictionary,
            Promise<Dictionary<Guid, IPlayerData>> result, int idCount) {
            // A failed guid still counts toward completion, holding placeholder data so the batch
            // can finish.
            dictionary.Add(id, GetDataForServiceError(error));

            if(dictionary.Count >= idCount) {
                result.Set(dictionary);
            }
        }

        private void ProcessPlayerData(PlayerInfo info, Guid guid, Dictionary<Guid, IPlayerData> dictionary, Promise<Dictionary<Guid, IPlayerData>> result, int idCount) {
            string masterImage;
            if(!TryGetMasterImage(info.AvatarImage, out masterImage)) {
                Logger.Error("Unable to resolve master image for account id {0}: {1}", guid,
                    MasterImageIdNotFoundError(info.AvatarImage));
            }
            dictionary.Add(guid, new PlayerData(masterImage, info.DisplayName, info.EloScore));
            // The callback that adds the last entry completes the batch: with three guids, the
            // third callback to run sets the result, whatever the order.
            if(dictionary.Count >= idCount)
                result.Set(dictionary);
        }

        public IPromise<Dictionary<Guid, IPlayerData>> GetDataFor(IEnumerable<Guid> guids) {
            var playerInfos = mAccountSystemCommunication.GetPlayerInfos(guids);
            var result = new Promise<Dictionary<Guid, IPlayerData>>(false);
            // If the account request itself fails, every requested guid gets placeholder data; an
            // error from the per-guid stage is passed on as an error.
            playerInfos.Then(r => ProcessPromises(guids, r).Then(p => result.Set(p.Value))
                .OnError(e => result.Set(e.Error))).OnError(r =>
                    result.Set(guids.ToDictionary(id => id, id => GetDataForServiceError(r.Error), new AotCompatibleComparer<Guid>()))
                );
            return result;
        }

        /// <summary>
        /// Placeholder data pairs the default icon with a fixed name and an Elo score of -1.
        /// </summary>
        IPlayerData GetDataForServiceError(Exception error) {
            MasterImageData defaultImage = GetDefaultMasterImage();
            Logger.Error("No master image set, using defaultImage: {0}. error: {1}", defaultImage.Icon, error.Message);
            var datum = new PlayerData(
                defaultImage.Icon,
                "Placeholder Name",
                -1);

            return datum;
        }

        MasterImageData GetDefaultMasterImage() {
            return mMasterImageData.First();
        }

        void SetMasterImagePromiseValue(long masterImageDataId, Promise<string> imagePathPromise) {
            string masterImage;
            if(TryGetMasterImage(masterImageDataId, out masterImage)) imagePathPromise.Set(masterImage);
            else imagePathPromise.Set(MasterImageIdNotFoundError(masterImageDataId));
        }

        static MasterImageException MasterImageIdNotFoundError(long masterImageDataId) {
            return new MasterImageException(String.Format("No masterimageData found for id {0}", masterImageDataId));
        }

        /// <summary>
        /// Returns whether the id exists, but always fills path: with entries 1 and 2, id 5 gives
        /// the first entry's icon and returns false.
        /// </summary>
        bool TryGetMasterImage(long masterImageId, out string path) {
            var masterImageData = mMasterImageData.SingleOrDefault(i => (long)i.Id == masterImageId);
            path = (masterImageData ?? GetDefaultMasterImage()).Icon;
            return masterImageData != null;
        }
    }

    /// <summary>
    /// Carries only a message and is used for master image ids that have no local entry.
    /// </summary>
    class MasterImageException : Exception {
        public MasterImageException(string message) : base(message) {
        }
    }
}
