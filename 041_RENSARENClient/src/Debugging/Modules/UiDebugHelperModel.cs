/*
 * Plain data holders describing UI draw calls, panels and their widgets, with settable properties
 * and no logic of their own.
 */
namespace RENSAREN.Client.Debugging.Modules
{
	public class UiDrawcallInfo
	{
		public bool IsActive { get; set; }
		public string MeshName { get; set; }
		public int VertexCount { get; set; }
		public int IndexCount { get; set; }
		public int InstanceId { get; set; }
		public int Vertices { get; set; }
	}

	public class UiPanelInfo
	{
		public string Name { get; set; }

		/// <summary>
		/// Plain integers; nothing here ties these entries to UiDrawcallInfo objects.
		/// </summary>
		public int[] Drawcalls { get; set; }

		public UiWidgetDebugInfo[] Widgets { get; set; }
	}

	public class UiWidgetDebugInfo
	{
		public string Name { get; set; }
	}
}
