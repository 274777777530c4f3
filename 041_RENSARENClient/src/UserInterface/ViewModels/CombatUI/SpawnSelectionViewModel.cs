/*
 * Builds one observable view model per spawn candidate, marks the one whose character id matches
 * the given template id, and keeps that choice in step with the scene selection and the character
 * selection's shown-character override. Each candidate gets SelectCandidate as its callback, so a
 * pick in the UI routes back here, and the constructor makes the first call. mCurrentIndex and
 * mCurrentlySelected carry the last pick between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Spawning;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class SpawnSelectionViewModel : ISpawnSelectionViewModel
    {
        private readonly ICharacterSelectionViewModel mCharacterSelection;
        private readonly ISelection mSelection;
        /// <summary>
        /// Index into mCandidates of the candidate last sent to the scene; it stays -1 until the
        /// first selection.
        /// </summary>
        private int mCurrentIndex = -1;
        private readonly ObservableSpawnCandidateViewModel[] mCandidates;

        public IEnumerable<IObservableValue<ISpawnCandidateViewModel>> Candidates
        {
            get { return mCandidates; }
        }

        private ICharacterViewModel mCurrentlySelected;

        public SpawnSelectionViewModel(IEnumerable<CharacterSpawnCandidate> spawnCandidates, SpawnCandidateInfo selectedCandidateInfo, ICharacterSelectionViewModel characterSelection, ISelection selection)
        {
            mCharacterSelection = characterSelection;
            mSelection = selection;

            // The array is sized before the sequence is walked, so each candidate's slot matches
            // its enumeration position.
            mCandidates = new ObservableSpawnCandidateViewModel[spawnCandidates.Count()];

            int selectedIndex = -1;
            int candidateIndex = 0;
            foreach (var spawnCandidate in spawnCandidates)
            {
                mCandidates[candidateIndex] = new ObservableSpawnCandidateViewModel(new SpawnCandidateViewModel(spawnCandidate, SelectCandidate, characterSelection));

                // The selected info must match one candidate; if none match, selectedIndex stays
                // -1 and the selection after the loop indexes out of range.
                if ((int)spawnCandidate.CharacterData.Id == selectedCandidateInfo.AgentTemplateId)
                {
                    selectedIndex = candidateIndex;
                    mCandidates[candidateIndex].Value.IsSelected.Value = true;
                }
                candidateIndex++;
            }

            // mCurrentIndex starts at -1, so the scene selection call runs for any matched index,
            // including index 0.
            SelectCandidate(mCandidates[selectedIndex].Value);
        }

        private void SelectCandidate(ISpawnCandidateViewModel candidate)
        {
            // Only one override is kept at a time: the previous one is removed before the new one
            // is added, even when the same candidate is picked again.
            if (mCurrentlySelected != null)
                mCharacterSelection.RemoveShownCharacterOverride(mCurrentlySelected);
            int index = mCandidates.IndexOf(v => v.Value == candidate);

            // A repeat pick skips the scene call and the flag loop. Example: with three candidates
            // and current index 0, picking the third gives index 2, so the scene selects its Info
            // and the flags become false, false, true.
            if (index != mCurrentIndex)
            {
                mCurrentIndex = index;
                mSelection.SelectCharacter(candidate.Info);

                for (int i = 0; i < mCandidates.Length; i++)
                {
                    mCandidates[i].Value.IsSelected.Value = i == mCurrentIndex;
                }
            }
            mCharacterSelection.AddShownCharacterOverride(candidate.Character);
            mCurrentlySelected = candidate.Character;
        }

        public void Dispose()
        {
            foreach (var candidate in mCandidates)
                candidate.Dispose();
        }
    }
}
