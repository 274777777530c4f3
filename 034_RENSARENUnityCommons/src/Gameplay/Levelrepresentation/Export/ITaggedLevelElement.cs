/*
 * A level element whose tags are given as a list of strings.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export {
    public interface ITaggedLevelElement {
        List<string> TagsAsStrings { get; }
    }
}
