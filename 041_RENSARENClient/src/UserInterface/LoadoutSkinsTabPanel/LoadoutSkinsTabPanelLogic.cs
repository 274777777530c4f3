/*
 * Drives one skin tab in a loadout skin selector: a toggle showing the skin's icon. When checked,
 * it makes that skin current on its skinnable content and chooses what the shared purchase
 * selection holds. The constructor builds the element wrappers from the prefab. SetData stores the
 * skin, its owning content and the selection variable, then registers and initializes the
 * bindings. OnTabClicked runs from the toggle's value-changed binding and reads the fields SetData
 * stored, so it depends on SetData having run first.
 */
namespace RENSAREN.Client.UserInterface.LoadoutSkinsTabPanel
{
    using System.Collections.Generic;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Interfaces.ViewModels.MetaUI.Content;    
    using UnityEngine;
    using Utilities;
    using Interfaces.UserInterface.LoadoutSkinsTabPanel;

    public class LoadoutSkinsTabPanelLogic : AParsedUserInterfaceBase, ILoadoutSkinsTabPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// These three fields are set only by SetData and read by OnTabClicked and the IsOwned
        /// handler.
        /// </summary>
        private ISkinnableContentViewModel mSkinnableContentViewModel;
        private ISkinContentViewModel mSkin;
        private IObservableVariable<IContentViewModel> mSelectedPurchasableContent;

        #region UIElements

        public ILogicPanel LoadoutSkinsTabPanel { get; private set; }
        public ILogicGameObject ContentGroup { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicCheckbox Toggle { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }

        public LoadoutSkinsTabPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LoadoutSkinsTabPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each child element is listed and attached to the panel's children, while the root
            // panel is only assigned to Panel.
            LogicElementList = new List<ILogicElement>();
            LoadoutSkinsTabPanel = new LogicPanel(null, "/LoadoutSkinsTabPanel/LoadoutSkinsTabPanel");
            Panel = LoadoutSkinsTabPanel;
            ContentGroup = new LogicGameObject(LoadoutSkinsTabPanel, "/LoadoutSkinsTabPanel/ScaleGroup/SubScaleGroup/ContentGroup");
            LogicElementList.Add(ContentGroup);
            LoadoutSkinsTabPanel.Children.Add(ContentGroup);
            Icon = new LogicSimpleTexture(LoadoutSkinsTabPanel, "/LoadoutSkinsTabPanel/ScaleGroup/SubScaleGroup/ContentGroup/Icon");
            LogicElementList.Add(Icon);
            LoadoutSkinsTabPanel.Children.Add(Icon);
            Toggle = new LogicCheckbox(LoadoutSkinsTabPanel, "/LoadoutSkinsTabPanel/ScaleGroup/SubScaleGroup/Toggle");
            LogicElementList.Add(Toggle);
            LoadoutSkinsTabPanel.Children.Add(Toggle);
            IntroTween = new LogicTweener(LoadoutSkinsTabPanel, "/LoadoutSkinsTabPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutSkinsTabPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(LoadoutSkinsTabPanel, "/LoadoutSkinsTabPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutSkinsTabPanel.Children.Add(OutroTween);           
        }                        

        #endregion

        /// <summary>
        /// Only the bindings are released here, since this panel keeps no animation repository.
        /// </summary>
        public override void Dispose()
        {
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(ISkinContentViewModel skin, ISkinnableContentViewModel skinnableContentViewModel, IObservableVariable<IContentViewModel> selectedPurchasableContent)
        {
            mSelectedPurchasableContent = selectedPurchasableContent;
            mSkinnableContentViewModel = skinnableContentViewModel;
            mSkin = skin;
            // The comparison is reference equality, because both operands are interface-typed, and
            // it is evaluated once at this call. The toggle's initial state therefore reflects
            // whether this exact skin object was current when SetData ran.
            mBindings.BindOnce(skinnableContentViewModel.CurrentSkin.Value == skin, Toggle.Value());
            mBindings.BindOnce(mSkin.Icon, Icon.Texture(), Utilities.IconPathes.Button);
            mBindings.ValueChanged(Toggle, OnTabClicked);
            // The condition lambda returns the IsOwned value unchanged. The action ignores its
            // argument and makes this skin current on the owning content.
            mBindings.ConditionalBindOnValueChanged(mSkin.IsOwned, (b) => mSkinnableContentViewModel.SetCurrentSkin(mSkin), (b) => b);                                    
            mBindings.Initialize();
        }

        private void OnTabClicked(bool value)
        {
            // A false value does nothing, so only checking the toggle selects the skin.
            if(!value)
                return;
            mSkinnableContentViewModel.SetCurrentSkin(mSkin);
            // When the skin's presentation data equals the content's default skin data by ==, the
            // selection becomes the skinnable content itself rather than the skin. For example,
            // checking the default skin's tab selects the content, while checking any other skin's
            // tab selects that skin.
            if(mSkinnableContentViewModel.DefaultSkinData == mSkin.SkinPresentationData)
                mSelectedPurchasableContent.Value = mSkinnableContentViewModel;                            
            else
                mSelectedPurchasableContent.Value = mSkin;
        }
    }
}
