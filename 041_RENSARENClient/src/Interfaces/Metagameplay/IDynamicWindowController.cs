/*
 * Creates dynamic window scenes asynchronously. A window id is paired with either a ulong content
 * id or a ready content object, plus the triggering element.
 */
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Trigger;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IDynamicWindowController
    {
        IPromise<IDynamicWindowScene> CreateDynamicWindow(ulong windowId, ulong contentId, ITriggerableElement triggerableElement);
        IPromise<IDynamicWindowScene> CreateDynamicWindow(ulong windowId, object content, ITriggerableElement triggerableElement);
    }
}
