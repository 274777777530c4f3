/*
 * Describes a GameObject with named anchors that can attach to another attachable, enumerate its
 * anchor names as strings, and be disposed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.Interfaces.CharacterCreation.Data
{
    public interface IAttachable : IDisposable, IEnumerable<string>
    {
        GameObject GameObject { get; }
        string TargetAnchor { get; }

        void AttachTo(IAttachable target);
        void Detach();

        void TransferAnchorPoints(IAttachable target);

        /// <summary>
        /// The value read or written at an anchor identifier is itself an IAttachable.
        /// </summary>
        IAttachable this[string anchorIdentifier] { get; set; }

        void ScanAnchors();

        Transform GetAnchorTransform(string anchorName);
    }
}
