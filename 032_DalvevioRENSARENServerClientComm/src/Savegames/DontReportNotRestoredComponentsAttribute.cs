/*
 * Marker attribute that can be applied only to classes; it carries no data.
 */
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Savegames
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DontReportNotRestoredComponentsAttribute : Attribute
    {
    }
}
