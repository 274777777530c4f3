/*
 * Each frame stretches this RectTransform from its own position toward the anchor and turns it to
 * face the anchor. Nothing changes while the anchor is null.
 */
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class UpdateConnectionLine : MonoBehaviour
  {
    public float LineWidth = 3f;
    public RectTransform Anchor;
    public float EndOffset;
    private RectTransform mRectTransform;

    private void Awake()
    {
      mRectTransform = GetComponent<RectTransform>();
    }

    private void Update()
    {
      if (Anchor == null)
        return;

      var direction = Anchor.position - transform.position;
      mRectTransform.sizeDelta = new Vector2(direction.magnitude + EndOffset, LineWidth);
      // E.g. direction (3,4) gives a length of 5 plus EndOffset and an angle of about 53 degrees
      // about Z.
      var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
      mRectTransform.rotation = Quaternion.Euler(0, 0, angle);
    }
  }
}
