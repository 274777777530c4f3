/*
 * Repairs and tops up the player's character loadout against the current champion rotation.
 * FillupLoadout sends the owned character ids to the shop controller and asks for the rotation;
 * the returned promise ends as true after a fill-up, as false after a logged service error, or
 * with an exception when topping up fails. When the rotation arrives, each loadout character is
 * replaced or removed if it is not owned, not a rotation trial after the tutorial, and not a
 * tutorial character during it. Characters are then added until the loadout holds at least three.
 * Candidates come first from the rotation or the tutorial pool, then from the owned inventory.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class LoadoutFillupService : ILoadoutFillupService
    {
        /// <summary>
        /// Lower bound that OnRotationReceived tops the loadout up to.
        /// </summary>
        private const int MIN_CHARACTERS = 3;
        private const int MAX_CHARACTERS = 5;
        
        private readonly Interfaces.Metagameplay.Shop.IItemShopController mItemShopController;
        private readonly ILoadoutController mLoadoutController;
        private readonly IInventoryController mInventoryController;
        private readonly ILoadoutManagmentService mLoadoutManagmentService;
        private readonly ICharacterCollection mCharacterCollection;
        /// <summary>
        /// Passed with the game identifier to GetRotationFor, so the rotation is requested for this
        /// account and game.
        /// </summary>
        private readonly string mAccountHash;
        private readonly string mGameIdentifier;

        public LoadoutFillupService(Interfaces.Metagameplay.Shop.IItemShopController itemShopController, ILoadoutController loadoutController, IInventoryController inventoryController,
            ILoadoutManagmentService loadoutManagmentService, ICharacterCollection characterCollection, string accountHash, string gameIdentifier)
        {
            mItemShopController = itemShopController;
            mLoadoutController = loadoutController;
            mInventoryController = inventoryController;
            mLoadoutManagmentService = loadoutManagmentService;
            mCharacterCollection = characterCollection;
            mAccountHash = accountHash;
            mGameIdentifier = gameIdentifier;
        }

        public IPromise<bool> FillupLoadout(bool isTutorialFinished)
        {
            var result = new Promise<bool>();
            // Owned character ids are the inventory items that also appear in the character
            // collection, compared through the AoT-compatible comparer. They are sent as
            // invariant-culture strings, so the device locale does not change their format.
            var accountInventory = mInventoryController.Items.Intersect(mCharacterCollection.Select(c => c.Id), new AotCompatibleComparer<ulong>());
            mItemShopController.GetRotationFor(mGameIdentifier, "ChampionsRotation", mAccountHash, accountInventory.Select(i => i.ToString(CultureInfo.InvariantCulture)))
                .Then(promise => OnRotationReceived(promise.Value, isTutorialFinished, result))
                .OnError(promise => HandleServiceError(promise.Error, result));
            // The caller waits on this promise, which OnRotationReceived or HandleServiceError
            // settles.
            return result;
        }

        private void OnRotationReceived(Dalvevio.Shop.Shared.DataTransferObjects.RotationInformationDto rotationInformation, bool isTutorialFinished, Promise<bool> result)
        {
            // Rotation item identifiers are parsed as ulong character ids to compare with template
            // ids.
            var rotationIds = rotationInformation.CurrentItems.Select(i => ulong.Parse(i.Identifier)).ToList();
            // The copy gives the loop a fixed list to iterate while replacements go to the loadout
            // service.
            var loadoutCharacters = mLoadoutController.Characters.ToList();
            // Invalid characters are swapped with removesAllowed true, so a character with no
            // available replacement is simply removed.
            loadoutCharacters.Where(c => IsInvalidCharacter(c.TemplateId, rotationIds, isTutorialFinished)).Apply(c => ReplaceCharacter(c.TemplateId, isTutorialFinished, rotationIds, true));
            try
            {
                // Adds MIN_CHARACTERS minus the current count, floored at zero. With one character
                // left, Range(0, 2) adds two; with four, nothing is added. Because removesAllowed
                // is false, GetInventoryReplacement uses First, which throws when no owned
                // candidate remains.
                System.Linq.Enumerable.Range(0, System.Math.Max(0, MIN_CHARACTERS - mLoadoutController.Characters.Count())).Apply(c => ReplaceCharacter(null, isTutorialFinished, rotationIds, false));
            }
            catch (System.Exception e)
            {
                // A failed top-up settles the promise with the exception instead of true or false.
                result.Set(e);
                return;
            }
            result.Set(true);
        }

        private void ReplaceCharacter(ulong? character, bool isTutorialFinished, IEnumerable<ulong> rotationIds, bool removesAllowed)
        {
            // Candidates are recomputed on each call from the current loadout, so any candidate
            // the loadout already holds is skipped.
            var highPriorityReplacements = GetHighPriorityReplacements(isTutorialFinished, rotationIds);
            ReplaceCharacter(character, GetReplacement(highPriorityReplacements, removesAllowed));
        }

        private ulong? GetReplacement(List<ulong> highPriorityReplacements, bool removesAllowed)
        {
            // Rotation or tutorial candidates win; the owned inventory is consulted only when that
            // list is empty.
            return highPriorityReplacements.Any() ? highPriorityReplacements.First() : GetInventoryReplacement(removesAllowed);
        }

        private List<ulong> GetHighPriorityReplacements(bool isTutorialFinished, IEnumerable<ulong> rotationIds)
        {
            // After the tutorial this yields rotation characters not in the loadout; during it,
            // tutorial-available characters from the collection that are not in the loadout.
            return isTutorialFinished ? GetRotationReplacements(rotationIds) : GetTutorialReplacements();
        }

        private void ReplaceCharacter(ulong? oldCharacter, ulong? newCharacter)
        {
            // An old id without a new one means removal, both mean a swap, and no old id means an
            // addition. The addition path needs a value, which the non-null inventory path
            // guarantees by throwing instead of returning null.
            if (oldCharacter.HasValue && !newCharacter.HasValue)
                mLoadoutManagmentService.RemoveItemFromLoadout(oldCharacter.Value);
            else if (oldCharacter.HasValue)
            {
                mLoadoutManagmentService.ReplaceItemInLoadout(oldCharacter.Value, newCharacter.Value);
            }
            else
                mLoadoutManagmentService.SetItemInLoadout(newCharacter.Value);
        }

        private List<ulong> GetRotationReplacements(IEnumerable<ulong> rotationIds)
        {
            return rotationIds.Where(id => !IsAlreadyinLoadout(id)).ToList();
        }

        private List<ulong> GetTutorialReplacements()
        {
            return mCharacterCollection.Where(c => c.IsAvailableInTutorial && !IsAlreadyinLoadout(c.Id)).Select(c => c.Id).ToList();
        }

        /// <summary>
        /// Picks the first inventory item that is a known character and not already in the loadout.
        /// With nullsAllowed it returns null when none qualifies; otherwise First throws
        /// InvalidOperationException, which OnRotationReceived catches.
        /// </summary>
        private ulong? GetInventoryReplacement(bool nullsAllowed)
        {
            if (nullsAllowed)
            {
                var inventoryReplacement = mInventoryController.Items
                    .Where(id => mCharacterCollection.Any(c => c.Id == id) && !IsAlreadyinLoadout(id)).ToArray();

                if (!inventoryReplacement.Any())
                    return null;
                return inventoryReplacement.First();
            }else
                return mInventoryController.Items
                    .First(id => mCharacterCollection.Any(c => c.Id == id) && !IsAlreadyinLoadout(id));
        }

        private bool IsInvalidCharacter(ulong id, IEnumerable<ulong> rotationIds, bool isTutorialFinished)
        {
            // A character is kept if it is owned, if it is in the rotation after the tutorial, or
            // if it is tutorial-available while the tutorial is unfinished. For example, an
            // unowned rotation character is invalid before the tutorial ends unless it is also a
            // tutorial character.
            return !mInventoryController.Items.ContainsAotCompatible(id) && !IsValidTrialCharacter(id, rotationIds, isTutorialFinished) && !IsValidTutorialCharacter(id, isTutorialFinished);
        }

        private bool IsValidTrialCharacter(ulong id, IEnumerable<ulong> rotationIds, bool isTutorialFinished)
        {
            return rotationIds.ContainsAotCompatible(id) && isTutorialFinished;
        }

        private bool IsValidTutorialCharacter(ulong id, bool isTutorialFinished)
        {
            return mCharacterCollection.Any(c => c.Id == id && c.IsAvailableInTutorial) && !isTutorialFinished;
        }

        private bool IsAlreadyinLoadout(ulong characterId)
        {
            return mLoadoutController.Characters.Any(c => c.TemplateId == characterId);
        }
        
        private void HandleServiceError(System.Exception error, Promise<bool> result)
        {
            Logger.Error(LogMessage.CreateFromException(error));
            // A service failure resolves to false rather than to an error, unlike the exception
            // path in OnRotationReceived.
            result.Set(false);
        }
    }
}
