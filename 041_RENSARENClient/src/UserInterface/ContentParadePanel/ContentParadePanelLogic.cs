/*
 * Drives a panel of sixteen textures, each paired with an inventory item id, that animates each
 * texture according to whether its item counts as owned. An item counts as owned when it is in the
 * player's inventory or in the current rotation set. The constructor builds the texture elements
 * and InitializeLogicClass pairs them with ids; SetData must run after both, because it reads
 * mDisplayItems. SetData stores the services, computes the rotation, subscribes to inventory and
 * achievement changes, builds one staggered animation per item and then applies the current state.
 * Claiming the start-rotation achievement recomputes the rotation, and Dispose removes the
 * achievement subscription.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Shop.Shared.DataTransferObjects;
using Dalvevio.Unity;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ContentParadePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using RENSAREN.ServerClientCommons.Metagameplay;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ContentParadePanel
{
    public class ContentParadePanelLogic : AParsedUserInterfaceBase, IContentParadePanel
    {
        /// <summary>
        /// Created with the instance, so Dispose can always dispose it, even when SetData never
        /// ran.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        private DisplayItem[] mDisplayItems;
        private AnimationRepository mAnimations;
        /// <summary>
        /// Holds ids counted as owned without being in the inventory; it is filled by
        /// UpdateCurrentRotation and read by OnInventoryItemChanged.
        /// </summary>
        private HashSet<ulong> mCurrentRotation;
        /// <summary>
        /// Service id of the achievement that decides which source the rotation is read from; only
        /// claims with this id trigger a refresh.
        /// </summary>
        private long mStartRotationAchievement;
        private IAchievementServiceAdapter mAchievementServiceAdapter;
        private RotationInformationDto mRotationInformation;
        private IStaticData mStaticData;
        private IInventoryViewModel mInventoryViewModel;
        private IUIContext mUIContext;

        public ILogicPanel ContentParadePanel { get; private set; }
        public ILogicSimpleTexture Texture_Archer { get; private set; }
        public ILogicSimpleTexture Texture_Assassin { get; private set; }
        public ILogicSimpleTexture Texture_Bowman { get; private set; }
        public ILogicSimpleTexture Texture_Brawler { get; private set; }
        public ILogicSimpleTexture Texture_Butcher { get; private set; }
        public ILogicSimpleTexture Texture_CombatMedic { get; private set; }
        public ILogicSimpleTexture Texture_Hammer { get; private set; }
        public ILogicSimpleTexture Texture_MortarDwarf { get; private set; }
        public ILogicSimpleTexture Texture_Rocketess { get; private set; }
        public ILogicSimpleTexture Texture_Soldier { get; private set; }
        public ILogicSimpleTexture Texture_Spearman { get; private set; }
        public ILogicSimpleTexture Texture_Telekinetic { get; private set; }
        public ILogicSimpleTexture Texture_JapaneseSchoolgirl { get; private set; }
        public ILogicSimpleTexture Texture_KoreanMale { get; private set; }
        public ILogicSimpleTexture Texture_KoreanFemale { get; private set; }
        public ILogicSimpleTexture Texture_Einstein { get; private set; }

        public ContentParadePanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/ContentParadePanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each texture is registered twice, in LogicElementList and among the panel's children,
        /// with its path under the panel's ChampionGroup node; a new texture needs both
        /// registrations plus a DisplayItem entry.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            ContentParadePanel = new LogicPanel(null, "/ContentParadePanel/ContentParadePanel");
            // The base class's Panel refers to the same panel object that holds the textures.
            Panel = ContentParadePanel;


            Texture_Archer = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Archer");
            LogicElementList.Add(Texture_Archer);
            ContentParadePanel.Children.Add(Texture_Archer);
            Texture_Assassin = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Assassin");
            LogicElementList.Add(Texture_Assassin);
            ContentParadePanel.Children.Add(Texture_Assassin);
            Texture_Bowman = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Bowman");
            LogicElementList.Add(Texture_Bowman);
            ContentParadePanel.Children.Add(Texture_Bowman);
            Texture_Brawler = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Brawler");
            LogicElementList.Add(Texture_Brawler);
            ContentParadePanel.Children.Add(Texture_Brawler);
            Texture_Butcher = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Butcher");
            LogicElementList.Add(Texture_Butcher);
            ContentParadePanel.Children.Add(Texture_Butcher);
            Texture_CombatMedic = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_CombatMedic");
            LogicElementList.Add(Texture_CombatMedic);
            ContentParadePanel.Children.Add(Texture_CombatMedic);
            Texture_Hammer = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Hammer");
            LogicElementList.Add(Texture_Hammer);
            ContentParadePanel.Children.Add(Texture_Hammer);
            Texture_MortarDwarf = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_MortarDwarf");
            LogicElementList.Add(Texture_MortarDwarf);
            ContentParadePanel.Children.Add(Texture_MortarDwarf);
            Texture_Rocketess = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Rocketess");
            LogicElementList.Add(Texture_Rocketess);
            ContentParadePanel.Children.Add(Texture_Rocketess);
            Texture_Soldier = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Soldier");
            LogicElementList.Add(Texture_Soldier);
            ContentParadePanel.Children.Add(Texture_Soldier);
            Texture_Spearman = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Spearman");
            LogicElementList.Add(Texture_Spearman);
            ContentParadePanel.Children.Add(Texture_Spearman);
            Texture_Telekinetic = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Telekinetic");
            LogicElementList.Add(Texture_Telekinetic);
            ContentParadePanel.Children.Add(Texture_Telekinetic);
            Texture_JapaneseSchoolgirl = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_JapaneseSchoolgirl");
            LogicElementList.Add(Texture_JapaneseSchoolgirl);
            ContentParadePanel.Children.Add(Texture_JapaneseSchoolgirl);
            Texture_KoreanMale = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_KoreanMale");
            LogicElementList.Add(Texture_KoreanMale);
            ContentParadePanel.Children.Add(Texture_KoreanMale);
            Texture_KoreanFemale = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_KoreanFemale");
            LogicElementList.Add(Texture_KoreanFemale);
            ContentParadePanel.Children.Add(Texture_KoreanFemale);
            Texture_Einstein = new LogicSimpleTexture(ContentParadePanel, "/ContentParadePanel/ChampionGroup/Texture_Einstein");
            LogicElementList.Add(Texture_Einstein);
            ContentParadePanel.Children.Add(Texture_Einstein);
        }

        protected override void InitializeLogicClass()
        {
            // Array order sets the animation stagger order in SetData, so reordering entries
            // changes which texture starts animating first.
            mDisplayItems = new[]
                                {
                                    new DisplayItem(Texture_Archer, 720905),
                                    new DisplayItem(Texture_Assassin, 720909),
                                    new DisplayItem(Texture_Bowman, 720908),
                                    new DisplayItem(Texture_Brawler, 720906),
                                    new DisplayItem(Texture_Butcher, 720907),
                                    new DisplayItem(Texture_CombatMedic, 720924),
                                    new DisplayItem(Texture_Hammer, 720953),
                                    new DisplayItem(Texture_MortarDwarf, 720913),
                                    new DisplayItem(Texture_Rocketess, 720926),
                                    new DisplayItem(Texture_Soldier, 720925),
                                    new DisplayItem(Texture_Spearman, 720910),
                                    new DisplayItem(Texture_Telekinetic, 720914),
                                    new DisplayItem(Texture_JapaneseSchoolgirl, 720955),
                                    new DisplayItem(Texture_KoreanMale, 720956),
                                    new DisplayItem(Texture_KoreanFemale, 720958),
                                    new DisplayItem(Texture_Einstein, 720957)
                                };
        }

        public void SetData(IInventoryViewModel inventoryViewModel, RotationInformationDto rotationInformation, IStaticData staticData, IAchievementServiceAdapter achievementServiceAdapter, IUIContext uiContext)
        {
            mUIContext = uiContext;
            mInventoryViewModel = inventoryViewModel;
            mStaticData = staticData;
            mAchievementServiceAdapter = achievementServiceAdapter;
            mRotationInformation = rotationInformation;
            // A fresh empty set is made on each SetData, so if rotation display is disabled it
            // stays empty and only inventory ownership counts.
            mCurrentRotation = new HashSet<ulong>(new AotCompatibleComparer<ulong>());
            mStartRotationAchievement = GameDataAchievementUtility.GetEndTutorialStartRotationAchievementId(staticData);
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Runs before subscribing to achievement claims, so the initial rotation comes from
            // this call alone.
            UpdateCurrentRotation();

            mAchievementServiceAdapter.OnAchievementClaimed += OnAchievementClaimed;
            mBindings.CollectionChanged(inventoryViewModel.Items, OnInventoryItemChanged);

            // Start delays grow per item with a shrinking step: 0.5, 0.75, 0.975, 1.175, 1.35,
            // 1.5, 1.625, 1.725, 1.8, then +0.05 each, ending near 2.15 for the sixteenth item.
            float startOffset = 0.5f;
            float phase = 0.25f;

            foreach (var item in mDisplayItems)
            {
                var displayItem = item;

                // The animation is keyed to IsOwned, with the bool mapped to a direction, then
                // waits the item's delay before animating the texture's saturation and then its
                // tint through two Linear steps.
                mAnimations.TriggerOn(displayItem.IsOwned, Anim.BoolToDirection()).Wait(startOffset).Linear(Image.Saturation(displayItem.Texture), 0.01f, 1f, 1f).Linear(Image.Tinting(displayItem.Texture, new Color(1f, 0.8235294f, 0.47058824f, 1f)), 0.55f, 0f, 1f);

                startOffset += phase;
                // The step loses 0.025 per item but never drops below 0.05, so later items stay
                // evenly spaced.
                phase = Mathf.Max(0.05f, phase - 0.025f);
            }

            // Bindings and animations are initialized only after every callback and trigger has
            // been registered.
            mBindings.Initialize();
            mAnimations.Initialize();

            // Each IsOwned starts as true, so this first pass switches items that are neither
            // owned nor rotated to false, which the triggers in SetData react to.
            OnInventoryItemChanged(inventoryViewModel.Items);
        }

        private void OnAchievementClaimed(IAchievement achievement)
        {
            // Claims of any other achievement leave the rotation and ownership untouched.
            if (achievement.ServiceId != mStartRotationAchievement) return;

            UpdateCurrentRotation();
            // Ownership is recomputed with the current inventory because only the rotation set
            // changed.
            OnInventoryItemChanged(mInventoryViewModel.Items);
        }

        private void UpdateCurrentRotation()
        {
            // When rotation display is off the method returns before clearing, so the set keeps
            // its current contents.
            if (!mUIContext.PaymentModelConfig.ShowChampionRotation) return;

            mCurrentRotation.Clear();

            // After the achievement is claimed the rotation comes from the server DTO, whose
            // string identifiers are parsed as ulong; ulong.Parse throws on an identifier that is
            // not a number. Before that, the tutorial inventory from static data stands in as the
            // rotation.
            if (mAchievementServiceAdapter.HasClaimedAchievementWithServiceId(mStartRotationAchievement))
                mCurrentRotation.AddMany(mRotationInformation.CurrentItems.Select(i => ulong.Parse(i.Identifier)));
            else
                mCurrentRotation.AddMany(mStaticData.Globals.TutorialInventory.Items);
        }

        /// <summary>
        /// Called by the collection binding on inventory changes and directly from SetData and
        /// OnAchievementClaimed; it rewrites every item's IsOwned, not only the changed ones.
        /// </summary>
        private void OnInventoryItemChanged(IObservableCollection<ulong> inventoryItems)
        {
            foreach (var item in mDisplayItems)
                item.IsOwned.Value = inventoryItems.Contains(item.Id) || mCurrentRotation.Contains(item.Id);
        }

        public override void Dispose()
        {
            // The null checks cover a panel disposed without SetData ever having run, when these
            // fields were never assigned.
            if (mAchievementServiceAdapter != null) mAchievementServiceAdapter.OnAchievementClaimed -= OnAchievementClaimed;
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Links one texture to the item id that decides its owned state, and carries the
        /// observable flag its animation is triggered on.
        /// </summary>
        public class DisplayItem
        {
            public readonly ILogicSimpleTexture Texture;
            public readonly ulong Id;

            /// <summary>
            /// Starts as true and is set by OnInventoryItemChanged.
            /// </summary>
            public readonly IObservableVariable<bool> IsOwned = new ObservableBool(true);

            public DisplayItem(ILogicSimpleTexture texture, ulong id)
            {
                Texture = texture;
                Id = id;
            }
        }
    }
}
