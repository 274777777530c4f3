/*
 * Keeps only the direct child whose name equals stateName active, so a name matching no child
 * deactivates them all.
 */
using RENSAREN.UnityCommons.UniqueComponentIdentifiers;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class SetChildGameobjectsState : AIdentifiableComponent
    {
        public void SetState(string stateName)
        {
            // Enumerating a Transform yields its direct children as object, hence the cast.
            foreach (var child in transform)
            {
                var childTransform = (UnityEngine.Transform)child;
                childTransform.gameObject.SetActive(childTransform.name == stateName);
            }
        }
    }
}
