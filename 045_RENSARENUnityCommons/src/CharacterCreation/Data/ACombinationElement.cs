using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation;
using RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data;

namespace RENSAREN.UnityCommons.CharacterCreation.Data
{
    /// <summary>
    /// The tree part of a combination element: children register with their parent when Parent
    /// is set, and every pipeline step after the texture combination walks the whole tree.
    /// </summary>
    public abstract class ACombinationElement : IVisualItemCombinationElement
    {
        private readonly List<IVisualItemCombinationElement> mChildren = new List<IVisualItemCombinationElement>();
        private IVisualItemCombinationElement mParent;

        public IAttachable Mesh { get; protected set; }

        public TextureCombinationElement Texture { get; protected set; }

        /// <summary>
        /// Moves this element: it leaves the old parent's children and joins the new one's.
        /// </summary>
        public IVisualItemCombinationElement Parent
        {
            get { return mParent; }
            set
            {
                if (mParent == value) return;
                if (mParent != null) mParent.RemoveChild(this);
                mParent = value;
                if (mParent != null) mParent.AddChild(this);
            }
        }

        public void AddChild(IVisualItemCombinationElement child)
        {
            if (mChildren.Contains(child)) return;
            mChildren.Add(child);
            // Keeps both directions in step when the child is added from this side.
            child.Parent = this;
        }

        public void RemoveChild(IVisualItemCombinationElement child)
        {
            if (!mChildren.Remove(child)) return;
            if (child.Parent == this) child.Parent = null;
        }

        /// <summary>
        /// An element whose mesh is already there only passes the call on to its children.
        /// </summary>
        public virtual void PrepareMeshes(IMeshLoader loader)
        {
            mChildren.ToList().Apply(c => c.PrepareMeshes(loader));
        }

        public abstract IEnumerable<TextureCombinationElement> CombineTextures(
            TextureCombiningSpecification target,
            ITextureItemLoader loader,
            ITextureCombiner combiner);

        /// <summary>
        /// Hangs each child's mesh on this element's mesh, then lets the child do the same below it.
        /// </summary>
        public void AttachMeshes()
        {
            foreach (var child in mChildren.ToList())
            {
                if (Mesh != null && child.Mesh != null)
                    child.Mesh.AttachTo(Mesh);
                child.AttachMeshes();
            }
        }

        /// <summary>
        /// All elements of the tree go into one atlas per texture type.
        /// </summary>
        public void BuildAtlas(IAtlasCombiner combiner, TextureCombiningSpecification specification)
        {
            var elements = new List<AtlasElement>();
            CollectAtlasElements(elements);
            combiner.BuildAtlas(elements, specification);
        }

        /// <summary>
        /// Only elements with both a mesh and a combined texture take part, since the atlas remaps
        /// the mesh's texture coordinates.
        /// </summary>
        public void CollectAtlasElements(List<AtlasElement> elements)
        {
            if (Mesh != null && Texture != null)
                elements.Add(new AtlasElement { Mesh = Mesh, Texture = Texture });
            mChildren.Apply(c => c.CollectAtlasElements(elements));
        }

        public void ApplyTextures(IMaterialSetter setter, TextureCombiningSpecification specification)
        {
            if (Mesh != null && Texture != null)
                setter.Apply(Mesh, Texture, specification);
            mChildren.Apply(c => c.ApplyTextures(setter, specification));
        }

        public void Traverse(Action<IVisualItemCombinationElement> action)
        {
            action(this);
            mChildren.ToList().Apply(c => c.Traverse(action));
        }

        /// <summary>
        /// Takes this element and what is still below it out of the tree. The meshes stay, since
        /// they may already hang on the loaded result.
        /// </summary>
        public void Dispose()
        {
            mChildren.ToList().Apply(c => c.Dispose());
            Parent = null;
        }

        public IEnumerator<IVisualItemCombinationElement> GetEnumerator()
        {
            return mChildren.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
