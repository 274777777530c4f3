/*
 * Wraps one affliction-entry panel, created from the UI/Items resource prefab when no instance is
 * given. It exposes the panel's icon, its name text, a UIEventHandlers component and a looping
 * colour tween. All of them are fetched by string key from the instance's CodeAccess component on
 * each read.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;

namespace RENSAREN.Client.UserInterface
{
  public class CharacterAfflictionEntryPanelView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
  {
    private Codify.CodeAccess mCodeAccess;

    public CharacterAfflictionEntryPanelView(UnityEngine.GameObject instance)
    {
      this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
    }

    public CharacterAfflictionEntryPanelView() : this(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("UI/Items/CharacterAfflictionEntryPanel"))) { }

    public UnityEngine.GameObject gameObject
    {
      get
      {
        return this.mCodeAccess.gameObject;
      }
    }

    public UnityEngine.UI.Image Icon
    {
      get
      {
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("Icon");
      }
    }

    public UIEventHandlers UIEventHandlers
    {
      get
      {
        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
      }
    }

    public ITextMeshProUGUIAccess Name
    {
      get
      {
        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
      }
    }

    public LoopColorTextTween Blink
    {
      get
      {
        // Returns the LoopColorTextTween found under "Blink"; the getter only finds it and leaves
        // starting or stopping the tween to callers.
        return this.mCodeAccess.GetComponent<LoopColorTextTween>("Blink");
      }
    }
  }
}
