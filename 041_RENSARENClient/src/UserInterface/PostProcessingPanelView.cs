/*
 * Wraps the debug-menu post-processing panel prefab as a tree of typed views. The constructor
 * builds one nested view per entry, and the antialiasing and ambient-occlusion entries build their
 * own slider panels in turn, so the whole tree exists once the root is made. Each nested view is
 * built from the GameObject of a named sub-access and then finds its own CodeAccess on that
 * object. Toggles, dropdowns, sliders and text fields are fetched by key each time a property is
 * read. The views only hand out controls and read or apply no setting themselves.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Dalvevio.Unity.ThirdPartyIntegration;

namespace RENSAREN.Client.UserInterface
{
  public class PostProcessingPanelView : Codify.ICodifiedGameObject, Codify.ICodifiedPrefab
  {
    private Codify.CodeAccess mCodeAccess;

    /// <summary>
    /// Nested views live in fields filled once by the constructor, so each entry property returns
    /// the same instance on every read.
    /// </summary>
    private DebugViewEntryView mDebugViewEntry;

    private AmbientOcclusionEntryView mAmbientOcclusionEntry;

    private AntialiasingEntryView mAntialiasingEntry;

    private ScreenSpaceReflectionEntryView mScreenSpaceReflectionEntry;

    private DepthOfFieldEntryView mDepthOfFieldEntry;

    private UserLutEntryView mUserLutEntry;

    private VignetteEntryView mVignetteEntry;

    private SSAOProEntryView mSSAOProEntry;

    private IKEntryView mIKEntry;

    public PostProcessingPanelView(UnityEngine.GameObject instance)
    {
      // Assigned before the nine sub-view constructions below, all of which read sub-accesses
      // through this field.
      this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
      // Each key must name a sub-access in the prefab's CodeAccess. Only that sub-access's
      // GameObject is passed on, and the nested view then finds the CodeAccess on it by itself.
      this.mDebugViewEntry = new PostProcessingPanelView.DebugViewEntryView(this.mCodeAccess.GetSubAccess("DebugViewEntry").gameObject);
      this.mAmbientOcclusionEntry = new PostProcessingPanelView.AmbientOcclusionEntryView(this.mCodeAccess.GetSubAccess("AmbientOcclusionEntry").gameObject);
      this.mAntialiasingEntry = new PostProcessingPanelView.AntialiasingEntryView(this.mCodeAccess.GetSubAccess("AntialiasingEntry").gameObject);
      this.mScreenSpaceReflectionEntry = new PostProcessingPanelView.ScreenSpaceReflectionEntryView(this.mCodeAccess.GetSubAccess("ScreenSpaceReflectionEntry").gameObject);
      this.mDepthOfFieldEntry = new PostProcessingPanelView.DepthOfFieldEntryView(this.mCodeAccess.GetSubAccess("DepthOfFieldEntry").gameObject);
      this.mUserLutEntry = new PostProcessingPanelView.UserLutEntryView(this.mCodeAccess.GetSubAccess("UserLutEntry").gameObject);
      this.mVignetteEntry = new PostProcessingPanelView.VignetteEntryView(this.mCodeAccess.GetSubAccess("VignetteEntry").gameObject);
      this.mSSAOProEntry = new PostProcessingPanelView.SSAOProEntryView(this.mCodeAccess.GetSubAccess("SSAOProEntry").gameObject);
      // The order of these constructions does not matter, since none reads another's field; only
      // the assignment above must come before them.
      this.mIKEntry = new PostProcessingPanelView.IKEntryView(this.mCodeAccess.GetSubAccess("IKEntry").gameObject);
    }

    /// <summary>
    /// Loads the panel prefab from resources and instantiates a new root-level copy. It then chains
    /// to the GameObject constructor, so the full nested tree is built for that copy.
    /// </summary>
    public PostProcessingPanelView() : this(UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.Resources.Load<UnityEngine.GameObject>("UI/DebugMenu/PostProcessingPanel"))) { }

    public UnityEngine.GameObject gameObject
    {
      get
      {
        // The CodeAccess was taken from the wrapped instance, so this returns that instance.
        return this.mCodeAccess.gameObject;
      }
    }

    public PostProcessingPanelView.DebugViewEntryView DebugViewEntry
    {
      get
      {
        // Returns the cached sub-view; no lookup happens here, unlike the control getters inside
        // it.
        return this.mDebugViewEntry;
      }
    }

    public PostProcessingPanelView.AmbientOcclusionEntryView AmbientOcclusionEntry
    {
      get
      {
        return this.mAmbientOcclusionEntry;
      }
    }

    public PostProcessingPanelView.AntialiasingEntryView AntialiasingEntry
    {
      get
      {
        return this.mAntialiasingEntry;
      }
    }

    public PostProcessingPanelView.ScreenSpaceReflectionEntryView ScreenSpaceReflectionEntry
    {
      get
      {
        return this.mScreenSpaceReflectionEntry;
      }
    }

    public PostProcessingPanelView.DepthOfFieldEntryView DepthOfFieldEntry
    {
      get
      {
        return this.mDepthOfFieldEntry;
      }
    }

    public PostProcessingPanelView.UserLutEntryView UserLutEntry
    {
      get
      {
        return this.mUserLutEntry;
      }
    }

    public PostProcessingPanelView.VignetteEntryView VignetteEntry
    {
      get
      {
        return this.mVignetteEntry;
      }
    }

    public PostProcessingPanelView.SSAOProEntryView SSAOProEntry
    {
      get
      {
        return this.mSSAOProEntry;
      }
    }

    public PostProcessingPanelView.IKEntryView IKEntry
    {
      get
      {
        return this.mIKEntry;
      }
    }

    /// <summary>
    /// Holds one Dropdown; its value is the index of the selected option, and what each option
    /// means is set outside this view.
    /// </summary>
    public class DebugViewEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public DebugViewEntryView(UnityEngine.GameObject instance)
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

      public UnityEngine.UI.Dropdown Dropdown
      {
        get
        {
          // For example, with three options a value of 0 selects the first and 2 the last; the
          // getter returns the Dropdown, not that index.
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Dropdown>("Dropdown");
        }
      }
    }

    /// <summary>
    /// Groups five toggles with two slider panels; the panels are created once in the constructor,
    /// while the toggles are looked up on each read.
    /// </summary>
    public class AmbientOcclusionEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      private IntensityPanelView mIntensityPanel;

      private RadiusPanelView mRadiusPanel;

      public AmbientOcclusionEntryView(UnityEngine.GameObject instance)
      {
        // Must come first, because both panel constructions below read sub-accesses through it.
        this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
        // The two panels share one shape, a Slider plus a text field, and differ only in the
        // sub-access key they are built from.
        this.mIntensityPanel = new PostProcessingPanelView.AmbientOcclusionEntryView.IntensityPanelView(this.mCodeAccess.GetSubAccess("IntensityPanel").gameObject);
        this.mRadiusPanel = new PostProcessingPanelView.AmbientOcclusionEntryView.RadiusPanelView(this.mCodeAccess.GetSubAccess("RadiusPanel").gameObject);
      }

      /// <summary>
      /// Gives the entry's own root object, the one supplied by the panel constructor.
      /// </summary>
      public UnityEngine.GameObject gameObject
      {
        get
        {
          return this.mCodeAccess.gameObject;
        }
      }

      public UnityEngine.UI.Toggle AmbientOcclusion
      {
        get
        {
          // Returns the Toggle itself; reading its isOn state or subscribing to onValueChanged is
          // left to the caller.
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("AmbientOcclusion");
        }
      }

      public UnityEngine.UI.Toggle Downsampling
      {
        get
        {
          // The toggles are independent of each other here; the view enforces no rule such as one
          // implying another.
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("Downsampling");
        }
      }

      public UnityEngine.UI.Toggle ForceForwardCompability
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("ForceForwardCompability");
        }
      }

      public UnityEngine.UI.Toggle HighPrecision
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("HighPrecision");
        }
      }

      public UnityEngine.UI.Toggle AmbientOnly
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("AmbientOnly");
        }
      }

      public PostProcessingPanelView.AmbientOcclusionEntryView.IntensityPanelView IntensityPanel
      {
        get
        {
          return this.mIntensityPanel;
        }
      }

      public PostProcessingPanelView.AmbientOcclusionEntryView.RadiusPanelView RadiusPanel
      {
        get
        {
          return this.mRadiusPanel;
        }
      }

      /// <summary>
      /// Pairs a slider with a text field; nothing here copies the slider's value into the text, so
      /// callers keep the two in step.
      /// </summary>
      public class IntensityPanelView : Codify.ICodifiedGameObject
      {
        private Codify.CodeAccess mCodeAccess;

        public IntensityPanelView(UnityEngine.GameObject instance)
        {
          // The GameObject comes from the parent entry's "IntensityPanel" sub-access and must
          // itself carry a CodeAccess.
          this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
        }

        public UnityEngine.GameObject gameObject
        {
          get
          {
            return this.mCodeAccess.gameObject;
          }
        }

        public UnityEngine.UI.Slider Slider
        {
          get
          {
            // The Slider keeps its value within minValue and maxValue, which are set on the
            // component rather than here; with 0 and 1, assigning 1.5 leaves 1.
            return this.mCodeAccess.GetComponent<UnityEngine.UI.Slider>("Slider");
          }
        }

        public ITextMeshProUGUIAccess Text
        {
          get
          {
            // The text field is reached through the ITextMeshProUGUIAccess interface rather than
            // through a concrete component type.
            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
          }
        }
      }

      /// <summary>
      /// Has the same parts as the intensity panel but is built from the "RadiusPanel" sub-access.
      /// </summary>
      public class RadiusPanelView : Codify.ICodifiedGameObject
      {
        private Codify.CodeAccess mCodeAccess;

        public RadiusPanelView(UnityEngine.GameObject instance)
        {
          // Its GameObject comes from the "RadiusPanel" sub-access, which must carry its own
          // CodeAccess.
          this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
        }

        public UnityEngine.GameObject gameObject
        {
          get
          {
            return this.mCodeAccess.gameObject;
          }
        }

        public UnityEngine.UI.Slider Slider
        {
          get
          {
            return this.mCodeAccess.GetComponent<UnityEngine.UI.Slider>("Slider");
          }
        }

        public ITextMeshProUGUIAccess Text
        {
          get
          {
            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
          }
        }
      }
    }

    /// <summary>
    /// Combines an on/off Toggle, two Dropdowns and four slider panels, each panel built once from
    /// its own sub-access in the constructor.
    /// </summary>
    public class AntialiasingEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      private SpreadPanelView mSpreadPanel;

      private StationaryPanelView mStationaryPanel;

      private MotionPanelView mMotionPanel;

      private SharpenPanelView mSharpenPanel;

      public AntialiasingEntryView(UnityEngine.GameObject instance)
      {
        // Set before the four panel constructions, which all depend on it.
        this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
        this.mSpreadPanel = new PostProcessingPanelView.AntialiasingEntryView.SpreadPanelView(this.mCodeAccess.GetSubAccess("SpreadPanel").gameObject);
        this.mStationaryPanel = new PostProcessingPanelView.AntialiasingEntryView.StationaryPanelView(this.mCodeAccess.GetSubAccess("StationaryPanel").gameObject);
        this.mMotionPanel = new PostProcessingPanelView.AntialiasingEntryView.MotionPanelView(this.mCodeAccess.GetSubAccess("MotionPanel").gameObject);
        this.mSharpenPanel = new PostProcessingPanelView.AntialiasingEntryView.SharpenPanelView(this.mCodeAccess.GetSubAccess("SharpenPanel").gameObject);
      }

      public UnityEngine.GameObject gameObject
      {
        get
        {
          return this.mCodeAccess.gameObject;
        }
      }

      public UnityEngine.UI.Toggle Antialiasing
      {
        get
        {
          // The on/off Toggle is separate from the panels; the view does not show or hide them
          // when it changes.
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("Antialiasing");
        }
      }

      public UnityEngine.UI.Dropdown Method
      {
        get
        {
          // Method and Preset are separate Dropdowns; this view ties neither value to the other
          // nor to the panels below.
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Dropdown>("Method");
        }
      }

      /// <summary>
      /// Like Method, returns the Dropdown; its selected index is the Dropdown's value.
      /// </summary>
      public UnityEngine.UI.Dropdown Preset
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Dropdown>("Preset");
        }
      }

      /// <summary>
      /// Cached like the other three panels, so reading it repeats no lookup.
      /// </summary>
      public PostProcessingPanelView.AntialiasingEntryView.SpreadPanelView SpreadPanel
      {
        get
        {
          return this.mSpreadPanel;
        }
      }

      public PostProcessingPanelView.AntialiasingEntryView.StationaryPanelView StationaryPanel
      {
        get
        {
          return this.mStationaryPanel;
        }
      }

      public PostProcessingPanelView.AntialiasingEntryView.MotionPanelView MotionPanel
      {
        get
        {
          return this.mMotionPanel;
        }
      }

      public PostProcessingPanelView.AntialiasingEntryView.SharpenPanelView SharpenPanel
      {
        get
        {
          return this.mSharpenPanel;
        }
      }

      /// <summary>
      /// First of four slider-and-text panels in this entry that have identical members; they
      /// differ only in the sub-access that supplies their GameObject.
      /// </summary>
      public class SpreadPanelView : Codify.ICodifiedGameObject
      {
        private Codify.CodeAccess mCodeAccess;

        public SpreadPanelView(UnityEngine.GameObject instance)
        {
          // Receives the GameObject of the "SpreadPanel" sub-access and finds its CodeAccess
          // there.
          this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
        }

        public UnityEngine.GameObject gameObject
        {
          get
          {
            return this.mCodeAccess.gameObject;
          }
        }

        public UnityEngine.UI.Slider Slider
        {
          get
          {
            // Each read repeats the lookup through CodeAccess, so a caller that uses the slider
            // often may hold on to the returned component.
            return this.mCodeAccess.GetComponent<UnityEngine.UI.Slider>("Slider");
          }
        }

        public ITextMeshProUGUIAccess Text
        {
          get
          {
            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
          }
        }
      }

      /// <summary>
      /// Built from the "StationaryPanel" sub-access, with the same parts as the spread panel.
      /// </summary>
      public class StationaryPanelView : Codify.ICodifiedGameObject
      {
        private Codify.CodeAccess mCodeAccess;

        public StationaryPanelView(UnityEngine.GameObject instance)
        {
          // Gets its CodeAccess from the "StationaryPanel" sub-access object handed in by the
          // entry.
          this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
        }

        public UnityEngine.GameObject gameObject
        {
          get
          {
            return this.mCodeAccess.gameObject;
          }
        }

        public UnityEngine.UI.Slider Slider
        {
          get
          {
            return this.mCodeAccess.GetComponent<UnityEngine.UI.Slider>("Slider");
          }
        }

        public ITextMeshProUGUIAccess Text
        {
          get
          {
            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
          }
        }
      }

      /// <summary>
      /// Built from the "MotionPanel" sub-access, with the same Slider and text pair.
      /// </summary>
      public class MotionPanelView : Codify.ICodifiedGameObject
      {
        private Codify.CodeAccess mCodeAccess;

        public MotionPanelView(UnityEngine.GameObject instance)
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

        public UnityEngine.UI.Slider Slider
        {
          get
          {
            return this.mCodeAccess.GetComponent<UnityEngine.UI.Slider>("Slider");
          }
        }

        public ITextMeshProUGUIAccess Text
        {
          get
          {
            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
          }
        }
      }

      /// <summary>
      /// Last of the four panels, built from the "SharpenPanel" sub-access.
      /// </summary>
      public class SharpenPanelView : Codify.ICodifiedGameObject
      {
        private Codify.CodeAccess mCodeAccess;

        public SharpenPanelView(UnityEngine.GameObject instance)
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

        public UnityEngine.UI.Slider Slider
        {
          get
          {
            return this.mCodeAccess.GetComponent<UnityEngine.UI.Slider>("Slider");
          }
        }

        public ITextMeshProUGUIAccess Text
        {
          get
          {
            return this.mCodeAccess.GetComponent<ITextMeshProUGUIAccess>("Text");
          }
        }
      }
    }

    /// <summary>
    /// This entry and the five after it each wrap a single Toggle, fetched under a key equal to the
    /// property's name, with no sub-panels.
    /// </summary>
    public class ScreenSpaceReflectionEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public ScreenSpaceReflectionEntryView(UnityEngine.GameObject instance)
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

      public UnityEngine.UI.Toggle ScreenSpaceReflection
      {
        get
        {
          // Fetched under the key "ScreenSpaceReflection" whenever it is read.
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("ScreenSpaceReflection");
        }
      }
    }

    /// <summary>
    /// Like the reflection entry, it exposes one Toggle and its root GameObject.
    /// </summary>
    public class DepthOfFieldEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public DepthOfFieldEntryView(UnityEngine.GameObject instance)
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

      public UnityEngine.UI.Toggle DepthOfField
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("DepthOfField");
        }
      }
    }

    /// <summary>
    /// One Toggle under the key "UserLut"; what it controls is decided by callers.
    /// </summary>
    public class UserLutEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public UserLutEntryView(UnityEngine.GameObject instance)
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

      public UnityEngine.UI.Toggle UserLut
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("UserLut");
        }
      }
    }

    /// <summary>
    /// Wraps a single Toggle under the key "Vignette".
    /// </summary>
    public class VignetteEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public VignetteEntryView(UnityEngine.GameObject instance)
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

      public UnityEngine.UI.Toggle Vignette
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("Vignette");
        }
      }
    }

    /// <summary>
    /// Single-toggle entry whose key repeats the property name exactly.
    /// </summary>
    public class SSAOProEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public SSAOProEntryView(UnityEngine.GameObject instance)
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

      public UnityEngine.UI.Toggle SSAOPro
      {
        get
        {
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("SSAOPro");
        }
      }
    }

    /// <summary>
    /// Last of the nine entries that the panel constructor builds; it too wraps one Toggle.
    /// </summary>
    public class IKEntryView : Codify.ICodifiedGameObject
    {
      private Codify.CodeAccess mCodeAccess;

      public IKEntryView(UnityEngine.GameObject instance)
      {
        // Finds the CodeAccess on the GameObject taken from the "IKEntry" sub-access.
        this.mCodeAccess = instance.GetComponent<Codify.CodeAccess>();
      }

      public UnityEngine.GameObject gameObject
      {
        get
        {
          return this.mCodeAccess.gameObject;
        }
      }

      public UnityEngine.UI.Toggle IK
      {
        get
        {
          // Looked up by key on every read, like the other toggle getters.
          return this.mCodeAccess.GetComponent<UnityEngine.UI.Toggle>("IK");
        }
      }
    }
  }
}
