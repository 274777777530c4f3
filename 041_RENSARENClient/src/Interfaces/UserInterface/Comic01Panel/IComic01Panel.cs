/*
 * Panel contract that takes a sequence of spoken texts, a triggerable element with an int trigger
 * callback, and a UI context. It exposes Button and SkipButton and a call to show a given step
 * index.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.Interfaces.UserInterface.Comic01Panel
{
    public interface IComic01Panel : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IEnumerable<string> spokenTexts, ITriggerableElement triggerableElement, int triggerCallback, IUIContext uiContext);
        ILogicButton Button { get; }
        ILogicButton SkipButton { get; }

        void ShowCurrentStep(int currentStep);
    }
}
