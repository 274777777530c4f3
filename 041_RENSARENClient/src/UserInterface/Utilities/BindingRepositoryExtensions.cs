/*
 * Extension methods on BindingRepository that connect view models to UI elements. They cover
 * hierarchical rebinding (the NotNull variants skip default values), message and
 * templated-collection bindings, shop prices and badges, achievement locks, buy buttons, animated
 * number counters, tutorial speech bubbles and portraits, and friend buttons. The public shop-info
 * wrappers fix the soft/hard currency and dismissal flags, then call BindShopInfo. Its observable
 * overload forwards each content value through OnContentChanged to the shop-item overload, which
 * sets visibility, price text, affordability colours and the old price, and then calls
 * SetupBadgeIcons before SetupBadgeTexts because the label depends on the icon's visibility. The
 * buy flow shares one in-progress flag between both buttons, and the gain animations share a
 * captured audio handle that is stopped at the end of the sequence and on dispose.
 */
using System;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Facebook.Core;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.ViewModels.Common;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Animations.StateAnimations;
using RENSAREN.Client.UserInterface.Bindings;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Math;
using Dalvevio.Core.Compatibility;
using Dalvevio.Unity.Audio;
using Color = UnityEngine.Color;
using Vector2 = UnityEngine.Vector2;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.Utilities
{
 public static class BindingRepositoryExtensions
 {
  /// <summary>
  /// Gain-label fade and scale-in time, in seconds.
  /// </summary>
  private const float DURATION_INTRO = 0.1f;

  /// <summary>
  /// Pause between the gain label appearing and the counting phase (0.5 s).
  /// </summary>
  private const float DURATION_WAIT = 1f*0.5f;

  /// <summary>
  /// Length of the counting phase, for both the gain label and the main display (0.5 s).
  /// </summary>
  private const float DURATION_OUTRO = 1f*0.5f;

  /// <summary>
  /// Gain-label fade-out time. It starts after a 0.4 s wait, so 0.4 + 0.1 ends together with the
  /// 0.5 s DURATION_OUTRO.
  /// </summary>
  private const float DURATION_OUTRO_ALPHA = 0.1f;

  /// <summary>
  /// Like BindHierarchical, but bindingSetup is skipped whenever the value equals default(T). That
  /// means null for reference types, and 0 or false for value types.
  /// </summary>
  public static void BindHierarchicalNotNull<T>(this BindingRepository self, IObservableValue<T> observable, Action<T, BindingRepository, AnimationRepository> bindingSetup, IUpdateDispatcher dispatcher)
  {
   self.Add(new HierarchicalValueAndAnimationBinding<T>(observable, (v, b, a) =>
   {
    if (!Equals(v, default(T)))
    {
     bindingSetup(v, b, a);
    }
   }, dispatcher));
  }

  public static void BindHierarchical<T>(this BindingRepository self, IObservableValue<T> observable, Action<T, BindingRepository, AnimationRepository> bindingSetup, IUpdateDispatcher dispatcher)
  {
   self.Add(new HierarchicalValueAndAnimationBinding<T>(observable, bindingSetup, dispatcher));
  }

  /// <summary>
  /// Applies two guards: a default input is skipped before conversion, and a default converted
  /// value is skipped before bindingSetup. The converter therefore never sees a default input.
  /// </summary>
  public static void BindHierarchicalNotNull<TInput, TOutput>(this BindingRepository self, IObservableValue<TInput> observable, Func<TInput, TOutput> converter, Action<TOutput, BindingRepository, AnimationRepository> bindingSetup, IUpdateDispatcher dispatcher)
  {
   self.Add(new HierarchicalValueAndAnimationBinding<TInput>(observable, (v, b, a) =>
   {
    if (Equals(v, default(TInput)))
    {
     return;
    }
    var convertedValue = converter(v);
    if (Equals(convertedValue, default(TOutput)))
    {
     return;
    }
    bindingSetup(convertedValue, b, a);
   }, dispatcher));
  }

  public static void BindMessage<TMessage>(this BindingRepository self, Action<TMessage> handler) where TMessage : class
  {
   self.Add(new MessageBinding<TMessage>(handler));
  }

  /// <summary>
  /// Builds a lookup from each entry's Type to its entry. ToDictionary throws on duplicate keys, so
  /// each entry needs a distinct Type.
  /// </summary>
  public static void Template<T>(this BindingRepository self, IObservableCollection<T> collection, params ITemplateTypeEntry<T>[] templateTypeEntries)
  {
   var templatesByTypes = templateTypeEntries.ToDictionary(entry => entry.Type, entry => entry, new AotCompatibleComparer<Type>());
   self.Add(new MultiplePanelTemplatedCollectionBinding<T>(collection, templatesByTypes));
  }

  /// <summary>
  /// Shrinks the button by 5 units of its width while pressed. For example, width 100 gives scale
  /// (100 - 5) / 100 = 0.95, and the shadow goes down to 0.95 - 0.3 = 0.65. Press animations run
  /// from 1 over 0.025 s, and the hover sprite fades from 0 to 0.33 alpha. Any null part is left
  /// unanimated.
  /// </summary>
  private static void AnimateButtonScale(BindingRepository self, AnimationRepository animations, ILogicElement button, ILogicSprite hover, ILogicSprite shadow, ILogicGameObject scaleGroup, Vector2 buttonSize)
  {
   var scale = (buttonSize.x - 5f) / buttonSize.x;
   var animation = animations.Button(button, self);
   if (scaleGroup != null)
   {
    animation.Pressed.Linear(Element.Scale(scaleGroup), 1, scale, 0.025f);
   }
   if (shadow != null)
   {
    animation.Pressed.Linear(Element.Scale(shadow), 1, scale - 0.3f, 0.025f);
   }
   if (hover != null)
   {
    animation.MouseOver.Alpha(hover, 0, 0.33f, 0.025f);
   }
  }

  /// <summary>
  /// Same press and hover animation as AnimateButtonScale, applied to a radio button. The state
  /// animations are returned so the caller can add further states to them.
  /// </summary>
  private static IButtonStateAnimations AnimateRadioButtonScale(BindingRepository self, AnimationRepository animations, ILogicRadioButton radioButton, ILogicSprite hover, ILogicSprite shadow, ILogicGameObject scaleGroup, Vector2 buttonSize)
  {
   var scale = (buttonSize.x - 5f) / buttonSize.x;
   var animation = animations.Button(radioButton, self);
   if (scaleGroup != null)
   {
    animation.Pressed.Linear(Element.Scale(scaleGroup), 1, scale, 0.025f);
   }
   if (shadow != null)
   {
    animation.Pressed.Linear(Element.Scale(shadow), 1, scale - 0.3f, 0.025f);
   }
   if (hover != null)
   {
    animation.MouseOver.Alpha(hover, 0, 0.33f, 0.025f);
   }
   return animation;
  }

  public static void TextChanged(this BindingRepository self, ILogicImageButton button, Action<string> callback)
  {
   self.Add(new TextChangedBinding(button, callback));
  }

  public static void TextChanged(this BindingRepository self, ILogicInput input, Action<string> callback)
  {
   self.Add(new TextChangedBinding(input, callback));
  }

  /// <summary>
  /// A null content view model passes null ShopData and null IsOwned. The shop-item overload then
  /// hides the price group and returns before it reads isOwned.
  /// </summary>
  private static void OnContentChanged(IContentViewModel contentViewModel, BindingRepository bindingRepository, bool isSoftCurrency, bool isDismissalDiscount, 
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IUiConfiguration uiConfig)
  {
   BindShopInfo(bindingRepository, isSoftCurrency, isDismissalDiscount, contentViewModel != null 
    ? contentViewModel.ShopData : null, contentViewModel != null 
    ? contentViewModel.IsOwned : null, priceGroup, newPriceLabel, newPriceBackground, newPriceFrame, 
    newPriceCurrencyIcon, oldPriceDisplay, oldPriceLabel, badgeIcon, badgeLabel, uiConfig);
  }

  /// <summary>
  /// Hard-currency shop info that shows HardCurrencyDismissalPrice as the new price and uses its
  /// matching affordability flag.
  /// </summary>
  public static void BindHardCurrencyDismissalDiscountShopInfo(this BindingRepository bindings, IObservableValue<IContentViewModel> contentViewModel, 
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IUiConfiguration uiConfig)
  {
   bindings.BindShopInfo(false, true, contentViewModel, priceGroup, newPriceLabel, newPriceBackground, newPriceFrame, 
    newPriceCurrencyIcon, oldPriceDisplay, oldPriceLabel, badgeIcon, badgeLabel, uiConfig);
  }

  /// <summary>
  /// Hard-currency shop info at the regular price, rebound whenever contentViewModel changes.
  /// </summary>
  public static void BindHardCurrencyShopInfo(this BindingRepository bindings, IObservableValue<IContentViewModel> contentViewModel, 
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IUiConfiguration uiConfig)
  {
   bindings.BindShopInfo(false, false, contentViewModel, priceGroup, newPriceLabel, newPriceBackground, newPriceFrame, 
    newPriceCurrencyIcon, oldPriceDisplay, oldPriceLabel, badgeIcon, badgeLabel, uiConfig);
  }

  /// <summary>
  /// Hard-currency shop info for a fixed shop item, with ownership supplied separately for the
  /// badges.
  /// </summary>
  public static void BindHardCurrencyShopInfo(this BindingRepository bindings, IShopItemViewModel shopItem, 
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IObservableValue<bool> isOwned, IUiConfiguration uiConfig)
  {
   bindings.BindShopInfo(false, false, shopItem, isOwned, priceGroup, newPriceLabel, newPriceBackground, newPriceFrame, 
    newPriceCurrencyIcon, oldPriceDisplay, oldPriceLabel, badgeIcon, badgeLabel, uiConfig);
  }

  /// <summary>
  /// Soft-currency shop info rebound whenever contentViewModel changes. The dismissal flag is
  /// always false here.
  /// </summary>
  public static void BindSoftCurrencyShopInfo(this BindingRepository bindings, IObservableValue<IContentViewModel> contentViewModel, 
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IUiConfiguration uiConfig)
  {
   bindings.BindShopInfo(true, false, contentViewModel, priceGroup, newPriceLabel, newPriceBackground, newPriceFrame, 
    newPriceCurrencyIcon, oldPriceDisplay, oldPriceLabel, badgeIcon, badgeLabel, uiConfig);
  }

  public static void BindSoftCurrencyShopInfo(this BindingRepository bindings, IShopItemViewModel shopItem, 
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IObservableValue<bool> isOwned, IUiConfiguration uiConfig)
  {
   bindings.BindShopInfo(true, false, shopItem, isOwned, priceGroup, newPriceLabel, newPriceBackground, newPriceFrame, 
    newPriceCurrencyIcon, oldPriceDisplay, oldPriceLabel, badgeIcon, badgeLabel, uiConfig);
  }

  /// <summary>
  /// Each content value, together with the repository handed over by BindHierarchical, goes to
  /// OnContentChanged, which unpacks ShopData and IsOwned.
  /// </summary>
  public static void BindShopInfo(this BindingRepository bindings, bool isSoftCurrency, bool hasDismissalDiscount, IObservableValue<IContentViewModel> contentViewModel, 
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IUiConfiguration uiConfig)
  {
   bindings.BindHierarchical(contentViewModel, (c, b) => OnContentChanged(c, b, 
    isSoftCurrency, hasDismissalDiscount, priceGroup, newPriceLabel, newPriceBackground, newPriceFrame, 
    newPriceCurrencyIcon, oldPriceDisplay, oldPriceLabel, badgeIcon, badgeLabel, uiConfig));
  }

  public static void BindShopInfo(this BindingRepository bindings, bool isSoftCurrency, bool hasDismissalDiscount, IShopItemViewModel shopItem, IObservableValue<bool> isOwned,
   ILogicGameObject priceGroup, ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon, 
   ILogicGameObject oldPriceDisplay, ILogicLabel oldPriceLabel, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, IUiConfiguration uiConfig)
  {
   // Both badge parts are hidden first, so they stay hidden when the early return below skips the
   // badge setup.
   if (badgeIcon != null)
   {
    bindings.BindOnce(false, Element.Visible(badgeIcon));
   }
   if (badgeLabel != null)
   {
    bindings.BindOnce(false, Element.Visible(badgeLabel));
   }
   // Price is hidden for a missing item, or when the chosen currency's price is not positive. For
   // hard currency, the check uses HardCurrencyPrice even when the dismissal price is displayed.
   if (shopItem == null || isSoftCurrency && shopItem.SoftCurrencyPrice <= 0 || !isSoftCurrency && shopItem.HardCurrencyPrice <= 0)
   {
    bindings.BindOnce(false, Element.Visible(priceGroup));
    return;
   }
   bindings.BindOnce(true, Element.Visible(priceGroup));
	
   // Soft currency gives SoftCurrencyPrice; hard currency gives HardCurrencyDismissalPrice when
   // the dismissal discount applies, otherwise HardCurrencyPrice. Both hard-currency cases compare
   // against HardCurrencyOriginalPrice.
   var newPrice = isSoftCurrency ? shopItem.SoftCurrencyPrice : (hasDismissalDiscount ? shopItem.HardCurrencyDismissalPrice : shopItem.HardCurrencyPrice);
   var originalPrice = isSoftCurrency ? shopItem.SoftCurrencyOriginalPrice : shopItem.HardCurrencyOriginalPrice;

   bindings.BindOnce(newPrice, Element.Text(newPriceLabel), (price) => LocalizationManager.Instance.TranslateText("ShopInfo_NewPrice", price.ToString(CultureInfo.InvariantCulture)));

   var isAffordable = isSoftCurrency ? shopItem.IsAffordableWithSoftCurrency : (hasDismissalDiscount ? shopItem.IsAffordableWithHardCurrencyDismissalDiscount : shopItem.IsAffordableWithHardCurrency);
   // Bound rather than bound once, so the colours are reapplied whenever the item's affordability
   // changes.
   bindings.Bind(isAffordable, (b) => OnAffordableChanged(isSoftCurrency, newPriceLabel, newPriceBackground, newPriceFrame, newPriceCurrencyIcon, b, uiConfig));
  	
   // The struck-out price appears only on a real discount. For example, original 200 and new 150
   // shows the old-price text, while equal prices or a zero new price disable oldPriceDisplay.
   bool showOldPrice = originalPrice != newPrice && newPrice > 0;
   bindings.BindOnce(showOldPrice, Element.Enabled(oldPriceDisplay));
   if (showOldPrice)
    bindings.BindOnce(LocalizationManager.Instance.TranslateText("ShopInfo_OldPrice", originalPrice.ToString(CultureInfo.InvariantCulture)), Element.Text(oldPriceLabel));

   // Badges are set up only when both icon and label exist. isDismissalScreen is passed as false,
   // so the icon texture here comes from Badge, not DismissalBadge.
   if (badgeIcon != null && badgeLabel != null)
   {
    bool isBadgeVisible = SetupBadgeIcons(bindings, hasDismissalDiscount, shopItem, isOwned, badgeIcon, false);
    SetupBadgeTexts(isBadgeVisible, bindings, hasDismissalDiscount, shopItem, isOwned, badgeLabel);
   }
  }

  /// <summary>
  /// Ownership is read once through isOwned.Value to choose the texture and initial visibility. The
  /// ConditionalBind afterwards hides the icon whenever isOwned becomes true later. Returns whether
  /// the badge was made visible, so SetupBadgeTexts can follow it.
  /// </summary>
  private static bool SetupBadgeIcons(BindingRepository bindings, bool hasDismissalDiscount, IShopItemViewModel shopItem, IObservableValue<bool> isOwned, 
   ILogicSimpleTexture badgeIcon, bool isDismissalScreen)
  {
   if (badgeIcon == null)
    return false;

   bool setupBadge = !string.IsNullOrEmpty(shopItem.Badge) && !isOwned.Value;
   bool setupDismissalBadge = !string.IsNullOrEmpty(shopItem.DismissalBadge) && !isOwned.Value && hasDismissalDiscount;

   // DismissalBadge wins only when the dismissal badge applies and this is the dismissal screen;
   // otherwise the regular Badge texture is used if it applies.
   if (setupDismissalBadge && isDismissalScreen)
    bindings.BindOnce(shopItem.DismissalBadge, Image.Texture(badgeIcon));
   else if (setupBadge)
    bindings.BindOnce(shopItem.Badge, Image.Texture(badgeIcon));

   bool isBadgeVisible = setupBadge || setupDismissalBadge;
   bindings.BindOnce(isBadgeVisible, Element.Visible(badgeIcon));
   bindings.ConditionalBind(isOwned, b => badgeIcon.Visible = false, b => b);

    return isBadgeVisible;
  }

  /// <summary>
  /// Does nothing unless the icon was shown. The dismissal text is preferred over the regular text
  /// whenever the dismissal discount applies, without any screen check. The label is visible only
  /// when one of the texts was bound, and it is hidden again once the item becomes owned.
  /// </summary>
  private static void SetupBadgeTexts(bool showBadge, BindingRepository bindings, bool hasDismissalDiscount, IShopItemViewModel shopItem, IObservableValue<bool> isOwned, ILogicLabel badgeLabel)
  {
   if (!showBadge)
    return;

   bool setupBadgeLabel = !string.IsNullOrEmpty(shopItem.BadgeText) && !isOwned.Value;
   bool setupDismissalBadgeText = !string.IsNullOrEmpty(shopItem.DismissalBadgeText) && !isOwned.Value && hasDismissalDiscount;

   if (setupDismissalBadgeText)
    bindings.BindOnce(LocalizationManager.Instance.TranslateText(shopItem.DismissalBadgeText), Element.Text(badgeLabel));
   else if (setupBadgeLabel)
    bindings.BindOnce(LocalizationManager.Instance.TranslateText(shopItem.BadgeText), Element.Text(badgeLabel));

   bindings.BindOnce(showBadge && (setupBadgeLabel || setupDismissalBadgeText), Element.Visible(badgeLabel));
   bindings.ConditionalBind(isOwned, b => badgeLabel.Visible = false, b => b);
  }

  /// <summary>
  /// Hard currency always uses the affordable text colour and AffordableHCBackgroundColor. Soft
  /// currency uses AffordableTextColor and AffordableSCBackgroundColor when affordable, or
  /// NotAffordableTextColor and NotAffordableBackgroundColor when not. The label, frame and
  /// currency icon share the text colour, while the background gets the frame colour.
  /// </summary>
  private static void OnAffordableChanged(bool isSoftCurrency, 
   ILogicLabel newPriceLabel, ILogicSprite newPriceBackground, ILogicSprite newPriceFrame, ILogicSprite newPriceCurrencyIcon,
   bool isAffordable, IUiConfiguration uiConfig)
  {
   Color textColor = (isAffordable || !isSoftCurrency) ? uiConfig.AffordableTextColor.ToUnity()
    : uiConfig.NotAffordableTextColor.ToUnity();
   Color frameColor = !isSoftCurrency ? uiConfig.AffordableHCBackgroundColor.ToUnity() :
    isAffordable ? uiConfig.AffordableSCBackgroundColor.ToUnity() : uiConfig.NotAffordableBackgroundColor.ToUnity();

   newPriceLabel.Color = textColor;
   newPriceFrame.Color = textColor;
   newPriceCurrencyIcon.Color = textColor;
   newPriceBackground.Color = frameColor;
  }

  /// <summary>
  /// Without ShopData or AchievementData, the group is disabled directly and nothing is bound.
  /// Title and icon are bound only for items with a requirement. The group stays enabled while the
  /// item is neither owned nor has its requirements fulfilled, and it updates when either value
  /// changes.
  /// </summary>
  public static void BindAchievementLockInfo(this BindingRepository bindingRepository, IContentViewModel content, 
    ILogicSimpleTexture achievementLockIcon, ILogicLabel achievementLockText, ILogicGameObject achievementLockGroup)
  {
   if (content.ShopData == null || content.AchievementData == null)
   {
    achievementLockGroup.IsEnabled = false;
    return;
   }

   if (content.ShopData.HasRequirement)
   {
    // The achievement title is translated first, then inserted into the
    // "AchievementRequirementForItem" text.
    bindingRepository.BindOnce(content.AchievementData.Title, Element.Text(achievementLockText),
     (s) => LocalizationManager.Instance.TranslateText("AchievementRequirementForItem", LocalizationManager.Instance.TranslateText(s)));
    bindingRepository.BindOnce(content.AchievementData.Icon, Image.Texture(achievementLockIcon));
   }
   bindingRepository.MultiBind(content.IsOwned, content.ShopData.RequirementsFullfilled,
    Element.Enabled(achievementLockGroup), (owned, fullfilled) => !owned && !fullfilled);
  }

  /// <summary>
  /// Lock text is wrapped in the "AchievementLock_Prefix" format.
  /// </summary>
  public static void BindAchievementLockInfoWithPrefix(this BindingRepository bindingRepository, IContentViewModel content,
    ILogicLabel achievementLockText, ILogicGameObject achievementLockGroup)
  {
   BindAchievementLockInfo(bindingRepository, true, content, achievementLockText, achievementLockGroup);
  }

  /// <summary>
  /// Lock text is shown as the translated LockText alone.
  /// </summary>
  public static void BindAchievementLockInfoNoPrefix(this BindingRepository bindingRepository, IContentViewModel content,
    ILogicLabel achievementLockText, ILogicGameObject achievementLockGroup)
  {
   BindAchievementLockInfo(bindingRepository, false, content, achievementLockText, achievementLockGroup);
  }

  private static void BindAchievementLockInfo(this BindingRepository bindingRepository, bool usePrefix, IContentViewModel content,
    ILogicLabel achievementLockText, ILogicGameObject achievementLockGroup)
  {

   // Skins show the lock group whenever they are locked, even if owned. Other content shows it
   // only while it is both locked and not owned.
   var isSkin = content as SkinContentViewModel != null; 
   bindingRepository.MultiBind(content.IsUnlocked, content.IsOwned, 
    Element.Enabled(achievementLockGroup), (isUnlocked, isOwned) => isSkin ? !isUnlocked : (!isUnlocked && !isOwned));
   // Rebinds on each LockText change. The inner key is translated first, and when usePrefix is set
   // it is then inserted into the prefix format.
   bindingRepository.Bind(content.LockText, Element.Text(achievementLockText),
    (t) => usePrefix ? LocalizationManager.Instance.TranslateText("AchievementLock_Prefix", LocalizationManager.Instance.TranslateText(t)) : LocalizationManager.Instance.TranslateText(t));
  }

  /// <summary>
  /// Expects ShopData to be set, because HasRequirement is read without a null check. The lock icon
  /// is bound only for non-empty paths, so an empty LockIcon leaves the previous texture in place.
  /// The description is bound once and only for items with a requirement.
  /// </summary>
  public static void BindAchievementInfoExtended(this BindingRepository bindingRepository, IContentViewModel content,
    ILogicSimpleTexture achievementLockIcon, ILogicLabel achievementLockText, ILogicLabel achievementLockDescription, ILogicGameObject achievementLockGroup)
  {
   bindingRepository.MultiBind(content.IsUnlocked, content.IsOwned, Element.Enabled(achievementLockGroup), 
    (isUnlocked, isOwned) => !isUnlocked && !isOwned);
   bindingRepository.Bind(content.LockText, Element.Text(achievementLockText), (t) => LocalizationManager.Instance.TranslateText(t));
   bindingRepository.ConditionalBind(content.LockIcon, Image.Texture(achievementLockIcon), (path) => !string.IsNullOrEmpty(path));
   if (content.ShopData.HasRequirement)
    bindingRepository.BindOnce(LocalizationManager.Instance.TranslateText(content.AchievementData.Description), Element.Text(achievementLockDescription));
  }

  public static void BindCurrencyGroup(this BindingRepository bindingRepository, IContentViewModel content, ILogicGameObject priceGroup, ILogicGameObject scGroup, ILogicGameObject hcGroup,
    ILogicLabel scPrice, ILogicLabel hcPrice, bool shouldHide, ILogicSimpleTexture icon, ILogicSimpleTexture badgeIcon, ILogicLabel badgeLabel, bool isDismissalScreen = false)
  {
   // The price group is disabled directly, without a binding, when there is no shop data or the
   // caller asks to hide it.
   if (content.ShopData == null || shouldHide)
   {
    Element.Enabled(priceGroup).Invoke(false);
    return;
   }
   // Price is visible only while the content is unlocked and not yet owned.
   bindingRepository.MultiBind(content.IsOwned, content.IsUnlocked, 
    Element.Enabled(priceGroup), (owned, fulFilled) => fulFilled && !owned);
   // The hard-currency group shows if either the dismissal price or the regular hard price is
   // positive.
   bindingRepository.BindOnce(content.ShopData.HardCurrencyDismissalPrice, content.ShopData.HardCurrencyPrice,
    Element.Enabled(hcGroup), (dp,hc) => dp > 0 || hc > 0);
   bindingRepository.BindOnce(content.ShopData.SoftCurrencyPrice, Element.Enabled(scGroup), (sc) => sc > 0);
   if (icon != null)
    bindingRepository.Bind(content.ShopData.IsAffordableWithSoftCurrency, Image.SaturationToBool(icon));
   // Prices are cast to int before being formatted with Number.ToString.
   bindingRepository.BindOnce((int)content.ShopData.SoftCurrencyPrice, Element.Text(scPrice), Number.ToString);
   // Set on the dismissal screen, or when the hard price differs from its original price. It is
   // passed to the badge setup as the dismissal flag, so on the dismissal screen the
   // DismissalBadge texture and text are chosen.
   var needToShowDiscount = false;
   if (isDismissalScreen)
   {
    bindingRepository.BindOnce((int)content.ShopData.HardCurrencyDismissalPrice, Element.Text(hcPrice), Number.ToString);
    needToShowDiscount = true;
   }
   else if (content.ShopData.HardCurrencyPrice != content.ShopData.HardCurrencyOriginalPrice)
   {
    bindingRepository.BindOnce((int)content.ShopData.HardCurrencyPrice, Element.Text(hcPrice), Number.ToString);
    needToShowDiscount = true;
   }
   else
    bindingRepository.BindOnce((int)content.ShopData.HardCurrencyPrice, Element.Text(hcPrice), Number.ToString);
   if (badgeIcon != null && badgeLabel != null)
   {
    bool isBadgeVisible = SetupBadgeIcons(bindingRepository, needToShowDiscount, content.ShopData, content.IsOwned, badgeIcon, isDismissalScreen);
    SetupBadgeTexts(isBadgeVisible, bindingRepository, needToShowDiscount, content.ShopData, content.IsOwned, badgeLabel);
   }
  }

  /// <summary>
  /// Binds nothing without shop data. Both buttons share transactionInProgress, so a click on
  /// either disables both until the purchase reports completion. With useHardCurrency set, the
  /// hard-currency button stays enabled even when unaffordable, as long as the requirements are
  /// fulfilled and no transaction is running.
  /// </summary>
  public static void BuyBinding(this BindingRepository bindingRepository, IContentViewModel content, ILogicButton scButton, ILogicButton hcButton, bool useHardCurrency,
    Action<Action> buyWithSoftCurrency, Action<Action> buyWithHardCurrency, Action onFinish)
  {
   if (content.ShopData == null)
    return;
   var transactionInProgress = new ObservableBool();
   bindingRepository.Click(scButton, () => BuyAction(buyWithSoftCurrency, onFinish, transactionInProgress));
   bindingRepository.MultiBind(content.ShopData.IsAffordableWithSoftCurrency, content.ShopData.RequirementsFullfilled, transactionInProgress, Element.Enabled(scButton), 
    (affordable, fulfilled, inProgress) => affordable && fulfilled && !inProgress);

   bindingRepository.Click(hcButton, () => BuyAction(buyWithHardCurrency, onFinish, transactionInProgress));
   bindingRepository.MultiBind(content.ShopData.IsAffordableWithHardCurrency, content.ShopData.RequirementsFullfilled, transactionInProgress, Element.Enabled(hcButton),
    (affordable, fulfilled, inProgress) => (affordable || useHardCurrency) && fulfilled && !inProgress);
  }

  /// <summary>
  /// Sets the flag before starting the purchase. The completion callback clears it and then calls
  /// onFinish, so the buttons stay disabled if performBuy never invokes that callback.
  /// </summary>
  private static void BuyAction(Action<Action> performBuy, Action onFinish, IObservableVariable<bool> transactionInProgress)
  {
   transactionInProgress.Value = true;
   performBuy(() =>
   {
    transactionInProgress.Value = false;
    onFinish();
   });
  }
  
  /// <summary>
  /// The display shows the current value once at bind time, and the gain label starts transparent
  /// at scale 0. The trigger predicate accepts every change. For 120 to 150, the gain text is
  /// formatted with 30, then it fades and scales in over 0.1 s and holds for 0.5 s. Next, the gain
  /// label counts down to 0 while the display animates through converter, and a looping effect
  /// sound plays; the sound is stopped when the sequence ends.
  /// </summary>
  public static void BindNumberGainAnimationWithGain(this BindingRepository binding, AnimationRepository animations, IObservableValue<int> observable, 
   ILogicLabel numberGain, ILogicLabel numberDisplay, string numberGainFormat, Func<int, string> converter, string sfxName)
  {
   binding.BindOnce<int, string>(observable.Value, Element.Text(numberDisplay), converter);
   numberGain.Color = numberGain.Color.Alpha(0);
   numberGain.Scale = 0;
   IAudioHandle handle = null;
   animations.TriggerOn(observable, _ => true).Do(() => Logger.Info("XP value animation")).Do<VariableChangedContext<int>>(v => numberGain.Text = LocalizationManager.Instance.TranslateText(numberGainFormat, v.NewValue - v.OldValue))
    .Parallel(c => c.Alpha(numberGain, 0, 1, DURATION_INTRO),
     c => c.Linear(Element.Scale(numberGain), 0, 1, DURATION_INTRO))
    .Wait(DURATION_WAIT)
    .Parallel(c => c.Linear(Element.Text(numberGain), Anim.Delta, (o, n) => 0, DURATION_OUTRO, v => LocalizationManager.Instance.TranslateText(numberGainFormat, v)),
     c => c.Wait(0.4f).Alpha(numberGain, 1, 0, DURATION_OUTRO_ALPHA),
     c => c.Linear(Element.Text(numberDisplay), DURATION_OUTRO, converter),
     c => c.Do(() => handle = Dalvevio.Unity.Audio.SoundManager.PlaySound(sfxName, new AudioMixer(AudioChannel.ChannelType.Effects){ Loop = true})))
    .Do(() => StopSound(handle));
   // Also stops the looping sound when the bindings are disposed, in case that happens
   // mid-animation. StopSound ignores a null or invalid handle.
   binding.OnDispose(() => StopSound(handle));
  }

  private static void StopSound(IAudioHandle handle)
  {
   if (handle != null && handle.IsValid)
   {
    handle.StopLooping();
   }
  }

  /// <summary>
  /// Only increases play the full sequence. For 40 to 55, the label reads "+15" at full scale and
  /// alpha, waits 0.25 s, and runs the two outro tweens together. Then the icon tween, a 0.444 s
  /// display animation and a looping sound run in parallel, and finally the sound stops and
  /// moveToBack runs. moveToFront and moveToBack bracket the whole sequence.
  /// </summary>
  public static void BindNumberGainAnimation(this BindingRepository binding, ILogicPanel panel, IObservableValue<int> observable,
   Func<int, string> converter, ILogicLabel numberDisplay, ILogicTweener currencyIconTween, ILogicLabel gainLabel,
   ILogicGameObject gainScaleGroup, ILogicTweener outroGainScaleTween, ILogicTweener outroGainAlphaTween, string sfxName, AnimationRepository animations,
   Action moveToFront, Action moveToBack)
  {
   binding.BindOnce<int, string>(observable.Value, Element.Text(numberDisplay), converter);
   IAudioHandle handle = null;
   animations.TriggerOn(observable, (oldValue, newValue) => newValue > oldValue).Do(moveToFront).Do<VariableChangedContext<int>>(v => gainLabel.Text = $"+{v.NewValue - v.OldValue}").Do(() => gainScaleGroup.Scale = 1).Do(() => gainLabel.Color = gainLabel.Color.Alpha(1))
    .Wait(0.25f)
    .Parallel(c => c.Tween(outroGainScaleTween), c => c.Tween(outroGainAlphaTween))
    .Parallel(c => c.Tween(currencyIconTween), c => c.Linear(Element.Text(numberDisplay), 0.444f, converter),
     c => c.Do(() => handle = Dalvevio.Unity.Audio.SoundManager.PlaySound(sfxName, new AudioMixer(AudioChannel.ChannelType.Effects){ Loop = true }))
     )
    .Do(() => StopSound(handle))
    .Do(moveToBack);
   // Decreases skip the animation and write NewValue directly with ToString, not through
   // converter. An unchanged value fires neither trigger.
   animations.TriggerOn(observable, (oldValue, newValue) => newValue < oldValue).Do<VariableChangedContext<int>>(v => numberDisplay.Text = v.NewValue.ToString());
   binding.OnDispose(() => StopSound(handle));
  }

  public static void BindInfoCharacterSheet(this BindingRepository binding, int hitpoints, ILogicLabel textHealth,
   int movementRange, ILogicLabel textMovement, int damage, int criticalDamage, ILogicLabel textDamage, 
   int attackRange, ILogicLabel textPattern)
  {
   // Each stat is formatted with the invariant culture and inserted into its own localized text.
   binding.BindOnce(hitpoints, Element.Text(textHealth), (h) => LocalizationManager.Instance.TranslateText("CharacterInfo_Health", h.ToString(CultureInfo.InvariantCulture)));
   binding.BindOnce(movementRange, Element.Text(textMovement), (r) => LocalizationManager.Instance.TranslateText("CharacterInfo_Movement", r.ToString(CultureInfo.InvariantCulture)));
   string damageToDisplay = damage.ToString(CultureInfo.InvariantCulture);
   // A positive critical bonus turns damage into a range. For example, damage 10 with critical 5
   // shows "10-15", while critical 0 shows just "10".
   if(criticalDamage > 0)
    damageToDisplay = string.Format("{0}-{1}", damage, damage+criticalDamage);
   binding.BindOnce(damageToDisplay, Element.Text(textDamage), (d) => LocalizationManager.Instance.TranslateText("CharacterInfo_Damage", d.ToString(CultureInfo.InvariantCulture)));
   binding.BindOnce(attackRange, Element.Text(textPattern), (r) => LocalizationManager.Instance.TranslateText("CharacterInfo_AttackRange", r.ToString(CultureInfo.InvariantCulture)));
  }

  public static void BindConversationSpeechBubble(this BindingRepository binding, AnimationRepository animations, ILogicPanel chatBubblePanel, ILogicLabel text, bool shouldBeVisible,
    string speakerName, string spokenText, ILogicTweener alphaFadeInTween, ILogicTweener alphaFadeOutTween)
  {
   // A bubble counts as currently shown when its alpha is above the epsilon. This state is
   // combined with shouldBeVisible and the presence of text to pick one of four cases.
   bool hasToBeVisible = chatBubblePanel.Alpha > FloatingPoint.IosCompatibleEpsilon;
   bool hasSpokenText = !string.IsNullOrEmpty(spokenText);
   // Already shown and still needed: only the text is replaced, with no fade.
   if (hasToBeVisible && shouldBeVisible && hasSpokenText)
   {
    binding.BindOnce(speakerName, spokenText, Element.Text(text), (n, t) => LocalizationManager.Instance.TranslateText("TutorialChatBubble_Content", LocalizationManager.Instance.TranslateText(n), LocalizationManager.Instance.TranslateText(t)));
   }
   else if (!hasToBeVisible && shouldBeVisible && hasSpokenText)
   {
    animations.TriggerImmediate().Do(() => text.Text = LocalizationManager.Instance.TranslateText("TutorialChatBubble_Content", LocalizationManager.Instance.TranslateText(speakerName), LocalizationManager.Instance.TranslateText(spokenText))).
     Tween(alphaFadeInTween);
   }
   else if (hasToBeVisible && (!shouldBeVisible||!hasSpokenText))
   {
    animations.TriggerImmediate().Tween(alphaFadeOutTween);
   }
  }

  /// <summary>
  /// The portrait counterpart of BindConversationSpeechBubble: a hidden portrait gets the speaker's
  /// icon and fades in, a shown one either swaps the icon at once (changeWithoutFadeOut) or fades
  /// out, swaps and fades in again, and an entry without a speaker fades a shown portrait out.
  /// </summary>
  public static void BindConversationCharacter(this BindingRepository binding, AnimationRepository animations, ILogicPanel characterPanel, ILogicSimpleTexture character,
    string iconSpeaker, bool changeWithoutFadeOut, ILogicTweener introTween, ILogicTweener outroTween)
  {
   // Uses the same alpha-above-epsilon test as the speech bubble to decide whether the portrait is
   // currently shown.
   bool isVisible = characterPanel.Alpha > FloatingPoint.IosCompatibleEpsilon;
   bool hasSpeaker = !string.IsNullOrEmpty(iconSpeaker);
   if (!hasSpeaker)
   {
    // With no speaker, an already hidden portrait is left as it is.
    if (isVisible)
     animations.TriggerImmediate().Tween(outroTween);
   }
   else if (!isVisible)
    animations.TriggerImmediate().Do(() => Image.Texture(character)(iconSpeaker)).Tween(introTween);
   else if (changeWithoutFadeOut)
    Image.Texture(character)(iconSpeaker);
   else
    animations.TriggerImmediate().Tween(outroTween).Do(() => Image.Texture(character)(iconSpeaker)).Tween(introTween);
  }

  /// <summary>
  /// Both buttons call the same ChangeState. Only their visibility differs: add shows for NoFriend
  /// and remove for Friend, and any other state hides both.
  /// </summary>
  public static void BindFriendButton(this BindingRepository bindings, IFriendshipViewModel friendship, ILogicButton addButton, ILogicButton removeButton)
  {
   bindings.Click(addButton, friendship.ChangeState);
   bindings.Click(removeButton, friendship.ChangeState);
   bindings.Bind(friendship.State, Element.Visible(addButton), (FriendshipState state) => state == FriendshipState.NoFriend);
   bindings.Bind(friendship.State, Element.Visible(removeButton), (FriendshipState state) => state == FriendshipState.Friend);
  }
 }
}
