/*
 * Marks the top object of an interactive object; the exporter finds every active one and exports
 * it.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class InteractiveObjectRoot : MonoBehaviour
    {
        /// <summary>
        /// Entity template id, used as TemplateId and to look up the template.
        /// </summary>
        [UsedImplicitly]
        public int Template;
    }
}
