using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class UserInterfaceScene
    {
        /// <summary>
        /// Each call adds another Dispose subscription, so calling it twice disposes twice.
        /// </summary>
        public static void DisposeOnHide(this IUserInterfaceScene scene)
        {
            scene.Hidden += scene.Dispose;
        }
    }
}
