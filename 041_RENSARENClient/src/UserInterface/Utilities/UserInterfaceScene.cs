using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// Disposes each scene from a copy of the collection, so scenes that take themselves out
        /// of it while they are disposed don't break the walk.
        /// </summary>
        public static void DisposeChangeSafe(this IEnumerable<IUserInterfaceScene> scenes)
        {
            foreach (IUserInterfaceScene scene in scenes.ToList())
            {
                scene.Dispose();
            }
        }
    }
}
