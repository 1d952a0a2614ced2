using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Examples.Colors
{
    /// <summary>
    /// Script attached to the root of the color game level.
    /// </summary>
    public class Colors : MonoBehaviour
    {
        #region Public variables

        /// <summary>
        /// Prefab of CircleButton to instantiate.
        /// </summary>
        public Transform Prefab;

        /// <summary>
        /// How many circle buttons to instantiate.
        /// </summary>
        public int Total = 10;

        #endregion

        #region Private variables

        /// <summary>
        /// Pool that each circle's colour is drawn from at random.
        /// </summary>
        private List<Color> colors = new List<Color>(new Color[] { Color.blue, Color.cyan, Color.gray, Color.green, Color.magenta, Color.red, Color.white, Color.yellow, Color.black });

        #endregion

        #region Unity methods

        private void Start()
        {
            // Expects a child named "Container". Every new circle is parented to it.
            var container = transform.Find("Container");
            for (var i = 0; i < Total; i++)
            {
                var element = Instantiate(Prefab);
                element.SetParent(container);
                // Integer Random.Range excludes its maximum, so x and y offsets run from -100 to
                // 99.
                element.localPosition = new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), 0);
                // Renderer.material gives each circle its own material copy, so the colours stay
                // independent. The index runs from 0 to Count-1.
                element.GetComponent<Renderer>().material.color = colors[Random.Range(0, colors.Count)];
            }
        }

        #endregion
    }
}
