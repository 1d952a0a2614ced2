using TouchScript.Layers;
using UnityEngine;

namespace TouchScript.Examples.Cube
{
    /// <summary>
    /// Filtering for touch layers.
    /// </summary>
    public class LayerDelegate : MonoBehaviour, ILayerDelegate
    {
        #region Public variables

        /// <summary>
        /// Input source from which the layer RenderTextureLayer should receive touches. Other layers will ignore this input source.
        /// </summary>
        public RedirectInput Source;

        /// <summary>
        /// The layer which should receive only <see cref="Source"/>'s touches.
        /// </summary>
        public TouchLayer RenderTextureLayer;

        #endregion
        
        #region ILayerDelegate

        /// <inheritdoc />
        public bool ShouldReceiveTouch(TouchLayer layer, TouchPoint touch)
        {
            // A touch is taken by only one side. The render-texture layer accepts only touches
            // from Source, and every other layer accepts only the rest.
            if (layer == RenderTextureLayer) return touch.InputSource == Source;
            return touch.InputSource != Source;
        }

        #endregion
    }
}
