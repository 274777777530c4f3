/*
 * Wraps one instance of the aiming-icon prefab and exposes its image and an anchor component, each
 * fetched by key from the instance's CodeAccess component.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
  public class AimingIconView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
  {
    private Codify.CodeAccess mCodeAccess;

    public AimingIconView(UnityEngine.GameObject instance)
    {
      // The wrapped object must carry a CodeAccess component; without one, this field holds no
      // usable component and every property getter fails.
      this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
    }

    public AimingIconView() : this(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("UI/Combat/AimingIcon"))) { }

    public UnityEngine.GameObject gameObject
    {
      get
      {
        return this.mCodeAccess.gameObject;
      }
    }

    public UnityEngine.UI.Image Image
    {
      get
      {
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Image");
      }
    }

    /// <summary>
    /// UIRectAnchorTransform comes from the Dalvevio UI namespace imported above.
    /// </summary>
    public UIRectAnchorTransform Anchor
    {
      get
      {
        // Resolved again under the key "Anchor" on each read; the result is not cached.
        return this.mCodeAccess.GetComponent<UIRectAnchorTransform>("Anchor");
      }
    }
  }
}
