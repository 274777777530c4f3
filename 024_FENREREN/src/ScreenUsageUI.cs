/*
 * Shows how much of the screen an object's renderer covers. Its world bounds are projected to a
 * screen rectangle, and the rectangle's area is turned into a whole percentage; both are drawn
 * through the immediate-mode GUI. Start computes an unclamped rectangle once. OnGUI then replaces
 * it with a screen-clamped one, at most once per UpdateIntervall seconds, while the renderer
 * exists and is enabled.
 */
using UnityEngine;

public class ScreenUsageUI : MonoBehaviour {
    // Use this for initialization
    private void Start () {
        Size = BoundsToScreenRect(renderer.bounds);
    }

    private void OnGUI()
    {

        // timer starts at 0, so the first qualifying OnGUI call measures at once; until then
        // screenPerc is null and the label reads just "%".
        if (renderer != null && renderer.enabled && Time.time >= timer)
        {
            Size = ClampedBoundsToScreenRect(renderer.bounds);

            // Area ratio as a percentage, floored: a 192 by 108 rectangle on a 1920 by 1080 screen
            // gives 1.
            screenPerc = Mathf.Floor(Mathf.Clamp(((Size.width * Size.height) / (Screen.width * Screen.height)) * 100, 0, 100)).ToString();

            timer = Time.time + UpdateIntervall;
        }

        GUI.Label(new Rect(20, 0, 60, 20), screenPerc + "%");

        // The red tint applies to the frame drawn next.
        GUI.color = Color.red;

        // Draws the frame texture stretched over the last measured rectangle, which persists
        // between updates.
        GUI.DrawTexture(Size, Frame);
    }

    public Texture2D Frame;
    public Rect Size;
    private string screenPerc;
    private float timer;
    public float UpdateIntervall;

    /// <summary>
    /// Projects all eight corners of the bounds with the main camera and takes their screen-space
    /// extremes, so the rectangle can extend past the screen edges.
    /// </summary>
    public Rect BoundsToScreenRect( Bounds bounds )
    {
        // Get mesh origin and farthest extent (this works best with simple convex meshes)
        Vector3 origin = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent2 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));
        Vector3 extent3 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));

        Vector3 extent4 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent5 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent6 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));
        Vector3 extent7 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));

        float[] screenx = new float[] { origin.x, extent.x, extent2.x, extent3.x, extent4.x, extent5.x, extent6.x, extent7.x };
        float[] screeny = new float[] { origin.y, extent.y, extent2.y, extent3.y, extent4.y, extent5.y, extent6.y, extent7.y };

        float minx = Mathf.Min(screenx);
        float maxx = Mathf.Max(screenx);
        // Screen points measure y from the bottom and GUI rectangles from the top, so y is
        // flipped; miny thus holds the lower GUI edge and maxy the upper. With height 600 and
        // screen y from 100 to 300, miny is 500 and maxy 300, giving y 300 and height 200.
        float miny = Screen.height - Mathf.Min(screeny);
        float maxy = Screen.height - Mathf.Max(screeny);

        return new Rect( minx, maxy, maxx - minx, miny - maxy );
    }

    /// <summary>
    /// Same corner projection as BoundsToScreenRect, but each extreme is clamped to the screen, so
    /// parts off screen don't count toward the area.
    /// </summary>
    public Rect ClampedBoundsToScreenRect(Bounds bounds)
    {
        // Get mesh origin and farthest extent (this works best with simple convex meshes)
        Vector3 origin = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent2 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));
        Vector3 extent3 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y + bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));

        Vector3 extent4 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent5 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z + bounds.size.z / 2));
        Vector3 extent6 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x + bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));
        Vector3 extent7 = Camera.main.WorldToScreenPoint(new Vector3(bounds.center.x - bounds.size.x / 2, bounds.center.y - bounds.size.y / 2, bounds.center.z - bounds.size.z / 2));

        float[] screenx = new float[] { origin.x, extent.x, extent2.x, extent3.x, extent4.x, extent5.x, extent6.x, extent7.x };
        float[] screeny = new float[] { origin.y, extent.y, extent2.y, extent3.y, extent4.y, extent5.y, extent6.y, extent7.y };

        float minx = Mathf.Clamp(Mathf.Min(screenx), 0, Screen.width);
        float maxx = Mathf.Clamp(Mathf.Max(screenx), 0, Screen.width);
        float miny = Mathf.Clamp(Screen.height - Mathf.Min(screeny), 0, Screen.height);
        float maxy = Mathf.Clamp(Screen.height - Mathf.Max(screeny), 0, Screen.height);

        return new Rect(minx, maxy, maxx - minx, miny - maxy);
    }
}
