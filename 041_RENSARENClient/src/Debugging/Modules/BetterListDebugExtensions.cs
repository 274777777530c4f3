/*
 * BetterListDebugExtensions copies NGUI BetterList contents into plain arrays for debug display.
 * One method collects the instance ids of draw calls, and the other collects the names of widgets,
 * each wrapped in a UiWidgetDebugInfo.
 */
using Dalvevio.Unity.NGUI.Internal;

namespace RENSAREN.Client.Debugging.Modules
{
    public static class BetterListDebugExtensions
    {
        public static int[] GetInstanceIds(this BetterList<UIDrawCall> drawcalls)
        {
            // The array uses size, the count of used entries, so it has exactly that many
            // elements. An empty list gives an empty array.
            var instanceIds = new int[drawcalls.size];
            for (int i = 0; i < drawcalls.size; ++i)
                instanceIds[i] = drawcalls[i].GetInstanceID();

            return instanceIds;
        }

        public static UiWidgetDebugInfo[] GetWidgetInfos(this BetterList<UIWidget> widgets)
        {
            var widgetInfos = new UiWidgetDebugInfo[widgets.size];
            for (int i = 0; i < widgets.size; ++i)
                widgetInfos[i] = new UiWidgetDebugInfo { Name = widgets[i].name };

            return widgetInfos;
        }
    }
}
