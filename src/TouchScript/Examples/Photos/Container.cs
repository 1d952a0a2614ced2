/*
 * Brings photos to the front when pressed: Start subscribes to the PressGesture of every existing
 * child. Add clones a random child and gives it a random rotation and a random position in a Width
 * by Height area centred on the container. It then subscribes the copy's gesture the same way.
 */
using System;
using TouchScript.Gestures;
using UnityEngine;

namespace TouchScript.Examples.Photos
{
    /// <summary>
    /// Script attached to container with photos.
    /// </summary>
    public class Container : MonoBehaviour
    {
        #region Public variables

        /// <summary>
        /// Width of a canvas to instantiate photos on.
        /// </summary>
        public int Width = 500;

        /// <summary>
        /// Height of a canvas to instantiate photos on.
        /// </summary>
        public int Height = 500;

        #endregion

        #region Public methods

        /// <summary>
        /// Adds a new photo on the container.
        /// </summary>
        public void Add()
        {
            // The int overload of Random.Range excludes its maximum, so any index from 0 to
            // childCount - 1 can be picked.
            var child = transform.GetChild(UnityEngine.Random.Range(0, transform.childCount));
            var copy = UnityEngine.Object.Instantiate(child.gameObject);
            copy.transform.SetParent(transform);
            copy.transform.localScale = Vector3.one;
            copy.transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f));
            // Halves are integers, and the int overload excludes the maximum, so Width 500 gives x
            // from -250 to 249; z is kept from the source child.
            copy.transform.localPosition = new Vector3(UnityEngine.Random.Range(-Width / 2, Width / 2), UnityEngine.Random.Range(-Height / 2, Height / 2), child.localPosition.z);
            initChild(copy.transform);
        }
        #endregion

        #region Unity methods

        private void Start()
        {
            var count = transform.childCount;
            for (var i = 0; i < count; i++)
            {
                var child = transform.GetChild(i);
                initChild(child);
            }
        }

        #endregion

        #region Private functions

        private void initChild(Transform child)
        {
            var gesture = child.GetComponent<PressGesture>();
            // Children without a PressGesture get no handler and are never moved forward.
            if (gesture != null) gesture.Pressed += pressedHandler;
        }

        private void pressedHandler(object sender, EventArgs e)
        {
            // The sender is the gesture that raised Pressed, so its transform is the photo that
            // was pressed.
            var target = (sender as Gesture).transform;
            target.SetAsLastSibling();
        }
        #endregion
    }
}
