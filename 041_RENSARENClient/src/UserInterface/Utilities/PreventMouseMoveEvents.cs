/*
 * An invisible Graphic: its mesh is always empty and dirty calls trigger no rebuild, while UI
 * raycasts can still hit it.
 */
using UnityEngine.UI;

namespace RENSAREN.Client.UserInterface.Utilities
{
  public class PreventMouseMoveEvents : Graphic
  {
    public override void SetMaterialDirty()
    {
    }

    public override void SetVerticesDirty()
    {
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
      vh.Clear();
    }
  }
}
