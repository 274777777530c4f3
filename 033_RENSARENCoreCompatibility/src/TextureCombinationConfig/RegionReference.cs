/*
 * Stores a UV region id and resolves it through the UV template's indexer, which matches on region
 * Id.
 */
namespace RENSAREN.Core.Compatibility.TextureCombinationConfig
{
	public struct RegionReference
	{
		private readonly int mRegionId;
		public int RegionId
		{
			get
			{
				return mRegionId;
			}
		}

		public RegionReference(int regionId) : this()
		{
			mRegionId = regionId;
		}

		public IUVRegion this[IUVTemplate template]
		{
			get
			{
				return template[RegionId];
			}
		}
	}
}
