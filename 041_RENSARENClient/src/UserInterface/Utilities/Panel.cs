using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.Client.UserInterface.Utilities
{
    /// <summary>
    /// Panel bindings; the AUserInterfaceBase overloads skip writes to disposed panels.
    /// </summary>
    public static class Panel
    {
        /// <summary>
        /// Provides a binding that accepts a single boolean argument that is used as visible state for the passed panel.
        /// </summary>
        /// <param name="panel">The <see cref="AUserInterfaceBase"/> to manipulate over the returned delegate.</param>
        /// <returns>The binding that requires a single <see cref="Boolean"/> argument.</returns>
        public static Action<bool> Visible(this AUserInterfaceBase panel)
        {
            return v =>
            {
                // A binding can outlive its panel; this check logs the access and skips the write
                // instead of touching a disposed element.
                if (CheckElement(panel, panel))
                    panel.Visible = v;
            };
        }

        /// <summary>
        /// Provides a binding that accepts a single boolean argument that is used as visible state for the passed panel.
        /// </summary>
        /// <param name="panel">The <see cref="IUserInterfaceBase"/> to manipulate over the returned delegate.</param>
        /// <returns>The binding that requires a single <see cref="Boolean"/> argument.</returns>
        public static Action<bool> Visible(this IUserInterfaceBase panel)
        {
            // This overload has no validity check, unlike the AUserInterfaceBase one.
            return v => panel.Visible = v;
        }

        /// <summary>
        /// Provides a binding that accepts a single <see cref="Vector3"/> argument that is used as position for the passed panel.
        /// </summary>
        /// <param name="panel">The <see cref="AUserInterfaceBase"/> to manipulate over the returned delegate.</param>
        /// <returns>The binding that requires a single <see cref="Vector3"/> argument.</returns>
        public static Action<Vector3> Position(this AUserInterfaceBase panel)
        {
            return v =>
            {
                if (CheckElement(panel, panel))
                    panel.Position = v;
            };
        }

        /// <summary>
        /// Same guard as Position, applied to the local position.
        /// </summary>
        public static Action<Vector3> LocalPosition(this AUserInterfaceBase panel)
        {
            return v =>
            {
                if (CheckElement(panel, panel))
                    panel.LocalPosition = v;
            };
        }

        /// <summary>
        /// When panel is null this logs through name.Name, so it relies on both arguments being the
        /// same object that is usually non-null.
        /// </summary>
        private static bool CheckElement(IValidProvider panel, INameProvider name)
        {
            var result = panel != null && panel.IsValid;
            if (!result)
                Logger.Error("Element {0} has already been disposed, but is accesssed by binding", name.Name);
            return result;
        }
    }
}
