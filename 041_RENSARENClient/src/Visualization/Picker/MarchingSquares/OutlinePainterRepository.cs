/*
 * Keeps the painter that contouring output is drawn with: a default painter built from the
 * constructor's container id, plus painters built on first request for other container ids and
 * reused afterwards.
 */
using System.Collections.Generic;
using Dalvevio.Unity.ResourceLoading;
using RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares;

namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
    public class OutlinePainterRepository : IOutlinePainterRepository
    {
        /// <summary>
        /// Painters added here stay for the repository's lifetime; the default painter is not
        /// stored here, so passing the default id to SetPainter builds a second painter.
        /// </summary>
        private readonly Dictionary<string, OutlineContourPainter> mCache = new Dictionary<string, OutlineContourPainter>();
        private readonly IResourceLoader mResourceLoader;
        private readonly Interfaces.Visualization.Picker.MarchingSquares.IContourPainter mDefaultPainter;

        private Interfaces.Visualization.Picker.MarchingSquares.IContourPainter currentPainter;
        public Interfaces.Visualization.Picker.MarchingSquares.IContourPainter CurrentPainter
        {
            get { return currentPainter; }
            private set { currentPainter = value; }
        }

        public OutlinePainterRepository(string outlineMarkerContainerId, IResourceLoader resourceLoader)
        {
            mResourceLoader = resourceLoader;
            CurrentPainter = mDefaultPainter = new OutlineContourPainter(outlineMarkerContainerId, resourceLoader);
        }

        public void SetPainter(string path)
        {
            if (!mCache.ContainsKey(path))
            {
                mCache.Add(path, new OutlineContourPainter(path, mResourceLoader));
            }
            CurrentPainter = mCache[path];
        }

        public void SetDefaultPainter()
        {
            CurrentPainter = mDefaultPainter;
        }
    }
}
