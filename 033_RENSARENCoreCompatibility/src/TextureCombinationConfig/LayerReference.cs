/*
 * Stores a layer id and resolves it through the UV template's combine template indexer, which
 * matches on layer Id.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
	public struct LayerReference
	{
		private readonly int mLayerId;
		public int LayerId
		{
			get
			{
				return mLayerId;
			}
		}

		public LayerReference(int layerId) : this()
		{
			mLayerId = layerId;
		}

		public ICombineLayer this[IUVTemplate template]
		{
			get
			{
				return template.CombineLayers[LayerId];
			}
		}
	}
}
