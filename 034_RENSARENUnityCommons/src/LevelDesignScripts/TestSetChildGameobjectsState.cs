/*
 * Draws one immediate-mode button per StateNames entry. Pressing one passes that name to
 * StateController, which activates the matching child and deactivates the others.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class TestSetChildGameobjectsState : MonoBehaviour
    {
        public SetChildGameobjectsState StateController;

        [SerializeField]
        public string[] StateNames;

        void OnGUI()
        {
            GUILayout.BeginVertical();
            foreach (var name in StateNames)
            {
                if (GUILayout.Button(name))
                {
                    StateController.SetState(name);
                }
            }
            GUILayout.EndVertical();
        }

    }
}
