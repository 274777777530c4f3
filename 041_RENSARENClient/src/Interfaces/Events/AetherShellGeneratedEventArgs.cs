/*
 * Event data carrying the numeric id of a generated aether shell, set by the constructor and
 * read-only afterwards.
 */
using System;

namespace RENSAREN.Client.Interfaces.Events
{
    public class AetherShellGeneratedEventArgs : EventArgs
    {
        public ulong GeneratedAetherShellId { get; private set; }

        public AetherShellGeneratedEventArgs(ulong generatedAetherShellId)
        {
            GeneratedAetherShellId = generatedAetherShellId;
        }
    }
}
