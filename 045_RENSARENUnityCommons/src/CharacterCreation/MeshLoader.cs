/*
 * Turns a visual item into an attachable by instantiating its named mesh prefab from the bundle
 * given at construction, paired with the item's anchor.
 */
using RENSAREN.Core.Compability.Interfaces.DataDriven;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using RENSAREN.UnityCommons.Interfaces.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterCreation
{
	public class MeshLoader : IMeshLoader
	{
		private readonly IAssetBundle mBundle;

		public MeshLoader( IAssetBundle bundle )
		{
			this.mBundle = bundle;
		}

		public IAttachable LoadMesh( IVisualItem item )
		{
			// Items without a mesh give null.
			if( item.Mesh == null )
			{
				return null;
			}

			var meshPrefab = this.mBundle.Load( item.Mesh.Name, typeof( GameObject ) ) as GameObject;
			var stageHandle = Object.Instantiate( meshPrefab );

			return new Attachable( stageHandle, item.Mesh.Anchor );
		}
	}
}
