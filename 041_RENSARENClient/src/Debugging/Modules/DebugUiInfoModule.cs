/*
 * Adds a debug-menu button that, when pressed during the window GUI pass, takes a snapshot of
 * every loaded NGUI draw call and panel as a UiDebugInfo. It then hands that snapshot to the info
 * storage under a fixed type key. Start, Update and OnOpen are empty, so all the work happens
 * inside OnWindowGui.
 */
using System.Linq;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Debugging;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules {
    public class DebugUiInfoModule : IDebugMenuModule
    {
        private readonly IInfoStorage mInfoStorage;

        public DebugUiInfoModule(IInfoStorage infoStorage)
        {
            mInfoStorage = infoStorage;
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            if (GUILayout.Button("Send ui info"))
                SendUIInfo();
        }

        public void OnOpen()
        {
        }

        private void SendUIInfo()
        {
            // FindObjectsOfTypeAll also returns inactive objects, which is why each draw call
            // records IsActive by checking NGUI's active list.
            var drawcalls = Resources.FindObjectsOfTypeAll<UIDrawCall>();
            var panels = Resources.FindObjectsOfTypeAll<UIPanel>();

            var sendInfo = new UiDebugInfo
            {
                Drawcalls = drawcalls.Select(m => new UiDrawcallInfo
                {
                    MeshName = m.Mesh.name,
                    InstanceId = m.GetInstanceID(),
                    VertexCount = m.Mesh.vertexCount,
                    Vertices = m.Mesh.vertices.Length,
                    IndexCount = m.Mesh.triangles.Length,
                    IsActive = UIDrawCall.activeList.Contains(m)
                }).ToArray(),
                Panels = panels.Select(p => new UiPanelInfo
                {
                    Name = p.name,
                    Drawcalls = p.drawCalls.GetInstanceIds(),
                    Widgets = p.widgets.GetWidgetInfos()
                }).ToArray()
            };

            // The storage decides what happens to the snapshot; NullInfoStorage, for example, only
            // logs it.
            mInfoStorage.Store(infoType: "eny_uiinfo", content: sendInfo);
        }
    }

    public class UiDebugInfo
    {
        public UiDrawcallInfo[] Drawcalls { get; set; }
        public UiPanelInfo[] Panels { get; set; }
    }
}
