/*
 * Wraps one instance of the additional-buttons combat prefab and gives typed access to its
 * end-turn and stance buttons, two stance images and a UIEventHandlers component. On every read,
 * each property asks the instance's CodeAccess component for the part under a fixed string key, so
 * the prefab must provide those keys.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Dalvevio.Unity.UnityUI;
using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
  public class AdditionalButtonsView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
  {
    private Codify.CodeAccess mCodeAccess;

    public UnityEngine.UI.Button ButtonEndTurn
    {
      get
      {
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Button>("ButtonEndTurn");
      }
    }

    public UnityEngine.UI.Image StanceStanding
    {
      get
      {
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("StanceStanding");
      }
    }

    public UnityEngine.UI.Image StanceProne
    {
      get
      {
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("StanceProne");
      }
    }

    public UIEventHandlers UIEventHandlers
    {
      get
      {
        return this.mCodeAccess.GetComponent<UIEventHandlers>("UIEventHandlers");
      }
    }

    public UnityEngine.UI.Button StanceButton
    {
      get
      {
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Button>("StanceButton");
      }
    }

    public AdditionalButtonsView(UnityEngine.GameObject instance)
    {
      this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
    }

    /// <summary>
    /// Loads the prefab by resource path and instantiates a new copy, so each call adds one more
    /// object to the scene. A wrong path makes Load return null, and Instantiate then throws.
    /// </summary>
    public AdditionalButtonsView() : this(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("UI/Combat/AdditionalButtons"))) { }

    public UnityEngine.GameObject gameObject
    {
      get
      {
        return this.mCodeAccess.gameObject;
      }
    }
  }
}
