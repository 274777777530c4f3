/*
 * Keeps the ids of triggered tutorial elements in an in-memory set that mirrors a single
 * PlayerPrefs string. The constructor reads that string once, and every Trigger writes the whole
 * set back as semicolon-separated ids.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;

namespace RENSAREN.Client.Tutorial
{
    /// <summary>
    /// Stores triggered tutorial information in unity player preferences.
    /// </summary>
    [IgnoreForCoverage]
    public class PlayerPreferencesTutorialStorage : ITutorialStorage
    {
        private const string TUTORIAL_STORAGE_KEY = "RENSAREN.TutorialStorage";
        /// <summary>
        /// Set of triggered element ids; a HashSet keeps each id once, however often it is
        /// triggered.
        /// </summary>
        private readonly HashSet<int> mTriggeredTutorials = new HashSet<int>();

        public PlayerPreferencesTutorialStorage()
        {
            // With no stored key the set simply starts empty.
            if(PlayerPrefs.HasKey(TUTORIAL_STORAGE_KEY)) ParseFromPlayerPrefs();
        }

        private void ParseFromPlayerPrefs()
        {
            var playerPrefsValue = PlayerPrefs.GetString(TUTORIAL_STORAGE_KEY);
            var triggeredTutorialElementIds = playerPrefsValue.Split(new[] {";"}, System.StringSplitOptions.None);
            // Each piece is parsed with int.Parse, so the stored string must hold only integers
            // separated by ";".
            foreach(var triggeredTutorialElementId in triggeredTutorialElementIds) mTriggeredTutorials.Add(int.Parse(triggeredTutorialElementId));
        }

        /// <inheritdoc />
        public bool WasAlreadyTriggered(ITutorialElement element)
        {
            return mTriggeredTutorials.Contains(element.Id);
        }

        /// <inheritdoc />
        public void Trigger(ITutorialElement element)
        {
            mTriggeredTutorials.Add(element.Id);
            // Ids are written with the invariant culture, so the set {3, 17} is stored as "3;17",
            // in the set's enumeration order.
            PlayerPrefs.SetString(TUTORIAL_STORAGE_KEY, string.Join(";", mTriggeredTutorials.Select(s => s.ToString(CultureInfo.InvariantCulture)).ToArray()));
        }
    }
}
