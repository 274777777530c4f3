/*
 * Adapts UI components into Action<T> setters for binding callbacks. Each method captures its
 * target and returns a delegate that writes one property, such as colour, fill amount, sprite,
 * active state or interactable, whenever it is invoked. Log wraps another setter so each value is
 * applied and then logged.
 */
using System;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Logging;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.Unity;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.ThirdPartyIntegration;
using RENSAREN.UnityCommons;

using Codify;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Glyphs;

using RENSAREN.UnityCommons.ResourceLoading;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.UIController
{
    public static class UIBindingExtensions
    {
        public static Action<Color> Color(this Image self)
        {
            return c => self.color = c;
        }

        public static Action<float> FillAmount(this Image self)
        {
            return amount => self.fillAmount = amount;
        }

        public static Action<string> LoadAndSetAsSprite(this Image self, LocalResourceLoader localResourceLoader)
        {
            // Loads the sprite anew on every call, using the incoming string as the resource path.
            return spritePath => self.sprite = localResourceLoader.LoadResource<Sprite>(spritePath);
        }

        public static Action<bool> GameObjectSetActive(this ICodifiedGameObject self)
        {
            return active => self.gameObject.SetActive(active);
        }

        public static Action<bool> Visibility(this ICodifiedGameObject self)
        {
            // Same effect as GameObjectSetActive.
            return v => self.gameObject.SetActive(v);
        }

        public static Action<bool> Visibility(this ITextMeshProUGUIAccess self)
        {
            // Text access objects are shown or hidden through their GameObject's active state.
            return v => self.gameObject.SetActive(v);
        }

        public static Action<T> Log<T>(this Action<T> wrapperAction)
        {
            return (v) =>
            {
                wrapperAction(v);
                // Logs the value's string form at info level only after the wrapped setter
                // returns, so a throwing setter logs nothing.
                RENSAREN.Core.Compatibility.Logging.Logger.Default.Info($"{v}");
            };
        }

        public static Action<bool> Interactable(this Selectable self)
        {
            return (v) => self.interactable = v;
        }
    }
}
