/*
 * Drives the left speaker portrait of a conversation: a character texture inside an animated group
 * with an intro and an outro tween. The constructor creates the elements from their prefab paths
 * and registers each one in LogicElementList and under the root panel. SetData can run once for
 * each conversation entry. It first releases the previous entry's bindings and animations, then
 * builds a new animation repository and passes the texture, the tweens and the entry's left icon
 * to BindConversationCharacter. Finally it initializes both repositories. Dispose uses the same
 * teardown.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CharacterLeftPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using static RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.Wrapper;

namespace RENSAREN.Client.UserInterface.CharacterLeftPanel {
    public class CharacterLeftPanelLogic : AParsedUserInterfaceBase, ICharacterLeftPanel {
        /// <summary>
        /// The same instance is used across SetData calls: it is disposed and then filled again for
        /// each new entry.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Null until the first SetData. A new repository replaces it on each call, after the old
        /// one has been disposed.
        /// </summary>
        private AnimationRepository mAnimations;

        public ILogicPanel CharacterLeftPanel { get; private set; }
        public ILogicSimpleTexture Character { get; private set; }
        public ILogicTweener GroupIntroTween { get; private set; }
        public ILogicTweener GroupOutroTween { get; private set; }

        public CharacterLeftPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/CharacterLeftPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            CharacterLeftPanel = new LogicPanel(null, "/CharacterLeftPanel/CharacterLeftPanel");
            Panel = CharacterLeftPanel;

            Character = new LogicSimpleTexture(CharacterLeftPanel, "/CharacterLeftPanel/AnchorLeftParent/AnimationGroup/Character");
            LogicElementList.Add(Character);
            CharacterLeftPanel.Children.Add(Character);
            GroupIntroTween = new LogicTweener(CharacterLeftPanel, "/CharacterLeftPanel/AnchorLeftParent/GroupIntroTween");
            LogicElementList.Add(GroupIntroTween);
            CharacterLeftPanel.Children.Add(GroupIntroTween);
            GroupOutroTween = new LogicTweener(CharacterLeftPanel, "/CharacterLeftPanel/AnchorLeftParent/GroupOutroTween");
            LogicElementList.Add(GroupOutroTween);
            CharacterLeftPanel.Children.Add(GroupOutroTween);
        }

        public override void Dispose()
        {
            DisposeBindings();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(ConversationItem entry, IUIContext uiContext) {
            // Runs before the new repository is created, so the previous entry's animations are
            // disposed while mAnimations still points to them.
            DisposeBindings();

            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // The character, the tweens and the left speaker's icon and change flag all go to one
            // helper, which registers both the bindings and the animations.
            mBindings.BindConversationCharacter(
                mAnimations,
                CharacterLeftPanel,
                Character,
                entry.IconSpeakerLeft,
                entry.SpeakerLeftChangeWithoutFadeOut,
                GroupIntroTween,
                GroupOutroTween);

            // Bindings and animations are initialized only after the helper has registered
            // everything.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Dispose bindings
        /// </summary>
        private void DisposeBindings()
        {
            // The null check covers the first SetData and a Dispose that comes before any SetData,
            // when no repository exists yet.
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();
        }
    }
}
