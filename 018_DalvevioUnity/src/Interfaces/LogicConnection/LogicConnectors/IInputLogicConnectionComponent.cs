/*
 * Text input connector with a caption, a background, the entered text, a selection flag, a
 * keyboard type and a character limit. Localization comes from its base.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using UnityEngine;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IInputLogicConnectionComponent : ILocalizedConnectorComponent
    {
        IContentComponent<string> Caption { get; }

        IColoredContentComponent<string> Background { get; }

        /// <summary>
        /// Text is a plain string, while Caption is a separate content component.
        /// </summary>
        string Text { get; set; }

        bool Selected { get; set; }

        KeyboardType KeyboardType { get; set; }

        int CharacterLimit { get; set; }
    }
}
