/*
 * Wraps the scene-hierarchy prefab from the debug-menu resources and exposes one nested TreeNode
 * view, built once in the constructor from the "TreeNode" sub-access. The node view hands out a
 * Button, a text field, a RectTransform panel and a Toggle. Each is fetched by key from the node's
 * own CodeAccess whenever the property is read. Only a single node view is created; this class
 * makes no further nodes.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
  public class SceneHierarchyView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
  {
    private Codify.CodeAccess mCodeAccess;

    private TreeNodeView mTreeNode;

    public TreeNodeView TreeNode
    {
      get
      {
        return this.mTreeNode;
      }
    }

    public SceneHierarchyView(UnityEngine.GameObject instance)
    {
      this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
      // Must follow the CodeAccess assignment, because the sub-access is read through that field.
      this.mTreeNode = new SceneHierarchyView.TreeNodeView(this.mCodeAccess.GetSubAccess("TreeNode").gameObject);
    }

    public SceneHierarchyView() : this(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("UI/DebugMenu/SceneHierarchy"))) { }

    public UnityEngine.GameObject gameObject
    {
      get
      {
        return this.mCodeAccess.gameObject;
      }
    }

    public class TreeNodeView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public UnityEngine.UI.Button Button
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Button>("Button");
        }
      }

      public ITextMeshProUGUIAccess Text
      {
        get
        {
          return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
        }
      }

      public UnityEngine.RectTransform Panel
      {
        get
        {
          // Asks for a RectTransform rather than a UI control, so callers get the panel's layout
          // transform.
          return this.mCodeAccess.GetComponent<UnityEngine.RectTransform>("Panel");
        }
      }

      public UnityEngine.UI.Toggle Toggle
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("Toggle");
        }
      }

      public TreeNodeView(UnityEngine.GameObject instance)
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
