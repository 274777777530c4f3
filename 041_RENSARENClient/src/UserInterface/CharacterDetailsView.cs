/*
 * Wraps the character-details prefab from the main-menu resources. Leaf parts, such as the health
 * images and the name, description and health texts, are fetched by key from the root CodeAccess
 * on every read. The two nested groups are built once in the constructor from sub-accesses and
 * then returned as the same objects each time. Each nested view finds its own CodeAccess on the
 * GameObject behind its sub-access, so the prefab must carry a CodeAccess under each group key.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
  public class CharacterDetailsView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
  {
    private Codify.CodeAccess mCodeAccess;

    private PercsGroupView mPercsGroup;

    private EntryGroupView mEntryGroup;

    public CharacterDetailsView(UnityEngine.GameObject instance)
    {
      // Assigned first because both sub-view constructions below read sub-accesses through this
      // field.
      this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
      // GetSubAccess yields an object whose gameObject is handed to the nested view, which then
      // fetches the CodeAccess on that object by itself.
      this.mPercsGroup = new CharacterDetailsView.PercsGroupView(this.mCodeAccess.GetSubAccess("PercsGroup").gameObject);
      this.mEntryGroup = new CharacterDetailsView.EntryGroupView(this.mCodeAccess.GetSubAccess("EntryGroup").gameObject);
    }

    public CharacterDetailsView() : this(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("UI/MainMenu/CharacterDetails"))) { }

    public UnityEngine.GameObject gameObject
    {
      get
      {
        return this.mCodeAccess.gameObject;
      }
    }

    public UnityEngine.UI.Image PersonalHealthMax
    {
      get
      {
        // Paired with CurrentHealth; the getters only return the two images, and how they are
        // filled or sized is left to callers.
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("PersonalHealthMax");
      }
    }

    public UnityEngine.UI.Image CurrentHealth
    {
      get
      {
        return this.mCodeAccess.GetComponent<UnityEngine.UI.Image>("CurrentHealth");
      }
    }

    public ITextMeshProUGUIAccess HealthText
    {
      get
      {
        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("HealthText");
      }
    }

    public ITextMeshProUGUIAccess Name
    {
      get
      {
        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Name");
      }
    }

    public ITextMeshProUGUIAccess Description
    {
      get
      {
        return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Description");
      }
    }

    public PercsGroupView PercsGroup
    {
      get
      {
        return this.mPercsGroup;
      }
    }

    public EntryGroupView EntryGroup
    {
      get
      {
        return this.mEntryGroup;
      }
    }

    /// <summary>
    /// Exposes nothing but its root GameObject.
    /// </summary>
    public class PercsGroupView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public PercsGroupView(UnityEngine.GameObject instance)
      {
        this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
      }

      public UnityEngine.GameObject gameObject
      {
        get
        {
          return this.mCodeAccess.gameObject;
        }
      }
    }

    public class EntryGroupView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public EntryGroupView(UnityEngine.GameObject instance)
      {
        this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
      }

      public UnityEngine.GameObject gameObject
      {
        get
        {
          return this.mCodeAccess.gameObject;
        }
      }
    }
  }
}
