/*
 * Declares a statistics dialog that takes a turn count and a TimeSpan duration and exposes its
 * continue button.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

namespace RENSAREN.Client.Interfaces.UserInterface.StatisticsCenterDialog
{
    public interface IStatisticsCenterDialog : IUserInterfaceBase, IValidProvider
    {
        ILogicButton ContinueButton { get; }

        void SetData(int turnCount, TimeSpan duration);
    }
}
