using TouchScript.Layers;
using UnityEngine;

namespace TouchScript.Examples.Cube
{
    /// <summary>
    /// This is a hack to set layer delegates.
    /// The problem is there can only be one layer delegate set on a specific layer. 
    /// And we cannot set it through Unity inspector.
    /// Moreover, two layers by default intercept any touch, so we need to use delegates to filter what's valid for each of them.
    /// </summary>
    public class Init : MonoBehaviour
    {
        #region Unity methods

        /// <summary>
        /// Both camera layers get the same delegate, which decides per layer which input source it
        /// accepts.
        /// </summary>
        private void Start()
        {
            var layerDelegate = GetComponent<LayerDelegate>();
            // Found by name. If the object is renamed, Find returns null and this line throws.
            var layer = GameObject.Find("Scene Camera");
            layer.GetComponent<CameraLayer>().Delegate = layerDelegate;

            layer = GameObject.Find("Camera");
            layer.GetComponent<CameraLayer>().Delegate = layerDelegate;
        }

        #endregion
    }
}
