/*
 * Factory method that creates and shows an info scene for a content view model; the close callback
 * receives that same scene.
 */
using RENSAREN.Client.Interfaces.UserInterface.InfoScene;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using System;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IInfoScreenFactory
    {
        IInfoScene CreateAndShowInfoScene(IContentViewModel content, Action<IInfoScene> onClose);
    }
}
