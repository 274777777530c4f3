/*
 * Tilts the object to follow how the device is tilted. Each frame, the accelerometer's y reading
 * drives rotation about X, scaled by Xpower. Its negated x reading drives rotation about Y, scaled
 * by Ypower. Both are clamped and rounded to whole degrees. In the editor, the mouse position
 * stands in for the accelerometer, and OnGUI prints the raw readings and the resulting angles.
 */
using UnityEngine;

public class AccelerometerRotation : MonoBehaviour
{
    float timer = 0;
    public float Ypower = 60f;
    public float Xpower = 40f;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Lerp clamps t to 1, so once timer passes one second the angles jump straight to the
        // target each frame. For example, acceleration.y 0.5 gives 0.5 * 40 = 20 degrees about X.
        transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(Mathf.Round(Mathf.Clamp(Input.acceleration.y, -0.7f, 0.7f) * Xpower), Mathf.Round(Mathf.Clamp(-Input.acceleration.x, -0.7f, 0.7f) * Ypower), 0), timer);
        if (Application.isEditor)
        {
            // A mouse at the top edge maps to (1 - 0.5) * 2 = 1, which is clamped to 0.7 and gives
            // 0.7 * 40 = 28 degrees about X.
            transform.localEulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(Mathf.Round(Mathf.Clamp((Input.mousePosition.y / Screen.height - 0.5f) * 2, -0.7f, 0.7f) * Xpower), Mathf.Round(Mathf.Clamp((Input.mousePosition.x / Screen.width - 0.5f) * -2, -0.7f, 0.7f) * Ypower), 0), timer);
        }


    }

    void OnGUI()
    {
        if (Application.isEditor)
        {
            GUI.Label(new Rect(20, 20, 500, 500), new Vector3(Input.acceleration.y, Input.acceleration.x).ToString());
            GUI.Label(new Rect(20, 40, 500, 500), new Vector3(Mathf.Round(Input.acceleration.y), Mathf.Round(Input.acceleration.x)).ToString());
            GUI.Label(new Rect(20, 60, 500, 500), transform.eulerAngles.ToString());
        }
        else
        {
            GUI.Label(new Rect(20, 20, 500, 500), new Vector3(Input.acceleration.y, Input.acceleration.x).ToString());
            GUI.Label(new Rect(20, 40, 500, 500), new Vector3(Mathf.Round(Input.acceleration.y), Mathf.Round(Input.acceleration.x)).ToString());
            GUI.Label(new Rect(20, 60, 500, 500), transform.eulerAngles.ToString());
        }

    }
}
