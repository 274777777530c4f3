/*
 * Merges all meshes under an attachable's object into a new object. Skinned renderers become one
 * skinned mesh with a rebuilt bone hierarchy on that object, and mesh filters become one static
 * mesh on a child. CombineSkeleton first gives each bone name a combined index. Bone weights are
 * then remapped to those indices, and the generic CombineMeshes concatenates the geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;
using UnityEngine;

namespace RENSAREN.UnityCommons.CharacterCreation
{
	public class MeshCombiner : IMeshCombiner
	{
		public IAttachable CombineMeshes( IAttachable root )
		{
			GameObject result = new GameObject( root.GameObject.name );

			ProcessSkinnedMeshes( result, root );
			ProcessStaticMeshes( result, root );

			return new Attachable( result.gameObject, root.TargetAnchor );
		}

		private void ProcessStaticMeshes( GameObject result, IAttachable root )
		{
			// Each static mesh is baked into the root's local space through its own transform, so
			// the parts keep their relative placement.
			Mesh staticMesh = CombineMeshes( root.GameObject.transform.GetComponentsInChildren<MeshFilter>().ToList(), filter => filter.mesh, filter => filter.transform, root.GameObject.transform );
			if( staticMesh )
			{
				GameObject staticSubmeshes = new GameObject( "Static Submeshes" );
				staticSubmeshes.AddComponent<MeshFilter>().mesh = staticMesh;
				staticSubmeshes.AddComponent<MeshRenderer>();
				staticSubmeshes.transform.parent = result.transform;
			}
		}

		private void ProcessSkinnedMeshes( GameObject result, IAttachable root )
		{
			var rendererList = root.GameObject.GetComponentsInChildren<SkinnedMeshRenderer>().ToList();

			// The skeleton is built before the weights because remapping looks up each renderer's
			// bones in it by name.
			var combinedSkeleton = CombineSkeleton( rendererList, result.transform );
			List<BoneWeight> boneWeights = new List<BoneWeight>();

			// Weights are appended in the same renderer order CombineMeshes uses for vertices, so
			// weight k still belongs to vertex k.
			foreach( SkinnedMeshRenderer renderer in rendererList )
			{
				boneWeights.AddRange(
					renderer.sharedMesh.boneWeights.Select( b => TransformBoneWeights( b, renderer, combinedSkeleton ) ) );
			}

			// The accessor returns the root for every renderer, so root.worldToLocalMatrix times
			// root.localToWorldMatrix is the identity and skinned vertices stay in mesh space,
			// matching the copied bind poses.
			var mesh = CombineMeshes( rendererList, r => r.sharedMesh, r => root.GameObject.transform, root.GameObject.transform );

			if( !mesh )
			{
				return;
			}

			// Bind poses and bones come from the same enumeration of Values, so slot k in both
			// arrays is the same bone.
			mesh.bindposes = combinedSkeleton.Values.Select( s => s.BindPose ).ToArray();
			mesh.boneWeights = boneWeights.ToArray();

			SkinnedMeshRenderer skinnedMeshRenderer = result.AddComponent<SkinnedMeshRenderer>();
			skinnedMeshRenderer.bones = combinedSkeleton.Values.Select( s => s.Bone ).ToArray();
			skinnedMeshRenderer.sharedMesh = mesh;

			result.gameObject.AddComponent<UnityEngine.Animation>();
		}

		private Mesh CombineMeshes<T>(
			ICollection<T> renderers,
			Func<T, Mesh> meshAccessorFunction,
			Func<T, Transform> objCoordinateAccessorFunction,
			Transform root )
		{
			// An empty collection gives null, which callers test with Unity's object truth check.
			if( renderers.Count == 0 )
			{
				return null;
			}

			var indices = new List<int>();
			var vertices = new List<Vector3>();
			var normals = new List<Vector3>();
			var tangents = new List<Vector4>();
			var uvs = new List<Vector2>();

			int indexOffset = 0;

			foreach( var renderer in renderers )
			{
				Matrix4x4 transform = root.worldToLocalMatrix * objCoordinateAccessorFunction.Invoke( renderer ).localToWorldMatrix;
				Mesh mesh = meshAccessorFunction.Invoke( renderer );

				// Indices are shifted by the vertices already added: if the first mesh has 4
				// vertices, index 2 of the second becomes 6.
				indices.AddRange( mesh.triangles.Select( t => t + indexOffset ) );
				vertices.AddRange( mesh.vertices.Select( vertex => transform.MultiplyPoint( vertex ) ) );
				normals.AddRange( mesh.normals.Select( transform.MultiplyVector ) );
				tangents.AddRange( mesh.tangents.Select( t => TransformTangent( t, transform ) ) );
				uvs.AddRange( mesh.uv );

				indexOffset += mesh.vertexCount;
			}

			var result = new Mesh
			{
				vertices = vertices.ToArray(),
				normals = normals.ToArray(),
				tangents = tangents.ToArray(),
				uv = uvs.ToArray(),
				triangles = indices.ToArray()
			};

			return result;
		}

		private Vector4 TransformTangent( Vector4 direction, Matrix4x4 transform )
		{
			// Only the direction is transformed; w keeps the tangent's handedness sign.
			Vector3 newDirection = transform.MultiplyVector( new Vector3( direction.x, direction.y, direction.z ) );
			return new Vector4( newDirection.x, newDirection.y, newDirection.z, direction.w );
		}

		private BoneWeight TransformBoneWeights( BoneWeight boneWeight, SkinnedMeshRenderer renderer, Dictionary<string, SkeletonInfo> combinedSkeleton )
		{
			boneWeight.boneIndex0 = TransformBoneIndex( boneWeight.boneIndex0, renderer, combinedSkeleton );
			boneWeight.boneIndex1 = TransformBoneIndex( boneWeight.boneIndex1, renderer, combinedSkeleton );
			boneWeight.boneIndex2 = TransformBoneIndex( boneWeight.boneIndex2, renderer, combinedSkeleton );
			boneWeight.boneIndex3 = TransformBoneIndex( boneWeight.boneIndex3, renderer, combinedSkeleton );

			return boneWeight;
		}

		/// <summary>
		/// Maps a renderer-local bone slot to its combined index by name: if bone 1 is Spine and
		/// Spine got index 3, the result is 3.
		/// </summary>
		private int TransformBoneIndex( int boneIndex, SkinnedMeshRenderer renderer, Dictionary<string, SkeletonInfo> combinedSkeleton )
		{
			return combinedSkeleton[renderer.bones[boneIndex].name].Index;
		}

		private Dictionary<string, SkeletonInfo> CombineSkeleton( IEnumerable<SkinnedMeshRenderer> renderers, Transform root )
		{
			var result = new Dictionary<string, SkeletonInfo>();
			var backRoot = new Dictionary<string, Transform>();

			//Gather bones
			foreach( SkinnedMeshRenderer renderer in renderers )
			{
				for( int i = 0; i < renderer.bones.Count(); ++i )
				{
					// Bones merge by name, so the first renderer listing a name supplies its
					// transform and bind pose.
					if( result.ContainsKey( renderer.bones[i].name ) )
					{
						continue;
					}

					backRoot[renderer.bones[i].name] = new GameObject( renderer.bones[i].name ).transform;
					// result.Count is read before the insert, so indices run 0, 1, 2 in first-seen
					// order.
					result[renderer.bones[i].name] = new SkeletonInfo( renderer.bones[i], renderer.sharedMesh.bindposes[i], result.Count );
				}
			}

			//Restore hierarchy
			var skeleton = result.Values.Select( i => TransformBones( root, i, backRoot ) )
				.ToDictionary( i => i.Bone.name, i => i, new AotCompatibleComparer<string>() );
			return skeleton;
		}

		/// <summary>
		/// Puts the bone's copy under its parent's copy when that name was collected, otherwise
		/// under the new root, copying local position and rotation but not scale.
		/// </summary>
		private SkeletonInfo TransformBones( Transform root, SkeletonInfo skeletonInfo, Dictionary<string, Transform> backRootElements )
		{
			Transform elem = backRootElements[skeletonInfo.Bone.name];
			elem.parent = backRootElements.ContainsKey( skeletonInfo.Bone.parent.name ) ? backRootElements[skeletonInfo.Bone.parent.name] : root;
			elem.localPosition = skeletonInfo.Bone.localPosition;
			elem.localRotation = skeletonInfo.Bone.localRotation;

			return new SkeletonInfo( elem, skeletonInfo.BindPose, skeletonInfo.Index );
		}

		private struct SkeletonInfo
		{
			private readonly Transform mBone;
			private readonly Matrix4x4 mBindPose;
			private readonly int mIndex;

			public SkeletonInfo( Transform bone, Matrix4x4 bindPose, int index ) : this()
			{
				this.mBone = bone;
				this.mBindPose = bindPose;
				this.mIndex = index;
			}

			public Transform Bone
			{
				get { return this.mBone; }
			}

			public Matrix4x4 BindPose
			{
				get { return this.mBindPose; }
			}

			public int Index
			{
				get { return this.mIndex; }
			}
		}
	}
}
