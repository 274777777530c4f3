/*
 * Wraps one bark-line prefab instance, loaded from resources when built without arguments, and
 * exposes its text through the ITextMeshProUGUIAccess interface, fetched by key from CodeAccess.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
  public class BarkLineView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
  {
    private Codify.CodeAccess mCodeAccess;

    public BarkLineView(UnityEngine.GameObject instance)
    {
      this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
    }

    public BarkLineView() : this(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("UI/BarkLine"))) { }

    public UnityEngine.GameObject gameObject
    {
      get
      {
        return this.mCodeAccess.gameObject;
      }
    }

    public ITextMeshProUGUIAccess Text
    {
      get
      {
        // The prefab's CodeAccess must answer the key "Text", or this lookup finds nothing.
        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
      }
    }
  }
}
