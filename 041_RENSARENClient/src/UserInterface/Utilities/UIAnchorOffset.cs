/*
 * Each frame keeps this RectTransform at the anchor's screen position plus Offset, using the main
 * camera. It moves to the origin when there is no anchor.
 */
using UnityEngine;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class UIAnchorOffset : MonoBehaviour
  {
    public float MinDelta = 5f;
    public Transform Anchor;
    private RectTransform mRectTransform;
    public Vector2 Offset;

    private void Awake()
    {
      mRectTransform = gameObject.GetComponent<RectTransform>();
    }

    private void Update()
    {
      if (Anchor != null)
      {
        var wantedPos = Camera.main.WorldToScreenPoint(Anchor.position);
        // A gap of up to MinDelta leaves the position as it is.
        if (Vector3.Distance(wantedPos, mRectTransform.position) > MinDelta)
          mRectTransform.position = new Vector3(wantedPos.x + Offset.x, wantedPos.y + Offset.y);
      }
      else
      {
        mRectTransform.position = Vector3.zero;
      }
    }
  }
}
