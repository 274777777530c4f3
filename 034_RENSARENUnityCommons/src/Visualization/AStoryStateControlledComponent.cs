/*
 * Abstract MonoBehaviour base for scene components that react to story progress; subclasses
 * receive a story name and a chapter number through ApplyStorystateUpdate.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public abstract class AStoryStateControlledComponent : MonoBehaviour
    {
        public abstract void ApplyStorystateUpdate(string story, int currentChapter);

    }
}
