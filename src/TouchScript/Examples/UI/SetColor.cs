using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace TouchScript.Examples.UI
{
    /// <summary>
    /// Sets new color for the Image object.
    /// </summary>
    public class SetColor : MonoBehaviour
    {
        #region Public variables

        /// <summary>
        /// List of colors.
        /// </summary>
        public List<Color> Colors;

        #endregion

        #region Public methods

        /// <summary>
        /// Sets color from <see cref="Colors"/> by index. 
        /// </summary>
        /// <param name="id">Color index.</param>
        public void Set(int id)
        {
            // id must be within 0..Colors.Count-1, or the List indexer throws.
            GetComponent<Image>().color = Colors[id];
        }

        #endregion
    }
}
