/*
 * The grid component of a scene: its wrapped GameObject, its grid view model, height samples as a
 * list of Vector3, and a grid sampling step with an optimize flag.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Wrapper;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation {
    public interface IGridViewComponent {
        IGameObjectWrapper GameObject { get; }
        GridViewModel GetGridViewModel();
        List<Vector3> SampleHeightGrid();
        void SampleGrid(bool optimize);
    }
}
