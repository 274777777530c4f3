/*
 * Keeps tooltip entries in append order and turns them into one string. Each entry's key is
 * translated, then formatted by its style and format, and the pieces are joined in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Formats;
using FullSerializer;
using JetBrains.Annotations;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
    [PublicAPI]
    public class TooltipTemplate : ITooltipTemplate, ITooltipTemplateReady
    {
        public TooltipTemplate()
	    {
			Contents = new System.Collections.Generic.List<TooltipLine>();
        }
        
		[PublicAPI]
        public class TooltipLine
        {
            public string LocaRef { get; set; }
            public TooltipFormatManager.Style Style { get; set; }
            public TooltipFormatManager.Format Format { get; set; }
        }

        public void Append(string locaref, TooltipFormatManager.Style style, TooltipFormatManager.Format format)
        {
            Contents.Add(new TooltipLine()
            {
                LocaRef = locaref, Style = style, Format = format,
            });
        }

        public System.Collections.Generic.IList<TooltipLine> Contents { get; private set; }

        public string Resolve()
        {
            // Every trailing character found in Environment.NewLine is trimmed, so the result ends
            // without line-break characters whatever the last entries produced.
            return Contents.Select(m => TooltipFormatManager.Resolve(CommonsLocalizationManager.Instance.TranslateText(m.LocaRef), m.Style, m.Format))
                .Aggregate(string.Empty, (acc, next) => acc + next).TrimEnd(Environment.NewLine.ToCharArray());
        }
    }
}
