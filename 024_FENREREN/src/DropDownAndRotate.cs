/*
 * Plays DropDown on enable, then cross-fades into Rotate over FadingTime seconds.
 */
using UnityEngine;

public class DropDownAndRotate : MonoBehaviour {

    public float FadingTime = 0.2f;

    // Use this for initialization
    private void OnEnable() {
        animation.Play("DropDown");
        animation.CrossFade("Rotate", FadingTime);
    }
}
