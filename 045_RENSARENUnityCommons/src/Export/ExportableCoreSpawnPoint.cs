/*
 * Marks a core spawn point; adds nothing to ExportableSpawnPoint.
 */
using RENSAREN.UnityCommons.Export;

namespace RENSAREN.UnityCommons.Export
{
    public class ExportableCoreSpawnPoint : ExportableSpawnPoint
    {
    }
}
