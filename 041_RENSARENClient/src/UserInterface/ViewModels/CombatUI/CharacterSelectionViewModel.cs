/*
 * Keeps two observable characters for the combat UI: the active one, set from the scene's
 * selection, and the shown one, which displays the most recently added override while any remain
 * and otherwise follows the active character. Overrides act as a stack, and each add or remove
 * recomputes the shown character. Dispose detaches the selection handler.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class CharacterSelectionViewModel : ICharacterSelectionViewModel, IDisposable
    {
        private readonly IScene mScene;
        private readonly IDictionary<IVisualEntity, ICharacterViewModel> mCharacterLookup;
        /// <summary>
        /// Example: adding A and then B shows B; removing B shows A; removing A falls back to the
        /// active character.
        /// </summary>
        private readonly List<ICharacterViewModel> mCharacterOverrides = new List<ICharacterViewModel>();
        private readonly ObservableCharacterViewModel mActiveCharacter = new ObservableCharacterViewModel();
        private readonly ObservableCharacterViewModel mShownCharacter = new ObservableCharacterViewModel();

        public IObservableVariable<ICharacterViewModel> ActiveCharacter
        {
            get { return mActiveCharacter; }
        }

        public IObservableValue<ICharacterViewModel> ShownCharacter
        {
            get { return mShownCharacter; }
        }

        public CharacterSelectionViewModel(IScene scene, IDictionary<IVisualEntity, ICharacterViewModel> characterLookup)
        {
            mScene = scene;
            mCharacterLookup = characterLookup;

            scene.Selection.OnActiveAgentChanged += OnActiveAgentChanged;
        }

        public void AddShownCharacterOverride(ICharacterViewModel character)
        {
            if (character == null) throw new ArgumentNullException();

            mCharacterOverrides.Add(character);
            mShownCharacter.Value = character;
        }

        public void RemoveShownCharacterOverride(ICharacterViewModel character)
        {
            // Only the first matching entry is removed, and the shown value is recomputed even
            // when nothing matched.
            mCharacterOverrides.Remove(character);
            if (mCharacterOverrides.Count > 0) mShownCharacter.Value = mCharacterOverrides[mCharacterOverrides.Count - 1];
            else mShownCharacter.Value = mActiveCharacter.Value;
        }

        private void OnActiveAgentChanged(IVisualEntity newEntity)
        {
            // The indexer throws if the selected entity has no entry in the lookup.
            ICharacterViewModel newCharacter = mCharacterLookup[newEntity];

            mActiveCharacter.Value = newCharacter;
            // While any override exists, a selection change updates only the active character.
            if (mCharacterOverrides.Count == 0) mShownCharacter.Value = newCharacter;
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            // Without this, the scene keeps calling into this instance after disposal.
            mScene.Selection.OnActiveAgentChanged -= OnActiveAgentChanged;
        }

        #endregion
    }
}
