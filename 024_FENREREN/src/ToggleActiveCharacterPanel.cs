/*
 * Moves each configured panel between a contracted and an expanded anchor by reparenting it and
 * zeroing its local position. A mouse release on the object flips IsExpanded. In edit mode, OnGUI
 * notices inspector changes by comparing against mPreviousState, so the layout follows the
 * checkbox without entering play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ToggleActiveCharacterPanel : MonoBehaviour {

    public Panels[] TogglePanels;
    public bool IsExpanded;
    private bool mPreviousState;

    [System.Serializable]
    public class Panels
    {
        public Transform Panel;
        public Transform Contracted;
        public Transform Expanded;
    }

    private void Start()
    {
        mPreviousState = IsExpanded;

        ToggleAllPanels();
    }

    private void OnMouseUp()
    {
        IsExpanded = !IsExpanded;
        ToggleAllPanels();

        mPreviousState = IsExpanded;
    }

    private void OnGUI()
    {
        if (!Application.isPlaying && mPreviousState != IsExpanded)
        {
            ToggleAllPanels();
            mPreviousState = IsExpanded;
        }
    }

    private void ToggleAllPanels()
    {
        foreach (Panels panel in TogglePanels)
        {
            // Stops at the first entry with a missing reference, leaving that entry and every
            // later one where they are.
            if (panel.Panel != null && panel.Contracted != null && panel.Expanded != null)
            {
                ToggleCurrentPanel(panel);
            }
            else
            {
                return;
            }
        }
    }

    private void ToggleCurrentPanel(Panels p)
    {
        if (IsExpanded)
        {
            p.Panel.parent = p.Expanded;
        }
        else
        {
            p.Panel.parent = p.Contracted;
        }

        // Puts the panel exactly on its new anchor.
        p.Panel.localPosition = Vector3.zero;
    }

}
