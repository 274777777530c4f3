/*
 * Same contract as the first comic panel: SetData takes spoken texts, a triggerable element, an
 * int trigger callback and a UI context. It also has Button and SkipButton properties and
 * ShowCurrentStep by index.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.Comic02Panel
{
    public interface IComic02Panel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IEnumerable<string> spokenTexts, ITriggerableElement triggerableElement, int triggerCallback, IUIContext uiContext);

        ILogicButton Button { get; }
        ILogicButton SkipButton { get; }

        void ShowCurrentStep(int currentStep);
    }
}
