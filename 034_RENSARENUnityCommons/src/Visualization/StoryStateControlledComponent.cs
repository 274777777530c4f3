/*
 * Shows this object only while one storyline is at one of the listed chapters. Awake hides it, and
 * each matching update then activates or deactivates it.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class StoryStateControlledComponent : AStoryStateControlledComponent
    {
        public string Storyline = string.Empty;
        public List<int> Chapters;

        public string GivenStoryLine { get; set; }
        public int GivenCurrentChapter { get; set; }

        public override void ApplyStorystateUpdate(string story, int currentChapter)
        {
            // Every update is recorded, even one for another storyline or one that arrives while
            // Chapters is null.
            GivenStoryLine = story;
            GivenCurrentChapter = currentChapter;
            if (story != Storyline || null == Chapters)
            {
                return;
            }
            // Example: with Storyline main and Chapters 2 and 3, main at 3 shows the object, main
            // at 4 hides it, and side at 3 changes nothing.
            var isInChapter = Chapters.ContainsAotCompatible(currentChapter);
            SetStoryState(isInChapter);
        }

        [UsedImplicitly]
        private void Awake()
        {
            SetStoryState(false);
        }

        private void SetStoryState(bool isInChapter)
        {
            gameObject.SetActive(isInChapter);
        }
    }
}
