/*
 * Two tooltip stages: ITooltipTemplate appends styled, formatted lines, and ITooltipTemplateReady
 * exposes the lines and resolves them into one string.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Formats;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
  public interface ITooltipTemplate
  {
    void Append(string locaref, TooltipFormatManager.Style style, TooltipFormatManager.Format format);
  }

  public interface ITooltipTemplateReady
  {
    IList<TooltipTemplate.TooltipLine> Contents { get; }
    string Resolve();
  }
}
