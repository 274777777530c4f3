/*
 * Declares a registration form. It is given account system communication and separate result
 * handlers for registration and for login, and it exposes an OnRequestToLogin event for
 * subscribers.
 */
namespace RENSAREN.Client.Interfaces.UserInterface.RegisterForm
{
    using System;

    using RENSAREN.Client.Interfaces.Metagameplay;

    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public interface IRegisterForm : IUserInterfaceBase, IValidProvider, IDisposable
    {
        void SetData(IAccountSystemCommunication accountSystemCommunication, IGuiInputResultHandler registrationHandler, IGuiInputResultHandler loginHandler);
        event Action OnRequestToLogin;
    }
}
