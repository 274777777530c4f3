/*
 * Keeps an editable, observable loadout of one ship, up to six characters and up to three shells.
 * It starts from a stored Loadout plus presentation data, which supplies default skins and allowed
 * skin ids. The constructor wraps the loadout's agents in observable objects and replays its shell
 * ids through AddShell, so the same caps and duplicate handling apply on load. Ship and character
 * changes recompute the shared validity flag through UpdateIsValidLoadout, but shell and skin
 * changes do not. The ILoadoutController members and ___TemporarilyExposedLoadout___ turn the
 * observable state back into plain LoadoutAgent and Loadout values.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

#endregion

namespace RENSAREN.Client.Metagameplay
{
	public class ObservableLoadoutController : ILoadoutController, ILoadoutViewModel
	{
		/// <summary>
		/// Copied into a list once in the constructor and searched by id for default skins and skin
		/// sets; an id with no entry makes the First calls in SetShip and both skin setters throw.
		/// </summary>
		private readonly List<AgentPresentationData> mPresentationData;

		/// <summary>
		/// Holds at most one entry per shell id, created by GetShell at amount 0; entries left at
		/// amount 0 still count for HasShellEquippedInLoadout but are dropped from the exported
		/// loadout.
		/// </summary>
		private readonly ObservableCollection<IObservableInventoryItem> mShells;
		private readonly ObservableCollection<IObservableLoadoutAgent> mCharacters;
		private readonly IObservableVariable<IObservableLoadoutAgent> mShip;
		private readonly ObservableBool mIsValid;

		public IObservableCollection<IObservableInventoryItem> Shells
		{
			get { return mShells; }
		}

		public IObservableCollection<IObservableLoadoutAgent> Characters
		{
			get { return mCharacters; }
		}

		public IEnumerable<LoadoutAgent> Items
		{
			get
			{
				// Characters followed by the ship, combined with Union, so an entry that
				// AotCompatibleComparer judges equal to an earlier one appears once; with no ship
				// set, Core contributes null.
				return ((ILoadoutController)this).Characters
					.Union<LoadoutAgent>(new[] { this.Core }, new AotCompatibleComparer<LoadoutAgent>());
			}
		}

		IEnumerable<LoadoutAgent> ILoadoutController.Characters
		{
			// Builds new LoadoutAgent values on each read, converting the observable int skin id
			// to ulong.
			get { return from c in this.Characters select new LoadoutAgent { TemplateId = c.TemplateId, SkinId = (ulong)c.SkinId.Value }; }
		}

		public bool HasShellEquippedInLoadout(ulong shellId)
		{
			return mShells.Any(s => s.Id == shellId);
		}

		public LoadoutAgent Core
		{
			get
			{
				// Returns a fresh agent on each read, and null while the ship slot is empty.
				return Ship.Value != null
					? new LoadoutAgent
					{
						TemplateId = Ship.Value.TemplateId,
						SkinId = (ulong)Ship.Value.SkinId.Value
					}
					: null;
			}
		}

		public IObservableValue<IObservableLoadoutAgent> Ship
		{
			get { return mShip; }
		}

		public ObservableLoadoutController(Loadout loadout, IEnumerable<AgentPresentationData> presentationData)
		{
			mPresentationData = presentationData.ToList();
			mIsValid = new ObservableBool();
			mShells = new ObservableCollection<IObservableInventoryItem>(new List<IObservableInventoryItem>());
			mCharacters =
				new ObservableCollection<IObservableLoadoutAgent>(
					loadout.Characters.Select(c => new ObservableLoadoutAgent(c.TemplateId, c.SkinId)).Cast<IObservableLoadoutAgent>().ToList());
			mShip =
				new ObservableLoadoutAgentSlot(loadout.Core != null
				                               	? new ObservableLoadoutAgent(loadout.Core.TemplateId, loadout.Core.SkinId)
				                               	: null);
			// Shell ids go through AddShell, so a repeated id is logged and skipped, and a fourth
			// shell throws and aborts construction.
			loadout.AetherShellIds.Apply(AddShell);
			UpdateIsValidLoadout();
		}

		public void SetShip(ulong shipId)
		{
			// First throws if shipId has no presentation data; otherwise the new ship replaces any
			// previous one and starts on its default skin.
			mShip.Value = new ObservableLoadoutAgent(shipId, mPresentationData.First(a => a.Id == shipId).DefaultSkin);
			UpdateIsValidLoadout();
		}

		public void AddCharacter(ulong characterId)
		{
			// The cap is checked before the id lookup, so with six characters even an unknown id
			// fails here; nothing stops the same id from being added twice.
			if (mCharacters.Count >= 6) throw new InvalidOperationException("No more than 6 characters allowed per match");
			var presentationData = mPresentationData.FirstOrDefaultAotCompatible(a => a.Id == characterId);
			if (presentationData == null) throw new InvalidOperationException(String.Format("no character matching id: {0} found", characterId));
			mCharacters.Add(new ObservableLoadoutAgent(characterId, presentationData.DefaultSkin));
			UpdateIsValidLoadout();
		}

		public void RemoveCharacter(ulong characterId)
		{
			if (mCharacters.All(c => c.TemplateId != characterId))
				throw new ArgumentException(String.Format("No agent with id {0} found in loadout", characterId));
			// Removes every entry with this template id, including duplicates added through
			// AddCharacter.
			mCharacters.RemoveAll(c => c.TemplateId == characterId);
			UpdateIsValidLoadout();
		}

		public void AddShell(ulong shellId)
		{
			// Any existing entry counts as a duplicate, even one at amount 0 made by a direct
			// GetShell call; it is logged and returns instead of throwing.
			if (mShells.Any(s => s.Id == shellId))
			{
				Logger.Error(String.Format("Duplicate shell selected: {0}", shellId.FindStringNameForGameLogicId()));
				return;
			}
			Logger.Info("ObservableLoadoutController.AddShell(): Added shell: {0} to loadout", shellId.FindStringNameForGameLogicId());
			// Sums amounts over all entries; with three shells at amount 1 each the sum is 3, so
			// the next add throws.
			if (mShells.SumAotCompatible(s => s.Amount.Value) >= 3) throw new InvalidOperationException("No more than 3 shells allowed per match");
			// Because of the duplicate check above, GetShell always creates a new entry here, so
			// the amount goes from 0 to 1.
			var shell = GetShell(shellId);
			shell.UpdateAmount(shell.Amount.Value + 1);
		}

		public void RemoveShell(ulong shellId)
		{
			// The short-circuit keeps GetShell from running for an absent id, which would
			// otherwise add a zero-amount entry before the throw.
			if (mShells.All(s => s.Id != shellId) || GetShell(shellId).Amount.Value <= 0)
				throw new ArgumentException(String.Format("No shell with id {0} found in loadout", shellId));
			var observableShell = GetShell(shellId);
			// Removes the whole entry, whatever its amount, rather than lowering it.
			mShells.Remove(observableShell);
		}

		public void SetSkinForCharacter(ulong character, ulong skin)
		{
			if (mCharacters.All(c => c.TemplateId != character))
				throw new InvalidOperationException(String.Format("Character with id {0} cannot be assigned skin id {1}, as he is not set in the loadout", character, skin));
			if (!mPresentationData.First(s => s.Id == character).SkinIds.ContainsAotCompatible(skin))
				throw new InvalidOperationException(String.Format("Character with id {0} cannot be assigned skin id {1}, as the skin does not belong to this charactertype", character, skin));
			// Only the first matching character gets the skin, and the ulong skin id is stored as
			// int.
			mCharacters.First(c => c.TemplateId == character).SkinId.Value = (int) skin;
		}

		public void SetShipSkin(ulong skin)
		{
			if (mShip.Value == null) throw new InvalidOperationException(String.Format("Ship cannot be assigned skin id {0}, as he is not set in the loadout", skin));
			// Looks up presentation data by the current ship's template id, which is why the null
			// check above must come first.
			if (!mPresentationData.First(s => s.Id == mShip.Value.TemplateId).SkinIds.ContainsAotCompatible(skin))
				throw new InvalidOperationException(String.Format("Ship cannot be assigned skin id {0}, as the skin does not belong to this shiptype", skin));
			mShip.Value.SkinId.Value = (int)skin;
		}

		/// <summary>
		/// Builds a loadout from the current ship, characters and shells.
		/// </summary>
		public Loadout ___TemporarilyExposedLoadout___
		{
			get
			{
				// Exports each shell id with a positive amount once, and Core may be null when no
				// ship is set.
				return new Loadout
				{
					Core = Core,
					Characters = ((ILoadoutController)this).Characters.ToList(),
					AetherShellIds = mShells.Where(s => s.Amount.Value > 0).Select(s => s.Id).ToList()
				};
			}
		}

		public bool IsValid
		{
			get { return mIsValid.Value; }
		}

		private void UpdateIsValidLoadout()
		{
			// Valid needs a ship, at least three characters and no repeated shell id; a ship with
			// two characters gives false, and a third character makes it true.
			mIsValid.Value = mShip.Value != null && mCharacters.Count >= 3 && !mShells.GroupBy(s => s.Id).Any(s => s.Count() > 1);
		}

		public IObservableInventoryItem GetShell(ulong shellId)
		{
			// Returns the existing entry or adds a new one at amount 0, so asking for an unknown
			// id changes the collection.
			var observableInventoryItem = mShells.FirstOrDefaultAotCompatible(s => s.Id == shellId);
			if (observableInventoryItem != null) return observableInventoryItem;
			observableInventoryItem = new ObservableInventoryItem(shellId, 0);
			mShells.Add(observableInventoryItem);
			return observableInventoryItem;
		}

		IObservableVariable<bool> ILoadoutViewModel.IsValid
		{
			// Exposes the observable itself so view bindings can react to changes, unlike the
			// plain bool getter above.
			get { return mIsValid; }
		}
	}
}
