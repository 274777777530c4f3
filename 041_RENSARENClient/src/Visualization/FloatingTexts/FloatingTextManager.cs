/*
 * Routes floating-text requests to whichever handler subscribes to NewFloatingTextReceived.
 * Requests that arrive as VisualEffectFloatingText have their target entity resolved through the
 * visual entity registry and are converted to FloatingTextParameters, then follow the same path.
 * Whenever a text is not delivered, its callback still runs, so anything waiting on it can
 * proceed.
 */
using System;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.FloatingTexts;

namespace RENSAREN.Client.Visualization.FloatingTexts {
    public class FloatingTextManager : IFloatingTextManager, IVisualEffectFloatingTexts {
        private const string sClassName = nameof(FloatingTextManager);

        private readonly IVisualEntityRegistry mVisualEntityRegistry;

        public event Action<FloatingTextParameters> NewFloatingTextReceived;


        public FloatingTextManager(IVisualEntityRegistry visualEntityRegistry) {
            mVisualEntityRegistry = visualEntityRegistry;
        }

        public void ShowFloatingText(FloatingTextParameters floatingText) {
            // A text for an entity marked invisible is dropped at once. A null target passes this
            // check, because the null-conditional yields null rather than Invisible.
            if (floatingText.TargetEntity?.Visibility == VisualEntityVisibility.Invisible) {
                floatingText.Callback?.Invoke();
                return;
            }

            if (NewFloatingTextReceived != null) {
                NewFloatingTextReceived(floatingText);
            } else {
                Logger.Default.Warning($"{sClassName}.{nameof(ShowFloatingText)}({floatingText}): No receiver, floating text will be lost");
                floatingText.Callback?.Invoke();
            }
        }

        public void ShowFloatingText(VisualEffectFloatingText floatingText) {
            IVisualEntity visualEntity = null;

            if (floatingText.TargetEntity != null) {
                visualEntity = mVisualEntityRegistry.Lookup(floatingText.TargetEntity);
            }

            ShowFloatingText(new FloatingTextParameters(floatingText.Text, floatingText.Style, floatingText.Callback, visualEntity, floatingText.Position));
        }
    }
}
