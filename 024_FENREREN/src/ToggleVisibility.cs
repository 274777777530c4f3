/*
 * Flips the active state of each listed GameObject when Toggle is set, then clears Toggle, so it
 * works as a one-shot trigger.
 */
using UnityEngine;

public class ToggleVisibility : MonoBehaviour {

    public GameObject[] GameObjects;
    public bool Toggle;

    // Use this for initialization
    private void Start() {
        // With nothing to toggle, the component disables itself, so Update never runs.
        if (GameObjects.Length == 0)
        {
            enabled = false;
        }
    }

    // Update is called once per frame
    private void Update() {
        if (Toggle)
        {
            DoToggle();
        }
    }

    private void DoToggle()
    {
        foreach (GameObject go in GameObjects)
        {
            go.SetActive(!go.activeSelf);
        }

        Toggle = false;
    }
}
