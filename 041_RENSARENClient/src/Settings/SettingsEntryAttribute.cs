/*
 * Empty marker attribute that tags settings entry fields; it carries no data.
 */
using UnityEngine;


namespace RENSAREN.Client.Settings
{
  public class SettingsEntryAttribute : PropertyAttribute
  {

  }
}
