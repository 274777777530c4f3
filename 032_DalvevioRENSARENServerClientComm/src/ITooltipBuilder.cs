/*
 * Fluent tooltip builder. Each With or Break call returns the builder for chaining. The line
 * methods take a localisation reference and a style, and Break defaults to Style.None. Build
 * returns a finished ITooltipTemplateReady.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Formats;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
  public interface ITooltipBuilder
  {
    ITooltipBuilder WithLine(string locaref, TooltipFormatManager.Style formatOption);
    ITooltipBuilder WithBulletPoint(string locaref, TooltipFormatManager.Style formatOption);
    ITooltipBuilder WithFlavourText(string locaref, TooltipFormatManager.Style formatOption);
    ITooltipBuilder WithBulletPoints(IEnumerable<TooltipTemplate.TooltipLine> bulletPoints);
    ITooltipBuilder Break(TooltipFormatManager.Style formatOption = TooltipFormatManager.Style.None);
    ITooltipTemplateReady Build();
  }
}
