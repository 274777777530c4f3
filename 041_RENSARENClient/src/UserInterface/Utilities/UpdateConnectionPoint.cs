/*
 * Each frame places this point at its anchor's screen position. Unless IgnoreLayoutAdjustment is
 * set, it then pushes itself away when it would overlap the first point under its grandparent that
 * does have the flag set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class UpdateConnectionPoint : MonoBehaviour
  {
    private float mDiameter;
    private UnityEngine.UI.Image mImage;
    public Transform Anchor;
    public bool IgnoreLayoutAdjustment;

    private void Awake()
    {
      mImage = GetComponent<UnityEngine.UI.Image>();
      // The diameter is read from the width only once, here, so later size changes are not seen.
      mDiameter = GetComponent<RectTransform>().sizeDelta.x;
    }

    private void Update()
    {
      if (Anchor == null)
        return;

      var position = Camera.main.WorldToScreenPoint(Anchor.position);
      transform.position = position;

      if (!IgnoreLayoutAdjustment)
      {
        var other =
          transform.parent.parent.GetComponentsInChildren<UpdateConnectionPoint>()
            .FirstOrDefault(c => c.IgnoreLayoutAdjustment);

        var myIndex = transform.parent.GetSiblingIndex();
        if (other != null)
        {
          var distance = Vector3.Distance(other.transform.position, transform.position);
          if (mDiameter > distance)
          {
            var otherIndex = other.transform.parent.GetSiblingIndex();
            // The point whose parent comes earlier among its siblings goes above the other. E.g.
            // with diameter 20 and points 8 apart, this point ends exactly 20 units above or below
            // the other one.
            var direction = myIndex < otherIndex ? Vector3.up : Vector3.down;
            transform.position = other.transform.position + direction*mDiameter;
          }
        }
      }
    }
  }
}
