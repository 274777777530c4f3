/*
 * Describes one debug tab that can be enabled, attached under a parent Transform and given a
 * command processor.
 */
using RENSAREN.Core.Compatibility.CommandProcessing;
using UnityEngine;

namespace RENSAREN.Client.Debugging
{
    public interface IDebugTab
    {
        bool IsEnabled { get; }
        ICommandProcessor CommandProcessor { get; set; }
        void SetEnable( bool enabled );
        void AnchorToParent( Transform parent );
    }
}
