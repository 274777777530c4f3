using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.ResourceLoading;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TrophyPanel;
using RENSAREN.Client.Interfaces.UserInterface.TrophyScene;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.UserInterface.TrophyPanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TrophyScene
{
    /// <summary>
    /// Class TrophySceneLogic.
    /// 
    /// </summary>
    public class TrophySceneLogic : ABaseUserInterfaceScene, ITrophyScene
    {
        /// <summary>
        /// The m render texture studio
        /// </summary>
        private IRenderTextureStudio mRenderTextureStudio;
        /// <summary>
        /// Gets or sets the anchor_ center0.
        /// </summary>
        /// <value>The anchor_ center0.</value>
        public IAnchorWrapper Anchor_Center0
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets or sets the trophy panel.
        /// </summary>
        /// <value>The trophy panel.</value>
        public ITrophyPanel TrophyPanel
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the panels.
        /// </summary>
        /// <value>The panels.</value>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                // The scene has exactly one panel, so this sequence always yields a single
                // element; a null TrophyPanel would be yielded as null rather than skipped.
                yield return TrophyPanel;
            }
        }
        /// <summary>
        /// Gets the anchors.
        /// </summary>
        /// <value>The anchors.</value>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                // Only the centre anchor is exposed; any anchor added in the constructor must also
                // be yielded here to be visible through Anchors.
                yield return Anchor_Center0;
                
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TrophySceneLogic"/> class.
        /// </summary>
        /// <param name="logicRoot">The root.</param>
        public TrophySceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new TrophyPanelLogic(null))
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TrophySceneLogic"/> class.
        /// </summary>
        /// <param name="logicRoot">The root.</param>
        /// <param name="trophypanel">The trophypanel.</param>
        public TrophySceneLogic(ILogicRoot logicRoot, ITrophyPanel trophypanel) : base(logicRoot)
        {
            // Zero offsets on both vectors keep the anchor exactly on the screen centre with no
            // shift.
            Anchor_Center0 = logicRoot.CreateAnchor("Anchor_Center0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            TrophyPanel = trophypanel;
            // The panel is attached before its position is adjusted, so the depth reset below
            // applies to the panel as placed under the anchor.
            logicRoot.AttachPanelToAnchor(TrophyPanel, Anchor_Center0);
            // Only the z component is forced to 0; x and y keep whatever the panel already had, so
            // layout offsets survive while depth is flattened.
            TrophyPanel.Position = new Vector3(TrophyPanel.Position.x, TrophyPanel.Position.y, 0);

            InitializeLogic();
        }

        /// <summary>
        /// Initializes the logic.
        /// </summary>
        private void InitializeLogic()
        {
        }
        #region Implementation of IDynamicWindowScene

        /// <summary>
        /// Initializes the panels with the given data.
        /// </summary>
        /// <param name="triggerableElement">The triggerable element.</param>
        /// <param name="content">The content.</param>
        /// <param name="uiContext">The UI context.</param>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
            // A direct cast, so content that is not a TrophyData throws InvalidCastException here,
            // before the studio is created or the panel touched.
            TrophyData trophyData = (TrophyData) content;

            // Each call builds a new studio without disposing a previous one; LoadTrophy is passed
            // as a callback, so the model is instantiated when the studio asks for it.
            mRenderTextureStudio = new RenderTextureStudio(UnityResources.Instance, () => LoadTrophy(), "RenderTextureStudios/TrophyStudio");
            TrophyPanel.SetData(trophyData, triggerableElement, uiContext);
        }
        /// <summary>
        /// Loads the trophy.
        /// </summary>
        /// <returns>GameObject.</returns>
        private static GameObject LoadTrophy()
        {
            // Instantiate copies the loaded prefab, so each call yields a separate scene object
            // rather than the shared asset.
            return GameObject.Instantiate(UnityResources.Instance.Load<GameObject>("GUI/Prefabs/Trophy_04"));
        }
        #endregion

        public override void Dispose()
        {
            // The studio exists only after SetData, so the null check covers scenes disposed
            // without data; clearing the field makes a second Dispose a no-op.
            if (mRenderTextureStudio != null)
            {
                mRenderTextureStudio.Dispose();
                mRenderTextureStudio = null;
            }

            // Base disposal runs last, after the studio is released.
            base.Dispose();
        }

        
    }
}
